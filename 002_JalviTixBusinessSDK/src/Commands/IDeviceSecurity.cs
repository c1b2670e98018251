namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;
    using System.Collections.Generic;

    /// <summary>
    /// Provides interface to access device secuirity configuration to enable or disable  password  to protect configurations on IXM Web.
    /// </summary>
    public interface IDeviceSecurity
    {
        /// <summary>
        /// Gets or sets device security mode.
        /// 
        ///  EnableAllApps = 0,
        ///  DisableAllApps = 1,
        ///  UserBasedAccessAppList = 2
        /// </summary>
        DeviceSecurityMode DeviceSecurityMode { get; set; }

        /// <summary>
        ///  Gets and sets the protect password.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        ///  Gets and sets the time out value.
        /// </summary>
        int TimeOut { get; set; }

        /// <summary>
        ///  Gets and sets list of applications configuration and various biometric access settings like face detection, face localization, user verification etc..
        /// </summary>
        ICollection<IUserBasedAppAccess> UserBasedAppAccesses { get; set; }
    }
}
