namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to access mail subject and content configuration on IXM Web.
    /// </summary>
    /// 
    public interface IEmailSecuritySettings
    {
        /// <summary>
        /// Gets and sets the email content message subject.
        /// </summary>
        string Subject { get; set; }

        /// <summary>
        /// Gets and sets the email content message body.
        /// </summary>
        string Body { get; set; }

        /// <summary>
        /// Gets and sets the email event.
        /// </summary>
        EmailNotificationEvent EmailEvent { get; set; }

        /// <summary>
        /// Gets and sets the email notification event status.
        /// </summary>
        bool EmailEventStatus { get; set; }
    }
}
