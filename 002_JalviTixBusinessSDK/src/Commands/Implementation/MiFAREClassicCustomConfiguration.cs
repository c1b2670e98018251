/*
 * Converts the custom configuration (Status, DataToRead and HasWiegandData) to and from a
 * tag-length-value byte buffer built with TLVSerializer. Serialize emits one record per property
 * in a fixed order. Deserialize walks the records until the buffer ends and matches each tag to a
 * property, so the order of records does not matter when reading.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class MiFAREClassicCustomConfiguration : IMiFAREClassicCustomConfiguration
    {
        public bool Status { get; set; }
        public byte DataToRead { get; set; }
        public bool HasWiegandData { get; set; }

        internal static byte[] Serialize(IMiFAREClassicCustomConfiguration configuration)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    // Deserialize reads each of these three records back from payload byte 0 only,
                    // so every record it accepts must carry at least one payload byte.
                    TLVSerializer.WriteTLV(writer, (byte)MiFAREClassicCustomConfigurationPropertyTag.Status, configuration.Status);
                    TLVSerializer.WriteTLV(writer, (byte)MiFAREClassicCustomConfigurationPropertyTag.DataToRead, configuration.DataToRead);
                    TLVSerializer.WriteTLV(writer, (byte)MiFAREClassicCustomConfigurationPropertyTag.HasWiegandData, configuration.HasWiegandData);
                }

                // ToArray runs after the writer's using block has disposed the writer and closed
                // the MemoryStream; MemoryStream.ToArray still returns the written bytes of a
                // closed stream.
                return ms.ToArray();
            }
        }

        internal static IMiFAREClassicCustomConfiguration Deserialize(byte[] buffer)
        {
            IMiFAREClassicCustomConfiguration result = new MiFAREClassicCustomConfiguration();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Reads tag, then length, then payload, until the position reaches the end. An
                    // empty buffer skips the loop and returns Status false, DataToRead 0 and
                    // HasWiegandData false. A tag outside the switch has its payload consumed and
                    // dropped, and a repeated tag overwrites the earlier value.
                    while (ms.Length != ms.Position)
                    {
                        MiFAREClassicCustomConfigurationPropertyTag tag = (MiFAREClassicCustomConfigurationPropertyTag)TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        switch (tag)
                        {
                            case MiFAREClassicCustomConfigurationPropertyTag.Status:
                                // Convert.ToBoolean on a byte is true for any nonzero value, so a
                                // payload byte of 0x02 reads as true; bytes after the first are
                                // ignored.
                                result.Status = Convert.ToBoolean(payLoad[0]);
                                break;
                            case MiFAREClassicCustomConfigurationPropertyTag.DataToRead:
                                result.DataToRead = payLoad[0];
                                break;
                            case MiFAREClassicCustomConfigurationPropertyTag.HasWiegandData:
                                result.HasWiegandData = Convert.ToBoolean(payLoad[0]);
                                break;
                        }
                    }
                    return result;
                }
            }
        }
    }
}
