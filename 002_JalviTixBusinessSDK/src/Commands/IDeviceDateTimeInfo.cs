namespace JalviTix.Business.SDK.Commands
{
    using System;

    /// <summary>
    /// Provides interface to access, modify device information stored in devices like date and time.
    /// </summary>
    public interface IDeviceDateTimeInfo
    {
        /// <summary>
        ///  Gets and Sets the device date.
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// Gets and Sets the device time.
        /// </summary>
        TimeSpan Time { get; set; }
    }
}
