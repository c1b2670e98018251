/*
 * Converts one door-open schedule to and from a tag-length-value buffer built with TLVSerializer.
 * A schedule holds a week day and two time windows, each given as a start and end hour and minute.
 * Serialize writes all nine properties, each narrowed to a single byte. Deserialize rebuilds the
 * object by reading entries until the buffer ends and taking the first payload byte of each.
 * DoorOpenScheduleConfiguration calls both methods to nest one such buffer per schedule inside its
 * own buffer.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Represents the  class  DoorOpenSchedule
    /// </summary>
    internal class DoorOpenSchedule : IDoorOpenSchedule
    {
        #region IDoorOpenSchedule

        /// <summary>
        /// Gets or sets the WeekDay.
        /// </summary>
        /// <value>The week day.</value>
        public WeekDay WeekDay
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the FirstScheduleStartHr.
        /// </summary>
        /// <value>The first schedule start hr.</value>
        public int FirstScheduleStartHr
        {
            // Every hour and minute is stored as an int but transmitted as a single byte. Only
            // values from 0 to 255 survive serialization unchanged.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the FirstScheduleStartMinute.
        /// </summary>
        /// <value>The first schedule start minute.</value>
        public int FirstScheduleStartMinute
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the FirstScheduleEndHr.
        /// </summary>
        /// <value>The first schedule end hr.</value>
        public int FirstScheduleEndHr
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the FirstScheduleEndMinute.
        /// </summary>
        /// <value>The first schedule end minute.</value>
        public int FirstScheduleEndMinute
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SecondScheduleStartHr.
        /// </summary>
        /// <value>The second schedule start hr.</value>
        public int SecondScheduleStartHr
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SecondScheduleStartMinute.
        /// </summary>
        /// <value>The second schedule start minute.</value>
        public int SecondScheduleStartMinute
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SecondScheduleEndHr.
        /// </summary>
        /// <value>The second schedule end hr.</value>
        public int SecondScheduleEndHr
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SecondScheduleEndMinute.
        /// </summary>
        /// <value>The second schedule end minute.</value>
        public int SecondScheduleEndMinute
        {
            get;
            set;
        }
        #endregion //IDoorOpenSchedule

        #region Public Methods

        /// <summary>
        /// Serialises the specified Object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static byte[] Serialize(IDoorOpenSchedule obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Every property is written on every call and none is optional, so a buffer
                    // from this method always contains nine entries. The WeekDay enum is cast to
                    // byte, so its numeric value must fit in one byte to be carried intact.
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.WeekDay), (byte)obj.WeekDay);
                    // In the default unchecked context, the (byte) cast keeps only the low 8 bits.
                    // An hour of 25 passes as 25, but 300 would be sent as 44 and -1 as 255. No
                    // range check is made on hours or minutes here.
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.FirstScheduleStartHr), (byte)obj.FirstScheduleStartHr);
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.FirstScheduleStartMinute), (byte)obj.FirstScheduleStartMinute);
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.FirstScheduleEndHr), (byte)obj.FirstScheduleEndHr);
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.FirstScheduleEndMinute), (byte)obj.FirstScheduleEndMinute);
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.SecondScheduleStartHr), (byte)obj.SecondScheduleStartHr);
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.SecondScheduleStartMinute), (byte)obj.SecondScheduleStartMinute);
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.SecondScheduleEndHr), (byte)obj.SecondScheduleEndHr);
                    TLVSerializer.WriteTLV<byte>(bw, (byte)(DoorOpenSchedulePropertyTag.SecondScheduleEndMinute), (byte)obj.SecondScheduleEndMinute);

                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Deserialises the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public static IDoorOpenSchedule Deserialize(byte[] buffer)
        {
            // Any field whose tag is absent from the buffer stays at WeekDay's default or 0.
            DoorOpenSchedule obj = new DoorOpenSchedule();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Each pass reads one entry's tag, length and payload. The loop stops when the
                    // position reaches the end of the buffer, and an empty buffer returns the
                    // defaults.
                    while (br.BaseStream.Length != br.BaseStream.Position) //until no more data to process.
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] value = TLVSerializer.ReadPayLoad(br, length);

                        // A tag outside the nine cases matches nothing, so its already-read
                        // payload is skipped. A repeated tag overwrites the earlier value.
                        switch ((DoorOpenSchedulePropertyTag)tag)
                        {
                            case DoorOpenSchedulePropertyTag.WeekDay:
                                {
                                    // The first payload byte is cast directly to the enum. A byte
                                    // that matches no named member still produces a WeekDay value,
                                    // because no validation is done.
                                    obj.WeekDay = (WeekDay)value[0];
                                    break;
                                }
                            case DoorOpenSchedulePropertyTag.FirstScheduleStartHr:
                                {
                                    // Each time field reads only value[0], matching the one-byte
                                    // write, and widens it to an int between 0 and 255. An empty
                                    // payload throws IndexOutOfRangeException.
                                    obj.FirstScheduleStartHr = value[0];
                                    break;
                                }
                            case DoorOpenSchedulePropertyTag.FirstScheduleStartMinute:
                                {
                                    obj.FirstScheduleStartMinute = value[0];
                                    break;
                                }
                            case DoorOpenSchedulePropertyTag.FirstScheduleEndHr:
                                {
                                    obj.FirstScheduleEndHr = value[0];
                                    break;
                                }
                            case DoorOpenSchedulePropertyTag.FirstScheduleEndMinute:
                                {
                                    obj.FirstScheduleEndMinute = value[0];
                                    break;
                                }
                            case DoorOpenSchedulePropertyTag.SecondScheduleStartHr:
                                {
                                    obj.SecondScheduleStartHr = value[0];
                                    break;
                                }
                            case DoorOpenSchedulePropertyTag.SecondScheduleStartMinute:
                                {
                                    obj.SecondScheduleStartMinute = value[0];
                                    break;
                                }
                            case DoorOpenSchedulePropertyTag.SecondScheduleEndHr:
                                {
                                    obj.SecondScheduleEndHr = value[0];
                                    break;
                                }
                            case DoorOpenSchedulePropertyTag.SecondScheduleEndMinute:
                                {
                                    obj.SecondScheduleEndMinute = value[0];
                                    break;
                                }
                        }
                    }
                    return obj;
                }
            }
        }

        #endregion //Public Methods

    }
}
