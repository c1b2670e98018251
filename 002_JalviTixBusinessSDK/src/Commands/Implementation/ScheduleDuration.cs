/*
 * Holds a day index plus start and end hours and minutes for five schedule slots, and converts
 * them to and from tag-length-payload records through TLVSerializer. Serialize uses reflection
 * over the object's runtime properties. It keeps those whose names match a
 * ScheduleDurationPropertyTag member and writes each as one byte under that tag. Deserialize reads
 * records until the buffer ends and assigns payload[0] of each known tag to the matching property.
 * Record order is not significant, since reading dispatches on the tag. A value is written only if
 * its property name equals a tag member name.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Reflection;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// ScheduleDuration implementation class
    /// </summary>
    internal class ScheduleDuration : IScheduleDuration
    {
        #region Properties

        /// <summary>
        /// Gets or sets IndexOfTheDay.
        /// </summary>
        public WeekDay IndexOfTheDay { get; set; }

        /// <summary>
        /// Gets or sets FirstScheduleStartHr.
        /// </summary>
        public byte FirstScheduleStartHr { get; set; }

        /// <summary>
        /// Gets or sets FirstScheduleStartMin.
        /// </summary>
        public byte FirstScheduleStartMin { get; set; }

        /// <summary>
        /// Gets or sets FirstScheduleEndHr.
        /// </summary>
        public byte FirstScheduleEndHr { get; set; }

        /// <summary>
        /// Gets or sets FirstScheduleEndMin.
        /// </summary>
        public byte FirstScheduleEndMin { get; set; }

        /// <summary>
        /// Gets or sets SecondScheduleStartHr.
        /// </summary>
        public byte SecondScheduleStartHr { get; set; }

        /// <summary>
        /// Gets or sets SecondScheduleStartMin.
        /// </summary>
        public byte SecondScheduleStartMin { get; set; }

        /// <summary>
        /// Gets or sets SecondScheduleEndHr.
        /// </summary>
        public byte SecondScheduleEndHr { get; set; }

        /// <summary>
        /// Gets or sets SecondScheduleEndMin.
        /// </summary>
        public byte SecondScheduleEndMin { get; set; }

        /// <summary>
        /// Gets or sets ThirdScheduleStartHr.
        /// </summary>
        public byte ThirdScheduleStartHr { get; set; }

        /// <summary>
        /// Gets or sets ThirdScheduleStartMin.
        /// </summary>
        public byte ThirdScheduleStartMin { get; set; }

        /// <summary>
        /// Gets or sets ThirdScheduleEndHr.
        /// </summary>
        public byte ThirdScheduleEndHr { get; set; }

        /// <summary>
        /// Gets or sets ThirdScheduleEndMin.
        /// </summary>
        public byte ThirdScheduleEndMin { get; set; }  

        /// <summary>
        /// Gets or sets FourthScheduleStartHr.
        /// </summary>
        public byte FourthScheduleStartHr { get; set; }

        /// <summary>
        /// Gets or sets FourthScheduleStartMin.
        /// </summary>
        public byte FourthScheduleStartMin { get; set; }

        /// <summary>
        /// Gets or sets FourthScheduleEndHr.
        /// </summary>
        public byte FourthScheduleEndHr { get; set; }

        /// <summary>
        /// Gets or sets FourthScheduleEndMin.
        /// </summary>
        public byte FourthScheduleEndMin { get; set; }

        /// <summary>
        /// Gets or sets FifthScheduleStartHr.
        /// </summary>
        public byte FifthScheduleStartHr { get; set; }

        /// <summary>
        /// Gets or sets FifthScheduleStartMin.
        /// </summary>
        public byte FifthScheduleStartMin { get; set; }

        /// <summary>
        /// Gets or sets FifthScheduleEndHr.
        /// </summary>
        public byte FifthScheduleEndHr { get; set; }

        /// <summary>
        /// Gets or sets FifthScheduleEndMin.
        /// </summary>
        public byte FifthScheduleEndMin { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Serialize Method for the ScheduleDuration instance.
        /// </summary>
        /// <param name="obj">ScheduleDuration instance</param>
        /// <returns>returns byte array</returns>
        internal static byte[] Serialize(IScheduleDuration obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Disposing the writer flushes it into the stream before ToArray below copies the
                // bytes; MemoryStream.ToArray works even after the writer has closed the stream.
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // GetProperties runs on the runtime type of obj and returns public properties
                    // in no guaranteed order, so record order may vary; Deserialize does not
                    // depend on it. A null obj throws NullReferenceException here.
                    foreach (PropertyInfo property in obj.GetType().GetProperties())
                    {
                        // The string overload of Enum.IsDefined matches names exactly, including
                        // case. A property is written only if its name is spelled like a tag
                        // member, so renaming either side silently drops that value from the
                        // output.
                        if (Enum.IsDefined(typeof(ScheduleDurationPropertyTag), property.Name))
                        {
                            // Enum.Parse cannot fail here because the name was just checked. It
                            // turns the property name into its tag, for example
                            // FirstScheduleStartHr into
                            // ScheduleDurationPropertyTag.FirstScheduleStartHr, which selects the
                            // case that writes that same property.
                            switch ((ScheduleDurationPropertyTag)Enum.Parse(typeof(ScheduleDurationPropertyTag), property.Name))
                            {
                                // The day is cast to byte so it is stored as a single byte,
                                // matching the payload[0] read in Deserialize. The tag itself is
                                // also cast to byte because ReadTag reads it back as one byte.
                                case ScheduleDurationPropertyTag.IndexOfTheDay:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.IndexOfTheDay, (byte)obj.IndexOfTheDay);
                                    break;
                                // Hours and minutes are plain bytes with no range check, so any
                                // value from 0 to 255 is written as given. For example, a first
                                // slot of 08:30 to 17:45 produces four records with payloads 8,
                                // 30, 17 and 45.
                                case ScheduleDurationPropertyTag.FirstScheduleStartHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FirstScheduleStartHr, obj.FirstScheduleStartHr);
                                    break;
                                case ScheduleDurationPropertyTag.FirstScheduleStartMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FirstScheduleStartMin, obj.FirstScheduleStartMin);
                                    break;
                                // Nothing ties an end time to its start time, so an end earlier
                                // than its start is written unchanged.
                                case ScheduleDurationPropertyTag.FirstScheduleEndHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FirstScheduleEndHr, obj.FirstScheduleEndHr);
                                    break;
                                case ScheduleDurationPropertyTag.FirstScheduleEndMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FirstScheduleEndMin, obj.FirstScheduleEndMin);
                                    break;
                                // The second to fifth slots repeat the first slot's four-record
                                // pattern (start hour, start minute, end hour, end minute), each
                                // under its own tag.
                                case ScheduleDurationPropertyTag.SecondScheduleStartHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.SecondScheduleStartHr, obj.SecondScheduleStartHr);
                                    break;
                                case ScheduleDurationPropertyTag.SecondScheduleStartMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.SecondScheduleStartMin, obj.SecondScheduleStartMin);
                                    break;
                                case ScheduleDurationPropertyTag.SecondScheduleEndHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.SecondScheduleEndHr, obj.SecondScheduleEndHr);
                                    break;
                                case ScheduleDurationPropertyTag.SecondScheduleEndMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.SecondScheduleEndMin, obj.SecondScheduleEndMin);
                                    break;
                                case ScheduleDurationPropertyTag.ThirdScheduleStartHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.ThirdScheduleStartHr, obj.ThirdScheduleStartHr);
                                    break;
                                case ScheduleDurationPropertyTag.ThirdScheduleStartMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.ThirdScheduleStartMin, obj.ThirdScheduleStartMin);
                                    break;
                                case ScheduleDurationPropertyTag.ThirdScheduleEndHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.ThirdScheduleEndHr, obj.ThirdScheduleEndHr);
                                    break;
                                case ScheduleDurationPropertyTag.ThirdScheduleEndMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.ThirdScheduleEndMin, obj.ThirdScheduleEndMin);
                                    break;
                                case ScheduleDurationPropertyTag.FourthScheduleStartHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FourthScheduleStartHr, obj.FourthScheduleStartHr);
                                    break;
                                case ScheduleDurationPropertyTag.FourthScheduleStartMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FourthScheduleStartMin, obj.FourthScheduleStartMin);
                                    break;
                                case ScheduleDurationPropertyTag.FourthScheduleEndHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FourthScheduleEndHr, obj.FourthScheduleEndHr);
                                    break;
                                case ScheduleDurationPropertyTag.FourthScheduleEndMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FourthScheduleEndMin, obj.FourthScheduleEndMin);
                                    break;
                                case ScheduleDurationPropertyTag.FifthScheduleStartHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FifthScheduleStartHr, obj.FifthScheduleStartHr);
                                    break;
                                case ScheduleDurationPropertyTag.FifthScheduleStartMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FifthScheduleStartMin, obj.FifthScheduleStartMin);
                                    break;
                                case ScheduleDurationPropertyTag.FifthScheduleEndHr:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FifthScheduleEndHr, obj.FifthScheduleEndHr);
                                    break;
                                case ScheduleDurationPropertyTag.FifthScheduleEndMin:
                                    // write it
                                    TLVSerializer.WriteTLV(writer, (byte)ScheduleDurationPropertyTag.FifthScheduleEndMin, obj.FifthScheduleEndMin);
                                    break;
                                // This branch is reached for a tag member that matches a property
                                // name but has no case above; nothing is written for that
                                // property.
                                default:
                                    break;
                            }
                        }
                    }
                }

                // return the buffer
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserialize method for ScheduleDuration.
        /// </summary>
        /// <param name="buffer">byte array to be deserialized</param>
        /// <returns>returns ScheduleDuration instance</returns>
        internal static IScheduleDuration Deserialize(byte[] buffer)
        {
            // create the object
            ScheduleDuration obj = new ScheduleDuration();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // Each pass consumes one tag, length and payload, so the loop ends when the
                    // last record has been read. An empty buffer returns an instance whose fields
                    // are all zero, including IndexOfTheDay as (WeekDay)0.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        // read the tag
                        byte tag = TLVSerializer.ReadTag(reader);

                        // read the length
                        int len = TLVSerializer.ReadPayLoadLength(reader);

                        // read the payload
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, len);

                        // Tags without a case are ignored after their payload has been consumed,
                        // so later records stay aligned. If a tag appears twice, the later value
                        // wins; if a tag is missing, its property stays zero.
                        switch ((ScheduleDurationPropertyTag)tag)
                        {
                            case ScheduleDurationPropertyTag.IndexOfTheDay:
                                // The byte is cast back to WeekDay without validation, so a number
                                // with no named member is kept as a plain numeric WeekDay.
                                obj.IndexOfTheDay = (WeekDay)payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FirstScheduleStartHr:
                                // Only the first payload byte is used. An empty payload throws
                                // IndexOutOfRangeException, and extra bytes are ignored.
                                obj.FirstScheduleStartHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FirstScheduleStartMin:
                                obj.FirstScheduleStartMin = payload[0];
                                break;
                            // Read values are not range-checked or compared with their start, so
                            // what was written comes back as is, e.g. an end hour of 17 stays 17.
                            case ScheduleDurationPropertyTag.FirstScheduleEndHr:
                                obj.FirstScheduleEndHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FirstScheduleEndMin:
                                obj.FirstScheduleEndMin = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.SecondScheduleStartHr:
                                obj.SecondScheduleStartHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.SecondScheduleStartMin:
                                obj.SecondScheduleStartMin = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.SecondScheduleEndHr:
                                obj.SecondScheduleEndHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.SecondScheduleEndMin:
                                obj.SecondScheduleEndMin = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.ThirdScheduleStartHr:
                                obj.ThirdScheduleStartHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.ThirdScheduleStartMin:
                                obj.ThirdScheduleStartMin = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.ThirdScheduleEndHr:
                                obj.ThirdScheduleEndHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.ThirdScheduleEndMin:
                                obj.ThirdScheduleEndMin = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FourthScheduleStartHr:
                                obj.FourthScheduleStartHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FourthScheduleStartMin:
                                obj.FourthScheduleStartMin = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FourthScheduleEndHr:
                                obj.FourthScheduleEndHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FourthScheduleEndMin:
                                obj.FourthScheduleEndMin = payload[0];
                                break;
                            // The fifth slot is decoded the same way as the first four: one byte
                            // per field.
                            case ScheduleDurationPropertyTag.FifthScheduleStartHr:
                                obj.FifthScheduleStartHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FifthScheduleStartMin:
                                obj.FifthScheduleStartMin = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FifthScheduleEndHr:
                                obj.FifthScheduleEndHr = payload[0];
                                break;
                            case ScheduleDurationPropertyTag.FifthScheduleEndMin:
                                obj.FifthScheduleEndMin = payload[0];
                                break;
                        }
                    }
                }
            }

            // The concrete ScheduleDuration is returned through the IScheduleDuration interface.
            return obj;
        }
        #endregion Methods
    }
}
