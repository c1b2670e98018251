/*
 * Converts threat level definitions (Id, Name, AccessRuleId) to and from TLVSerializer
 * tag-length-value buffers, either one at a time or as a list. A list is nested TLV: Serialize
 * turns each definition into its own buffer, and that buffer becomes the payload of one
 * ThreatLevels record. Deserialize_list reverses this by passing each such payload to Deserialize.
 * The tags come from ThreatLevelSchedulePropertyTag, and ThreatLevelSchedule calls Serialize and
 * Deserialize here to embed definitions in its details buffer.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class ThreatLevelDefinition : IThreatLevelDefinition
    {
        public byte Id { get; set; }
        public string Name { get; set; }
        public byte AccessRuleId { get; set; }

        public static byte[] Serialize(IThreatLevelDefinition threatLevelDefinition)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    // Writes three records in Id, Name, AccessRuleId order. Deserialize reads Id
                    // and AccessRuleId from payload byte 0 and decodes Name as UTF-8 text.
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.Id, threatLevelDefinition.Id);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.Name, threatLevelDefinition.Name);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.AccessRuleId, threatLevelDefinition.AccessRuleId);
                }

                // ToArray is called after the writer has been disposed, which closes the stream;
                // MemoryStream.ToArray still returns the contents of a closed stream.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Example: two definitions give a buffer of two ThreatLevels records, each wrapping a
        /// three-record inner buffer. A null collection throws NullReferenceException at the
        /// foreach, and an empty one returns an empty array.
        /// </summary>
        internal static byte[] Serialize_List(ICollection<IThreatLevelDefinition> threatLevelDefinitions)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    foreach (IThreatLevelDefinition threatLevelDefinition in threatLevelDefinitions)
                    {
                        byte[] buffer = Serialize(threatLevelDefinition);
                        TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThreatLevels, buffer);
                    };
                }

                return ms.ToArray();
            }
        }

        public static IThreatLevelDefinition Deserialize(byte[] buffer)
        {
            IThreatLevelDefinition result = new ThreatLevelDefinition();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Reads tag, length and payload per pass until the buffer ends. An empty
                    // buffer returns a definition with Id 0, Name null and AccessRuleId 0. Unknown
                    // tags are consumed and ignored, and a repeated tag keeps its last value.
                    while (ms.Length != ms.Position)
                    {
                        ThreatLevelSchedulePropertyTag tag = (ThreatLevelSchedulePropertyTag)TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        switch (tag)
                        {
                            case ThreatLevelSchedulePropertyTag.Id:
                                result.Id = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.Name:
                                // The whole payload is decoded as UTF-8, so a zero-length payload
                                // gives an empty string rather than null. Name stays null only
                                // when no Name record is present.
                                result.Name = Encoding.UTF8.GetString(payLoad);
                                break;
                            case ThreatLevelSchedulePropertyTag.AccessRuleId:
                                result.AccessRuleId = payLoad[0];
                                break;
                        }
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Records with any tag other than ThreatLevels are read past and dropped, so only the
        /// wrapped definitions come back, in buffer order. An empty buffer gives an empty list,
        /// never null.
        /// </summary>
        public static ICollection<IThreatLevelDefinition> Deserialize_list(byte[] buffer)
        {
            ICollection<IThreatLevelDefinition> result = new List<IThreatLevelDefinition>();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {

                    while (ms.Length != ms.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        if(tag == (byte)ThreatLevelSchedulePropertyTag.ThreatLevels)
                        {
                            result.Add(Deserialize(payLoad));
                        }
                    }
                }
            }
            return result;
        }
    }
}
