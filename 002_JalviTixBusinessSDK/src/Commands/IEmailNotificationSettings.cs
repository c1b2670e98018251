namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;
    using System.Collections.Generic;

    /// <summary>
    /// Provides interface to access email notifications configuration to enable or disable  email Notification on IXM Web.
    /// </summary>
    public interface IEmailNotificationSettings
    {
        /// <summary>
        /// Gets and sets the user ID who has registered in mail server to send notification.
        /// </summary>
        string UserID { get; set; }

        /// <summary>
        ///  Gets and sets the password to login and send notification to the mail server.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        ///  Gets and sets the email address of the receiver who will receive notification from the device.
        /// </summary>
        string ToAddress { get; set; }

        /// <summary>
        ///  Gets and sets the email CC address of the receiver who will receive notification from the device.
        /// </summary>
        string CCAddress { get; set; }

        ///  <summary>
        /// Gets and sets the Email BCC address of the receiver who will receive notification from the device..
        /// </summary>
        string BCCAddress { get; set; }
        /// <summary>
        /// Gets and sets the email address of the sender.
        /// </summary>
        string FromAddress { get; set; }

        /// <summary>
        /// Gets and sets the SMTP server IP address.
        /// </summary>
        string SmtpServer { get; set; }

        /// <summary>
        /// Gets and sets the SMTP port.
        /// </summary>
        int SmtpPort { get; set; }

        /// <summary>
        /// Gets and sets whether  to perform SMTP authentication. 
        /// (True : Perform SMTP authentication, False : Don’t perform authentication.
        /// </summary>
        bool IsAuthenticationRequire { get; set; }

        /// <summary>
        /// Gets and sets the Email type (Plain Text, SSL/TLS)
        /// </summary>
        EmailSecurityType SecurityType { get; set; }

        /// <summary>
        /// Gets and sets the email content message body and subject"
        /// </summary>
        ICollection<IEmailSecuritySettings> ListOfEmailSecuritySettings { get; set; }
    }
}
