/*
 * Holds a list of job codes and converts it to and from a TLV buffer in which each job code is
 * wrapped as the payload of its own JobCodeMainTag record. Reading and writing the inner records
 * is handed to JobCode.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class JobcodeSettings : IJobcodeSettings
    {
        public List<IJobcode> JobCodeList { get; set; }

        internal static byte[] SerializeJobcodeSettings(IJobcodeSettings obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    // A null or empty list writes nothing and yields a zero-length array.
                    if (obj.JobCodeList != null && obj.JobCodeList.Count > 0)
                    {
                        foreach (var jobCode in obj.JobCodeList)
                        {
                            // Each job code is first serialized on its own, and that whole buffer
                            // then becomes one outer record, so two codes give two outer records.
                            var jobCodeBuffer = JobCode.SearializeJobCode(jobCode);
                            TLVSerializer.WriteTLV(writer, (byte)JobCodePropertyTag.JobCodeMainTag, jobCodeBuffer);
                        }
                    }

                }
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// The tag is checked against JobCodePropertyTag but then parsed as
        /// JobcodeSettingsPropertyTag from its decimal string. A defined tag other than
        /// JobCodeMainTag has its length and payload read and discarded.
        /// </summary>
        internal static IJobcodeSettings DesirializeJobcodeSettings(byte[] buffer)
        {
            // The list is created up front, so the result is never null and is empty for an empty
            // buffer.
            var tmp = new JobcodeSettings() { JobCodeList = new List<IJobcode>() };
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(memoryStream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        if (System.Enum.IsDefined(typeof(JobCodePropertyTag), (int)tag))
                        {
                            if (System.Enum.IsDefined(typeof(JobCodePropertyTag), (int)tag) == true)
                            {
                                // Parsing the decimal text of the tag gives the same
                                // JobCodePropertyTag value that a direct cast would.
                                var propert = (JobCodePropertyTag)System.Enum.Parse(typeof(JobCodePropertyTag), tag.ToString());
                                switch (propert)
                                {
                                    case JobCodePropertyTag.JobCodeMainTag:
                                        var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                                        // The wrapped payload holds the id and name records of one
                                        // job code.
                                        var jobcode = JobCode.DeserializeJobCode(TLVSerializer.ReadPayLoad(reader, payLoadLength));
                                        tmp.JobCodeList.Add(jobcode);
                                        break;
                                    default:
                                        TLVSerializer.ReadPayLoad(reader, TLVSerializer.ReadPayLoadLength(reader));
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Tags outside JobCodePropertyTag are skipped by moving Position past
                            // their payload.
                            var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position += payLoadLength;
                        }
                    }
                }
                return tmp;
            }
        }
    }
}
