/*
 * Encodes a visit's ID, date range, daily time window, type flag and list of allowed days as
 * tag-length-value records, and decodes them back. Serialize writes the six scalar fields first,
 * then one VisitDays record per day. Each VisitDays record wraps a Day record built by
 * SerializeVisitDays. Deserialize reverses this and sends each VisitDays payload to
 * DeserializeVisitDays. The byte form of dates and times is set by the TLVSerializer helpers.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class VisitConfiguration : IVisitConfiguration
    {
        public long VisitID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public bool VisitType { get; set; }
        public ICollection<IVisitDays> VisitDays { get; set; }

        /// <summary>
        /// VisitDays may be null or empty, and in both cases no VisitDays records are written. A
        /// visit on two days ends with two VisitDays records, in the list's enumeration order.
        /// </summary>
        internal static byte[] Serialize(IVisitConfiguration visitDetails)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV(writer, (byte)VisitConfigPropertyTag.VisitID, visitDetails.VisitID);
                    TLVSerializer.WriteTLV(writer, (byte)VisitConfigPropertyTag.StartDate, visitDetails.StartDate);
                    TLVSerializer.WriteTLV(writer, (byte)VisitConfigPropertyTag.EndDate, visitDetails.EndDate);
                    TLVSerializer.WriteTLV(writer, (byte)VisitConfigPropertyTag.StartTime, visitDetails.StartTime);
                    TLVSerializer.WriteTLV(writer, (byte)VisitConfigPropertyTag.EndTime, visitDetails.EndTime);
                    TLVSerializer.WriteTLV(writer, (byte)VisitConfigPropertyTag.VisitType, visitDetails.VisitType);
                    if (visitDetails.VisitDays != null)
                    {
                        foreach (var item in visitDetails.VisitDays)
                        {
                            TLVSerializer.WriteTLV(writer, (byte)VisitConfigPropertyTag.VisitDays, SerializeVisitDays(item));
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        internal static byte[] SerializeVisitDays(IVisitDays daysList)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The day is wrapped in its own Day record even though it is the only field.
                    // This makes the outer VisitDays payload a TLV stream of its own, which
                    // DeserializeVisitDays walks.
                    TLVSerializer.WriteTLV(writer, (byte)VisitConfigPropertyTag.Day, daysList.day);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The VisitDays list is created only when the first VisitDays record appears. A
        /// configuration written with a null or an empty list therefore comes back with VisitDays
        /// null, not empty. Unknown tags are skipped, and scalar fields missing from the buffer
        /// keep their defaults.
        /// </summary>
        internal static IVisitConfiguration Deserialize(byte[] buffer)
        {
            IVisitConfiguration visitconfiguration = new VisitConfiguration();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        switch ((VisitConfigPropertyTag)tag)
                        {
                            case VisitConfigPropertyTag.VisitID:
                                // BitConverter.ToInt64 needs at least eight payload bytes and
                                // reads them in the host's byte order.
                                visitconfiguration.VisitID = BitConverter.ToInt64(payLoad, 0);
                                break;
                            case VisitConfigPropertyTag.StartDate:
                                // The helper's result is unwrapped with .Value, so it must yield a
                                // value for every StartDate and EndDate record.
                                visitconfiguration.StartDate = TLVSerializer.PrepareDateTimeValue(payLoad).Value;
                                break;
                            case VisitConfigPropertyTag.EndDate:
                                visitconfiguration.EndDate = TLVSerializer.PrepareDateTimeValue(payLoad).Value;
                                break;
                            case VisitConfigPropertyTag.StartTime:
                                visitconfiguration.StartTime = TLVSerializer.PrepareTimeSpan(payLoad);
                                break;
                            case VisitConfigPropertyTag.EndTime:
                                visitconfiguration.EndTime = TLVSerializer.PrepareTimeSpan(payLoad);
                                break;
                            case VisitConfigPropertyTag.VisitDays:
                                if(visitconfiguration.VisitDays==null)
                                {
                                    visitconfiguration.VisitDays = new List<IVisitDays>();
                                }
                                // Repeated VisitDays records pile up in arrival order, while for
                                // the scalar fields the last record wins.
                                visitconfiguration.VisitDays.Add(DeserializeVisitDays(payLoad));
                                break;
                            // The VisitType payload is read as a boolean from its first byte.
                            case VisitConfigPropertyTag.VisitType:
                                visitconfiguration.VisitType = BitConverter.ToBoolean(payLoad, 0);
                                break;
                        }
                    }
                }
                // Returning inside the using blocks still disposes the reader and the stream
                // before the caller gets the object.
                return visitconfiguration;
            }
        }

        internal static IVisitDays DeserializeVisitDays(byte[] buffer)
        {
            IVisitDays visitDays = new VisitDays();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        switch ((VisitConfigPropertyTag)tag)
                        {
                            case VisitConfigPropertyTag.Day:
                                // The day is read as a 32-bit integer, so four bytes are needed,
                                // and is cast to VisitDay without a range check. Any other tag in
                                // the nested payload falls to the default branch and is ignored.
                                visitDays.day = (VisitDay)BitConverter.ToInt32(payLoad, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }
                return visitDays;
            }
        }
    }
}
