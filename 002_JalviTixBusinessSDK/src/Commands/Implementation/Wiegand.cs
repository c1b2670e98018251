/*
 * Converts Wiegand format definitions to and from the tag-length-value (TLV) byte buffers
 * exchanged with the device. Serialize picks a writer by WiegandType: the standard 26-bit writer
 * emits only type, id and a one-byte alternate facility code; the passthru writer emits type, id,
 * bit count, name and id mask; the custom writer adds every mask, the long alternate code and the
 * parity calculation entries. DeserializeWiegandCollection walks an outer TLV stream and hands
 * each entry payload to Deserialize. Deserialize first scans that payload for id, name and type,
 * then parses the same bytes again with the reader for that type. Every parse loop advances its
 * reader through TLVSerializer's ReadTag, ReadPayLoadLength and ReadPayLoad, in that order.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class Wiegand : IWiegand
    {
        /// <summary>
        /// Outer tag that marks one Wiegand entry in a collection buffer. Records with any other
        /// tag are still read in full, so the stream stays aligned, but they are dropped.
        /// </summary>
        private const byte WiegandEntryTag = 1;

        /// <summary>
        /// Selects which serializer and deserializer handle the object, both when writing and on
        /// the second parsing pass.
        /// </summary>
        public WiegandType WiegandType { get; set; }
        public sbyte Id { get; set; }
        public ushort NoOfBits { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Only the standard 26-bit path uses this value, and it is cast to a byte there, so only
        /// the low 8 bits survive. For example, 300 is written as 44.
        /// </summary>
        public long AlternetFacilityCode { get; set; }
        /// <summary>
        /// The custom path writes this value as a full 8-byte long and reads it back with
        /// BitConverter.ToInt64.
        /// </summary>
        public long AlternetFCodeForCustom { get; set; }
        
        public byte[] IdBitsMask { get; set; }
        public byte[] OddParityMask { get; set; }
        
        public byte[] EvenParityMask { get; set; }
        public byte[] IssueLevelMask { get; set; }
        public byte[] FacilityCodeMask { get; set; }
        public byte[] UserFieldsMask { get; set; }
        public byte[] WiegandSkeleton { get; set; }
        /// <summary>
        /// Only the dictionary values go on the wire, in enumeration order. On reading, the keys
        /// are rebuilt as 0, 1, 2 in arrival order, so entries keyed 5 and 9 come back keyed 0 and
        /// 1.
        /// </summary>
        public Dictionary<int, byte[]> BitsForOddParityMaskCalc { get; set; }
        public Dictionary<int, byte[]> BitsForEvenParityMaskCalc { get; set; }

        /// <summary>
        /// Writes one format into a fresh memory stream. A WiegandType matching none of the three
        /// cases writes nothing, and an empty array is returned.
        /// </summary>
        internal static byte[] Serialize(IWiegand obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Disposing the BinaryWriter also closes the MemoryStream. ToArray below still
                // returns the written bytes after the stream is closed.
                using (BinaryWriter bw = new BinaryWriter(ms))
                    switch (obj.WiegandType)
                    {
                        case WiegandType.Standard26Bits:
                            SerializeStandard26BitsWiegand(bw, obj);
                            break;
                        case WiegandType.Passthru:
                            SerializePassThruWiegand(bw,obj);
                            break;
                        case WiegandType.Custom:
                            SerializeCustomWiegand(bw,obj);
                            break;
                    }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// An empty buffer throws ArgumentNullException. Otherwise the result holds one entry per
        /// record carrying WiegandEntryTag, in buffer order.
        /// </summary>
        internal static ICollection<IWiegand> DeserializeWiegandCollection(byte[] buffer)
        {
            List<IWiegand> wiegandList = new List<IWiegand>();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        throw new ArgumentNullException("buffer", "can not deserialize the Wiegand format because payload buffer is null");

                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        // The tag, length and payload must be read in this order. Each read
                        // advances the reader to the start of the next record.
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        if (tag == WiegandEntryTag)
                            wiegandList.Add(Deserialize(payload));
                    }
                }
            }
            return wiegandList;
        }

        /// <summary>
        /// Writes the full custom layout. Each parity dictionary may hold at most three entries; a
        /// larger one throws before any byte is written. A null dictionary skips both its check and
        /// its entries.
        /// </summary>
        private static void SerializeCustomWiegand(BinaryWriter writer, IWiegand obj)
        {

            if (obj.BitsForEvenParityMaskCalc != null)
                if (obj.BitsForEvenParityMaskCalc.Count > 3)
                {
                    throw new IXMSDKException("Even parity bits must be lessthan or equal to 4");
                }
            if (obj.BitsForOddParityMaskCalc != null)
                if (obj.BitsForOddParityMaskCalc.Count > 3)
                {
                    throw new IXMSDKException("Odd parity bits must be lessthan or equal to 4");
                }
            // The type goes out as a single byte, which is why every reader takes it from
            // payload[0].
            TLVSerializer.WriteTLV<byte>(writer, (byte)WiegandPropertyTag.WiegandType, (byte)obj.WiegandType);
            TLVSerializer.WriteTLV<sbyte>(writer, (byte)WiegandPropertyTag.Id, obj.Id);
            TLVSerializer.WriteTLV<ushort>(writer, (byte)WiegandPropertyTag.NoOfBits, obj.NoOfBits);
            TLVSerializer.WriteTLV<string>(writer, (byte)WiegandPropertyTag.Name, obj.Name);
            TLVSerializer.WriteTLV< byte[]>(writer, (byte)WiegandPropertyTag.IdBitsMask, obj.IdBitsMask);
            TLVSerializer.WriteTLV< byte[]>(writer, (byte)WiegandPropertyTag.OddParityMask, obj.OddParityMask);
            TLVSerializer.WriteTLV< byte[]>(writer, (byte)WiegandPropertyTag.EventParityMask, obj.EvenParityMask);
            TLVSerializer.WriteTLV< byte[]>(writer, (byte)WiegandPropertyTag.UserFieldsMask, obj.UserFieldsMask);
            TLVSerializer.WriteTLV< byte[]>(writer, (byte)WiegandPropertyTag.WiegandSkeleton, obj.WiegandSkeleton);
            TLVSerializer.WriteTLV<byte[]>(writer, (byte)WiegandPropertyTag.FacilityCode, obj.FacilityCodeMask);
            TLVSerializer.WriteTLV<byte[]>(writer, (byte)WiegandPropertyTag.IssueLevel, obj.IssueLevelMask);
            TLVSerializer.WriteTLV<long>(writer, (byte)WiegandPropertyTag.AlternateFCode, obj.AlternetFCodeForCustom);
            // All odd-parity entries are written before all even-parity entries. The reader tells
            // the two kinds apart by tag, and their order within each kind decides the rebuilt
            // keys.
            if (obj.BitsForOddParityMaskCalc != null)
                foreach (KeyValuePair<int, byte[]> bitandvalue in obj.BitsForOddParityMaskCalc)
                {
                    TLVSerializer.WriteTLV<byte[]>(writer, (byte)WiegandPropertyTag.BitsForOddParityMaskCalc, bitandvalue.Value);
                    
                }
            if (obj.BitsForEvenParityMaskCalc != null)
                foreach (KeyValuePair<int, byte[]> bitandvalue in obj.BitsForEvenParityMaskCalc)
                {
                    TLVSerializer.WriteTLV<byte[]>(writer, (byte)WiegandPropertyTag.BitsForEvenParityMaskCalc, bitandvalue.Value);
                   
                }
        }

        /// <summary>
        /// The passthru layout carries no facility code, issue level, parity or skeleton data.
        /// After a round trip those properties keep their defaults.
        /// </summary>
        private static void SerializePassThruWiegand(BinaryWriter writer, IWiegand obj)
        {
            TLVSerializer.WriteTLV<byte>(writer, (byte)WiegandPropertyTag.WiegandType, (byte)obj.WiegandType);
            TLVSerializer.WriteTLV<sbyte>(writer, (byte)WiegandPropertyTag.Id, obj.Id);
            TLVSerializer.WriteTLV<ushort>(writer, (byte)WiegandPropertyTag.NoOfBits, obj.NoOfBits);
            TLVSerializer.WriteTLV<string>(writer, (byte)WiegandPropertyTag.Name, obj.Name);
            TLVSerializer.WriteTLV< byte[]>(writer, (byte)WiegandPropertyTag.IdBitsMask, obj.IdBitsMask);
        }

        /// <summary>
        /// Emits neither Name nor NoOfBits. A standard object read back from these bytes therefore
        /// keeps Name null unless the buffer carries a Name record from elsewhere.
        /// </summary>
        private static void SerializeStandard26BitsWiegand(BinaryWriter writer, IWiegand obj)
        {
            TLVSerializer.WriteTLV<byte>(writer, (byte)WiegandPropertyTag.WiegandType, (byte)obj.WiegandType);
            TLVSerializer.WriteTLV<sbyte>(writer, (byte)WiegandPropertyTag.Id, obj.Id);
            // Only the low byte of the long is kept, so the value read back is always between 0
            // and 255.
            TLVSerializer.WriteTLV<byte>(writer, (byte)WiegandPropertyTag.AlternetFacilityCode, (byte)obj.AlternetFacilityCode);
        }

        private static IWiegand DeserializeCustomWiegand(byte[] buffer)
        {
           
            // Next key for even-parity entries, while index1 counts odd-parity entries. Both start
            // at 0 for each buffer.
            int index = 0;
            int index1 = 0;
           
            IWiegand obj = new Wiegand();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        // Tags are matched by value, not by position, so fields may arrive in any
                        // order. A tag not listed here is skipped without error.
                        switch ((WiegandPropertyTag)tag)
                        {
                            case WiegandPropertyTag.WiegandType:
                                // An empty payload for this tag throws IndexOutOfRangeException.
                                // The same holds for every payload[0] read in this file.
                                obj.WiegandType = (WiegandType)payload[0];
                                break;
                            case WiegandPropertyTag.Id:
                                sbyte id = (sbyte)payload[0];
                                obj.Id = id;
                                break;
                            case WiegandPropertyTag.Name:
                                obj.Name = Encoding.UTF8.GetString(payload);
                                break;
                            case WiegandPropertyTag.NoOfBits:
                                // Needs at least two payload bytes and uses the machine's byte
                                // order, matching how BitConverter builds the value.
                                obj.NoOfBits = BitConverter.ToUInt16(payload, 0);
                                break;
                            case WiegandPropertyTag.IdBitsMask:
                                obj.IdBitsMask = payload;
                                break;
                            case WiegandPropertyTag.OddParityMask:
                                obj.OddParityMask = payload;
                                break;
                            case WiegandPropertyTag.EventParityMask:
                                obj.EvenParityMask = payload;
                                break;
                            case WiegandPropertyTag.UserFieldsMask:
                                obj.UserFieldsMask = payload;
                                break;
                            case WiegandPropertyTag.WiegandSkeleton:
                                obj.WiegandSkeleton = payload;
                                break;
                            case WiegandPropertyTag.BitsForOddParityMaskCalc:
                                if (obj.BitsForOddParityMaskCalc == null)
                                    obj.BitsForOddParityMaskCalc = new Dictionary<int, byte[]>();

                                // Dictionary.Add never collides here because the counter moves
                                // forward after every insert.
                                obj.BitsForOddParityMaskCalc.Add(index1, payload);
                                index1++;
                                break;
                            case WiegandPropertyTag.BitsForEvenParityMaskCalc:
                                if (obj.BitsForEvenParityMaskCalc == null)
                                    obj.BitsForEvenParityMaskCalc = new Dictionary<int, byte[]>();

                                obj.BitsForEvenParityMaskCalc.Add(index, payload);
                                index++;
                                break;
                            case WiegandPropertyTag.AlternateFCode:
                                // Needs at least eight payload bytes; a shorter payload throws.
                                obj.AlternetFCodeForCustom = BitConverter.ToInt64(payload, 0);
                                break;
                            case WiegandPropertyTag.FacilityCode:
                                obj.FacilityCodeMask = payload;
                                break;
                            case WiegandPropertyTag.IssueLevel:
                                obj.IssueLevelMask = payload;
                                break;
                            // The one-byte standard facility code has no place in the custom
                            // layout, so it is ignored here.
                            case WiegandPropertyTag.AlternetFacilityCode:
                                break;
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Fills only the fields the passthru writer emits. A stray AlternetFacilityCode record is
        /// read past and ignored.
        /// </summary>
        private static IWiegand DeserializePassthruWiegand(byte[] buffer)
        {
            IWiegand obj = new Wiegand();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch ((WiegandPropertyTag)tag)
                        {
                            case WiegandPropertyTag.WiegandType:
                                obj.WiegandType = (WiegandType)payload[0];
                                break;
                            case WiegandPropertyTag.Id:
                                sbyte id = (sbyte)payload[0];
                                obj.Id = id;
                                break;
                            case WiegandPropertyTag.Name:
                                obj.Name = Encoding.UTF8.GetString(payload);
                                break;
                            case WiegandPropertyTag.NoOfBits:
                                obj.NoOfBits = BitConverter.ToUInt16(payload, 0);
                                break;
                            case WiegandPropertyTag.IdBitsMask:
                                obj.IdBitsMask = payload;
                                break;
                            case WiegandPropertyTag.AlternetFacilityCode:
                                break;
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Parses the standard 26-bit layout. A Name record is accepted here too, although
        /// SerializeStandard26BitsWiegand never writes one.
        /// </summary>
        private static IWiegand DeserializeStandard24bitsWiegand(byte[] buffer)
        {
            IWiegand obj = new Wiegand();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch ((WiegandPropertyTag)tag)
                        {
                            case WiegandPropertyTag.Id:
                                sbyte id = (sbyte)payload[0];
                                obj.Id = id;
                                break;
                            case WiegandPropertyTag.WiegandType:
                                obj.WiegandType = (WiegandType)payload[0];
                                break;
                            case WiegandPropertyTag.Name:
                                obj.Name = Encoding.UTF8.GetString(payload);
                                break;
                            case WiegandPropertyTag.AlternetFacilityCode:
                                // The facility code comes from the first payload byte alone, so it
                                // ranges from 0 to 255.
                                obj.AlternetFacilityCode = (int)payload[0];
                                break;
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Fills only Id, Name and WiegandType; every other record is read and discarded.
        /// </summary>
        private static IWiegand DeserializeOnlyIdAndName(byte[] buffer)
        {
            IWiegand obj = new Wiegand();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch ((WiegandPropertyTag)tag)
                        {
                            case WiegandPropertyTag.Id:
                                sbyte id = (sbyte)payload[0];
                                obj.Id = id;
                                break;
                            case WiegandPropertyTag.Name:
                                obj.Name = Encoding.UTF8.GetString(payload);
                                break;
                            case WiegandPropertyTag.WiegandType:
                                // The type is read from the single byte the serializers write.
                                obj.WiegandType = (WiegandType)payload[0];
                                break;
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Works in two passes. The first pass finds the type, and only Id, Name and WiegandType
        /// are kept from it. If the type matches no known case, that partial object is returned as
        /// it is.
        /// </summary>
        internal static IWiegand Deserialize(byte[] buffer)
        {
            IWiegand obj = new Wiegand();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch ((WiegandPropertyTag)tag)
                        {
                            case WiegandPropertyTag.Id:
                                sbyte id = (sbyte)payload[0];
                                obj.Id = id;
                                break;
                            case WiegandPropertyTag.Name:
                                obj.Name = Encoding.UTF8.GetString(payload);
                                break;
                            case WiegandPropertyTag.WiegandType:
                                obj.WiegandType = (WiegandType)payload[0];
                                break;
                        }
                    }
                    // The type-specific reader starts over on the original buffer rather than this
                    // reader, because the first loop has already reached the end of the stream.
                    // Its result replaces the first-pass object.
                    switch (obj.WiegandType)
                    {
                        case WiegandType.Standard26Bits:
                            obj = DeserializeStandard24bitsWiegand(buffer);
                            break;
                        case WiegandType.Passthru:
                            obj = DeserializePassthruWiegand(buffer);
                            break;
                        case WiegandType.Custom:
                            obj = DeserializeCustomWiegand(buffer);
                            break;
                    }
                    return obj;
                }
            }
        }
    }      

}
