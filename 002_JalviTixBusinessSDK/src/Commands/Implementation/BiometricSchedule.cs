/*
 * Converts one day's biometric schedule to and from a tag-length-value byte stream. Serialize
 * writes nine records: the weekday, then the start and end hour and minute of two time windows,
 * with each value narrowed to a single byte. Deserialize walks the records until the buffer ends
 * and sets the matching property from the first payload byte. Reading is driven by tags, so record
 * order does not matter, unknown tags are ignored, and a repeated tag overwrites the earlier
 * value. BiometricScheduleConfiguration nests Serialize output inside its own records and calls
 * Deserialize once for each nested record.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Every property starts at 0, and WeekDay starts at its zero value, until it is set or read
    /// from a record.
    /// </summary>
    internal class BiometricSchedule : IBiometricSchedule
    {
        public WeekDay WeekDay { get; set; }
        public int FirstScheduleStartHr { get; set; }
        public int FirstScheduleStartMinute { get; set; }
        public int FirstScheduleEndHr { get; set; }
        public int FirstScheduleEndMinute { get; set; }
        public int SecondScheduleStartHr { get; set; }
        public int SecondScheduleStartMinute { get; set; }
        public int SecondScheduleEndHr { get; set; }
        public int SecondScheduleEndMinute { get; set; }

        /// <summary>
        /// Writes the properties in a fixed order into a fresh MemoryStream. The (byte) casts keep
        /// only the low eight bits in the default unchecked context, so each value must lie in
        /// 0–255 to survive a round trip; 300, for example, would be written as 44.
        /// </summary>
        public static byte[] Serialize(IBiometricSchedule obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.WeekDay, (byte)obj.WeekDay);
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.FirstScheduleStartHr, (byte)obj.FirstScheduleStartHr);
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.FirstScheduleStartMinute, (byte)obj.FirstScheduleStartMinute);
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.FirstScheduleEndHr, (byte)obj.FirstScheduleEndHr);
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.FirstScheduleEndMinute, (byte)obj.FirstScheduleEndMinute);
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.SecondScheduleStartHr, (byte)obj.SecondScheduleStartHr);
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.SecondScheduleStartMinute, (byte)obj.SecondScheduleStartMinute);
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.SecondScheduleEndHr, (byte)obj.SecondScheduleEndHr);
                    TLVSerializer.WriteTLV(writer, (byte)BiometricSchedulePropertyTag.SecondScheduleEndMinute, (byte)obj.SecondScheduleEndMinute);
                }

                // The writer has already been disposed here, which flushes its output into the
                // stream; MemoryStream.ToArray still returns the bytes after the stream is closed.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Starts from a default object, so any property whose tag is absent stays 0, and an empty
        /// buffer yields an all-default schedule.
        /// </summary>
        public static IBiometricSchedule Deserialize(byte[] buffer)
        {
            BiometricSchedule dto = new BiometricSchedule();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // Each pass consumes one tag, its length and exactly that many payload bytes,
                    // which keeps the position on a record boundary.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, length);

                        // Tags outside the nine cases match no branch and leave the object
                        // unchanged.
                        switch ((BiometricSchedulePropertyTag)tag)
                        {
                            case BiometricSchedulePropertyTag.WeekDay:
                                // Only payload[0] is read, matching the byte-typed value Serialize
                                // passes; a zero-length payload would make this index throw.
                                dto.WeekDay = (WeekDay)payload[0];
                                break;
                            case BiometricSchedulePropertyTag.FirstScheduleStartHr:
                                dto.FirstScheduleStartHr = payload[0];
                                break;
                            case BiometricSchedulePropertyTag.FirstScheduleStartMinute:
                                dto.FirstScheduleStartMinute = payload[0];
                                break;
                            case BiometricSchedulePropertyTag.FirstScheduleEndHr:
                                dto.FirstScheduleEndHr = payload[0];
                                break;
                            case BiometricSchedulePropertyTag.FirstScheduleEndMinute:
                                dto.FirstScheduleEndMinute = payload[0];
                                break;
                            case BiometricSchedulePropertyTag.SecondScheduleStartHr:
                                dto.SecondScheduleStartHr = payload[0];
                                break;
                            case BiometricSchedulePropertyTag.SecondScheduleStartMinute:
                                dto.SecondScheduleStartMinute = payload[0];
                                break;
                            case BiometricSchedulePropertyTag.SecondScheduleEndHr:
                                dto.SecondScheduleEndHr = payload[0];
                                break;
                            case BiometricSchedulePropertyTag.SecondScheduleEndMinute:
                                dto.SecondScheduleEndMinute = payload[0];
                                break;
                        }
                    }
                }
            }

            return dto;
        }
    }
}
