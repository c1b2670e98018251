namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Smart Store QR upload. When Status is true, the device sends to APIUrl using the given
    /// credentials, and TimeOut limits each attempt.
    /// </summary>
    public interface ISmartStoreQRSetting
    {
        /// <summary>
        /// Status of Smart Store option
        /// false - Disabled
        /// true - Enabled
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// API To be accessed by this device.
        /// </summary>
        string APIUrl { get; set; }

        /// <summary>
        /// Username required to authenticate the device for storing image.
        /// </summary>
        string UseName { get; set; }

        /// <summary>
        /// Password required to authenticate the device for storing image.
        /// </summary>
        string Password { get; set; }
        
        /// <summary>
        /// Time interval to timeout the attempt to access the device to store data.
        /// </summary>
        int TimeOut { get; set; }
    }
}
