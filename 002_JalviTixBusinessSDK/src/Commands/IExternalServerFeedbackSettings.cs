namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access external server feedback configuration to enable or disable  external server feedback host on IXM Web.
    /// </summary>
    /// 
    /// 
    public interface IExternalServerFeedbackSettings
    {
        /// <summary>
        /// Gets and sets the server IP address who has registered in external server feedback server to receive notification.
        /// </summary>
        string IPAddress { get; set; }

        /// <summary>
        ///  Gets and sets the port number of the  server.
        /// </summary>
        int Port { get; set; }

        /// <summary>
        ///  Gets and sets the time out value of the server.
        /// </summary>
        byte TimeOut { get; set; }

        /// <summary>
        ///  Gets and sets the external Sever Feedback Enable/Disable.
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets and sets the enable/disable Offline Authentication.
        /// </summary>
        bool EnableOfflineAuthentication { get; set; }
    }
}
