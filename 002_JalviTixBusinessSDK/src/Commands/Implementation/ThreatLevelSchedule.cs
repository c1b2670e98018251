/*
 * Converts weekly threat level schedules to and from TLVSerializer tag-length-value buffers, along
 * with a details bundle that groups definitions, schedules and GPIO levels. A schedule holds a
 * WeekDay, twenty start and end hour and minute bytes in five numbered sets, and five threat level
 * bytes. Serialize_Schedule builds one flat buffer per schedule. Serialize_ScheduleList and
 * Serialize_Details wrap such buffers, together with ThreatLevelDefinition and GPIOThreatLevel
 * buffers, as payloads of outer records. Deserialize reverses Serialize_ScheduleList, and
 * Deserialize_Details reverses Serialize_Details.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Holds its values as plain bytes. Nothing here checks that hours or minutes fall in clock
    /// ranges, so any value from 0 to 255 passes through both directions unchanged.
    /// </summary>
    internal class ThreatLevelSchedule : IThreatLevelSchedule
    {
        /// <summary>
        /// Sent as one byte: Serialize_Schedule casts the enum to byte, and Deserialize_Schedule
        /// casts payload byte 0 back to WeekDay without checking that it names a defined member.
        /// </summary>
        public WeekDay WeekDay { get; set; }

        public byte FirstThreatLevel { get; set; }

        public byte SecondThreatLevel { get; set; }

        public byte ThirdThreatLevel { get; set; }

        public byte FourthThreatLevel { get; set; }

        public byte FifthThreatLevel { get; set; }

        public byte FirstStartHour { get; set; }

        public byte FirstStartMin { get; set; }

        public byte FirstEndHour { get; set; }

        public byte FirstEndMin { get; set; }

        public byte SecondStartHour { get; set; }

        public byte SecondStartMin { get; set; }

        public byte SecondEndHour { get; set; }

        public byte SecondEndMin { get; set; }

        public byte ThirdStartHour { get; set; }

        public byte ThirdStartMin { get; set; }

        public byte ThirdEndHour { get; set; }

        public byte ThirdEndMin { get; set; }

        public byte FourthStartHour { get; set; }

        public byte FourthStartMin { get; set; }

        public byte FourthEndHour { get; set; }

        public byte FourthEndMin { get; set; }

        public byte FifthStartHour { get; set; }

        public byte FifthStartMin { get; set; }

        public byte FifthEndHour { get; set; }

        public byte FifthEndMin { get; set; }

        /// <summary>
        /// Wraps each schedule's Serialize_Schedule buffer as the payload of one
        /// ThreatLevelSchedule record, in collection order. Example: three schedules give three
        /// outer records, and Deserialize returns a three-item list in the same order.
        /// </summary>
        internal static byte[] Serialize_ScheduleList(ICollection<IThreatLevelSchedule> schedules)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    // A null collection is accepted and, like an empty one, yields an empty array,
                    // which Deserialize turns into an empty list.
                    if (schedules != null)
                    {
                        foreach (IThreatLevelSchedule schedule in schedules)
                        {
                           byte[] scheduleBuffer = Serialize_Schedule(schedule);
                           TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThreatLevelSchedule, scheduleBuffer);
                        }
                    }
                }

                // Runs after the writer has been disposed and has closed the stream;
                // MemoryStream.ToArray still returns the written bytes once the stream is closed.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes up to three groups in a fixed order: ThreatLevels records for definitions, then
        /// ThreatLevelSchedule records, then GPIOLevels records. Deserialize_Details matches by
        /// tag, so that order is not required for reading.
        /// </summary>
        internal static byte[] Serialize_Details(IThreatLevelDetails details)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    // A null details object gives an empty array, which Deserialize_Details reads
                    // back as a details object with all three lists null.
                    if (details != null)
                    {
                        // A group whose list is null or empty writes nothing, so
                        // Deserialize_Details leaves that list null rather than empty. Example:
                        // two definitions, no schedules and one GPIO level give three outer
                        // records, and reading them back gives ThreatLevelSchedules null.
                        if(details.ThreatLevelDefinitions != null && details.ThreatLevelDefinitions.Count > 0)
                        {
                            foreach (IThreatLevelDefinition tld in details.ThreatLevelDefinitions)
                            {
                                // Uses the same inner form that Deserialize_Details later passes
                                // to ThreatLevelDefinition.Deserialize, so definitions round-trip
                                // through this bundle with Id, Name and AccessRuleId intact.
                                byte[] scheduleBuffer = ThreatLevelDefinition.Serialize(tld);
                                TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThreatLevels, scheduleBuffer);
                            }
                        }

                        if (details.ThreatLevelSchedules != null && details.ThreatLevelSchedules.Count > 0)
                        {
                            foreach (IThreatLevelSchedule schedule in details.ThreatLevelSchedules)
                            {
                                byte[] scheduleBuffer = Serialize_Schedule(schedule);
                                TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThreatLevelSchedule, scheduleBuffer);
                            }
                        }

                        if (details.GPIOThreatLevels != null && details.GPIOThreatLevels.Count > 0)
                        {
                            foreach (IGPIOThreatLevel gpioLevel in details.GPIOThreatLevels)
                            {
                                // GPIOThreatLevel.Serialize_GPIO builds the inner payload, and
                                // Deserialize_Details reads it back with
                                // GPIOThreatLevel.Deserialize_GPIO.
                                byte[] scheduleBuffer = GPIOThreatLevel.Serialize_GPIO(gpioLevel);
                                TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.GPIOLevels, scheduleBuffer);
                            }
                        }
                    }
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Emits 26 records, one per property: WeekDay, then the start hour, start minute, end hour
        /// and end minute for First through Fifth, then the five threat levels.
        /// Deserialize_Schedule matches by tag, so this order matters only to the writer; any order
        /// of the same records reads back identically. The schedule must not be null, because its
        /// properties are read directly.
        /// </summary>
        internal static byte[] Serialize_Schedule(IThreatLevelSchedule schedule)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    // The cast to byte matches Deserialize_Schedule, which rebuilds WeekDay from
                    // payload byte 0 alone.
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.WeekDay, (byte)schedule.WeekDay);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FirstStartHour, schedule.FirstStartHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FirstStartMin, schedule.FirstStartMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FirstEndHour, schedule.FirstEndHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FirstEndMin, schedule.FirstEndMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.SecondStartHour, schedule.SecondStartHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.SecondStartMin, schedule.SecondStartMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.SecondEndHour, schedule.SecondEndHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.SecondEndMin, schedule.SecondEndMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThirdStartHour, schedule.ThirdStartHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThirdStartMin, schedule.ThirdStartMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThirdEndHour, schedule.ThirdEndHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThirdEndMin, schedule.ThirdEndMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FourthStartHour, schedule.FourthStartHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FourthStartMin, schedule.FourthStartMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FourthEndHour, schedule.FourthEndHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FourthEndMin, schedule.FourthEndMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FifthStartHour, schedule.FifthStartHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FifthStartMin, schedule.FifthStartMin);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FifthEndHour, schedule.FifthEndHour);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FifthEndMin, schedule.FifthEndMin);
                    // The threat level bytes go last; like every other property, each one is read
                    // back from payload byte 0.
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FirstThreatLevel, schedule.FirstThreatLevel);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.SecondThreatLevel, schedule.SecondThreatLevel);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.ThirdThreatLevel, schedule.ThirdThreatLevel);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FourthThreatLevel, schedule.FourthThreatLevel);
                    TLVSerializer.WriteTLV(writer, (byte)ThreatLevelSchedulePropertyTag.FifthThreatLevel, schedule.FifthThreatLevel);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Groups outer records by tag into three lists. Each list is created the first time its
        /// tag appears, so a list stays null when its kind is absent, and records keep their buffer
        /// order within each list. Records with any other tag are consumed and dropped. An empty
        /// buffer returns details with all three lists null.
        /// </summary>
        public static IThreatLevelDetails Deserialize_Details(byte[] buffer)
        {
            IThreatLevelDetails result = new ThreatLevelDetails();
           
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Each pass reads tag, length and payload in that order, so the position
                    // always lands on the next record's tag. The loop ends exactly when the
                    // position reaches the buffer length.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                      
                        switch ((ThreatLevelSchedulePropertyTag)tag)
                        {
                            case ThreatLevelSchedulePropertyTag.ThreatLevelSchedule:
                                // Lazy creation here is what lets an empty group from
                                // Serialize_Details come back as null instead of an empty list.
                                if(result.ThreatLevelSchedules == null)
                                {
                                    result.ThreatLevelSchedules = new List<IThreatLevelSchedule>();
                                }
                                // Each payload is a complete Serialize_Schedule buffer parsed on
                                // its own. Because of that, inner tags are not confused with the
                                // outer ThreatLevelSchedule, ThreatLevels and GPIOLevels tags,
                                // even though all of them come from one enum.
                                result.ThreatLevelSchedules.Add(Deserialize_Schedule(payLoad));
                                break;
                            case ThreatLevelSchedulePropertyTag.ThreatLevels:
                                if (result.ThreatLevelDefinitions == null)
                                {
                                    result.ThreatLevelDefinitions = new List<IThreatLevelDefinition>();
                                }
                                // The definition payload is handed to
                                // ThreatLevelDefinition.Deserialize, which expects the
                                // three-record form that ThreatLevelDefinition.Serialize writes.
                                result.ThreatLevelDefinitions.Add(ThreatLevelDefinition.Deserialize(payLoad));
                                break;
                            case ThreatLevelSchedulePropertyTag.GPIOLevels:
                                if (result.GPIOThreatLevels == null)
                                {
                                    result.GPIOThreatLevels = new List<IGPIOThreatLevel>();
                                }
                                // GPIOThreatLevel.Deserialize_GPIO parses this payload; it is the
                                // counterpart of the Serialize_GPIO call in Serialize_Details.
                                result.GPIOThreatLevels.Add(GPIOThreatLevel.Deserialize_GPIO(payLoad));
                                break;
                        }

                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads only ThreatLevelSchedule records and drops the rest. It therefore accepts
        /// Serialize_ScheduleList output and, given a Serialize_Details buffer, returns just that
        /// buffer's schedules. An empty buffer returns an empty list, never null.
        /// </summary>
        public static ICollection<IThreatLevelSchedule> Deserialize(byte[] buffer)
        {
            List<IThreatLevelSchedule> schedules = new List<IThreatLevelSchedule>();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {

                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        // Other tags have already had their payload consumed, so skipping them
                        // keeps the reader aligned on the next record.
                        if(tag == (byte)ThreatLevelSchedulePropertyTag.ThreatLevelSchedule)
                        {
                            schedules.Add(Deserialize_Schedule(payLoad));
                        }
                    }
                   
                }
            }
            return schedules;
        }

        /// <summary>
        /// Starts from a schedule with every byte 0 and WeekDay at the enum's zero value, then
        /// overwrites properties as their tags appear. Missing tags keep those defaults, and a
        /// repeated tag keeps its last value. Example: a buffer holding only WeekDay and
        /// FirstThreatLevel records yields a schedule whose twenty time bytes are all 0.
        /// </summary>
        public static IThreatLevelSchedule Deserialize_Schedule(byte[] buffer)
        {
            ThreatLevelSchedule result = new ThreatLevelSchedule();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {

                    // Reads tag, length and payload per pass until the buffer ends. Tags outside
                    // the switch are consumed and ignored, which leaves room for extra records
                    // without breaking the read.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                      
                        switch ((ThreatLevelSchedulePropertyTag)tag)
                        {
                            case ThreatLevelSchedulePropertyTag.WeekDay:
                                // This case and every case below read payload byte 0 only, so each
                                // record needs at least one payload byte, and any bytes after the
                                // first are ignored.
                                result.WeekDay = (WeekDay)payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FirstStartHour:
                                result.FirstStartHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FirstStartMin:
                                result.FirstStartMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FirstEndHour:
                                result.FirstEndHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FirstEndMin:
                                result.FirstEndMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.SecondStartHour:
                                result.SecondStartHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.SecondStartMin:
                                result.SecondStartMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.SecondEndHour:
                                result.SecondEndHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.SecondEndMin:
                                result.SecondEndMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.ThirdStartHour:
                                result.ThirdStartHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.ThirdStartMin:
                                result.ThirdStartMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.ThirdEndHour:
                                result.ThirdEndHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.ThirdEndMin:
                                result.ThirdEndMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FourthStartHour:
                                result.FourthStartHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FourthStartMin:
                                result.FourthStartMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FourthEndHour:
                                result.FourthEndHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FourthEndMin:
                                result.FourthEndMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FifthStartHour:
                                result.FifthStartHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FifthStartMin:
                                result.FifthStartMin = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FifthEndHour:
                                result.FifthEndHour = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FifthEndMin:
                                result.FifthEndMin = payLoad[0];
                                break;
                            // The threat level records follow the same single-byte rule as the
                            // time records; the values are stored exactly as received, with no
                            // range check.
                            case ThreatLevelSchedulePropertyTag.FirstThreatLevel:
                                result.FirstThreatLevel = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.SecondThreatLevel:
                                result.SecondThreatLevel = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.ThirdThreatLevel:
                                result.ThirdThreatLevel = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FourthThreatLevel:
                                result.FourthThreatLevel = payLoad[0];
                                break;
                            case ThreatLevelSchedulePropertyTag.FifthThreatLevel:
                                result.FifthThreatLevel = payLoad[0];
                                break;
                        }

                    }
                }
            }
            return result;
        }
    }
}
