/*
 * Converts GPIO-to-threat-level pairs to and from a nested tag-length-value byte format.
 * Serialize_GPIO encodes one entry as a Number record followed by a ThreatLevelId record.
 * Serialize_GPIOList wraps each of those blocks in an outer GPIOLevels record and writes the
 * blocks back to back. Deserialize_GPIOList walks the outer records and passes each payload to
 * Deserialize_GPIO. The two reader methods must therefore stay paired with the two writer methods
 * and use the same ThreatLevelSchedulePropertyTag values.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class GPIOThreatLevel : IGPIOThreatLevel
    {
        public byte Number { get; set; }
        public byte ThreatLevelId { get; set; }

        /// <summary>
        /// The collection must not be null, because foreach over null throws; an empty collection
        /// gives an empty array. Two entries give two GPIOLevels records in enumeration order, and
        /// each record holds its own Number and ThreatLevelId records.
        /// </summary>
        public static byte[] Serialize_GPIOList(ICollection<IGPIOThreatLevel> gPIOThreatLevels)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    foreach (var item in gPIOThreatLevels)
                    {
                        byte[] bb = Serialize_GPIO(item);
                        TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.GPIOLevels, bb);
                    }
                }
                // ToArray runs after the writer's using block ends, so the writer has already
                // flushed. MemoryStream.ToArray still works on a closed stream.
                return stream.ToArray();
            }
        }

        public static byte[] Serialize_GPIO(IGPIOThreatLevel gPIOThreatLevel)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.Number, gPIOThreatLevel.Number);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThreatLevelId, gPIOThreatLevel.ThreatLevelId);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A record with any tag other than GPIOLevels is read in full and then dropped, which
        /// keeps the reader on the start of the next record. An empty buffer yields an empty list.
        /// </summary>
        public static ICollection<IGPIOThreatLevel> Deserialize_GPIOList(byte[] buffer)
        {
            List<IGPIOThreatLevel> list = new List<IGPIOThreatLevel>();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payloadValueCheck = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch (tag)
                        {
                            case (byte)ThreatLevelSchedulePropertyTag.GPIOLevels:
                                list.Add(Deserialize_GPIO(payloadValueCheck));
                                break;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Both fields keep only the first payload byte, so a zero-length payload for either tag
        /// throws. A tag that is absent leaves its field at 0, and a repeated tag keeps the last
        /// value read.
        /// </summary>
        public static IGPIOThreatLevel Deserialize_GPIO(byte[] buffer)
        {
            IGPIOThreatLevel gPIOThreatLevel = new GPIOThreatLevel();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (stream.Length != stream.Position)
                    {
                        ThreatLevelSchedulePropertyTag tag = (ThreatLevelSchedulePropertyTag)TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        switch (tag)
                        {
                            case ThreatLevelSchedulePropertyTag.Number:
                                gPIOThreatLevel.Number = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.ThreatLevelId:
                                gPIOThreatLevel.ThreatLevelId = payLoad[0];
                                break;
                        }
                    }
                }
            }
            return gPIOThreatLevel;
        }
    }
}
