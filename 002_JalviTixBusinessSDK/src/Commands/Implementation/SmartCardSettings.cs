/*
 * Holds smart-card configuration values and turns them into tag-length-value byte buffers through
 * TLVSerializer, then parses such buffers back, using a set of static methods for particular
 * exchanges: revoke lists, CSN byte and bit order, keys, 1K/4K layouts, card type and serial
 * number, DESFire, iClass, key settings, preferences, PACS and HID. Most serializers list the
 * object's public properties by reflection and keep those whose names match a
 * SmartcardSettingsPropertyTag member, and then each method's switch picks which of those to
 * write. The deserializers walk a buffer one record at a time (tag, then length, then payload) and
 * fill a new SmartCardSettings with only the fields their switch knows, consuming and ignoring
 * other tags. Every method builds its own stream and object, so calls share no state and need no
 * set order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Instances are plain value holders. Most serializers below choose what to write by matching
    /// property names against SmartcardSettingsPropertyTag member names through reflection, so
    /// renaming a property here or a tag member there silently drops it from the output, with no
    /// compile error.
    /// </summary>
    internal class SmartCardSettings : ISmartCardSettings
    {
        /// <summary>
        /// ByteOrder and BitOrder go out as one byte each in SerializeCSNByteOrderFetch and are
        /// rebuilt from the first payload byte in DeSerialzeCSNByteOrder.
        /// </summary>
        public SmartcardOrder ByteOrder { get; set; }
        public SmartcardOrder BitOrder { get; set; }
        /// <summary>
        /// SerializeSetSmartcardKey writes the key arrays only when they are non-null and
        /// non-empty, so a null key leaves out its record entirely instead of sending an empty one.
        /// </summary>
        public byte[] CurrentKey { get; set; }
        public byte[] OldKey { get; set; }
        public bool IsAutoUpdate { get; set; }
        public byte[] VerifyCurrentKey { get; set; }
        public byte[] SmartCardLayoutFor1K { get; set; }
        /// <summary>
        /// SerializeSmartCardLayout treats a block count of zero as unset and writes the 1K and 4K
        /// counts only when they are above zero. DeserializeSmartCardLayout keeps only the first
        /// payload byte of a count.
        /// </summary>
        public byte TotalBlocksFor1KSmartCard { get; set; }
        public byte[] SmartCardLayoutFor4K { get; set; }
        public byte TotalBlocksFor4KSmartCard { get; set; }
        public int CardType { get; set; }
        public byte[] CardSerialNumber { get; set; }
        public int ApplicationID { get; set; }
        public uint FileID { get; set; }
        public int FileSize { get; set; }
        public byte[] MasterKey { get; set; }
        public ISmartcardUserRecord UserRecord { get; set; }
        /// <summary>
        /// DeSerialzeSmartcardSerialNumberRead rewrites this tag value to the CardSerialNumber tag
        /// before dispatch, so a reply that uses either value fills CardSerialNumber.
        /// </summary>
        private const int SmartcardSerialNumberTagId = 2;
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public SmartCardKeyType KeyType { get; set; }
        public bool IsKeyEncryption { get; set; }
        public byte[] SmartCardLayoutFor16K { get; set; }
        public byte TotalBlocksFor16KSmartCard { get; set; }
        public byte[] SmartCardLayoutFor162K { get; set; }
        public byte TotalBlocksFor162KSmartCard { get; set; }
        public byte[] SmartCardLayoutFor1616K { get; set; }
        public byte TotalBlocksFor1616KSmartCard { get; set; }
        public byte[] SmartCardPreferences { get; set; }
        public bool SmartCardPACS { get; set; }
        /// <summary>
        /// SerializeSmartCardHIDDisabled sends this as the enum's value cast to one byte, and
        /// DeserializeHIDDisabled reads it back from the first payload byte.
        /// </summary>
        public SmartcardHFProtocol HIDDisabled {get; set;}

        #region Serializer
        /// <summary>
        /// Writes one CardSerialNumber record per list entry, in list order, with no count or
        /// separator in front. An empty list gives an empty array.
        /// DeserializeRevokedSmartcardCollection reads the same flat shape back and makes one
        /// object per record.
        /// </summary>
        internal static byte[] SerializeRevokeList(List<ISmartCardSettings> lstSmartcard)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (var obj in lstSmartcard)
                {
                    // Only each entry's serial number reaches the buffer; every other field of the
                    // entry is dropped.
                    TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.CardSerialNumber, obj.CardSerialNumber);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Emits StartIndex and EndIndex as uint records when the runtime type exposes properties
        /// with those names. Other matched properties fall through the switch unwritten. For
        /// example, StartIndex 10 and EndIndex 19 give two records carrying 10 and 19 as uint
        /// values.
        /// </summary>
        internal static byte[] SerailizeRevokeListFetch(ISmartCardSettings obj)
        {
            // Records come out in the order GetProperties returns them, not in the order of the
            // switch cases. That order depends on the object's runtime type, which can be any
            // ISmartCardSettings implementation and not only this class.
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    // Enum.IsDefined given a string tests member names exactly, including case, so
                    // only properties named exactly like a tag member get past this check.
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.StartIndex:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.StartIndex, (uint)obj.StartIndex);
                                break;
                            case SmartcardSettingsPropertyTag.EndIndex:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.EndIndex, (uint)obj.EndIndex);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }


        /// <summary>
        /// Reads a flat run of records into a list. Each record whose tag is a defined
        /// SmartcardSettingsPropertyTag value, whichever tag it is, becomes a new SmartCardSettings
        /// holding its payload as CardSerialNumber. An empty buffer gives an empty list. For
        /// example, two records with 4- and 7-byte payloads give two objects with serials of those
        /// lengths.
        /// </summary>
        internal static ICollection<ISmartCardSettings> DeserializeRevokedSmartcardCollection(byte[] buffer)
        {
            List<ISmartCardSettings> lstSmartcard = new List<ISmartCardSettings>();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tagType = TLVSerializer.ReadTag(reader);
                    // The tag byte is widened to int here, so it is checked against the enum's
                    // numeric values rather than its names.
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), (int)tagType))
                    {
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        ISmartCardSettings obj = new SmartCardSettings()
                        {
                            CardSerialNumber = payLoad
                        };
                        lstSmartcard.Add(obj);
                    }
                    else
                    {
                        // Undefined tags are skipped by moving the stream position past their
                        // payload without reading it, so the next record still starts in the right
                        // place. For example, an unknown tag with length 5 moves the position
                        // forward by 5.
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        reader.BaseStream.Position = (reader.BaseStream.Position + payLoadLength);
                    }
                }
            }
            return lstSmartcard;
        }
        /// <summary>
        /// Builds the CSN order request. ByteOrder and BitOrder are written as one byte each and
        /// CardSerialNumber as raw bytes, in property enumeration order; a null serial is passed to
        /// WriteTLV as is.
        /// </summary>
        internal static byte[] SerializeCSNByteOrderFetch(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    int order;
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.ByteOrder:
                                // Parsing the member's own name back into SmartcardOrder and
                                // casting gives its underlying number. The byte cast on the next
                                // line keeps only its low 8 bits, so the record's payload is a
                                // single byte.
                                order = (int)Enum.Parse(typeof(SmartcardOrder), obj.ByteOrder.ToString());
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.ByteOrder, (byte)order);
                                break;
                            case SmartcardSettingsPropertyTag.BitOrder:
                                order = (int)Enum.Parse(typeof(SmartcardOrder), obj.BitOrder.ToString());
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.BitOrder, (byte)order);
                                break;
                            case SmartcardSettingsPropertyTag.CardSerialNumber:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.CardSerialNumber, obj.CardSerialNumber);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Fills only ByteOrder and BitOrder from their records. Other tags, including a serial
        /// number, are read and discarded, and a repeated tag overwrites the earlier value.
        /// </summary>
        internal static ISmartCardSettings DeSerialzeCSNByteOrder(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                // Records are read until the buffer ends, however many the reply holds.
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.ByteOrder:
                            // Enum.Parse given the decimal text of the first payload byte, such as
                            // "1", returns the value 1 as a SmartcardOrder even when no member is
                            // named for it. An empty payload makes payLoad[0] throw
                            // IndexOutOfRangeException.
                            obj.ByteOrder = (SmartcardOrder)Enum.Parse(typeof(SmartcardOrder), payLoad[0].ToString());
                            break;
                        case SmartcardSettingsPropertyTag.BitOrder:
                            obj.BitOrder = (SmartcardOrder)Enum.Parse(typeof(SmartcardOrder), payLoad[0].ToString());
                            break;
                    }
                }
            }
            return obj;

        }

        /// <summary>
        /// Only the IsAutoUpdate record is used; any other records in the reply, such as key bytes,
        /// are read and dropped.
        /// </summary>
        internal static ISmartCardSettings DeserializeSmartcardKey(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch (TagName)
                    {
                        case (byte)SmartcardSettingsPropertyTag.IsAutoUpdate:
                            // BitConverter.ToBoolean looks only at the byte at offset 0 and
                            // returns true for any nonzero value, so 1 and 255 both read as true.
                            obj.IsAutoUpdate = BitConverter.ToBoolean(payLoad, 0);
                            break;
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Builds a set-key request from those of CurrentKey, OldKey, VerifyCurrentKey and
        /// MasterKey that are non-null and non-empty, plus IsAutoUpdate.
        /// </summary>
        internal static byte[] SerializeSetSmartcardKey(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.CurrentKey:
                                if (obj.CurrentKey == null || obj.CurrentKey.Length == 0)
                                    break;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.CurrentKey, obj.CurrentKey);
                                break;
                            case SmartcardSettingsPropertyTag.OldKey:
                                if (obj.OldKey == null || obj.OldKey.Length == 0)
                                    break;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.OldKey, obj.OldKey);
                                break;
                            case SmartcardSettingsPropertyTag.IsAutoUpdate:
                                // IsAutoUpdate has no skip condition. It is written as an int 1 or
                                // 0 whenever the property is found, so false is sent explicitly
                                // rather than left out.
                                int IsAutoUpdate = obj.IsAutoUpdate ? 1 : 0;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.IsAutoUpdate, IsAutoUpdate);
                                break;
                            case SmartcardSettingsPropertyTag.VerifyCurrentKey:
                                if (obj.VerifyCurrentKey == null || obj.VerifyCurrentKey.Length == 0)
                                    break;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.VerifyCurrentKey, obj.VerifyCurrentKey);
                                break;
                            // The guard is written the other way round from the key cases above
                            // but has the same effect: a null or empty MasterKey writes nothing.
                            case SmartcardSettingsPropertyTag.MasterKey:
                                if (obj.MasterKey != null && obj.MasterKey.Length != 0)
                                    TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.MasterKey, obj.MasterKey);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Writes the 1K and 4K layout arrays and their block counts, leaving out any array that is
        /// null or empty and any count of zero. The 16K-family layouts are written by
        /// SerializeIClassSmartCard.
        /// </summary>
        internal static byte[] SerializeSmartCardLayout(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.SmartCardLayoutFor1K:
                                if (obj.SmartCardLayoutFor1K == null || obj.SmartCardLayoutFor1K.Length == 0)
                                    break;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.SmartCardLayoutFor1K, obj.SmartCardLayoutFor1K);
                                break;
                            case SmartcardSettingsPropertyTag.TotalBlocksFor1KSmartCard:
                                // The count is a byte, so this check only excludes zero. For
                                // example, 64 is written as a one-byte record and 0 is not written
                                // at all.
                                if (obj.TotalBlocksFor1KSmartCard <= 0)
                                    break;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.TotalBlocksFor1KSmartCard, obj.TotalBlocksFor1KSmartCard);
                                break;
                            case SmartcardSettingsPropertyTag.SmartCardLayoutFor4K:
                                if (obj.SmartCardLayoutFor4K == null || obj.SmartCardLayoutFor4K.Length == 0)
                                    break;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.SmartCardLayoutFor4K, obj.SmartCardLayoutFor4K);
                                break;
                            case SmartcardSettingsPropertyTag.TotalBlocksFor4KSmartCard:
                                if (obj.TotalBlocksFor4KSmartCard > 0)
                                    TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.TotalBlocksFor4KSmartCard, obj.TotalBlocksFor4KSmartCard);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }



        /// <summary>
        /// Reverses SerializeSmartCardLayout. Layout payloads are stored as the read arrays and
        /// counts take payload[0], so a record missing from the reply leaves its property null or
        /// 0.
        /// </summary>
        internal static ISmartCardSettings DeserializeSmartCardLayout(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.SmartCardLayoutFor1K:
                            obj.SmartCardLayoutFor1K = payLoad;
                            break;
                        case SmartcardSettingsPropertyTag.TotalBlocksFor1KSmartCard:
                            obj.TotalBlocksFor1KSmartCard = payLoad[0];
                            break;
                        case SmartcardSettingsPropertyTag.SmartCardLayoutFor4K:
                            obj.SmartCardLayoutFor4K = payLoad;
                            break;
                        case SmartcardSettingsPropertyTag.TotalBlocksFor4KSmartCard:
                            obj.TotalBlocksFor4KSmartCard = payLoad[0];
                            break;
                    }
                }
            }
            return obj;
        }


        /// <summary>
        /// Wraps a single card type value as one int record and writes nothing else.
        /// </summary>
        internal static byte[] SerializeSmartCardType(int cardType)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // The explicit type argument makes the record carry the int form of the card type,
                // which DeSerialzeSmartcardSerialNumberRead and DeSerialzeSmartcardRead read back
                // with BitConverter.ToInt32.
                TLVSerializer.WriteTLV<int>(writer, (byte)SmartcardSettingsPropertyTag.CardType, cardType);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads CardType as a four-byte int and CardSerialNumber as raw bytes. A CardType payload
        /// shorter than four bytes makes BitConverter.ToInt32 throw.
        /// </summary>
        internal static ISmartCardSettings DeSerialzeSmartcardSerialNumberRead(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    // The rewrite happens before the switch, so the CardSerialNumber case below
                    // handles both tag values.
                    if (TagName == SmartcardSerialNumberTagId)
                        TagName = (byte)SmartcardSettingsPropertyTag.CardSerialNumber;
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.CardType:
                            obj.CardType = BitConverter.ToInt32(payLoad, 0);
                            break;
                        case SmartcardSettingsPropertyTag.CardSerialNumber:
                            obj.CardSerialNumber = payLoad;
                            break;
                    }
                }
            }
            return obj;

        }

        /// <summary>
        /// Works like the serial-number reader but without the tag rewrite. It also passes the
        /// UserRecordTag payload to SmartcardUserRecord, which parses it into UserRecord.
        /// </summary>
        internal static ISmartCardSettings DeSerialzeSmartcardRead(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.CardSerialNumber:
                            obj.CardSerialNumber = payLoad;
                            break;
                        case SmartcardSettingsPropertyTag.CardType:
                            obj.CardType = BitConverter.ToInt32(payLoad, 0);
                            break;
                        case SmartcardSettingsPropertyTag.UserRecordTag:

                            // The nested payload is handed over unchanged;
                            // SmartcardUserRecord.DeserializeUserRecordCollection alone decides
                            // how its inner bytes are read.
                            obj.UserRecord = SmartcardUserRecord.DeserializeUserRecordCollection(payLoad);
                            break;
                    }
                }
            }
            return obj;

        }

        /// <summary>
        /// Writes ApplicationID and FileSize as int records and FileID as a uint record. There are
        /// no skip conditions, so zero values are sent as well.
        /// </summary>
        internal static byte[] SerializeDESFireSmartCard(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.ApplicationID:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.ApplicationID, obj.ApplicationID);
                                break;
                            case SmartcardSettingsPropertyTag.FileID:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.FileID, obj.FileID);
                                break;
                            case SmartcardSettingsPropertyTag.FileSize:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.FileSize, obj.FileSize);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads the DESFire values back, each from the first four payload bytes through
        /// BitConverter, which uses the running machine's byte order. The types match the writer's:
        /// int, uint, int.
        /// </summary>
        internal static ISmartCardSettings DeserializeDESFireSmartCard(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.ApplicationID:
                            // BitConverter.ToInt32 throws if the payload has fewer than four bytes
                            // from offset 0.
                            obj.ApplicationID = BitConverter.ToInt32(payLoad, 0);
                            break;
                        case SmartcardSettingsPropertyTag.FileID:
                            // FileID is read as the full uint that was written.
                            obj.FileID = BitConverter.ToUInt32(payLoad, 0);
                            break;
                        case SmartcardSettingsPropertyTag.FileSize:
                            obj.FileSize = BitConverter.ToInt32(payLoad, 0);
                            break;

                    }
                }
            }
            return obj;
        }



        /// <summary>
        /// Writes the three iClass layout arrays and their block counts with no null or zero
        /// checks, so each matched property produces a record even when it is empty or zero.
        /// </summary>
        internal static byte[] SerializeIClassSmartCard(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.SmartCardLayoutFor16K:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.SmartCardLayoutFor16K, obj.SmartCardLayoutFor16K);
                                break;
                            case SmartcardSettingsPropertyTag.TotalBlocksFor16KSmartCard:
                                // The cast chooses the WriteTLV overload, so each count's record
                                // width follows its cast type: int for the 16K and 1616K counts
                                // and uint for 162K, not the byte the property holds.
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.TotalBlocksFor16KSmartCard, (int)obj.TotalBlocksFor16KSmartCard);
                                break;
                            case SmartcardSettingsPropertyTag.SmartCardLayoutFor162K:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.SmartCardLayoutFor162K, obj.SmartCardLayoutFor162K);
                                break;
                            case SmartcardSettingsPropertyTag.TotalBlocksFor162KSmartCard:
                                // This count goes out as uint while its two siblings go out as
                                // int; DeserializeIClassSmartCard reads all three the same way,
                                // from the first payload byte only.
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.TotalBlocksFor162KSmartCard, (uint)obj.TotalBlocksFor162KSmartCard);
                                break;
                            case SmartcardSettingsPropertyTag.SmartCardLayoutFor1616K:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.SmartCardLayoutFor1616K, obj.SmartCardLayoutFor1616K);
                                break;
                            case SmartcardSettingsPropertyTag.TotalBlocksFor1616KSmartCard:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.TotalBlocksFor1616KSmartCard, (int)obj.TotalBlocksFor1616KSmartCard);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Layout records keep their payload array. Each count takes only payload[0], the first
        /// byte of whatever width the writer used.
        /// </summary>
        internal static ISmartCardSettings DeserializeIClassSmartCard(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.SmartCardLayoutFor16K:
                            obj.SmartCardLayoutFor16K =payLoad;
                            break;
                        case SmartcardSettingsPropertyTag.TotalBlocksFor16KSmartCard:
                            // A count payload that arrives empty makes payLoad[0] throw
                            // IndexOutOfRangeException.
                            obj.TotalBlocksFor16KSmartCard= payLoad[0];
                            break;
                        case SmartcardSettingsPropertyTag.SmartCardLayoutFor162K:
                            obj.SmartCardLayoutFor162K=payLoad;
                            break;
                        case SmartcardSettingsPropertyTag.TotalBlocksFor162KSmartCard:
                            obj.TotalBlocksFor162KSmartCard= payLoad[0];
                            break;
                        case SmartcardSettingsPropertyTag.SmartCardLayoutFor1616K:
                            obj.SmartCardLayoutFor1616K = payLoad;
                            break;
                        case SmartcardSettingsPropertyTag.TotalBlocksFor1616KSmartCard:
                            obj.TotalBlocksFor1616KSmartCard= payLoad[0];
                            break;
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Emits IsAutoUpdate and IsKeyEncryption as int 1 or 0 and KeyType as its int value, for
        /// whichever of those property names the runtime type has.
        /// </summary>
        internal static byte[] SerializeSmartCardKeySettings(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.IsAutoUpdate:
                                int IsAutoUpdate = obj.IsAutoUpdate ? 1 : 0;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.IsAutoUpdate, IsAutoUpdate);
                                break;
                            case SmartcardSettingsPropertyTag.KeyType:
                                // KeyType goes out as the enum's int value.
                                // DeserializeSmartCardKeySettings casts the read int straight back
                                // without checking that the value is defined.
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.KeyType, (int)obj.KeyType);
                                break;
                            case SmartcardSettingsPropertyTag.IsKeyEncryption:
                                int isKeyEncryption= obj.IsKeyEncryption ? 1 : 0;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.IsKeyEncryption, isKeyEncryption);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reverses SerializeSmartCardKeySettings. The booleans read any nonzero first byte as
        /// true, and KeyType takes the first four payload bytes as an int.
        /// </summary>
        internal static ISmartCardSettings DeserializeSmartCardKeySettings(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.IsAutoUpdate:
                            {
                                obj.IsAutoUpdate = BitConverter.ToBoolean(payLoad, 0);
                            }
                            break;
                        case SmartcardSettingsPropertyTag.KeyType:
                            {
                                obj.KeyType = (SmartCardKeyType) BitConverter.ToInt32(payLoad, 0);
                            }
                            break;
                        case SmartcardSettingsPropertyTag.IsKeyEncryption:
                            {
                                obj.IsKeyEncryption=BitConverter.ToBoolean(payLoad, 0);
                            }
                            break;
                    }
                }
            }
            return obj;
        }


        /// <summary>
        /// Sends SmartCardPreferences as raw bytes with no null or empty check, whenever a property
        /// by that name is found.
        /// </summary>
        internal static byte[] SerializeSmartCardPreferences(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.SmartCardPreferences:
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.SmartCardPreferences, obj.SmartCardPreferences);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns the preferences payload unchanged. A reply without that tag leaves
        /// SmartCardPreferences null.
        /// </summary>
        internal static ISmartCardSettings DeserializeSmartCardPreferences(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.SmartCardPreferences:
                            obj.SmartCardPreferences = payLoad;
                            break;
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Sends the PACS flag as an int 1 or 0, so false is written explicitly.
        /// </summary>
        internal static byte[] SerializeSmartCardPACS(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                foreach (PropertyInfo info in properties)
                {
                    if (Enum.IsDefined(typeof(SmartcardSettingsPropertyTag), info.Name))
                    {
                        SmartcardSettingsPropertyTag tag = (SmartcardSettingsPropertyTag)Enum.Parse(typeof(SmartcardSettingsPropertyTag), info.Name);
                        switch (tag)
                        {
                            case SmartcardSettingsPropertyTag.SmartCardPACS:
                                int isPACSCard = obj.SmartCardPACS ? 1 : 0;
                                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.SmartCardPACS, isPACSCard);
                                break;
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads the PACS flag from the first payload byte; any nonzero byte means true, and a
        /// missing record leaves it false.
        /// </summary>
        internal static ISmartCardSettings DeserializeSmartCardPACS(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (true)
                {
                    if (reader.BaseStream.Length == reader.BaseStream.Position)
                        break;
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.SmartCardPACS:
                            obj.SmartCardPACS = BitConverter.ToBoolean(payLoad, 0);
                            break;
                    }
                }
            }
            return obj;
        }


        /// <summary>
        /// Writes exactly one HIDDisabled record, read through the interface property instead of
        /// the name-matching loop, so it does not depend on the runtime type's property names.
        /// </summary>
        internal static byte[] SerializeSmartCardHIDDisabled(ISmartCardSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // The byte cast keeps only the low 8 bits of the enum's value, and
                // DeserializeHIDDisabled rebuilds the value from that one byte.
                TLVSerializer.WriteTLV(writer, (byte)SmartcardSettingsPropertyTag.HIDDisabled, (byte)obj.HIDDisabled);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Loops until the buffer is used up. Every record is read, and the last HIDDisabled record
        /// wins.
        /// </summary>
        internal static ISmartCardSettings DeserializeHIDDisabled(byte[] buffer)
        {
            SmartCardSettings obj = new SmartCardSettings();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length > reader.BaseStream.Position)
                {
                    byte TagName = TLVSerializer.ReadTag(reader);
                    int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                    switch ((SmartcardSettingsPropertyTag)TagName)
                    {
                        case SmartcardSettingsPropertyTag.HIDDisabled:
                            // As with the order fields, the first payload byte is parsed by its
                            // decimal text, so a byte with no named member still becomes that raw
                            // SmartcardHFProtocol value. An empty payload throws.
                            obj.HIDDisabled = (SmartcardHFProtocol)Enum.Parse(typeof(SmartcardHFProtocol), payLoad[0].ToString());
                            break;
                    }
                }
            }
            return obj;
        }

        #endregion Serializer
    }
}
