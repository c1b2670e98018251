namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides interface to access, modify a user record stored in IXMWeb.
    /// </summary>
    public interface IDeviceUserRecord
    {
        /// <summary>
        /// Gets and sets the accounting id which uniquely identifies a user record in IXMWeb.
        /// </summary>
        string UserRecordId { get; set; }

        /// <summary>
        /// Gets and sets the first name of the user.
        /// </summary>
        string FirstName { get; set; }

        /// <summary>
        /// Gets and sets the last name of the user.
        /// </summary>
        string LastName { get; set; }

        /// <summary>
        /// Gets and sets the date of birth of the user.
        /// </summary>
        Nullable<DateTime> DateOfBirth { get; set; }

        /// <summary>
        /// Gets and sets the user type of the user record.
        /// </summary>
        int UserType { get; set; }

        /// <summary>
        /// Gets and sets the start date which the user record is ready to use.
        /// </summary>
        Nullable<DateTime> StartDate { get; set; }

        /// <summary>
        /// Gets and sets the end date which the user record is not valid to use.
        /// </summary>
        Nullable<DateTime> EndDate { get; set; }

        /// <summary>
        /// Gets and sets the PIN number assigned to the user record.
        /// </summary>
        string PinNumber { get; set; }

        /// <summary>
        /// Gets and sets the identify security level of the user record.
        /// </summary>
        int IdentifySecurityLevel { get; set; }

        /// <summary>
        /// Gets and sets the verify security level of the user record.
        /// </summary>
        int VerifySecurityLevel { get; set; }

        /// <summary>
        /// Gets and sets the face identify security level of the user record.
        /// </summary>
        int FaceIdentifySecurityLevel { get; set; }

        /// <summary>
        /// Gets and sets the face verify security level of the user record.
        /// </summary>
        int FaceVerifySecurityLevel { get; set; }

        /// <summary>
        /// Gets and sets the face type live spoof of the user record.
        /// </summary>
        int FaceTypeLiveSpoof { get; set; }

        /// <summary>
        /// Gets and sets the schedule id assigned to the user record.
        /// </summary>
        int AccessSchedule { get; set; }

        /// <summary>
        /// Gets and sets whether or not to handle holiday settings of the user record.
        /// </summary>
        bool ObserveHoliday { get; set; }

        /// <summary>
        /// Gets and sets the access rule of the user record.
        /// </summary>
        int AccessRule { get; set; }

        /// <summary>
        /// Gets and sets the door timeout of the user record.
        /// </summary>
        Nullable<int> DoorTimeout { get; set; }

        /// <summary>
        /// Gets and sets the smart card id of the user record.
        /// </summary>
        byte[] SmartCardId { get; set; }

        /// <summary>
        /// Gets and sets the Prox id of the user record.
        /// </summary>
        byte[] ProxId { get; set; }

        /// <summary>
        /// Gets and sets the CSN of the user record.
        /// </summary>
        byte[] CardCSN { get; set; }

        /// <summary>
        /// Gets and sets the card type of the user record.
        /// </summary>
        int CardType { get; set; }

        /// <summary>
        /// Gets and sets the list of cards assigned to the user record.
        /// </summary>
        ICollection<ICard> Cards { get; set; }

        /// <summary>
        /// Gets and sets the list of biometric records assigned to the user record.
        /// </summary>
        ICollection<IBiometricRecord> ListOfBiometricRecords { get; set; }

        /// <summary>
        /// Gets and sets the biometric record count of the user record.
        /// </summary>
        int BiometricRecordCount { get; set; }

        /// <summary>
        /// Gets and sets the non-biometric of the user record.
        /// </summary>
        int NonBiometric { get; set; }

        /// <summary>
        /// Gets and sets the user record count assigned to device.
        /// </summary>
        int UserRecordCount { get; set; }

        /// <summary>
        /// Gets and sets the device start index of user record.
        /// </summary>
        int StartIndex { get; set; }

        /// <summary>
        /// Gets and sets the device stop index of user record.
        /// </summary>
        int EndIndex { get; set; }

        /// <summary>
        /// Gets and sets the indicates whether the bulk records will overwrite in device according to the state "Yes" or "No".
        /// </summary>
        Nullable<bool> Overwrite { get; set; }

        /// <summary>
        /// Gets and sets theStatus Error Code.
        /// </summary>
        int StatusErrorCode { get; set; }

        /// <summary>
        ///  Gets and sets the Biometric Record Error Code.
        /// </summary>
        string BiometricRecordErrorCode { get; set; }

        /// <summary>
        /// Gets and sets the hash value of the user record.
        /// </summary>
        byte[] HashValue { get; set; }

        /// <summary>
        /// Gets and sets whether the user is suspended or not.
        /// </summary>
        bool SuspendedUser { get; set; }

        /// <summary>
        /// Gets and sets the  group id of the user record.
        /// </summary>
        ICollection<IGroup> ListOfUserGroup { get; set; }

        /// <summary>
        /// Gets and sets the Group Id of the user record.
        /// </summary>
        int GroupId { get; set; }

        /// <summary>
        /// Gets and sets whether AntiPassBack is enabled or not.
        /// </summary>
        bool AntiPassBackEnableStatus { get; set; }

        /// <summary>
        /// Gets and sets the facility code  of the user record.
        /// </summary>
        Nullable<long> FacilityCode { get; set; }

        /// <summary>
        /// Gets and sets the issue level of the user record.
        /// </summary>
        Nullable<int> IssueLevel { get; set; }

        /// <summary>
        /// Gets and sets the shift id of the user record.
        /// </summary>
        int ShiftId { get; set; }

        /// <summary>
        /// Gets and sets the schedule id of the user record.
        /// </summary>
        int ScheduleId { get; set; }

        /// <summary>
        /// Gets and sets if Schedule has to take effect in the shift.
        /// </summary>
        bool ShiftAccess { get; set; }

        /// <summary>
        /// Gets and sets the holiday id of the user record.
        /// </summary>
        int HolidayId { get; set; }

        /// <summary>
        /// Gets and sets whether or not to handle mask detection of the user record.
        /// </summary>
        bool IsMaskDetection { get; set; }

        /// <summary>
        /// Gets ans sets whether mask is mandatory
        /// </summary>
        AuthenticationRule MaskDetectionRule { get; set; }

        /// <summary>
        /// Gets and sets wheter the user is to be included for ThermalScreening scan or not
        /// </summary>
        bool IsThermalScreening { get; set; }

        /// <summary>
        /// Gets and sets wheter Temperature is mandatory
        /// </summary>
        AuthenticationRule ThermalScreeningRule { get; set; }

        /// <summary>
        /// Gets and sets wheter the IXM Vital is to be included.
        /// </summary>
        bool IXMVitalEnabled { get; set; }

        /// <summary>
        /// Gets and sets wheter Vital sign is mandatory
        /// </summary>
        VitalSignRule VitalSignsRule { get; set; }

        /// <summary>
        /// Gets and sets whether IXM Attestation is to be included or not
        /// </summary>
        bool AttestationEnabled { get; set; }

        /// <summary>
        /// Gets and sets whether IXM Attestation is mandatory or not
        /// </summary>
        AttestationRule IXMAttestationRule { get; set; }

        /// <summary>
        /// Gets and sets the visitor is threat or not.
        /// </summary>
        bool IsThreatLevel { get; set; }

        /// <summary>
        /// Gets and sets the VisitConfigStatus of the user record.
        /// </summary>
        bool VisitConfigStatus { get; set; }

        /// <summary>
        /// Gets and sets the list of Visit configuration assigned to the user record.
        /// </summary>
        ICollection<IVisitConfiguration> VisitConfiguration { get; set; }
    }
}
