using System.ComponentModel;
using InvixiumBiometricPlugin.Constants;

namespace InvixiumBiometricPlugin
{
    /// <summary>
    /// Options available in the biometric access rule sent to the device
    /// Tablets, Rosto, Titan, TFace
    /// </summary>
    public enum BiometricAccessRuleOptions
    {
        /// <summary>
        /// No biometric configs to be sent
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricDeviceNone)]
        None = 0,
        /// <summary>
        /// Send temporary biometric configs to the device
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricDeviceTemporary)]
        Temporary = 1,
        /// <summary>
        /// Send permanent biometric configs to the device
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricDevicePermanent)]
        Permanent = 2,
        /// <summary>
        /// Send Biometric Anti Passback
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricAntiPassback)]
        AntiPassback = 3,
        /// <summary>
        /// Send Biometric Anti Passback Soft
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricAntiPassbackSoft)]
        AntiPassbackSoft = 4,
        /// <summary>
        /// Send Biometric Anti Passback Timed
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricAntiPassbackTimed)]
        AntiPassbackTimed = 5,
        /// <summary>
        /// Send Biometric BBTimed
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricDeviceBBTimed)]
        BBTimed = 6,
        /// <summary>
        /// Send ClerkAccess Biometrics
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricAccessEnableClerkAccess)]
        ClerkAccess = 7,
        /// <summary>
        /// Send Inhibited
        /// </summary>
        [Description(ControlledDeviceMessages.BiometricDeviceInhibited)]
        Inhibited = 8,
    }
}
