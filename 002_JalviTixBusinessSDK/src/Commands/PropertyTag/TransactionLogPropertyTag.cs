/*
 * Starts at DeviceTranLogId 7 and counts up to MediaFlag 25, leaving codes 26 to 32 unused.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum TransactionLogPropertyTag
    {
        DeviceTranLogId = 7,
        Date,
        Time,
        Event,
        EventType,
        UserId, 
        UserName,
        UserType,
        TemplateIndex,
        ErrorMsgCode,
        Port,
        FingerQuality,
        FKey, 
        JobCode,
        ReservedField1,
        ReservedField2,
        LastName,
        DeviceMode, 
        MediaFlag,

        /// <summary>
        /// ScheduleId restarts the count at 33, which runs through TimeZoneOffset at 50.
        /// </summary>
        ScheduleId = 33,
        ShiftId,
        CardId,
        MaskStatus,
        HeartRate,
        Oxygen,
        Respiration,
        StressLevel,
        SDNN,
        Attestation,
        AQId,
        Answer,
        VitalStatus,
        AttestationStatus,
        EBTThermal,
        InvalidVital,
        InvalidAttestationQuestions,
        TimeZoneOffset,
        /// <summary>
        /// Question is set apart at 201, far above the rest.
        /// </summary>
        Question = 201
    }
}
