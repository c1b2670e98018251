/*
 * Converts a clock setting to and from a flat sequence of tag-length-value records. Serialize
 * writes the date and the time of day as two separate records, and Deserialize collects them apart
 * and joins them only after the whole buffer has been read. On the way out, the time zone and the
 * two status values exclude each other: the status records are written only when no time zone is
 * set. Records are matched by tag on the way in, so their order in the buffer does not matter.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class Clock : IClock
    {
        public DateTime DateTime
        {
            get;
            set;
        }

        public string TimeZone
        {
            get;
            set;
        }

        public int NTPStatus
        {
            get;
            set;
        }
        public string NTPUrl
        {
            get;
            set;
        }
        public uint SyncIXMWebStatus
        {
            get;
            set;
        }


        internal static byte[] Serialize(IClock obj)
        {
               using (MemoryStream memStream = new MemoryStream())
                {
                    using (BinaryWriter binWriter = new BinaryWriter(memStream))
                    {
                    // A DateTime equal to DateTime.MinValue counts as unset, so neither the Date
                    // nor the Time record is written and Deserialize leaves DateTime at its
                    // default.
                    if (obj.DateTime > DateTime.MinValue)
                    {
                        TLVSerializer.WriteTLV(binWriter, (byte)ClockPropertyTag.Date, obj.DateTime);
                        // The time record carries only hours, minutes and seconds, so milliseconds
                        // are dropped; 14:05:09.750 is sent as 14:05:09.
                        TLVSerializer.WriteTLV(binWriter, (byte)ClockPropertyTag.Time,
                            new TimeSpan(obj.DateTime.Hour, obj.DateTime.Minute, obj.DateTime.Second));
                    }
                    if (!string.IsNullOrEmpty(obj.TimeZone))
                    {
                        TLVSerializer.WriteTLV(binWriter, (byte)ClockPropertyTag.TimeZone, obj.TimeZone);
                    }
                    else
                    {
                        // Reached only when TimeZone is null or empty, so a clock with a zone set
                        // sends neither the sync status nor the NTP status.
                        TLVSerializer.WriteTLV(binWriter, (byte)ClockPropertyTag.SyncIXMWebStatus, obj.SyncIXMWebStatus);
                        TLVSerializer.WriteTLV(binWriter, (byte)ClockPropertyTag.NTPStatus, obj.NTPStatus);
                    }
                    if (!string.IsNullOrEmpty(obj.NTPUrl))
                    {
                        TLVSerializer.WriteTLV(binWriter, (byte)ClockPropertyTag.NTPUrl, obj.NTPUrl);
                    }
                        
                    }
                    return memStream.ToArray();
                }
        }

        internal static IClock Deserialize(byte[] payload)
        {
            // Date and time arrive as separate records in either order, so both are held here
            // until the loop ends.
            var date = default(DateTime?);
            var time = default(DateTime?);
            var obj = new Implementation.Clock();
                using (MemoryStream memStream = new MemoryStream(payload))
                {
                    using (BinaryReader binReader = new BinaryReader(memStream))
                    {
                        while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                        {
                            // Tag, length and payload are read for every record before the switch,
                            // so a tag with no case is consumed and ignored without breaking the
                            // loop.
                            var _tag = TLVSerializer.ReadTag(binReader);
                            int _payloadLength = TLVSerializer.ReadPayLoadLength(binReader);
                            var buf = TLVSerializer.ReadPayLoad(binReader, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)ClockPropertyTag.Date:
                                date = TLVSerializer.PrepareDateTimeValue(buf);
                                break;
                            case (byte)ClockPropertyTag.Time:
                                time = TLVSerializer.PrepareTimeValue(buf);
                                break;
                            case (byte)ClockPropertyTag.TimeZone:
                                obj.TimeZone = Encoding.UTF8.GetString(buf);
                                break;
                            case (byte)ClockPropertyTag.NTPStatus:
                                obj.NTPStatus = BitConverter.ToInt32(buf, 0);
                                break;
                            case (byte)ClockPropertyTag.NTPUrl:
                                obj.NTPUrl = Encoding.UTF8.GetString(buf);
                                break;
                            case (byte)ClockPropertyTag.SyncIXMWebStatus:
                                // Only the first payload byte is kept.
                                obj.SyncIXMWebStatus = buf[0];
                                break;
                        }


                    }
                        // DateTime is set only when both halves were seen, and otherwise it stays
                        // default. For example, a Date record for some day plus a Time record of
                        // 08:30:00 yield that day at 08:30:00, and any time of day inside the date
                        // value is discarded.
                        if (date != null && time != null)
                        {
                            obj.DateTime = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day,
                                time.Value.Hour, time.Value.Minute, time.Value.Second);
                        }

                    }
                    return obj;
                }
        }


    }
}
