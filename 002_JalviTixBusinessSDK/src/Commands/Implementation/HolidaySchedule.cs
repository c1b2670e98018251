/*
 * Converts one holiday schedule entry to and from a tag-length-value buffer: its number, name,
 * start and end day and month, daily start and end time, and a status flag. Serialize writes every
 * field in a fixed order, packing each numeric field into a single byte and the status into an
 * unsigned integer. Deserialize walks the records and sets the field for each tag it knows,
 * leaving the rest at their defaults. HolidayScheduleConfiguration nests these buffers inside its
 * own records.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Holds the values that Serialize reads and Deserialize fills; none of them is range-checked
    /// here.
    /// </summary>
    internal class HolidaySchedule : IHolidaySchedule
    {
        public int HolidayNo { get; set; }

        public string HolidayName { get; set; }

        public int HolidayStartDay { get; set; }

        public int HolidayStartMonth { get; set; }

        public int HolidayEndDay { get; set; }

        public int HolidayEndMonth { get; set; }

        public int ScheduleStartHr { get; set; }

        public int ScheduleStartMinute { get; set; }

        public int ScheduleEndHr { get; set; }

        public int ScheduleEndMinute { get; set; }

        public bool DayStatus { get; set; }

        /// <summary>
        /// Serialize method
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static byte[] Serialize(IHolidaySchedule obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {

                    // Each int field is cast to byte, which in an unchecked context keeps only the
                    // low 8 bits. Values must fit 0–255 to survive a round trip: 300 goes out as
                    // 44 and comes back as 44.
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.HolidayNo, value: (byte)obj.HolidayNo);
                    // HolidayName is passed as a string, and Deserialize decodes the payload as
                    // UTF-8.
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.HolidayName, value: obj.HolidayName);
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.HolidayStartDay, value: (byte)obj.HolidayStartDay);
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.HolidayStartMonth, value: (byte)obj.HolidayStartMonth);
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.HolidayEndDay, value: (byte)obj.HolidayEndDay);
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.HolidayEndMonth, value: (byte)obj.HolidayEndMonth);
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.ScheduleStartHr, value: (byte)obj.ScheduleStartHr);
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.ScheduleStartMinute, value: (byte)obj.ScheduleStartMinute);
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.ScheduleEndHr, value: (byte)obj.ScheduleEndHr);
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.ScheduleEndMinute, value: (byte)obj.ScheduleEndMinute);
                    // DayStatus goes out as a uint of 0 or 1 rather than a byte, and Deserialize
                    // reads it back with ToUInt32, so both sides must agree on this width.
                    bw.WriteTLV(id: (byte)HolidaySchedulePropertyTag.DayStatus, value: Convert.ToUInt32(obj.DayStatus));
                }

                // Disposing the writer closes the stream, but MemoryStream.ToArray still returns
                // the written bytes after close.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Deserialization method
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static IHolidaySchedule Deserialize(byte[] buffer)
        {
            // Fields whose tag never appears keep their defaults: 0 for the numbers, null for the
            // name and false for DayStatus.
            IHolidaySchedule obj = new HolidaySchedule();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Reads one complete record per pass until the stream position equals its
                    // length; an empty buffer gives the default object.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int payLoadLength = br.ReadPayLoadLength();
                        byte[] payLoad = br.ReadPayLoad(payLoadLength);

                        // Tags with no case are skipped; their payload is already consumed, so the
                        // next record still lines up.
                        switch (tag)
                        {
                            case (byte)HolidaySchedulePropertyTag.HolidayNo:
                                // The byte-sized fields read only payLoad[0] and widen it to int,
                                // so any further payload bytes are ignored.
                                obj.HolidayNo = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.HolidayName:
                                obj.HolidayName = Encoding.UTF8.GetString(payLoad);
                                break;
                            case (byte)HolidaySchedulePropertyTag.HolidayStartDay:
                                obj.HolidayStartDay = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.HolidayStartMonth:
                                obj.HolidayStartMonth = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.HolidayEndDay:
                                obj.HolidayEndDay = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.HolidayEndMonth:
                                obj.HolidayEndMonth = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.ScheduleStartHr:
                                obj.ScheduleStartHr = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.ScheduleStartMinute:
                                obj.ScheduleStartMinute = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.ScheduleEndHr:
                                obj.ScheduleEndHr = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.ScheduleEndMinute:
                                obj.ScheduleEndMinute = (int)payLoad[0];
                                break;
                            case (byte)HolidaySchedulePropertyTag.DayStatus:
                                // Any nonzero uint becomes true. A payload of 2 reads as true, and
                                // Serialize would then send it back as 1.
                                obj.DayStatus = Convert.ToBoolean(BitConverter.ToUInt32(payLoad, 0));
                                break;
                        }
                    }
                }
            }

            return obj;
        }
    }
}
