using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Contains properties and mehods for the
    /// Time and Attendance Function Key scheduled.
    /// </summary>
    internal class TimeAndAttendanceFunctionKeySchedule : ITimeAndAttendanceFunctionKeySchedule
    {
        /// <summary>
        /// Gets or sets the function key on which to schedule.
        /// </summary>
        public FunctionKey FuntionKeySchedule { get; set; }

        /// <summary>
        /// Gets or sets the hour to start the schedule.
        /// </summary>
        public byte StartHour { get; set; }

        /// <summary>
        /// Gets or sets the minute to start the schedule.
        /// </summary>
        public byte StartMinute { get; set; }

        /// <summary>
        /// Gets or sets the hour to end the schedule.
        /// </summary>
        public byte EndHour { get; set; }

        /// <summary>
        /// Gets or sets the minute to end the schedule.
        /// </summary>
        public byte EndMinute { get; set; }

        /// <summary>
        /// Gets or sets the start date and time of the schedule.
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end date and time of the schedule.
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        ///  Serialize function key schedule.
        /// </summary>
        /// <param name="obj">Function key schedule object.</param>
        /// <returns>bytes.</returns>
        internal static byte[] SerializeFunctionKeySchedule(ITimeAndAttendanceFunctionKeySchedule obj)
        {
            // The function key is always written. Each time field is written only when it is
            // non-zero.
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV<int>(writer, (byte)PropertyTag.TimeAndAttendancePropertyTag.FuntionKeySchedule, (int)obj.FuntionKeySchedule);

                    // A value of 0 for hour or minute is never sent. The reader then leaves that
                    // field at its default of 0, so midnight and "not set" look the same on the
                    // wire.
                    if (obj.StartHour > 0)
                    {
                        TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.TimeAndAttendancePropertyTag.StartHour, obj.StartHour);
                    }

                    if (obj.StartMinute > 0)
                    {
                        TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.TimeAndAttendancePropertyTag.StartMinute, obj.StartMinute);
                    }

                    if (obj.EndHour > 0)
                    {
                        TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.TimeAndAttendancePropertyTag.EndHour, obj.EndHour);
                    }

                    if (obj.EndMinute > 0)
                    {
                        TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.TimeAndAttendancePropertyTag.EndMinute, obj.EndMinute);
                    }
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserilizes buffer.
        /// </summary>
        /// <param name="buffer">byte[].</param>
        /// <returns>instance.</returns>
        internal static ITimeAndAttendanceFunctionKeySchedule DeserializeFunctionKeyScehdule(byte[] buffer)
        {
            // StartTime and EndTime are not part of this message. After deserializing they keep
            // DateTime.MinValue.
            var instance = new TimeAndAttendanceFunctionKeySchedule();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        // The variable holds the property tag, despite its name.
                        var serialPortType = TLVSerializer.ReadTag(reader);
                        var length = TLVSerializer.ReadPayLoadLength(reader);
                        var bytes = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((PropertyTag.TimeAndAttendancePropertyTag)serialPortType)
                        {
                            case PropertyTag.TimeAndAttendancePropertyTag.FuntionKeySchedule:
                                instance.FuntionKeySchedule = (FunctionKey)BitConverter.ToInt32(bytes, 0);
                                break;
                            case PropertyTag.TimeAndAttendancePropertyTag.StartHour:
                                instance.StartHour = bytes[0];
                                break;
                            case PropertyTag.TimeAndAttendancePropertyTag.StartMinute:
                                instance.StartMinute = bytes[0];
                                break;
                            case PropertyTag.TimeAndAttendancePropertyTag.EndHour:
                                instance.EndHour = bytes[0];
                                break;
                            case PropertyTag.TimeAndAttendancePropertyTag.EndMinute:
                                instance.EndMinute = bytes[0];
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            return instance;
        }
    }
}
