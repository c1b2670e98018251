/*
 * Holds one user-based access entry; Authority decides whether UserId or UserGroupId is
 * serialized, and AppList stays null when a parsed entry had no apps.
 */
namespace JalviTix.Business.SDK.Commands.Implementation
{
    using System.Collections.Generic;

    class UserBasedAppAccess : IUserBasedAppAccess
    {
        public int SettingNo { get; set; }

        public string UserId { get; set; }

        public int UserGroupId { get; set; }

        public string PIN { get; set; }
        
        public Data.DeviceSecurityAuthority Authority { get; set; }

        public ICollection<IDeviceAppList> AppList { get; set; }
    }
}
