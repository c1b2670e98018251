/*
 * Declares the settable fields of a smartcard user record: identity, validity dates, PIN, security
 * levels, access settings, card ids, biometric records, groups and screening rules. Most scalar
 * members are nullable, so an implementation can leave a field as null instead of giving it a
 * value.
 */
using System;
using System.Collections.Generic;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    public interface ISmartcardUserRecord
    {
        string UserRecordId { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        DateTime? DateOfBirth { get; set; }

        int? UserType { get; set; }

        DateTime? StartDate { get; set; }

        DateTime? EndDate { get; set; }

        string PinNumber { get; set; }

        int? IdentifySecurityLevel { get; set; }

        int? VerifySecurityLevel { get; set; }

        int? FaceIdentifySecurityLevel { get; set; }

        int? FaceVerifySecurityLevel { get; set; }

        int? FaceTypeLiveSpoof { get; set; }
        
        int? AccessSchedule { get; set; }
        
        bool? ObserveHoliday { get; set; }
        
        int? AccessRule { get; set; }
        
        int? DoorTimeout { get; set; }

        /// <summary>
        /// Card identifiers are raw byte arrays, not strings, so their length and encoding are left
        /// to implementations.
        /// </summary>
        byte[] SmartCardId { get; set; }

        byte[] ProxId { get; set; }

        /// <summary>
        /// BiometricRecordCount is declared separately, and this interface does not tie it to the
        /// size of this collection.
        /// </summary>
        ICollection<IBiometricRecord> ListOfBiometricRecords { get; set; }

        int? BiometricRecordCount { get; set; }

        int? NonBiometric { get; set; }

        int? UserRecordCount { get; set; }

        int? StartIndex { get; set; }

        int? EndIndex { get; set; }

        bool? Overwrite { get; set; }

        int? StatusErrorCode { get; set; }

        string BiometricRecordErrorCode { get; set; }

        byte[] HashValue { get; set; }

        bool? SuspendedUser { get; set; }

        /// <summary>
        /// A user can hold a collection of groups here and also a single GroupId, and the interface
        /// links neither to the other.
        /// </summary>
        ICollection<IGroup> ListOfUserGroup { get; set; }
        
        int? GroupId { get; set; }
        
        bool? AntiPassBackEnableStatus { get; set; }

        long? FacilityCode { get; set; }

        int? IssueLevel { get; set; }

        /// <summary>
        /// From here on, the ints and bools are declared without "?", so unlike the members above
        /// they cannot be null.
        /// </summary>
        int ShiftId {  get; set; }

        int ScheduleId { get; set; }

        bool ShiftAccess {  get; set; }

        int HolidayId { get; set; }

        /// <summary>
        /// Each screening feature pairs an on/off flag with its rule: mask detection, thermal
        /// screening, vital signs, and attestation.
        /// </summary>
        bool IsMaskDetection { get; set; }

        AuthenticationRule MaskDetectionRule { get; set; }

        bool IsThermalScreening { get; set; }

        AuthenticationRule ThermalScreeningRule { get; set; }

        ICollection<ICard> Cards { get; set; }

        bool IXMVitalEnabled { get; set; }

        VitalSignRule VitalSignsRule { get; set; }

        bool AttestationEnabled { get; set; }

        AttestationRule IXMAttestationRule { get; set; }

        bool IsThreatLevel { get; set; }
    }
}
