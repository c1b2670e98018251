/*
 * Converts a device date and time between the object form and a tagged binary buffer. Serialize
 * uses reflection over the runtime properties of the passed object and writes a Date entry and a
 * Time entry, each keyed by its DeviceDateTimeInfoPropertyTag value. Deserialize reads entries as
 * tag, length and payload until the buffer is exhausted, and fills a fresh DeviceDateTimeInfo.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Reflection;

namespace JalviTix.Business.SDK.Commands
{
    public class DeviceDateTimeInfo : IDeviceDateTimeInfo
    {

        /// <summary>
        /// Date and Time travel as separate entries, and Deserialize fills each only if its tag
        /// appears. Otherwise Date keeps DateTime.MinValue and Time keeps TimeSpan.Zero.
        /// </summary>
        public System.DateTime Date
        {
            get;
            set;
        }

        public System.TimeSpan Time
        {
            get;
            set;
        }


        public static byte[] Serialize(IDeviceDateTimeInfo obj)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                foreach (var srcProp in (obj.GetType().GetProperties()))
                {
                    // Only properties named like a DeviceDateTimeInfoPropertyTag member are
                    // written, so extra properties on another implementation are left out.
                    if (Enum.IsDefined(typeof(DeviceDateTimeInfoPropertyTag), srcProp.Name))
                    {
                        switch ((DeviceDateTimeInfoPropertyTag)Enum.Parse(typeof(DeviceDateTimeInfoPropertyTag), srcProp.Name, false))
                        {
                            case DeviceDateTimeInfoPropertyTag.Date:
                                // The tag byte written here is the property tag, which the
                                // reader's switch on DeviceDateTimeInfoPropertyTag matches.
                                TLVSerializer.WriteTLV(writer, (byte)DeviceDateTimeInfoPropertyTag.Date, obj.Date);
                                break;
                            case DeviceDateTimeInfoPropertyTag.Time:
                                TLVSerializer.WriteTLV(writer, (byte)DeviceDateTimeInfoPropertyTag.Time, obj.Time);
                                break;
                            default:
                                break;
                        }
                    }
                }
                return ms.ToArray();
            }
        }

        public static IDeviceDateTimeInfo Deserialize(byte[] buffer)
        {

            IDeviceDateTimeInfo target = new DeviceDateTimeInfo();
            PropertyInfo[] srcProps = target.GetType().GetProperties();
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {

                    // An empty buffer skips the loop and returns the defaults. Entries may come in
                    // any order, and a repeated tag overwrites the earlier value.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);

                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        // Tags outside the two cases are ignored, but their payload has already
                        // been consumed, so parsing stays aligned on the next tag.
                        switch ((DeviceDateTimeInfoPropertyTag)tag)
                        {
                            case DeviceDateTimeInfoPropertyTag.Date:
                                target.Date = TLVSerializer.PrepareDateTimeValue(payload).Value;
                                break;
                            case DeviceDateTimeInfoPropertyTag.Time:
                                target.Time = TLVSerializer.PrepareTimeSpan(payload);
                                break;
                        }
                    }
                }
            }

            return target;
        }
    }
}
