using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// License details. The modules enum and the ModuleName string both identify the module.
    /// RemainDays counts down to expiry.
    /// </summary>
    public interface ILicenseSettings
    {
        /// <summary>
        /// Available modules for Jetson devices
        /// </summary>
        LicenseModules modules { get; set; }

        /// <summary>
        /// Legacy and DInganize modules are only supported
        /// </summary>
        string ModuleName { get; set; }

        /// <summary>
        /// License string key text
        /// </summary>
        string LicenseKey { get; set; }

        /// <summary>
        /// Specifies the remaining days to expired license
        /// </summary>
        int RemainDays { get; set; }
    }
}
