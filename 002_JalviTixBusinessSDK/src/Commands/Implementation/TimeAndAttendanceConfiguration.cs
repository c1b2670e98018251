/*
 * Holds a device's time-and-attendance setup and converts it to and from a tag-length-value buffer
 * through TLVSerializer. Serialization writes the scalar flags first, then one nested entry per
 * function key and one per key schedule, each nested payload built by the
 * TimeAndAttendanceFunctionKey and TimeAndAttendanceFunctionKeySchedule serializers.
 * Deserialization walks the buffer tag by tag, sets the matching property, passes nested payloads
 * back to those same classes and appends the results to lists it creates up front. Tags outside
 * the TimeAndAttendancePropertyTag enum are skipped by their length, so the reader gets past
 * entries it does not know.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.IO;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class TimeAndAttendanceConfiguration : ITimeAndAttendanceConfiguration
    {
        public bool Status
        {
            get;
            set;
        }

        public TimeAndAttendanceModeType TimeAndAttendanceModeType
        {
            get;
            set;
        }

        /// <summary>
        /// Each key is carried as its own entry under the same tag, so a serialized non-empty list
        /// yields one entry per key. After deserialization this is a List, empty when no key
        /// entries arrived.
        /// </summary>
        public ICollection<ITimeAndAttendanceFunctionKey> FunctionKeyList
        {
            get;
            set;
        }

        /// <summary>
        /// Schedules travel the same way as the function keys, one entry per item, and deserialize
        /// into a List that starts empty.
        /// </summary>
        public ICollection<ITimeAndAttendanceFunctionKeySchedule> FKeyScheduleList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the hard soft status.
        /// </summary>
        /// <value>
        /// The hard soft status.
        /// </value>
        public bool HardSoftStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the intelligent f keys status.
        /// </summary>
        /// <value>
        /// The intelligent f keys status.
        /// </value>
        public bool IntelligentFKeysStatus
        {
            get;
            set;
        }

        public string CommunicationUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the check out reset hours.
        /// </summary>
        /// <value>
        /// The check out reset hours.
        /// </value>
        public int CheckOutResetHours
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the break out reset hours.
        /// </summary>
        /// <value>
        /// The break out reset hours.
        /// </value>
        public int BreakOutResetHours
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the t na status.
        /// </summary>
        /// <value>
        /// The t na status.
        /// </value>
        public bool TnAPages
        {
            get;
            set;
        }

        #region - Properties -

        /// <summary>
        /// Gets or sets the strict job code.
        /// </summary>
        /// <value>
        /// The strict job code.
        /// </value>
        public bool StrictJobCode
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Scalars are written in a fixed order. Status, HardSoftStatus and StrictJobCode go
        /// through the bool overload, while IntelligentFKeysStatus and TnAPages are turned into 1
        /// or 0 and written as ints; the reader accepts both because it tests only the first
        /// payload byte.
        /// </summary>
        internal static byte[] SerializeTimeAndAttendance(ITimeAndAttendanceConfiguration obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<bool>(writer, (byte)TimeAndAttendancePropertyTag.Status, obj.Status);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TimeAndAttendancePropertyTag.TimeAndAttendanceModeType, (int)obj.TimeAndAttendanceModeType);
                    TLVSerializer.WriteTLV<bool>(writer, (byte)TimeAndAttendancePropertyTag.TandAHardSoftMode, obj.HardSoftStatus);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TimeAndAttendancePropertyTag.IntelligentFKeysStatus, Convert.ToInt32(obj.IntelligentFKeysStatus));
                    TLVSerializer.WriteTLV<int>(writer, (byte)TimeAndAttendancePropertyTag.TnAPages, Convert.ToInt32(obj.TnAPages));
                    TLVSerializer.WriteTLV<bool>(writer, (byte)TimeAndAttendancePropertyTag.StrictJobCode, obj.StrictJobCode);
                    // A null or empty list writes nothing, and the reader turns that back into an
                    // empty list. Otherwise each key is serialized to its own byte array first and
                    // then wrapped as a byte[] TLV entry, so the outer stream keeps a length for
                    // it and the reader can lift it out whole.
                    if (obj.FunctionKeyList != null && obj.FunctionKeyList.Count > 0)
                    {
                        foreach (ITimeAndAttendanceFunctionKey item in obj.FunctionKeyList)
                        {
                            byte[] temp = TimeAndAttendanceFunctionKey.SearializeFunctionKey(item);
                            TLVSerializer.WriteTLV<byte[]>(writer, (byte)TimeAndAttendancePropertyTag.FuntionKeyMainTag, temp);
                        }
                    }
                    if (obj.FKeyScheduleList != null && obj.FKeyScheduleList.Count > 0)
                    {
                        foreach (ITimeAndAttendanceFunctionKeySchedule item in obj.FKeyScheduleList)
                        {
                            byte[] temp = TimeAndAttendanceFunctionKeySchedule.SerializeFunctionKeySchedule(item);
                            TLVSerializer.WriteTLV<byte[]>(writer, (byte)TimeAndAttendancePropertyTag.FuntionKeyScheduleTag, temp);
                        }
                    }
                }
                // Read after the writer is disposed, so every written entry has been flushed into
                // the stream.
                return memoryStream.ToArray();
            }
        }

        internal static ITimeAndAttendanceConfiguration DesirializeTimeAndAttendance(byte[] buffer)
        {
            // Both lists are created before reading, so the Add calls below never meet null and a
            // buffer with no key entries still gives empty, non-null lists.
            TimeAndAttendanceConfiguration configuration = new TimeAndAttendanceConfiguration()
            {
                FunctionKeyList = new List<ITimeAndAttendanceFunctionKey>(),
                FKeyScheduleList = new List<ITimeAndAttendanceFunctionKeySchedule>()
            };
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Each pass consumes one whole entry: tag, then length, then payload. The
                    // length is read inside each branch, so every branch must read or skip it, or
                    // the next pass would take length bytes as a tag.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);

                        // Tag bytes are checked against the enum before the switch. Example: an
                        // unknown tag with length 6 takes the else branch, which moves the
                        // position 6 bytes past the length field to the next tag without reading
                        // the payload.
                        if (Enum.IsDefined(typeof(TimeAndAttendancePropertyTag), (int)tag))
                        {
                            switch ((TimeAndAttendancePropertyTag)tag)
                            {
                                case TimeAndAttendancePropertyTag.Status:
                                    var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                                    byte[] status = TLVSerializer.ReadPayLoad(reader, payloadLength);
                                    configuration.Status = BitConverter.ToBoolean(status, 0);
                                    break;
                                case TimeAndAttendancePropertyTag.TimeAndAttendanceModeType:
                                    var payloadLength1 = TLVSerializer.ReadPayLoadLength(reader);
                                    byte[] time_ModeType = TLVSerializer.ReadPayLoad(reader, payloadLength1);
                                    configuration.TimeAndAttendanceModeType = (TimeAndAttendanceModeType)BitConverter.ToInt32(time_ModeType, 0);
                                    break;
                                case TimeAndAttendancePropertyTag.FuntionKeyMainTag:
                                    var payloadLength2 = TLVSerializer.ReadPayLoadLength(reader);
                                    byte[] data = TLVSerializer.ReadPayLoad(reader, payloadLength2);
                                    // A zero-length key payload adds nothing to the list, while a
                                    // schedule payload below is passed on whatever its length.
                                    if (data.Length != 0)
                                    {
                                        ITimeAndAttendanceFunctionKey obj = TimeAndAttendanceFunctionKey.DeserializeFunctionKey(data);
                                        configuration.FunctionKeyList.Add(obj);
                                    }
                                    break;
                                case TimeAndAttendancePropertyTag.FuntionKeyScheduleTag:
                                    var payloadLength3 = TLVSerializer.ReadPayLoadLength(reader);
                                    ITimeAndAttendanceFunctionKeySchedule obj1 = TimeAndAttendanceFunctionKeySchedule.DeserializeFunctionKeyScehdule(TLVSerializer.ReadPayLoad(reader, payloadLength3));
                                    configuration.FKeyScheduleList.Add(obj1);
                                    break;
                                case TimeAndAttendancePropertyTag.TandAHardSoftMode:
                                    {
                                        var payloadLength4 = TLVSerializer.ReadPayLoadLength(reader);
                                        byte[] data1 = TLVSerializer.ReadPayLoad(reader, payloadLength4);
                                        configuration.HardSoftStatus = BitConverter.ToBoolean(data1, 0);
                                    }
                                    break;
                                case TimeAndAttendancePropertyTag.IntelligentFKeysStatus:
                                    {
                                        var payloadLength5 = TLVSerializer.ReadPayLoadLength(reader);
                                        byte[] data2 = TLVSerializer.ReadPayLoad(reader, payloadLength5);
                                        // IntelligentFKeysStatus and TnAPages were written as
                                        // ints, and ToBoolean reads only byte 0, so 1 reads as
                                        // true when that byte holds the low-order part, and 0
                                        // reads as false.
                                        configuration.IntelligentFKeysStatus = BitConverter.ToBoolean(data2, 0);
                                    }
                                    break;

                                case TimeAndAttendancePropertyTag.TnAPages:
                                    {
                                        var payloadLength5 = TLVSerializer.ReadPayLoadLength(reader);
                                        byte[] data2 = TLVSerializer.ReadPayLoad(reader, payloadLength5);
                                        configuration.TnAPages = BitConverter.ToBoolean(data2, 0);
                                    }
                                    break;
                                case TimeAndAttendancePropertyTag.StrictJobCode:
                                    {
                                        var payloadLength6 = TLVSerializer.ReadPayLoadLength(reader);
                                        var data3 = TLVSerializer.ReadPayLoad(reader, payloadLength6);
                                        // Only the first payload byte matters; Convert.ToBoolean
                                        // gives true for any nonzero byte.
                                        configuration.StrictJobCode = Convert.ToBoolean(data3[0]);
                                        break;
                                    }
                                default:
                                    // Reached by tags that are in the enum but have no case here;
                                    // the payload is read and dropped so the stream stays aligned
                                    // on the next tag.
                                    TLVSerializer.ReadPayLoad(reader, TLVSerializer.ReadPayLoadLength(reader));
                                    break;
                            }
                        }
                        else
                        {
                            var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position = reader.BaseStream.Position + payloadLength;
                        }
                    }
                }
            }
            // Properties never seen in the buffer keep their defaults, such as false, 0, or null
            // for CommunicationUrl.
            return configuration;
        }


    }
}
