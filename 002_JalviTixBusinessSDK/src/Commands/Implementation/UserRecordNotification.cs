using System;
using System.IO;
using System.Linq;
using System.Reflection;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Contais the properties and meethods of 
    ///  User Notification
    /// </summary>
    internal class UserRecordNotification: IUserNotification
    {
        /// <summary>
        /// Gets or Sets a value indicating whether the 
        /// notification is valid or not.
        /// </summary>
        public Boolean IsStatusEnable { get; set; }

        /// <summary>
        /// Gets or Sets the UserId.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or Sets the Duration.
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Gets or Sets the start date.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or Sets the end date.
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or Sets the user message.
        /// </summary>
        public string NotificationMessage { get; set; }

        /// <summary>
        /// Gets or Sets the image name of the 
        /// user.
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        ///  Serialize User notification object
        /// </summary>
        /// <param name="obj">Notificatyion object</param>
        /// <returns>bytes</returns>
        internal static byte[] SerializeUserNotification(IUserNotification obj)
        {
            // The properties come from the runtime type of obj, so only members that the concrete
            // class actually has are considered. Reflection does not guarantee their order, so the
            // output order of the tags can vary.
            PropertyInfo[] info = obj.GetType().GetProperties();
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    foreach (var item in info)
                    {
                        // Only properties whose names exactly match a UserNotificationPropertyTag
                        // member are written. Renaming either one silently drops that field from
                        // the message.
                        if (Enum.IsDefined(typeof(UserNotificationPropertyTag), item.Name))
                        {
                            switch ((UserNotificationPropertyTag)Enum.Parse(typeof(UserNotificationPropertyTag), item.Name))
                            {
                                case UserNotificationPropertyTag.IsStatusEnable:
                                    // Values are read from the interface rather than through
                                    // reflection. The reflected name is used only to decide which
                                    // tag to write.
                                    TLVSerializer.WriteTLV<bool>(writer, (byte)UserNotificationPropertyTag.IsStatusEnable, obj.IsStatusEnable);
                                    break;
                                case UserNotificationPropertyTag.UserId:
                                    TLVSerializer.WriteTLV<string>(writer, (byte)UserNotificationPropertyTag.UserId, obj.UserId);
                                    break;
                                case UserNotificationPropertyTag.Duration:
                                    TLVSerializer.WriteTLV<int>(writer, (byte)UserNotificationPropertyTag.Duration, obj.Duration);
                                    break;
                                case UserNotificationPropertyTag.StartDate:
                                    // How the DateTime is encoded is left to TLVSerializer. No
                                    // deserializer is shown here to check a round trip against.
                                    TLVSerializer.WriteTLV<DateTime>(writer, (byte)UserNotificationPropertyTag.StartDate, obj.StartDate);
                                    break;
                                case UserNotificationPropertyTag.EndDate:
                                    TLVSerializer.WriteTLV<DateTime>(writer, (byte)UserNotificationPropertyTag.EndDate, obj.EndDate);
                                    break;
                                case UserNotificationPropertyTag.NotificationMessage:
                                    TLVSerializer.WriteTLV<string>(writer, (byte)UserNotificationPropertyTag.NotificationMessage, obj.NotificationMessage);
                                    break;
                                case UserNotificationPropertyTag.ImageName:
                                    TLVSerializer.WriteTLV<string>(writer, (byte)UserNotificationPropertyTag.ImageName, obj.ImageName);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }

                return stream.ToArray();
            }
        }
    }
}
