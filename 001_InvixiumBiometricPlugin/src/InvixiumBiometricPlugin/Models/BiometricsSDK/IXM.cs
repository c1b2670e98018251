/*
 * Models a transaction-log message read through XmlSerializer. The root element IXM, in no
 * namespace, holds one TransLogData element, and its children fill the IXMTransLogData properties
 * by name. Values arrive as plain integers, bytes or strings. The helper methods at the end turn
 * them into richer forms on demand: enum values, a full timestamp and an error description.
 * Nothing is converted while deserializing, so a malformed Date or an odd code only surfaces when
 * the matching helper is called. DateValue needs both Date and Time filled, since each carries
 * only half of the timestamp.
 */
using JalviTix.Business.SDK.Data;
using System;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "IXM", Namespace = "", IsNullable = false)]
    public class BiometricMessage
    {
        private IXMTransLogData transLogDataField;
        public IXMTransLogData TransLogData
        {
            get
            {
                return this.transLogDataField;
            }
            set
            {
                this.transLogDataField = value;
            }
        }
    }

    /// <summary>
    /// Carries one transaction-log entry. Every property is public read/write so XmlSerializer can
    /// fill it, and an element missing from the XML leaves its property at null or zero.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class IXMTransLogData
    {
        private int idField;
        private string deviceSerialNumberField;
        /// <summary>
        /// Kept as raw text with '/' separators in day/month/year order. DateValue parses it, and
        /// nothing else here checks it.
        /// </summary>
        private string dateField;
        private System.DateTime timeField;
        private int eventField;
        private int eventTypeField;
        private string userIdField;
        private string userNameField;
        private int userTypeField;
        private int templateIndexField;
        private int errorCodeField;
        private int portField;
        private int fingerQualityField;
        private int fkeyField;
        private int jobCodeField;
        private int reservedField1Field;
        private int reservedField2Field;
        private string lastNameField;
        private byte offlineField;
        private byte imageLogField;
        private int scheduleIDField;
        private int shiftIDField;
        private int deviceModeField;
        private byte notificationField;
        private string cardIdField;
        private int maskStatusField;
        private int vitalStatusField;
        private int attestationStatusField;
        private long timeZoneOffsetField;

        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string DeviceSerialNumber
        {
            get
            {
                return this.deviceSerialNumberField;
            }
            set
            {
                this.deviceSerialNumberField = value;
            }
        }

        public string Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        /// <summary>
        /// The time data type makes the serializer read and write only the time of day, so the date
        /// part of this DateTime carries no meaning. DateValue takes hours, minutes and seconds
        /// from here and the calendar date from Date.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        public int Event
        {
            get
            {
                return this.eventField;
            }
            set
            {
                this.eventField = value;
            }
        }

        public int EventType
        {
            get
            {
                return this.eventTypeField;
            }
            set
            {
                this.eventTypeField = value;
            }
        }

        public string UserId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        public int UserType
        {
            get
            {
                return this.userTypeField;
            }
            set
            {
                this.userTypeField = value;
            }
        }

        public int TemplateIndex
        {
            get
            {
                return this.templateIndexField;
            }
            set
            {
                this.templateIndexField = value;
            }
        }

        public int ErrorCode
        {
            get
            {
                return this.errorCodeField;
            }
            set
            {
                this.errorCodeField = value;
            }
        }

        public int Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        public int FingerQuality
        {
            get
            {
                return this.fingerQualityField;
            }
            set
            {
                this.fingerQualityField = value;
            }
        }

        public int Fkey
        {
            get
            {
                return this.fkeyField;
            }
            set
            {
                this.fkeyField = value;
            }
        }

        public int JobCode
        {
            get
            {
                return this.jobCodeField;
            }
            set
            {
                this.jobCodeField = value;
            }
        }

        public int ReservedField1
        {
            get
            {
                return this.reservedField1Field;
            }
            set
            {
                this.reservedField1Field = value;
            }
        }

        public int ReservedField2
        {
            get
            {
                return this.reservedField2Field;
            }
            set
            {
                this.reservedField2Field = value;
            }
        }

        public string LastName
        {
            get
            {
                return this.lastNameField;
            }
            set
            {
                this.lastNameField = value;
            }
        }

        /// <summary>
        /// Offline, ImageLog and Notification are bytes, so each XML value must fit in 0 to 255 or
        /// deserialization fails.
        /// </summary>
        public byte Offline
        {
            get
            {
                return this.offlineField;
            }
            set
            {
                this.offlineField = value;
            }
        }

        public byte ImageLog
        {
            get
            {
                return this.imageLogField;
            }
            set
            {
                this.imageLogField = value;
            }
        }

        public int ScheduleID
        {
            get
            {
                return this.scheduleIDField;
            }
            set
            {
                this.scheduleIDField = value;
            }
        }

        public int ShiftID
        {
            get
            {
                return this.shiftIDField;
            }
            set
            {
                this.shiftIDField = value;
            }
        }


        public int DeviceMode
        {
            get
            {
                return this.deviceModeField;
            }
            set
            {
                this.deviceModeField = value;
            }
        }

        public byte Notification
        {
            get
            {
                return this.notificationField;
            }
            set
            {
                this.notificationField = value;
            }
        }

        public string CardId
        {
            get
            {
                return this.cardIdField;
            }
            set
            {
                this.cardIdField = value;
            }
        }

        public int MaskStatus
        {
            get
            {
                return this.maskStatusField;
            }
            set
            {
                this.maskStatusField = value;
            }
        }

        public int VitalStatus
        {
            get
            {
                return this.vitalStatusField;
            }
            set
            {
                this.vitalStatusField = value;
            }
        }

        public int AttestationStatus
        {
            get
            {
                return this.attestationStatusField;
            }
            set
            {
                this.attestationStatusField = value;
            }
        }

        public long TimeZoneOffset
        {
            get
            {
                return this.timeZoneOffsetField;
            }
            set
            {
                this.timeZoneOffsetField = value;
            }
        }

        /// <summary>
        /// Enum.Parse accepts the numeric text of Event. A defined code maps to its named member,
        /// and an undefined number still comes back as an unnamed enum value instead of throwing.
        /// The helpers below follow the same pattern.
        /// </summary>
        public TransactionLogEvent EventValue() => (TransactionLogEvent)Enum.Parse(typeof(TransactionLogEvent), (Event).ToString());

        public TransactionLogEventType EventTypeValue() => (TransactionLogEventType)Enum.Parse(typeof(TransactionLogEventType), (EventType).ToString());

        /// <summary>
        /// Inside this class the name AttestationStatus in the argument binds to the int property,
        /// not to the enum type, so the stored number is what gets parsed. The vital and mask
        /// helpers below resolve the same way.
        /// </summary>
        public AttestationStatus AttestationStatusValue() => (AttestationStatus)Enum.Parse(typeof(AttestationStatus), (AttestationStatus).ToString());

        public VitalStatus VitalStatusValue() => (VitalStatus)Enum.Parse(typeof(VitalStatus), (VitalStatus).ToString());

        public MaskStatus MaskStatusValue() => (MaskStatus)Enum.Parse(typeof(MaskStatus), (MaskStatus).ToString());

        /// <summary>
        /// ReservedField1 is read as a TransactionLogReserveField1 value; ReservedField2 has no
        /// such helper.
        /// </summary>
        public TransactionLogReserveField1 ReservedField1Value() => (TransactionLogReserveField1)Enum.Parse(typeof(TransactionLogReserveField1), (ReservedField1).ToString());

        /// <summary>
        /// Builds a full timestamp from Date and Time, or returns DateTime.MinValue when Date is
        /// null or empty.
        /// </summary>
        public DateTime DateValue()
        {
            if (string.IsNullOrEmpty(Date) is false)
            {
                // Splitting on '/' gives day, month and year in positions 0, 1 and 2.
                // RemoveEmptyEntries drops the empty pieces left by doubled or trailing slashes,
                // so a string with fewer than three parts throws IndexOutOfRangeException.
                var dateString = Date.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // Year, month and day come from the string, and hour, minute and second come from
                // Time; milliseconds are dropped, so a Time of 09:15:42.500 gives a result ending
                // at 09:15:42. A non-numeric part throws FormatException, and an impossible day or
                // month throws ArgumentOutOfRangeException.
                return new DateTime(int.Parse(dateString[2]), int.Parse(dateString[1]), int.Parse(dateString[0]), Time.Hour, Time.Minute, Time.Second);
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Hands the error code to ConversionHelper as its decimal text and returns that helper's
        /// pair of strings unchanged.
        /// </summary>
        public (string, string) ErrorCodeDetail() => Modules.ConversionHelper
            .GetIXMErrorCodeDetail(ErrorCode.ToString());
    }
}
