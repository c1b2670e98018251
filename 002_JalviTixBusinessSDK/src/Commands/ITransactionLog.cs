using System;
using System.Collections.Generic;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// ITransactionLog object contains all the properties related to the transactionlog.
    /// </summary>
    public interface ITransactionLog
    {
        #region Properties
        /// <summary>
        /// Gets or sets the device transaction log Id of transactionlog
        /// </summary>
        int DeviceTranLogId { get; set; }

        /// <summary>
        /// Gets or sets the date of transactionlog
        /// </summary>
        DateTime Date { get; set; }
        /// <summary>
        /// Gets or sets the time of the transactionlog
        /// </summary>
        string Time { get; set; }

        /// <summary>
        /// Gets or sets the event of transactionlog
        /// </summary>
        TransactionLogEvent Event { get; set; }

        /// <summary>
        /// Gets or sets the event type of transactionlog
        /// </summary>
        TransactionLogEventType EventType { get; set; }

        /// <summary>
        /// Gets or sets the userId of the transactionlog
        /// </summary>
        string UserId { get; set; }

        /// <summary>
        /// Gets or sets the username of transactionlog
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// Gets or sets the usertype of transactionlog
        /// </summary>
        int UserType { get; set; }

        /// <summary>
        /// Gets or sets the templateIndex of transactionlog
        /// </summary>
        int TemplateIndex { get; set; }

        /// <summary>
        /// Gets or sets the errorMsgCode of transactionlog
        /// </summary>
        int ErrorMsgCode { get; set; }

        /// <summary>
        /// Gets or sets the port of transactionlog
        /// </summary>
        int Port { get; set; }

        /// <summary>
        /// Gets or sets the fingerQuality of transactionlog
        /// </summary>
        int FingerQuality { get; set; }

        /// <summary>
        /// Gets or sets the fKey of transactionlog
        /// </summary>
        int FKey { get; set; }

        /// <summary>
        /// Gets or sets the jobCode of transactionlog
        /// </summary>
        int JobCode { get; set; }

        /// <summary>
        /// Reserved fields are still part of the record, so keep them when copying or forwarding a
        /// log entry.
        /// </summary>
        TransactionLogReserveField1 ReservedField1 { get; set; }

        /// <summary>
        /// ReservedField2 is a plain int, while ReservedField1 has its own type.
        /// </summary>
        int ReservedField2 { get; set; }

        string LastName { get; set; }

        /// <summary>
        /// MediaFlag and IsMediaDownloaded are separate members, so setting one does not change the
        /// other.
        /// </summary>
        int MediaFlag { get; set; }

        bool IsMediaDownloaded { get; set; }

        /// <summary>
        /// DeviceMode is a bare int with no enum to limit its values.
        /// </summary>
        int DeviceMode { get; set; }

        /// <summary>
        /// ScheduleId and ShiftId share their names with members of the user record.
        /// </summary>
        int ScheduleId { get; set; }

        int ShiftId { get; set; }

        /// <summary>
        /// The card id is a string here, while the user record keeps card identifiers as byte
        /// arrays. Convert between the two when matching them.
        /// </summary>
        string CardId { get; set; }

        /// <summary>
        /// The vital-sign readings below are nullable, so null means no reading was supplied. It
        /// does not mean a reading of zero.
        /// </summary>
        MaskStatus MaskStatus { get; set; }

        /// <summary>
        /// Gets or sets the userHeartRate of transactionlog
        /// </summary>
        int? HeartRate { get; set; }

        /// <summary>
        /// Gets or sets the userOxygen of transactionlog
        /// </summary>
        int? Oxygen { get; set; }

        /// <summary>
        /// Gets or sets the userRespiration of transactionlog
        /// </summary>
        int? Respiration { get; set; }

        /// <summary>
        /// Gets or sets the userStressLevel of transactionlog
        /// </summary>
        int? StressLevel { get; set; }

        /// <summary>
        /// Gets or sets the userSDNN of transactionlog
        /// </summary>
        int? SDNN { get; set; }

        /// <summary>
        /// Gets or sets the userTLogAttestationData of transactionlog
        /// </summary>
        List<ITLogAttestationData> AttestationQuestion { get; set; }

        /// <summary>
        /// Gets or sets the Vital Status as valid/invalid of transactionlog
        /// </summary>
        VitalStatus VitalStatus { get; set; }

        /// <summary>
        /// Gets or sets the Attestation Status as valid/invalid of transactionlog
        /// </summary>
        AttestationStatus AttestationStatus { get; set; }

        /// <summary>
        /// Gets or sets the tempEBTThermal of transactionlog
        /// </summary>
        int EBTThermal { get; set; }

        /// <summary>
        /// Gets or sets the tempInvalidAttestationQuestions of transactionlog
        /// </summary>
        int InvalidAttestationQuestions { get; set; }

        /// <summary>
        /// Gets or sets the tempInvalidVital of transactionlog
        /// </summary>
        int InvalidVital { get; set; }

        /// <summary>
        /// Gets or sets the time zone offset of transactionlog
        /// </summary>
        long TimeZoneOffset { get; set; }

        #endregion Properties
    }
}
