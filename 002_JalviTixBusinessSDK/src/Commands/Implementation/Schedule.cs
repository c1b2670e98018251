/*
 * Holds a work schedule, with its weekly rules and its list of shift slots, and converts it to and
 * from tagged byte entries. SerializeScheduleRecord writes one entry per field, then one nested
 * entry per shift built by ShiftSchedule.Serialize. SerializeScheduleRecordList wraps each record
 * in its own entry to form a list. On the read side, DeserializeScheduleCollection splits a list
 * into records and hands each to DeserializeSchedule, which passes each shift payload back to
 * ShiftSchedule.DeSerialzeShiftSchedule. All the methods are static and work on their own streams.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class Schedule : ISchedule
    {
        public int ScheduleId
        {
            get; set;
        }

        public string ScheduleName
        {
            get; set;
        }

        public int ErrorCode
        {
            get; set;
        }

        public DateTime  StartDate
        {
            get; set;
        }

        /// <summary>
        /// Stays null on a decoded schedule that carried no shift entries, because
        /// DeserializeSchedule creates the list only when the first one arrives.
        /// </summary>
        public ICollection<IShiftSchedule> Shifts { get; set; }

        /// <summary>
        /// DeserializeSchedule keeps only the first payload byte of DayOff1 and DayOff2, so only
        /// that byte's value comes back after a round trip.
        /// </summary>
        public int DayOff1 { get; set; }
        public int DayOff2 { get; set; }
        public bool Week1 { get; set; }
        public bool Week2 { get; set; }
        public bool Week3 { get; set; }

        public bool Week4
        {
            get; set;
        }

        public bool Week5
        {
            get; set;
        }

        public bool Last
        {
            get; set;
        }

        public bool DenyOnWeekoff
        {
            get; set;
        }

        public bool DenyOnHoliday
        {
            get; set;
        }

        /// <summary>
        /// Scalar fields come first and shifts last. The reader matches by tag, so only the nesting
        /// matters to it. The returned bytes are one schedule's payload, which
        /// SerializeScheduleRecordList wraps in an entry of its own.
        /// </summary>
        internal static byte[] SerializeScheduleRecord(ISchedule obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.ScheduleId, obj.ScheduleId);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.ScheduleName, obj.ScheduleName);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.StartDate, obj.StartDate);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.DayOff1, obj.DayOff1);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.DayOff2, obj.DayOff2);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.DenyOnHoliday, obj.DenyOnHoliday);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.DenyOnWeekoff, obj.DenyOnWeekoff);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.Week1, obj.Week1);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.Week2, obj.Week2);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.Week3, obj.Week3);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.Week4, obj.Week4);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.Week5, obj.Week5);
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.Last, obj.Last);


                    // ErrorCode is written as 0 whatever obj.ErrorCode holds.
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.ErrorCode, 0);
                    // With a null or empty Shifts, no Shifts entry is written, and
                    // DeserializeSchedule then leaves Shifts null rather than empty. Each shift
                    // becomes its own entry under the same tag, so the reader rebuilds the list
                    // one item per entry, in write order.
                    if (obj.Shifts != null && obj.Shifts.Count > 0)
                    {
                        foreach (var shift in obj.Shifts)
                        {
                            var shiftSchedulePayLoad = ShiftSchedule.Serialize(shift);
                            TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.Shifts, shiftSchedulePayLoad);
                        }
                    }
                }
                return ms.ToArray();
            }

        }

        /// <summary>
        /// Each schedule is serialized on its own and written as one entry tagged
        /// ApplicationDataPropertyTag.Schedules, giving a flat run of nested records. An empty
        /// collection yields an empty array, and a null one throws at the foreach.
        /// </summary>
        internal static byte[] SerializeScheduleRecordList(ICollection<ISchedule> obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    foreach (var schedule in obj)
                    {
                        var scheduelPayLoad = Schedule.SerializeScheduleRecord(schedule);

                        TLVSerializer.WriteTLV(writer, (byte)ApplicationDataPropertyTag.Schedules, scheduelPayLoad);
                    }

                }
                return ms.ToArray();
            }

        }

        internal static ICollection<ISchedule> DeserializeScheduleCollection(byte[] buffer)
        {


            List<ISchedule> users = new List<ISchedule>();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // An entry whose tag byte is a defined SchedulePropertyTag value is decoded as
                    // a whole schedule. Any other entry is skipped by moving the position past its
                    // payload, which keeps the next read on a tag byte. An empty buffer gives an
                    // empty list.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        if (Enum.IsDefined(typeof(SchedulePropertyTag), (int)tag))
                        {
                            int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            ISchedule user = Schedule.DeserializeSchedule(TLVSerializer.ReadPayLoad(reader, payLoadLength));
                            users.Add(user);
                        }
                        else
                        {
                            int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position += payLoadLength;
                        }
                    }
                }
            }

            return users;

        }

        internal static ISchedule DeserializeSchedule(byte[] buffer)
        {
            // Fields whose tag is absent keep their defaults: 0, null, default(DateTime) and
            // false.
            Schedule Schedule = new Schedule();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Each pass consumes the tag, the length and the payload, even for a tag the
                    // switch has no case for. A repeated scalar tag overwrites the earlier value,
                    // while repeated Shifts entries accumulate.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] value = TLVSerializer.ReadPayLoad(reader, payLoadLength);

                        switch (tag)
                        {
                            case (byte)SchedulePropertyTag.ScheduleId:
                                // The payload is read low byte first across its full length, up to
                                // four bytes, so an id above 255 written as a wider value comes back whole.
                                int scheduleId = 0;
                                // For example, payload bytes 0x2C, 0x01 give 0x2C | (0x01 << 8) =
                                // 44 + 256 = 300. Bytes past the fourth are ignored, and an empty
                                // payload gives 0.
                                for (int i = 0; i < value.Length && i < 4; i++) scheduleId |= value[i] << (8 * i);
                                Schedule.ScheduleId = scheduleId;
                                break;
                            case (byte)SchedulePropertyTag.ScheduleName:
                                // An empty payload decodes to an empty string, not null.
                                Schedule.ScheduleName = System.Text.Encoding.UTF8.GetString(value);
                                break;
                            case (byte)SchedulePropertyTag.ErrorCode:
                                // Only the first payload byte is used here. An empty payload
                                // throws IndexOutOfRangeException, and so do the other value[0]
                                // reads below.
                                Schedule.ErrorCode = (int)(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.StartDate:
                                Schedule.StartDate = TLVSerializer.PrepareDateTimeValue(value).Value;
                                break;
                            case (byte)SchedulePropertyTag.DayOff1:
                                Schedule.DayOff1 = Convert.ToInt32(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.DayOff2:
                                Schedule.DayOff2 = Convert.ToInt32(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.DenyOnHoliday:
                                // Convert.ToBoolean on a byte returns true for any nonzero value,
                                // so 0 reads as false and both 1 and 255 read as true.
                                Schedule.DenyOnHoliday = Convert.ToBoolean(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.DenyOnWeekoff:
                                Schedule.DenyOnWeekoff = Convert.ToBoolean(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.Week1:
                                Schedule.Week1 = Convert.ToBoolean(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.Week2:
                                Schedule.Week2 = Convert.ToBoolean(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.Week3:
                                Schedule.Week3 = Convert.ToBoolean(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.Week4:
                                Schedule.Week4 = Convert.ToBoolean(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.Week5:
                                Schedule.Week5 = Convert.ToBoolean(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.Last:
                                Schedule.Last = Convert.ToBoolean(value[0]);
                                break;
                            case (byte)SchedulePropertyTag.Shifts:
                                if (Schedule.Shifts == null)
                                {
                                    Schedule.Shifts = new List<IShiftSchedule>();
                                }
                                // Each Shifts payload is one nested ShiftSchedule record, decoded
                                // on its own and appended in buffer order.
                                Schedule.Shifts.Add(ShiftSchedule.DeSerialzeShiftSchedule(value));
                                break;


                        }
                    }
                }
            }
            return Schedule;
        }
    }
}
