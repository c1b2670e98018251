/*
 * Converts an access schedule to and from a tag-length-value byte buffer, using the shared
 * TLVSerializer helpers for every record. Serialize writes one record per scalar property, then
 * one record for each schedule duration holding the bytes returned by ScheduleDuration.Serialize.
 * Deserialize walks records until the stream ends and picks the property from the one-byte tag, so
 * record order does not matter when reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class AccessSchedule : IAccessSchedule
    {
        #region Public Properties

        public byte ScheduleNo { get; set; }

        public bool ScheduleStatus { get; set; }

        public string ScheduleName { get; set; }

        public byte HolidayScheduleNo { get; set; }

        public ICollection<IScheduleDuration> ScheduleDurations { get; set; }

        #endregion Public Properties

        #region Private Methods

        internal static byte[] Serialize(IAccessSchedule obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV<byte>(writer, (byte)AccessSchedulePropertyTag.ScheduleNo, obj.ScheduleNo);

                    // Convert.ToUInt32 turns the flag into 1 or 0, and that number is written as a
                    // 32-bit value; the reading side looks only at the first payload byte, where
                    // any nonzero byte means true.
                    TLVSerializer.WriteTLV<UInt32>(writer, (byte)AccessSchedulePropertyTag.ScheduleStatus, Convert.ToUInt32(obj.ScheduleStatus));

                    TLVSerializer.WriteTLV<string>(writer, (byte)AccessSchedulePropertyTag.ScheduleName, obj.ScheduleName);

                    TLVSerializer.WriteTLV<byte>(writer, (byte)AccessSchedulePropertyTag.HolidayScheduleNo, obj.HolidayScheduleNo);

                    // A null or empty collection writes no duration records, so Deserialize leaves
                    // ScheduleDurations null rather than creating an empty list.
                    if (obj.ScheduleDurations != null && obj.ScheduleDurations.Count > 0)
                    {
                        foreach (IScheduleDuration s in obj.ScheduleDurations)
                        {
                            // Each duration is nested as its own byte buffer under the same
                            // repeated tag, one record per item, which is how Deserialize rebuilds
                            // the list in the same order.
                            var buffer = ScheduleDuration.Serialize(s);
                            TLVSerializer.WriteTLV<byte[]>(writer, (byte)AccessSchedulePropertyTag.ScheduleDurations, buffer);
                        }
                    }
                }

                // ToArray runs after the writer's using block so the writer has been flushed;
                // MemoryStream.ToArray still works after disposing the writer has closed the
                // stream.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Rebuilds a schedule from a buffer in the layout Serialize writes. An empty buffer
        /// returns an object with default values. A tag not listed in the switch has its payload
        /// consumed and is ignored, and a repeated scalar tag overwrites the earlier value.
        /// </summary>
        internal static IAccessSchedule Deserialize(byte[] buffer)
        {
            IAccessSchedule obj = new AccessSchedule();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);

                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);

                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        AccessSchedulePropertyTag accessScheduleTag = (AccessSchedulePropertyTag)tag;

                        switch (accessScheduleTag)
                        {
                            case AccessSchedulePropertyTag.ScheduleNo:
                                // Only the first payload byte is used, and an empty payload
                                // throws.
                                obj.ScheduleNo = payload[0];
                                break;

                            case AccessSchedulePropertyTag.ScheduleStatus:
                                obj.ScheduleStatus = BitConverter.ToBoolean(payload, 0);
                                break;

                            case AccessSchedulePropertyTag.ScheduleName:
                                obj.ScheduleName = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case AccessSchedulePropertyTag.HolidayScheduleNo:
                                obj.HolidayScheduleNo = payload[0];
                                break;

                            case AccessSchedulePropertyTag.ScheduleDurations:
                                // The list is created on the first duration record, and each later
                                // record is appended, so N duration records yield N items in
                                // buffer order.
                                if (obj.ScheduleDurations == null)
                                {
                                    obj.ScheduleDurations = new List<IScheduleDuration>();
                                }
                                obj.ScheduleDurations.Add(ScheduleDuration.Deserialize(payload));
                                break;
                        }
                    }
                }
            }

            return obj;
        }

        #endregion
    }
}
