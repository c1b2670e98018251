using System.ComponentModel;
using InvixiumBiometricPlugin.Constants;

namespace InvixiumBiometricPlugin
{
    /// <summary>
    /// Options available in the card access rule sent to the device
    /// Touch3, Rosto, Titan, TFace
    /// </summary>
    public enum CardAccessRuleOptions
    {
        /// <summary>
        /// No card configs to be sent
        /// </summary>
        [Description(ControlledDeviceMessages.CardDeviceNone)]
        None = 0,
        /// <summary>
        /// Send temporary card configs to the device
        /// </summary>
        [Description(ControlledDeviceMessages.CardDeviceTemporary)]
        Temporary = 1,
        /// <summary>
        /// Send permanent card configs to the device
        /// </summary>
        [Description(ControlledDeviceMessages.CardDevicePermanent)]
        Permanent = 2,
        /// <summary>
        /// Send Card Anti Passback
        /// </summary>
        [Description(ControlledDeviceMessages.CardAntiPassback)]
        AntiPassback = 3,
        /// <summary>
        /// Send Card Anti Passback Soft
        /// </summary>
        [Description(ControlledDeviceMessages.CardAntiPassbackSoft)]
        AntiPassbackSoft = 4,
        /// <summary>
        /// Send Card Anti Passback Timed
        /// </summary>
        [Description(ControlledDeviceMessages.CardAntiPassbackTimed)]
        AntiPassbackTimed = 5,
        /// <summary>
        /// Send Card BBTimed
        /// </summary>
        [Description(ControlledDeviceMessages.CardBBTimed)]
        BBTimed = 6,
        /// <summary>
        /// Send ClerkAccess Card
        /// </summary>
        [Description(ControlledDeviceMessages.CardEnableClerkAccess)]
        ClerkAccess = 7,
        /// <summary>
        /// Send Card Inhibited
        /// </summary>
        [Description(ControlledDeviceMessages.CardInhibited)]
        Inhibited = 8,
    }
}
