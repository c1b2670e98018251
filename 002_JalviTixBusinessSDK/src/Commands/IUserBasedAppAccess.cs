using System.Collections.Generic;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Gives a user or user group access to a list of device apps, protected by a PIN and an
    /// authority level. SettingNo identifies the setting. Authority is an enum, even though its
    /// comment lists numeric codes 1 to 3.
    /// </summary>
    public interface IUserBasedAppAccess
    {
        #region Properties

        /// <summary>
        /// Gets or sets the setting number.
        /// </summary>
        int SettingNo { get; set; }

        /// <summary>
        /// Gets or sets the User Id.
        /// </summary>
        string UserId { get; set; }

        /// <summary>
        /// Gets or sets the usergroupdId.
        /// </summary>
        int UserGroupId { get; set; }
        /// <summary>
        /// Gets or sets the pin of app.
        /// </summary>
        string PIN { get; set; }
        /// <summary>
        /// Gets or sets the authority of app based on user(1 - admin / 2 - user / 3 - guest).
        /// </summary>
        DeviceSecurityAuthority Authority { get; set; }
        /// <summary>
        /// Gets or sets the Appgroup list.
        /// </summary>
        ICollection<IDeviceAppList> AppList { get; set; }
        #endregion
    }
}
