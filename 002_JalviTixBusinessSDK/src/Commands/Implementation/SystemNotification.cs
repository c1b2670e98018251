/*
 * Holds whether notifications are on, the address to notify and an entry order, and converts these
 * to and from a tag-length-value byte buffer through TLVSerializer. Serialize writes the status
 * and the entry order on every call and the address only when it has text. Deserialize reads
 * records until the buffer ends and assigns each one by its tag.
 */
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// System Notification class.
    /// </summary>
    internal class SystemNotification : ISystemNotification
    {
        /// <summary>
        /// Gets or sets a value indicating either to enable notification or not.
        /// </summary>
        public bool NotificationStatus { get; set; }

        /// <summary>
        /// Gets or sets the URL of server.
        /// </summary>
        public string NotifyUrl { get; set; }

        /// <summary>
        /// Gets or sets entry order.
        /// </summary>
        public EntryOrder EntryOrder { get; set; }


        /// <summary>
        ///  Serialize system notification
        /// </summary>
        /// <param name="obj">Notification object</param>
        /// <returns>bytes</returns>
        public static byte[] Serialize(ISystemNotification obj)
        {
            byte[] value;
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The flag is written as an int, 1 for true and 0 for false. Deserialize reads
                    // it back with BitConverter.ToBoolean, which looks only at the first payload
                    // byte.
                    TLVSerializer.WriteTLV<int>(writer, (byte)PropertyTag.SystemNotificationPropertyTag.NotificationStatus, Convert.ToInt32(obj.NotificationStatus));
                    // A null or empty NotifyUrl writes no record, so after a round trip NotifyUrl
                    // is null rather than an empty string.
                    if (!string.IsNullOrEmpty(obj.NotifyUrl))
                    {
                        TLVSerializer.WriteTLV<string>(writer, (byte)PropertyTag.SystemNotificationPropertyTag.NotifyPort, obj.NotifyUrl);
                    }

                    // EntryOrder is sent as its underlying int and cast back on reading without
                    // any check that the value is defined.
                    TLVSerializer.WriteTLV<int>(writer, (byte)PropertyTag.SystemNotificationPropertyTag.EntryOrder, (int)obj.EntryOrder);
                }

                value = stream.ToArray();
            }

            return value;
        }

        /// <summary>
        /// Deserializes property.
        /// </summary>
        /// <param name="buffer">bytes.</param>
        /// <returns>.instance.</returns>
        public static ISystemNotification Deserialize(byte[] buffer)
        {
            ISystemNotification instance = new SystemNotification();

            // A null buffer throws ArgumentNullException from the MemoryStream constructor. An
            // empty buffer returns the defaults: status false, NotifyUrl null and EntryOrder 0.
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var type = TLVSerializer.ReadTag(reader);
                        var length = TLVSerializer.ReadPayLoadLength(reader);
                        var bytes = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((PropertyTag.SystemNotificationPropertyTag)type)
                        {
                            case PropertyTag.SystemNotificationPropertyTag.NotificationStatus:
                                instance.NotificationStatus = BitConverter.ToBoolean(bytes, 0);
                                break;
                            case PropertyTag.SystemNotificationPropertyTag.NotifyPort:
                                // The whole payload is decoded as UTF-8 text.
                                instance.NotifyUrl = System.Text.Encoding.UTF8.GetString(bytes);
                                break;
                            case PropertyTag.SystemNotificationPropertyTag.EntryOrder:
                                instance.EntryOrder = (EntryOrder)BitConverter.ToInt32(bytes, 0);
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
