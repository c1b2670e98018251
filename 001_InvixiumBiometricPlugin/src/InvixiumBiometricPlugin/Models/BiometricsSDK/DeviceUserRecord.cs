namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    using System;
    using JalviTix.Business.SDK.Commands;

    /// <summary>
    /// Defines the <see cref="DeviceUserRecord" />
    /// </summary>
    public class DeviceUserRecord : IDeviceUserRecord
    {
        #region Fields
        /// <summary>
        /// The user record ID.
        /// </summary>
        private string _userRecordId;

        /// <summary>
        /// First name of the user.
        /// </summary>
        private string _firstName;

        /// <summary>
        /// Last name of the user.
        /// </summary>
        private string _lastName;

        /// <summary>
        /// Date of birth of the user.
        /// </summary>
        private DateTime? _dateOfBirth;

        /// <summary>
        /// Type of the user.
        /// </summary>
        private int _userType;

        /// <summary>
        /// Start date of the user.
        /// </summary>
        private DateTime? _startDate;

        /// <summary>
        /// End date of the user.
        /// </summary>
        private DateTime? _endDate;

        /// <summary>
        /// PIN number of the user.
        /// </summary>
        private string _pinNumber;

        /// <summary>
        /// Identify security level of the user.
        /// </summary>
        private int _identifySecurityLevel;

        /// <summary>
        /// Represents the verify security level of the user.
        /// </summary>
        private int _verifySecurityLevel;

        /// <summary>
        /// Represents the security level of the user's face identifier.
        /// </summary>
        private int _faceIdentifySecurityLevel;

        /// <summary>
        /// Represents the security level of the user's face verification.
        /// </summary>
        private int _faceVerifySecurityLevel;

        /// <summary>
        /// Represents the face type used for live spoof detection.
        /// </summary>
        private int _faceTypeLiveSpoof;

        /// <summary>
        /// Represents the access schedule of the user.
        /// </summary>
        private int _accessSchedule;

        /// <summary>
        /// Whether to observe holiday.
        /// </summary>
        private bool _observeHoliday;

        /// <summary>
        /// Represents the access rule of the user.
        /// </summary>
        private int _accessRule;

        /// <summary>
        /// Door timeout.
        /// </summary>
        private int? _doorTimeout;

        /// <summary>
        /// Smart card ID.
        /// </summary>
        private byte[] _smartCardId;

        /// <summary>
        /// The ProxId.
        /// </summary>
        private byte[] _proxId;

        /// <summary>
        /// The card CSN.
        /// </summary>
        private byte[] _cardCSN;

        /// <summary>
        /// The type of the card.
        /// </summary>
        private int _cardType;

        /// <summary>
        /// List of cards
        /// </summary>
        private System.Collections.Generic.ICollection<ICard> _cards;

        /// <summary>
        /// The list of biometric records.
        /// </summary>
        private System.Collections.Generic.ICollection<IBiometricRecord> _listOfBiometricRecords;

        /// <summary>
        /// Represents the biometric record count.
        /// </summary>
        private int _biometricRecordCount;

        /// <summary>
        /// Indicates whether the record is non-biometric.
        /// </summary>
        private int _nonBiometric;

        /// <summary>
        /// The user record count.
        /// </summary>
        private int _userRecordCount;

        /// <summary>
        /// The start index.
        /// </summary>
        private int _startIndex;

        /// <summary>
        /// The end index.
        /// </summary>
        private int _endIndex;

        /// <summary>
        /// Whether the existing record should be overwritten.
        /// </summary>
        private bool? _overwrite;

        /// <summary>
        /// Represents the status error code.
        /// </summary>
        private int _statusErrorCode;

        /// <summary>
        /// The error code for the biometric record.
        /// </summary>
        private string _biometricRecordErrorCode;

        /// <summary>
        /// The hash value of the record.
        /// </summary>
        private byte[] _hashValue;

        /// <summary>
        /// Whether the user is suspended.
        /// </summary>
        private bool _suspendedUser;

        /// <summary>
        /// The list of user groups.
        /// </summary>
        private System.Collections.Generic.ICollection<IGroup> _listOfUserGroup;

        /// <summary>
        /// The ID of the group.
        /// </summary>
        private int _groupId;

        /// <summary>
        /// Whether the anti-passback feature is enabled.
        /// </summary>
        private bool _antiPassBackEnableStatus;

        /// <summary>
        /// The facility code.
        /// </summary>
        private long? _facilityCode;

        /// <summary>
        /// The issue level.
        /// </summary>
        private int? _issueLevel;

        /// <summary>
        /// The shift ID.
        /// </summary>
        private int _shiftId;

        /// <summary>
        /// The schedule ID.
        /// </summary>
        private int _scheduleId;

        /// <summary>
        /// Whether shift access is enabled.
        /// </summary>
        private bool _shiftAccess;

        /// <summary>
        /// The ID of the holiday.
        /// </summary>
        private int _holidayId;

        // Added by Integriti

        /// <summary>
        /// Whether mask detection is enabled.
        /// </summary>
        private bool _isMaskDetection;

        /// <summary>
        /// Represents the mask detection rule.
        /// </summary>
        private JalviTix.Business.SDK.Data.AuthenticationRule _maskDetectionRule;

        /// <summary>
        /// Whether thermal screening is enabled.
        /// </summary>
        private bool _isThermalScreening;

        /// <summary>
        /// The authentication rule for thermal screening.
        /// </summary>
        private JalviTix.Business.SDK.Data.AuthenticationRule _thermalScreeningRule;

        /// <summary>
        /// Indicates whether the IXM vital is enabled.
        /// </summary>
        private bool _ixmVitalEnabled;

        /// <summary>
        /// Represents the vital signs rule for a user.
        /// </summary>
        private JalviTix.Business.SDK.Data.VitalSignRule _vitalSignsRule;

        /// <summary>
        /// Indicates whether attestation is enabled.
        /// </summary>
        private bool _attestationEnabled;

        /// <summary>
        /// Represents the IXM attestation rule.
        /// </summary>
        private JalviTix.Business.SDK.Data.AttestationRule _ixmAttestationRule;

        /// <summary>
        /// Whether the person is at a threat level.
        /// </summary>
        private bool _isThreatLevel;

        /// <summary>
        /// Represents the status of the visit configuration.
        /// </summary>
        private bool _visitConfigStatus;

        /// <summary>
        /// The list of visit configurations.
        /// </summary>
        private System.Collections.Generic.ICollection<IVisitConfiguration> _visitConfiguration;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceUserRecord"/> class.
        /// </summary>
        public DeviceUserRecord() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceUserRecord"/> class by copying another record.
        /// </summary>
        public DeviceUserRecord(IDeviceUserRecord deviceUserRecord)
        {
            // A null source is tolerated rather than rejected, so passing null yields a record
            // with every field at its default: null for strings, arrays, collections and nullable
            // values, zero for integers, false for flags.
            if (deviceUserRecord != null)
            {
                // Every member of IDeviceUserRecord is copied in declaration order; a member added
                // to the interface must also be added here, or copies will silently leave it at
                // its default.
                this.UserRecordId = deviceUserRecord.UserRecordId;
                this.FirstName = deviceUserRecord.FirstName;
                this.LastName = deviceUserRecord.LastName;
                this.DateOfBirth = deviceUserRecord.DateOfBirth;
                this.UserType = deviceUserRecord.UserType;
                this.StartDate = deviceUserRecord.StartDate;
                this.EndDate = deviceUserRecord.EndDate;
                this.PinNumber = deviceUserRecord.PinNumber;
                this.IdentifySecurityLevel = deviceUserRecord.IdentifySecurityLevel;
                this.VerifySecurityLevel = deviceUserRecord.VerifySecurityLevel;
                this.FaceIdentifySecurityLevel = deviceUserRecord.FaceIdentifySecurityLevel;
                this.FaceVerifySecurityLevel = deviceUserRecord.FaceVerifySecurityLevel;
                this.FaceTypeLiveSpoof = deviceUserRecord.FaceTypeLiveSpoof;
                this.AccessSchedule = deviceUserRecord.AccessSchedule;
                this.ObserveHoliday = deviceUserRecord.ObserveHoliday;
                this.AccessRule = deviceUserRecord.AccessRule;
                this.DoorTimeout = deviceUserRecord.DoorTimeout;
                // Byte arrays are reference types, so the copy shares SmartCardId, ProxId and
                // CardCSN with the source; changing an element in one record changes it in the
                // other.
                this.SmartCardId = deviceUserRecord.SmartCardId;
                this.ProxId = deviceUserRecord.ProxId;
                this.CardCSN = deviceUserRecord.CardCSN;
                this.CardType = deviceUserRecord.CardType;
                // Cards is copied by reference, not element by element, so adding or removing a
                // card through either record is seen by both.
                this.Cards = deviceUserRecord.Cards;
                // The biometric template collection is shared with the source in the same way as
                // Cards.
                this.ListOfBiometricRecords = deviceUserRecord.ListOfBiometricRecords;
                // BiometricRecordCount is copied as its own value and is not recomputed from
                // ListOfBiometricRecords, so the two can disagree if either is changed later.
                this.BiometricRecordCount = deviceUserRecord.BiometricRecordCount;
                this.NonBiometric = deviceUserRecord.NonBiometric;
                // UserRecordCount, StartIndex and EndIndex are copied as they stand; nothing here
                // checks that StartIndex does not exceed EndIndex.
                this.UserRecordCount = deviceUserRecord.UserRecordCount;
                this.StartIndex = deviceUserRecord.StartIndex;
                this.EndIndex = deviceUserRecord.EndIndex;
                // Overwrite is nullable, so the copy keeps the difference between an unset value
                // and an explicit false.
                this.Overwrite = deviceUserRecord.Overwrite;
                this.StatusErrorCode = deviceUserRecord.StatusErrorCode;
                this.BiometricRecordErrorCode = deviceUserRecord.BiometricRecordErrorCode;
                // HashValue is another shared byte array; it is not recalculated when other fields
                // of the copy are changed.
                this.HashValue = deviceUserRecord.HashValue;
                this.SuspendedUser = deviceUserRecord.SuspendedUser;
                // The group collection is shared with the source, like the other collections.
                this.ListOfUserGroup = deviceUserRecord.ListOfUserGroup;
                this.GroupId = deviceUserRecord.GroupId;
                this.AntiPassBackEnableStatus = deviceUserRecord.AntiPassBackEnableStatus;
                this.FacilityCode = deviceUserRecord.FacilityCode;
                this.IssueLevel = deviceUserRecord.IssueLevel;
                this.ShiftId = deviceUserRecord.ShiftId;
                this.ScheduleId = deviceUserRecord.ScheduleId;
                this.ShiftAccess = deviceUserRecord.ShiftAccess;
                this.HolidayId = deviceUserRecord.HolidayId;
                this.IsMaskDetection = deviceUserRecord.IsMaskDetection;
                // The SDK rule objects are assigned by reference, so a change made to a rule
                // through one record is seen through the other.
                this.MaskDetectionRule = deviceUserRecord.MaskDetectionRule;
                this.IsThermalScreening = deviceUserRecord.IsThermalScreening;
                this.ThermalScreeningRule = deviceUserRecord.ThermalScreeningRule;
                this.IXMVitalEnabled = deviceUserRecord.IXMVitalEnabled;
                this.VitalSignsRule = deviceUserRecord.VitalSignsRule;
                this.AttestationEnabled = deviceUserRecord.AttestationEnabled;
                this.IXMAttestationRule = deviceUserRecord.IXMAttestationRule;
                this.IsThreatLevel = deviceUserRecord.IsThreatLevel;
                this.VisitConfigStatus = deviceUserRecord.VisitConfigStatus;
                // VisitConfiguration is the last shared collection; the copy holds the same
                // collection instance as the source.
                this.VisitConfiguration = deviceUserRecord.VisitConfiguration;
            }
        }
        #region Properties

        /// <summary>
        /// Gets or sets the user record ID.
        /// </summary>
        public string UserRecordId
        {
            // The user record ID is stored exactly as given; null and empty values are not
            // rejected.
            get { return _userRecordId; }
            set { _userRecordId = value; }
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        public DateTime? DateOfBirth
        {
            get { return _dateOfBirth; }
            set { _dateOfBirth = value; }
        }

        /// <summary>
        /// Gets or sets the user type.
        /// </summary>
        public int UserType
        {
            get { return _userType; }
            set { _userType = value; }
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        public DateTime? StartDate
        {
            // StartDate and EndDate are independent nullable values; this class does not require
            // StartDate to fall before EndDate.
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        /// <summary>
        /// Gets or sets the PIN number.
        /// </summary>
        public string PinNumber
        {
            // The PIN is kept as a string, so leading zeros survive; no length or digit check is
            // applied here.
            get { return _pinNumber; }
            set { _pinNumber = value; }
        }

        /// <summary>
        /// Gets or sets the identify security level.
        /// </summary>
        public int IdentifySecurityLevel
        {
            get { return _identifySecurityLevel; }
            set { _identifySecurityLevel = value; }
        }

        /// <summary>
        /// Gets or sets the verify security level.
        /// </summary>
        public int VerifySecurityLevel
        {
            get { return _verifySecurityLevel; }
            set { _verifySecurityLevel = value; }
        }

        /// <summary>
        /// Gets or sets the identify security level to identify the person.
        /// </summary>
        public int FaceIdentifySecurityLevel
        {
            get { return _faceIdentifySecurityLevel; }
            set { _faceIdentifySecurityLevel = value; }
        }

        /// <summary>
        /// Gets or sets the verify security level to verify the person.
        /// </summary>
        public int FaceVerifySecurityLevel
        {
            get { return _faceVerifySecurityLevel; }
            set { _faceVerifySecurityLevel = value; }
        }

        /// <summary>
        /// Gets or sets the type of face for live spoof.
        /// </summary>
        public int FaceTypeLiveSpoof
        {
            get { return _faceTypeLiveSpoof; }
            set { _faceTypeLiveSpoof = value; }
        }

        /// <summary>
        /// Gets or sets the access schedule option.
        /// </summary>
        public int AccessSchedule
        {
            get { return _accessSchedule; }
            set { _accessSchedule = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether holidays are observed.
        /// </summary>
        public bool ObserveHoliday
        {
            get { return _observeHoliday; }
            set { _observeHoliday = value; }
        }

        /// <summary>
        /// Gets or sets the access rule.
        /// </summary>
        public int AccessRule
        {
            get { return _accessRule; }
            set { _accessRule = value; }
        }

        /// <summary>
        /// Gets or sets the door timeout.
        /// </summary>
        public int? DoorTimeout
        {
            // DoorTimeout is nullable, so an unset timeout can be told apart from a timeout of
            // zero.
            get { return _doorTimeout; }
            set { _doorTimeout = value; }
        }

        /// <summary>
        /// Gets or sets the smart card id.
        /// </summary>
        public byte[] SmartCardId
        {
            // The setter stores the caller's array itself, so later changes the caller makes to
            // that array show up in this record.
            get { return _smartCardId; }
            set { _smartCardId = value; }
        }

        /// <summary>
        /// Gets or sets the prox id.
        /// </summary>
        public byte[] ProxId
        {
            get { return _proxId; }
            set { _proxId = value; }
        }

        /// <summary>
        /// Gets or sets the card csn.
        /// </summary>
        public byte[] CardCSN
        {
            get { return _cardCSN; }
            set { _cardCSN = value; }
        }

        /// <summary>
        /// Gets or sets the card type.
        /// </summary>
        public int CardType
        {
            get { return _cardType; }
            set { _cardType = value; }
        }

        /// <summary>
        /// Gets or sets the card list
        /// </summary>
        public System.Collections.Generic.ICollection<ICard> Cards
        {
            // The setter accepts null, so callers reading Cards must allow for a null collection
            // as well as an empty one.
            get { return _cards; }
            set { _cards = value; }
        }

        /// <summary>
        /// Gets or sets the Biometric records
        /// </summary>
        public System.Collections.Generic.ICollection<IBiometricRecord> ListOfBiometricRecords
        {
            // A null value is accepted here as well, and BiometricRecordCount is not updated when
            // this collection is replaced.
            get { return _listOfBiometricRecords; }
            set { _listOfBiometricRecords = value; }
        }

        /// <summary>
        /// Gets or sets the biometric record count.
        /// </summary>
        public int BiometricRecordCount
        {
            get { return _biometricRecordCount; }
            set { _biometricRecordCount = value; }
        }

        /// <summary>
        /// Gets or sets the non biometric record type.
        /// </summary>
        public int NonBiometric
        {
            get { return _nonBiometric; }
            set { _nonBiometric = value; }
        }

        /// <summary>
        /// Gets or sets the count of user records.
        /// </summary>
        public int UserRecordCount
        {
            get { return _userRecordCount; }
            set { _userRecordCount = value; }
        }

        /// <summary>
        /// Gets or sets the start index.
        /// </summary>
        public int StartIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }

        /// <summary>
        /// Gets or sets the end index.
        /// </summary>
        public int EndIndex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an existing record is overwritten.
        /// </summary>
        public bool? Overwrite
        {
            get { return _overwrite; }
            set { _overwrite = value; }
        }

        /// <summary>
        /// Gets or sets the status error code.
        /// </summary>
        public int StatusErrorCode
        {
            get { return _statusErrorCode; }
            set { _statusErrorCode = value; }
        }

        /// <summary>
        /// Gets or sets the biometric record error code.
        /// </summary>
        public string BiometricRecordErrorCode
        {
            get { return _biometricRecordErrorCode; }
            set { _biometricRecordErrorCode = value; }
        }

        /// <summary>
        /// Gets or sets the hash value.
        /// </summary>
        public byte[] HashValue
        {
            // The hash array is stored by reference, like the card identifiers.
            get { return _hashValue; }
            set { _hashValue = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is suspended.
        /// </summary>
        public bool SuspendedUser
        {
            get { return _suspendedUser; }
            set { _suspendedUser = value; }
        }

        /// <summary>
        /// Gets or sets the list of user group.
        /// </summary>
        public System.Collections.Generic.ICollection<IGroup> ListOfUserGroup
        {
            get { return _listOfUserGroup; }
            set { _listOfUserGroup = value; }
        }

        /// <summary>
        /// Gets or sets the group ID.
        /// </summary>
        public int GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the anti-passback feature is enabled.
        /// </summary>
        public bool AntiPassBackEnableStatus
        {
            get { return _antiPassBackEnableStatus; }
            set { _antiPassBackEnableStatus = value; }
        }

        /// <summary>
        /// Gets or sets the facility code.
        /// </summary>
        public long? FacilityCode
        {
            // FacilityCode is a nullable long, so a null value prints as an empty string in
            // ToString rather than as zero.
            get { return _facilityCode; }
            set { _facilityCode = value; }
        }

        /// <summary>
        /// Gets or sets the issue level.
        /// </summary>
        public int? IssueLevel
        {
            // IssueLevel is nullable, so an unset issue level is kept distinct from level zero.
            get { return _issueLevel; }
            set { _issueLevel = value; }
        }

        /// <summary>
        /// Gets or sets the shift ID.
        /// </summary>
        public int ShiftId
        {
            get { return _shiftId; }
            set { _shiftId = value; }
        }

        /// <summary>
        /// Gets or sets the schedule ID.
        /// </summary>
        public int ScheduleId
        {
            get { return _scheduleId; }
            set { _scheduleId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has shift access.
        /// </summary>
        public bool ShiftAccess
        {
            get { return _shiftAccess; }
            set { _shiftAccess = value; }
        }

        /// <summary>
        /// Gets or sets the holiday ID.
        /// </summary>
        public int HolidayId
        {
            get { return _holidayId; }
            set { _holidayId = value; }
        }

        // Added on Integriti

        /// <summary>
        /// Gets or sets a value indicating whether mask detection is enabled.
        /// </summary>
        public bool IsMaskDetection
        {
            get { return _isMaskDetection; }
            set { _isMaskDetection = value; }
        }

        /// <summary>
        /// Gets or sets the mask detection rule.
        /// </summary> 
        public JalviTix.Business.SDK.Data.AuthenticationRule MaskDetectionRule
        {
            get { return _maskDetectionRule; }
            set { _maskDetectionRule = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether thermal screening is enabled.
        /// </summary>
        public bool IsThermalScreening
        {
            get { return _isThermalScreening; }
            set { _isThermalScreening = value; }
        }

        /// <summary>
        /// Thermal screening rule.
        /// </summary>
        public JalviTix.Business.SDK.Data.AuthenticationRule ThermalScreeningRule
        {
            get { return _thermalScreeningRule; }
            set { _thermalScreeningRule = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IXM vital is enabled.
        /// </summary>
        public bool IXMVitalEnabled
        {
            get { return _ixmVitalEnabled; }
            set { _ixmVitalEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the vital signs rule.
        /// </summary>
        public JalviTix.Business.SDK.Data.VitalSignRule VitalSignsRule
        {
            get { return _vitalSignsRule; }
            set { _vitalSignsRule = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the attestation is enabled.
        /// </summary>
        public bool AttestationEnabled
        {
            get { return _attestationEnabled; }
            set { _attestationEnabled = value; }
        }

        /// <summary>
        /// IXM attestation rule.
        /// </summary>
        public JalviTix.Business.SDK.Data.AttestationRule IXMAttestationRule
        {
            get { return _ixmAttestationRule; }
            set { _ixmAttestationRule = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the person is at a threat level.
        /// </summary>
        public bool IsThreatLevel
        {
            get { return _isThreatLevel; }
            set { _isThreatLevel = value; }
        }

        /// <summary>
        /// Gets or sets the visit configuration status.
        /// </summary>
        public bool VisitConfigStatus
        {
            get { return _visitConfigStatus; }
            set { _visitConfigStatus = value; }
        }

        /// <summary>
        /// Gets or sets the visit configuration.
        /// </summary>
        public System.Collections.Generic.ICollection<IVisitConfiguration> VisitConfiguration
        {
            get { return _visitConfiguration; }
            set { _visitConfiguration = value; }
        }
        #endregion

        /// <summary>
        /// Returns a readable summary of the record.
        /// </summary>
        public override string ToString()
        {

            // Null strings and null nullable values concatenate as empty text, so an unset field
            // shows only its label. Dates are formatted with the current culture, so the same
            // record can print differently on different machines. Byte arrays, collections and SDK
            // rule objects are converted with their own ToString, which does not necessarily list
            // their contents. The PIN is included in the output.
            return "\nUserRecordID/EmployeeID" + this.UserRecordId +
            "\nFirstName:" + this.FirstName +
            "\nLastName:" + this.LastName +
            "\nDateOfBirth:" + this.DateOfBirth +
            "\nUserType:" + this.UserType +
            "\nStartDate:" + this.StartDate +
            "\nEndDate:" + this.EndDate +
            "\nPinNumber:" + this.PinNumber +
            "\n Identify Security:" + this.IdentifySecurityLevel +
            ", Verify Security:" + this.VerifySecurityLevel +
            ", FaceIdentifySecurityLevel:" + this.FaceIdentifySecurityLevel +
            ", FaceVerifySecurityLevel:" + this.FaceVerifySecurityLevel +
            ", FaceTypeLiveSpoof:" + this.FaceTypeLiveSpoof +
            "\nSmartCardId:" + this.SmartCardId +
            ", ProxId:" + this.ProxId +
            ", CardCSN:" + this.CardCSN +
            "\nAccessSchedule:" + this.AccessSchedule +
            ", ObserveHoliday:" + this.ObserveHoliday +
            ", AccessRule:" + this.AccessRule +
            ", DoorTimeout:" + this.DoorTimeout +
            ", CardType:" + this.CardType +
            "\nFp Template Count:" + this.BiometricRecordCount +
            ", Non Biometric:" + this.NonBiometric +
            ", Total Users Record :" + this.UserRecordCount +
            ", Start Index:" + this.StartIndex +
            "End Index:" + this.EndIndex +
            "Overwrite:" + this.Overwrite +
            ", StatusErrorCode:" + this.StatusErrorCode +
            ", BiometricRecordErrorCode:" + this.BiometricRecordErrorCode +
            ", HashValue:" + this.HashValue +
            "\nSuspendedUser:" + this.SuspendedUser +
            ", GroupId:" + this.GroupId +
            ", AntiPassBackEnableStatus:" + this.AntiPassBackEnableStatus +
            ", FacilityCode:" + this.FacilityCode +
            ", IssueLevel" + this.IssueLevel +
            ", ShiftId:" + this.ShiftId +
            ", ScheduleId:" + this.ScheduleId +
            ", ShiftAccess:" + this.ShiftAccess +
            ", HolidayId:" + this.HolidayId +
            "\nIsMaskDetection:" + this.IsMaskDetection +
            ", MaskDetectionRule:" + this.MaskDetectionRule +
            ", IsThermalScreening:" + this.IsThermalScreening +
                ", ThermalScreeningRule:" + this.ThermalScreeningRule +
                ", IsThreatLevel" + this.IsThreatLevel +
                ", IXMVitalEnabled:" + this.IXMVitalEnabled +
                ", VitalSignsRule:" + this.VitalSignsRule +
                ", AttestationEnabled:" + this.AttestationEnabled +
                ", IXMAttestationRule:" + this.IXMAttestationRule +
                ", VisitConfigStatus:" + this.VisitConfigStatus +
                ", VisitConfiguration:" + this.VisitConfiguration;

        }

    }
}
