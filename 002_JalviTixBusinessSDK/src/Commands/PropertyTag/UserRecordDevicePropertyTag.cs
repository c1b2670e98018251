/*
 * Numbers user record fields implicitly from None 0 up to AntiPassBackEnableStatus 36, skips 37,
 * and places the rest in explicit blocks listed out of numeric order.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum UserRecordDevicePropertyTag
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
        /// Set to 52 and 53 even though listed before the 48 to 51 block.
        /// </summary>
        FaceIdentifySecurityLevel = 52,
        FaceVerifySecurityLevel,

        ScheduleId = 48,
        ShiftId,
        ShiftAccess,
        HolidayId = 51,

        FaceType = 54,
        SmartCardBiometricDataForTouch2 = 59,
        IsThermalScreening = 60,
        ThermalScreeningRule,
        IsMaskDetection,
        MaskDetectionRule,

        Cards = 64,
        FaceTemplateVersion = 74,

        /// <summary>
        /// Counts 75 to 78, and StartTime and EndTime continue the count as 79 and 80.
        /// </summary>
        IXMVitalEnabled = 75,
        VitalSignsRule,
        AttestationEnabled,
        IXMAttestationRule,

        StartTime,
        EndTime,

        /// <summary>
        /// Listed late but holds 55, between FaceType 54 and SmartCardBiometricDataForTouch2 59.
        /// </summary>
        IsThreatLevel = 55,

        VisitConfigStatus = 87,
        VisitConfiguration,
        /// <summary>
        /// VisitConfiguration follows VisitConfigStatus as 88, while SmartcardSerializedData is set
        /// apart at 200.
        /// </summary>
        SmartcardSerializedData = 200
    }
}
