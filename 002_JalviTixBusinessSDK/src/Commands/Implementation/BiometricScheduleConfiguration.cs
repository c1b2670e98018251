/*
 * Packs a biometric on/off value and a list of day schedules into one tag-length-value buffer, and
 * unpacks it again. Each schedule is first serialized by BiometricSchedule.Serialize and then
 * written whole as the payload of a BiometricSchedules record. The outer buffer therefore holds
 * one status record followed by one nested record per schedule. Deserialize reverses this by
 * passing each nested payload back to BiometricSchedule.Deserialize.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class BiometricScheduleConfiguration : IBiometricScheduleConfiguration
    {
        public uint IsBiometricScheduleEnabled { get; set; }
        public ICollection<IBiometricSchedule> BiometricSchedules { get; set; }

        public static byte[] Serialize(IBiometricScheduleConfiguration obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The status record is always written, even when no schedules follow.
                    TLVSerializer.WriteTLV(writer, (byte)BiometricScheduleConfigurationPropertyTag.BiometricStatus, obj.IsBiometricScheduleEnabled);

                    // A null or empty collection writes no schedule records, and Deserialize reads
                    // that back as a null BiometricSchedules, not an empty list.
                    if (obj.BiometricSchedules != null && obj.BiometricSchedules.Count > 0)
                    {
                        foreach (var item in obj.BiometricSchedules)
                        {
                            // A null item reaches BiometricSchedule.Serialize, which reads its
                            // properties, so every item in the collection must be non-null.
                            var payload = BiometricSchedule.Serialize(item);
                            TLVSerializer.WriteTLV(writer, (byte)BiometricScheduleConfigurationPropertyTag.BiometricSchedules, payload);
                        }
                    }
                }

                return stream.ToArray();
            }
        }

        public static IBiometricScheduleConfiguration Deserialize(byte[] buffer)
        {
            BiometricScheduleConfiguration dto = new BiometricScheduleConfiguration();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((BiometricScheduleConfigurationPropertyTag)tag)
                        {
                            case BiometricScheduleConfigurationPropertyTag.BiometricStatus:
                                // Only the first payload byte is assigned to the uint status.
                                dto.IsBiometricScheduleEnabled = payload[0];
                                break;
                            case BiometricScheduleConfigurationPropertyTag.BiometricSchedules:
                                // The list is created on the first schedule record, so schedules
                                // are appended in the order they appear in the buffer.
                                if (dto.BiometricSchedules == null)
                                {
                                    dto.BiometricSchedules = new List<IBiometricSchedule>();
                                }
                                IBiometricSchedule dayproperty = BiometricSchedule.Deserialize(payload);
                                dto.BiometricSchedules.Add(dayproperty);
                                break;
                        }
                    }
                }
            }

            return dto;
        }
    }
}
