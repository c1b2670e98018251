using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK
{
    // TLV tags that the managers name apart from the per-command PropertyTag enums. Where an enum of
    // Commands.PropertyTag holds the same tag, the value is taken from it; a literal is a best guess.

    /// <summary>
    /// Tags of the transaction log count and mark-read requests.
    /// </summary>
    internal static class TlvTransactionLog
    {
        public const byte TotalRecordTag = (byte)TransactionLogArgsPropertyTag.Count;
        public const byte RecordCounter = (byte)TransactionLogArgsPropertyTag.StartCounter;
    }

    /// <summary>
    /// Tags of the schedule and job code numbers sent with a restore.
    /// </summary>
    internal static class SDKElementTag
    {
        public const byte HolidayScheduleNumber = (byte)HolidayScheduleConfigurationPropertyTag.ScheduleNo;
        public const byte JobCodeNumber = (byte)JobCodePropertyTag.JobCodeId;
    }

    /// <summary>
    /// Tags of the sensor configuration requests.
    /// </summary>
    internal static class TLVTag
    {
        public const byte EnableSecugenLiveFingerPrintScanner = (byte)SensorTag.SecugenSensorStatus;
        public const byte EnableImprovedConfigurationLogic = 1;
        public const byte FingerprintImage = 2;
    }
}

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Tags of the delete-biometric-record and device date/time requests.
    /// </summary>
    internal enum DataTypes : byte
    {
        String = 2,
        ByteArray = 7,
        DateTime = 8
    }
}

namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    /// <summary>
    /// Wrapper tag of each record in a shift, shift change or schedule list.
    /// </summary>
    internal enum ApplicationDataPropertyTag : byte
    {
        ShiftChange = (byte)ShiftChangePropertyTag.ShiftList,
        Shifts = (byte)ShiftPropertyTag.ShiftRecord,
        Schedules = (byte)SchedulePropertyTag.ScheduleRecord
    }

    /// <summary>
    /// Tags of the delete-users-by-user-group request and its reply.
    /// </summary>
    internal enum DeleteSyncUserResponsePropertyTag : byte
    {
        SyncUserUsingUserGroup = 1,
        UserIdentity = 2,
        UserGroup = 3,
        UserGroupId = 4
    }
}
