namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Match-on-server options. NotifyUrl is only used when NotificationStatus is true.
    /// </summary>
    public interface IMatchOnServer
    {
        /// <summary>
        /// Enable mobile notification (true or false)
        /// </summary>
        bool NotificationStatus { get; set; }

        /// <summary>
        /// Call back url for mobile notification
        /// </summary>
        string NotifyUrl { get; set; }

        /// <summary>
        /// Retrieve user profiled for a mobile app
        /// </summary>
        bool RetrieveUserRecord { get; set; }
    }      
}
