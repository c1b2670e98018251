using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Interface for System Notification configuration settings
    /// </summary>
    public interface ISystemNotification
    {
        /// <summary>
        /// Gets or sets the System Notification status.
        /// </summary>
        bool NotificationStatus { get; set; }

        /// <summary>
        /// Gets or sets the Notifier Url.
        /// </summary>
        string NotifyUrl { get; set; }

        /// <summary>
        /// Gets or sets Event Notification Order.
        /// </summary>
        EntryOrder EntryOrder { get; set; }

    }
}
