/*
 * Holds one job code, a numeric id with an optional name, and turns it into a TLV buffer and back.
 * JobcodeSettings calls SearializeJobCode for each element of its list and DeserializeJobCode for
 * each wrapped record in a reply.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class JobCode : IJobcode
    {
        public uint JobCodeId { get; set; }
        public string JobCodeName { get; set; }

        internal static byte[] SearializeJobCode(IJobcode obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    // The id is always written through the uint overload. The name follows only
                    // when it is non-empty, so null and empty names are both left out, and a round
                    // trip turns an empty name into null.
                    TLVSerializer.WriteTLV(writer, (byte)JobCodePropertyTag.JobCodeId, obj.JobCodeId);
                    if (!string.IsNullOrEmpty(obj.JobCodeName))
                    {
                        TLVSerializer.WriteTLV(writer, (byte)JobCodePropertyTag.JobCodeName, obj.JobCodeName);
                    }
                }
                // ToArray runs after the writer has closed the stream; a MemoryStream still
                // returns its bytes once closed.
                return memoryStream.ToArray();
            }
        }

        internal static IJobcode DeserializeJobCode(byte[] buffer)
        {
            var jobCodeSettings = new JobCode();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(memoryStream))
                {

                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        // Tags other than the id and the name are ignored, and a repeated tag
                        // overwrites the earlier value.
                        switch ((JobCodePropertyTag)tag)
                        {
                            case JobCodePropertyTag.JobCodeId:
                                jobCodeSettings.JobCodeId = System.BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case JobCodePropertyTag.JobCodeName:
                                jobCodeSettings.JobCodeName = System.Text.Encoding.UTF8.GetString(payLoad);
                                break;
                        }
                    }
                }
                return jobCodeSettings;
            }
        }
    }
}
