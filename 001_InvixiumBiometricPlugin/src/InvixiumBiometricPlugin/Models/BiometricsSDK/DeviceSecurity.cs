/*
 * Holds a device's security mode, password, timeout and per-user app access list as a settable
 * IDeviceSecurity, with a copy constructor that accepts a null source.
 */
namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    using System.Collections.Generic;
    using JalviTix.Business.SDK.Commands;
    using JalviTix.Business.SDK.Data;

    public class DeviceSecurity : IDeviceSecurity
    {
        public DeviceSecurity()
        {
        }

        public DeviceSecurity(IDeviceSecurity deviceSecurity) : this()
        {
            // For a null source these reads fall back to the enum default, zero and null. The
            // access collection is shared by reference, not cloned.
            DeviceSecurityMode = deviceSecurity?.DeviceSecurityMode ?? default(DeviceSecurityMode);
            Password = deviceSecurity?.Password;
            TimeOut = deviceSecurity?.TimeOut ?? 0;
            UserBasedAppAccesses = deviceSecurity?.UserBasedAppAccesses;
        }

        public DeviceSecurityMode DeviceSecurityMode { get; set; }
        public string Password { get; set; }
        public int TimeOut { get; set; }
        public ICollection<IUserBasedAppAccess> UserBasedAppAccesses { get; set; }
    }
}
