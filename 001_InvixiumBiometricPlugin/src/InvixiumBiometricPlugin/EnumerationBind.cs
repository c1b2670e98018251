/*
 * Declares the enrollment quality and enrollment photo option sets and the EventType codes. Each
 * EventType member pairs an IRDescription label with an AssociatedTransitionAttribute that names a
 * Transitions value from the integration interface. Event numbers are fixed by hand and leave
 * gaps, and many codes carry neither attribute. Code that reads these attributes by reflection
 * finds nothing on those members. The two option enums use the same EnumDescriptionTypeConverter
 * binding as the access-rule enums.
 */
using IR.Integration.Util;
using IR.Integriti.Integration.Interface;
using IR.Util;
using IR.Util.Translation;
using System.ComponentModel;


namespace InvixiumBiometricPlugin
{
    /// <summary>
    /// Values rise with quality from Low at 0 to Maximum at 4. That puts Low at the default value
    /// and lets callers compare levels numerically.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EnrollmentQualityOption
    {
        [IRDescription("Enrollment Quality Low")]
        Low = 0,
        [IRDescription("Enrollment Quality Medium")]
        Medium = 1,
        [IRDescription("Enrollment Quality High")]
        High = 2,
        [IRDescription("Enrollment Quality Very High")]
        VeryHigh = 3,
        [IRDescription("Enrollment Quality maximum")]
        Maximum = 4
    }

    /// <summary>
    /// AlwaysReplace is 0, so an unassigned field of this type behaves as "always use the face
    /// image".
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EnrolmentPhotoMode
    {
        /// <summary>
        /// The SDK Check box will always use the Face image as the photo
        /// </summary>
        [IRDescription("Always Use Face Image As Photo")]
        AlwaysReplace = 0,
        /// <summary>
        /// If the photo slot is empty the sdk will use the face image as the photo
        /// </summary>
        [IRDescription("Use Face Image When Photo Is Empty")]
        UseWhenUnassigned = 1,
        /// <summary>
        /// The Face image will never be used as the artifact
        /// </summary>
        [IRDescription("Never Use Face Image As Photo")]
        NeverReplace = 2
    }

    /// <summary>
    /// The numbering is sparse, with no 3, 6, 11, 16 to 20, 33, 41, 46 to 48 or 63 to 73. Casting
    /// one of those numbers to EventType gives a value with no name and no attributes.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EventType
    {
        [IRDescription("EnrollmentStoreRecord")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        EnrollmentStoreRecord = 1,

        [IRDescription("EnrollmentSuccess")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        EnrollmentSuccess = 2,

        [IRDescription("EnrollmentFail")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        EnrollmentFail = 4,

        [IRDescription("EnrollmentUpdateRecord")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        EnrollmentUpdateRecord = 5,

        [IRDescription("EnrollmentDeleteRecord")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        EnrollmentDeleteRecord = 7,

        /// <summary>
        /// These codes, and every later member without attributes, have no description or
        /// transition attached. A lookup of either attribute on them comes back empty.
        /// </summary>
        SmartCardStore = 8,
        SmartCardDelete = 9,
        SmartCardReset = 10,

        [IRDescription("VerifySuccess")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        VerifySuccess = 12,

        [IRDescription("VerifyFail")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        VerifyFail = 13,

        /// <summary>
        /// IdentifyFail and IdentifySuccess differ from the other enrollment and verify events.
        /// They map to the false and true condition outputs instead of PluginLinkOutputChange.
        /// </summary>
        [IRDescription("IdentifyFail")]
        [AssociatedTransitionAttribute(Transitions.PluginConditionOutputFalse)]
        IdentifyFail = 14,

        [IRDescription("IdentifySuccess")]
        [AssociatedTransitionAttribute(Transitions.PluginConditionOutputTrue)]
        IdentifySuccess = 15,

        /// <summary>
        /// Door open, close and forced open map to channel output on, off and fault respectively.
        /// </summary>
        [IRDescription("DoorOpen")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkChannelOutputOn)]
        DoorOpen = 21,

        [IRDescription("DoorClose")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkChannelOutputOff)]
        DoorClose = 22,

        [IRDescription("DoorForceOpen")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkChannelOutputFault)]
        DoorForceOpen = 23,

        [IRDescription("Device Boot")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        SystemBoot = 28,

        [IRDescription("Device Rebooted")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        SystemReboot = 29,
        SystemDefault = 30,
        SystemFirmware = 31,
        SystemAdminLogin = 32,
        [IRDescription("Transaction Logs Max Capacity Reached")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        SystemTransactionLogMax = 34,
        SystemDeleteAllUserRecord = 35,
        AlarmCleardAntishock = 36,
        AlarmDetectedAntishock = 37,
        AlarmClearedFire = 38,

        /// <summary>
        /// AlarmDetectedFire is the only code here mapped to an alarm output fault.
        /// AlarmClearedFire (38) carries no attribute.
        /// </summary>
        [IRDescription("AlarmDetectedFire")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkAlarmOutputFault)]
        AlarmDetectedFire = 39,

        AlarmClearedDoorOpen = 40,
        AntishockEnable = 42,
        AntishockDisable = 43,
        FireAlarmEnable = 44,
        FireAlarmDisable = 45,
        DoorStartDOS = 49,
        MultiUserInvalid = 50,
        MultiUserDuplicate = 51,
        SmartCardSecure = 52,
        SmartCardRevoke = 53,
        BatteryCharging = 54,
        BatteryDischarging = 55,
        LowBattery = 56,
        CriticalBattery = 57,
        DoorOpenTimeStart = 58,
        DoorOpenTimeExpire = 59,
        [IRDescription("System Backup")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        SystemBackup = 60,

        [IRDescription("System Restore")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        SystemRestore = 61,

        [IRDescription("Transaction Logs Max Capacity Changed")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        TLogsMaxCapacityChanged = 62,

        /// <summary>
        /// This member shares its description text with SystemTransactionLogMax (34), so the label
        /// alone does not tell the two apart. Both map to PluginLinkOutputChange.
        /// </summary>
        [IRDescription("Transaction Logs Max Capacity Reached")]
        [AssociatedTransitionAttribute(Transitions.PluginLinkOutputChange)]
        TLogsMaxImageCapacity = 74

    }
}
