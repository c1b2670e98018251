namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to access device secuirity configuration to enable or disable  password  to protect configurations on IXM Web.
    /// </summary>
    public interface IDeviceAppList
    {
        /// <summary>
        ///  Gets and sets device application id .
        /// </summary>
        int AppId { get; set; }

        /// <summary>
        ///  Gets  device application  name.
        /// </summary>
        string AppName { get; set; }
    }
}
