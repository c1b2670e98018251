namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;
    using System;

    /// <summary>
    /// Provides interface to access performance clock parameters on IXM Web.
    /// </summary>
    /// 
    public interface IClock
    {
        /// <summary>
        /// Gets and sets the date and time to sync with IX Manager. This Parameter indicates the 24hr date and time format.
        /// </summary>
        DateTime DateTime { get; set; }

        /// <summary>
        /// Gets and sets Time zone value.
        /// </summary>
        string TimeZone { get; set; }

        /// <summary>
        ///  Gets and sets the device NTPStatus.
        /// </summary>
        int NTPStatus { get; set; }

        /// <summary>
        /// Gets and sets NTP server URL
        /// </summary>
        string NTPUrl { get; set; }

        /// <summary>
        /// Gets and sets the SyncIXMWeb status.
        /// </summary>
        uint SyncIXMWebStatus { get; set; }
    }
}
