using System.Xml.Serialization;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// It defines the properties to get or set the device's logging notification information.
    /// </summary>
    public interface IDeviceLogNotification
    {
        /// <summary>
        /// Gets or sets the status of the notification.
        /// </summary>
        bool NotificationStatus { get; set; }

        /// <summary>
        /// Gets or sets the custom URL for devices to send log notifications.
        /// </summary>
        string LoggingURL { get; set; }

        /// <summary>
        /// Gets or sets the time in seconds device to responce after sending log notification.
        /// </summary>
        int TimeOut { get; set; }
    }
}
