namespace JalviTix.Business.SDK.Commands
{
    using System;

    /// <summary>
    /// Interface for User Notification scheduler settings
    /// </summary>
    public interface IUserNotification
    {
        /// <summary>
        /// Gets or sets the enable / disable for notification.
        /// </summary>
        bool IsStatusEnable { get; set; }

        /// <summary>
        /// Gets or sets the UserId for notification.
        /// </summary>
        string UserId { get; set; }

        /// <summary>
        /// Gets or sets the notification message duration.
        /// </summary>
        int Duration { get; set; }

        /// <summary>
        /// Gets or sets the notification message schedule start date.
        /// </summary>
        DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the notification message schedule end date.
        /// </summary>
        DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the notification message Display message.
        /// </summary>
        string NotificationMessage { get; set; }

        /// <summary>
        /// Gets or sets the notification message image name which wants to display.
        /// </summary>
        string ImageName { get; set; }
    }
}
