/*
 * Numbers user record fields from None 0 upward. The implicit run ends at AntiPassBackEnableStatus
 * 36, code 37 is skipped, and the rest sit in explicit blocks not kept in numeric order. Members
 * match UserRecordDevicePropertyTag code for code, except that this enum adds UserImage at 57 and
 * has nothing at 55, 59, 74, 87, 88 or 200.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum UserRecordDevicePropertyForSyncTag
    {
        None,
        UserRecord,
        UserRecordId,
        FirstName,
        LastName,
        DateOfBirth,
        UserType,
        BiometricIndex,
        StartDate,
        EndDate,
        PinNumber,
        IdentifySecurityLevel,
        VerifySecurityLevel,
        AccessSchedule,
        ObserveHoliday,
        DuressFinger,
        AccessRule,
        BiometricType,
        DoorTimeout,
        SmartCardId,
        ProxId,
        SensorType,
        ListOfBiometricRecords,
        BiometricData,
        BiometricRecordCount,
        NonBiometric,
        UserRecordCount,
        StartIndex,
        EndIndex,
        Overwrite,
        StatusErrorCode,
        BiometricRecordErrorCode,
        HashValue,
        SuspendedUser,
        ListOfUserGroup,
        GroupId,
        AntiPassBackEnableStatus,
        FacilityCode = 38,
        IssueLevel,
        Quality,
        TemplateQuality,
        IsRequestFromWeb,

        /// <summary>
        /// Listed before ScheduleId 48 but set to 52 and 53, so in value they follow HolidayId 51.
        /// </summary>
        FaceIdentifySecurityLevel = 52,
        FaceVerifySecurityLevel,

        ScheduleId = 48,
        ShiftId,
        ShiftAccess,
        HolidayId = 51,

        FaceType = 54,

        UserImage = 57, 
        IsThermalScreening = 60,
        ThermalScreeningRule,
        IsMaskDetection,
        MaskDetectionRule,

        Cards = 64,
        /// <summary>
        /// Restarts at 75, so StartTime is 79 and EndTime is 80.
        /// </summary>
        IXMVitalEnabled = 75,
        VitalSignsRule,
        AttestationEnabled,
        IXMAttestationRule,
        StartTime,
        EndTime
    }
}
