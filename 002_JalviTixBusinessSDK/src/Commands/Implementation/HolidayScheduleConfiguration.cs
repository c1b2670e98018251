/*
 * Serializes a holiday schedule configuration (number, status, name and a list of holiday
 * entries), and lists of such configurations, into nested tag-length-value buffers. Each holiday
 * entry is encoded by HolidaySchedule.Serialize and stored as the payload of its own
 * HolidaySchedules record, one record per entry. Deserialize passes each such payload back to
 * HolidaySchedule.Deserialize. The collection methods add one more layer: every configuration
 * buffer becomes the payload of a record with tag 1, and only records with that tag are read back.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Holds the values that Serialize reads and Deserialize fills; it has no logic of its own.
    /// </summary>
    internal class HolidayScheduleConfiguration : IHolidayScheduleConfiguration
    {
        public byte ScheduleNo { get; set; }

        public bool ScheduleStatus { get; set; }

        public string ScheduleName { get; set; }

        public ICollection<IHolidaySchedule> HolidaySchedules { get; set; }

        /// <summary>
        /// Serialize method
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal static byte[] Serialize(IHolidayScheduleConfiguration obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // ScheduleNo is widened to uint and ScheduleStatus sent as a 0 or 1 uint.
                    // Deserialize takes ScheduleNo from the first payload byte, and reads
                    // ScheduleStatus with BitConverter.ToBoolean, which is true for any nonzero
                    // first byte.
                    bw.WriteTLV(id: (byte)HolidayScheduleConfigurationPropertyTag.ScheduleNo, value: (uint)obj.ScheduleNo);
                    bw.WriteTLV(id: (byte)HolidayScheduleConfigurationPropertyTag.ScheduleStatus, value: Convert.ToUInt32(obj.ScheduleStatus));
                    bw.WriteTLV(id: (byte)HolidayScheduleConfigurationPropertyTag.ScheduleName, value: obj.ScheduleName);
                    // A null or empty list writes no HolidaySchedules records, so after a round
                    // trip the list comes back null rather than empty.
                    if (obj.HolidaySchedules != null && obj.HolidaySchedules.Count > 0)
                    {
                        foreach (var schedule in obj.HolidaySchedules)
                        {
                            var data = HolidaySchedule.Serialize(schedule);
                            // The same tag repeats once per entry. Records follow the collection's
                            // enumeration order, and Deserialize appends them in that order.
                            bw.WriteTLV(id: (byte)HolidayScheduleConfigurationPropertyTag.HolidaySchedules, value: data);
                        }
                    }
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Deserialization method
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        internal static IHolidayScheduleConfiguration Deserialize(byte[] buffer)
        {
            HolidayScheduleConfiguration obj = new HolidayScheduleConfiguration();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int payLoadLength = br.ReadPayLoadLength();
                        byte[] payLoad = br.ReadPayLoad(payLoadLength);

                        switch (tag)
                        {
                            case (byte)HolidayScheduleConfigurationPropertyTag.ScheduleNo:
                                obj.ScheduleNo = payLoad[0];
                                break;
                            case (byte)HolidayScheduleConfigurationPropertyTag.ScheduleStatus:
                                obj.ScheduleStatus = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case (byte)HolidayScheduleConfigurationPropertyTag.ScheduleName:
                                obj.ScheduleName = Encoding.UTF8.GetString(payLoad);
                                break;
                            case (byte)HolidayScheduleConfigurationPropertyTag.HolidaySchedules:
                                // The list is created on the first HolidaySchedules record.
                                if (obj.HolidaySchedules == null)
                                {
                                    obj.HolidaySchedules = new List<IHolidaySchedule>();
                                }

                                obj.HolidaySchedules.Add(HolidaySchedule.Deserialize(payLoad));
                                break;

                        }
                    }
                }

            }

            return obj;
        }

        public static byte[] SerializeCollection(IEnumerable<IHolidayScheduleConfiguration> collection)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // A null collection throws when foreach starts; an empty one yields an empty
                    // array.
                    foreach (var command in collection)
                    {
                        var data = HolidayScheduleConfiguration.Serialize(command);
                        // Tag 1 wraps each configuration; DeserializeCollection keeps only records
                        // with this tag.
                        bw.WriteTLV((byte)1, data);
                    }
                }

                return ms.ToArray();
            }
        }

        public static ICollection<IHolidayScheduleConfiguration> DeserializeCollection(byte[] buffer)
        {
            List<IHolidayScheduleConfiguration> commands = new List<IHolidayScheduleConfiguration>();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int payLoadLength = br.ReadPayLoadLength();
                        byte[] payLoad = br.ReadPayLoad(payLoadLength);

                        // A record is kept only if its tag is 1 and 1 is a defined
                        // HolidayScheduleConfigurationPropertyTag value. Any other record is read
                        // past and dropped.
                        if (Enum.IsDefined(typeof(HolidayScheduleConfigurationPropertyTag), (int)tag) && tag == 1)
                        {
                            commands.Add(HolidayScheduleConfiguration.Deserialize(payLoad));
                        }
                    }
                }

            }

            return commands;
        }
    }
}
