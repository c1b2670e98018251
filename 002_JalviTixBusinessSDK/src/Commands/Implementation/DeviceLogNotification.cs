/*
 * Packs log-notification settings (status, logging URL, timeout) into tagged byte entries and
 * reads them back. Serialize writes the status and timeout every time, but writes the URL only
 * when it is non-empty. Deserialize loops over tag, length and payload until the buffer ends and
 * fills the matching property. Serialize can change the object passed to it, as noted at the
 * timeout step.
 */
using System.IO;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class DeviceLogNotification : IDeviceLogNotification
    {

        public bool NotificationStatus { get; set; }

        public string LoggingURL { get; set; }

        public int TimeOut { get; set; }

        public static byte[] Serialize(IDeviceLogNotification obj)
        {
            using (var stream=new MemoryStream())
            using (var writer=new BinaryWriter(stream))
            {
                // Status goes out as a single byte of 0 or 1, which ToBoolean reads back from
                // payload index 0.
                writer.WriteTLV(PropertyTag.DeviceLogNotificationPropertyTag.NotificationStatus, Convert.ToByte(obj.NotificationStatus));
                if (!string.IsNullOrEmpty(obj.LoggingURL))
                {
                    writer.WriteTLV(PropertyTag.DeviceLogNotificationPropertyTag.LoggingURL, obj.LoggingURL);
                }
                // A zero or negative TimeOut is set to 0 on the caller's own object before it is
                // written. The TimeOut entry is therefore always present and never negative; for
                // example, -5 is sent as 0, and the caller's object now holds 0.
                if (obj.TimeOut > 0)
                {
                    writer.WriteTLV(PropertyTag.DeviceLogNotificationPropertyTag.TimeOut, obj.TimeOut);
                }
                else
                {
                    obj.TimeOut = 0;
                    writer.WriteTLV(PropertyTag.DeviceLogNotificationPropertyTag.TimeOut, obj.TimeOut);
                }


                return stream.ToArray();
            }
        }

        public static IDeviceLogNotification Deserialize(byte[] buffer)
        {
            IDeviceLogNotification obj = new DeviceLogNotification();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                // An empty buffer returns defaults, and an absent URL entry leaves LoggingURL
                // null.
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    var tag = (PropertyTag.DeviceLogNotificationPropertyTag)reader.ReadTag();
                    var length = reader.ReadPayLoadLength();
                    var payLoad = reader.ReadPayLoad(length);
                    switch (tag)
                    {
                        case PropertyTag.DeviceLogNotificationPropertyTag.NotificationStatus:
                            obj.NotificationStatus = BitConverter.ToBoolean(payLoad, 0);
                            break;
                        case PropertyTag.DeviceLogNotificationPropertyTag.TimeOut:
                            obj.TimeOut = BitConverter.ToInt32(payLoad, 0);
                            break;
                        case PropertyTag.DeviceLogNotificationPropertyTag.LoggingURL:
                            obj.LoggingURL = Encoding.UTF8.GetString(payLoad);
                            break;


                    }
                }
            }
            return obj;
        }

    }
}
