namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Exposes the operations which are required to enable and disable device log setting.
    /// </summary>
    public interface IDeviceDebugLog
    {
        /// <summary>
        /// Gets and sets Log status
        /// true if the device log will start recording. else false.
        /// </summary>
        bool LogStatus { get; set; }
    }
}
