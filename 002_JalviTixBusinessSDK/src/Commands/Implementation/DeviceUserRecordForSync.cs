/*
 * Encodes user records and their parts into byte arrays of tag-length-value entries for device
 * sync. Each method runs TLVSerializer.WriteTLV on a BinaryWriter over a MemoryStream and returns
 * the stream's bytes. SerializeUserRecordDeviceList wraps each record from
 * SerializeUserRecordDevice under the UserRecord tag. That method in turn nests the output of
 * SerializeCardsForUser, SerializeTemplateDeviceForUser and SerializeGroup as byte-array values
 * under their own list tags. The fetch and search methods walk the record's properties by
 * reflection and emit only the few tags they switch on. All methods are static and read interface
 * values, so no instance state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Holds the fields of one user record for sync; the static serializers below read any
    /// IDeviceUserRecordForSync passed to them, so they do not depend on this instance's values.
    /// </summary>
    internal class DeviceUserRecordForSync : IDeviceUserRecordForSync
    {
        public string UserRecordId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public int UserType { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string PinNumber { get; set; }
        public int IdentifySecurityLevel { get; set; }
        public int VerifySecurityLevel { get; set; }
        public int FaceIdentifySecurityLevel { get; set; }
        public int FaceVerifySecurityLevel { get; set; }
        public int FaceTypeLiveSpoof { get; set; }
        public int AccessSchedule { get; set; }
        public bool ObserveHoliday { get; set; }
        public int AccessRule { get; set; }
        /// <summary>
        /// Nullable, and unlike StartDate and EndDate it is handed to WriteTLV without a null
        /// check.
        /// </summary>
        public int? DoorTimeout { get; set; }
        
        /// <summary>
        /// Both raw identifiers are written by SerializeUserRecordDevice on every call, whatever
        /// their value.
        /// </summary>
        public byte[] SmartCardId { get; set; }
        public byte[] ProxId { get; set; }
        public ICollection<ICard> Cards { get; set; }
        public ICollection<IBiometricRecord> ListOfBiometricRecords { get; set; }

        /// <summary>
        /// StartIndex and EndIndex are read only by SerializeUserRecordFetch, which casts each to
        /// uint.
        /// </summary>
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int BiometricRecordCount { get; set; }

        public int NonBiometric { get; set; }

        public int UserRecordCount { get; set; }

        public bool? Overwrite { get; set; }

        public int StatusErrorCode { get; set; }

        public string BiometricRecordErrorCode { get; set; }
        public byte[] HashValue { get; set; }
        public byte[] UserImage { get; set; }
        public bool SuspendedUser { get; set; }
        
        /// <summary>
        /// Only each group's GroupId is sent, as one ListOfUserGroup entry per group.
        /// </summary>
        public ICollection<IGroup> ListOfUserGroup { get; set; }
        public int GroupId { get; set; }
        public bool AntiPassBackEnableStatus { get; set; }
        public int ShiftId { get; set; }
        public int ScheduleId { get; set; }
        public bool ShiftAccess { get; set; }
        public int HolidayId { get; set; }
        public bool IsMaskDetection { get; set; }
        /// <summary>
        /// This and the other three rule values are each sent as a single byte.
        /// </summary>
        public Data.AuthenticationRule MaskDetectionRule { get; set; }
        public bool IsThermalScreening { get; set; }
        public Data.AuthenticationRule ThermalScreeningRule { get; set; }
        public bool IXMVitalEnabled { get; set; }
        public Data.VitalSignRule VitalSignsRule { get; set; }
        public bool AttestationEnabled { get; set; }
        public Data.AttestationRule IXMAttestationRule { get; set; }
        /// <summary>
        /// Builds the paging request for a sync fetch. It walks the public properties of obj's
        /// runtime type and keeps names that are also members of
        /// UserRecordDevicePropertyForSyncTag. It writes only StartIndex and EndIndex, so entry
        /// order follows the order reflection returns the properties in, and any other matching
        /// name is ignored by the switch.
        /// </summary>
        internal static byte[] SerializeUserRecordFetch(IDeviceUserRecordForSync obj)
        {
            System.Reflection.PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var memoryStream = new System.IO.MemoryStream())
            using (var writer = new System.IO.BinaryWriter(memoryStream))
            {
                foreach (var item in properties)
                {
                    if (Enum.IsDefined(typeof(UserRecordDevicePropertyForSyncTag), item.Name))
                    {
                        var tagname = (UserRecordDevicePropertyForSyncTag)Enum.Parse(typeof(UserRecordDevicePropertyForSyncTag), item.Name);
                        switch (tagname)
                        {
                            case UserRecordDevicePropertyForSyncTag.StartIndex:
                                // Casting to uint keeps the bit pattern, so a negative index such
                                // as -1 goes out as 4294967295.
                                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.StartIndex, (uint)obj.StartIndex);
                                break;
                            case UserRecordDevicePropertyForSyncTag.EndIndex:
                                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.EndIndex, (uint)obj.EndIndex);
                                break;
                        }
                    }
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Writes one complete user record as a flat TLV sequence in a fixed order. Scalar fields
        /// are always written, while dates, facility code and issue level are written only when
        /// set. Cards, biometric records and groups each become repeated entries whose value is a
        /// nested TLV array from the helper methods below.
        /// </summary>
        internal static byte[] SerializeUserRecordDevice(IDeviceUserRecordForSync obj)
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.UserRecordId, obj.UserRecordId);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.FirstName, obj.FirstName);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.LastName, obj.LastName);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.DateOfBirth, obj.DateOfBirth);
                // The byte casts on this and the security-level, schedule and rule fields keep
                // only the low byte in an unchecked context, so a value of 300 would be sent as
                // 44.
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.UserType, (byte)obj.UserType);
                // The date and its time of day go out as two entries. The TimeSpan keeps whole
                // seconds, so 14:05:30.750 is sent with a time of 14:05:30, and a null date writes
                // neither entry.
                if (obj.StartDate != null)
                {
                    TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.StartDate, obj.StartDate.Value);
                    TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.StartTime, new TimeSpan(obj.StartDate.Value.Hour, obj.StartDate.Value.Minute, obj.StartDate.Value.Second));
                }
                if (obj.EndDate != null)
                {
                    TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.EndDate, obj.EndDate.Value);
                    TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.EndTime, new TimeSpan(obj.EndDate.Value.Hour, obj.EndDate.Value.Minute, obj.EndDate.Value.Second));
                }               
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.PinNumber, obj.PinNumber);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.IdentifySecurityLevel, (byte)obj.IdentifySecurityLevel);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.VerifySecurityLevel, (byte)obj.VerifySecurityLevel);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.FaceIdentifySecurityLevel, (byte)obj.FaceIdentifySecurityLevel);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.FaceVerifySecurityLevel, (byte)obj.FaceVerifySecurityLevel);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.AccessSchedule, (byte)obj.AccessSchedule);
                // Booleans here become explicit 1 or 0 bytes, while ShiftAccess and the mask,
                // thermal, vital and attestation flags further down are passed to WriteTLV as
                // bool.
                byte holidaySettingFlag = obj.ObserveHoliday ? (byte)1 : (byte)0;
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.ObserveHoliday, holidaySettingFlag);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.AccessRule, (byte)obj.AccessRule);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.DoorTimeout, obj.DoorTimeout);
                byte antiPassbackStatus = obj.AntiPassBackEnableStatus ? (byte)1 : (byte)0;
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.AntiPassBackEnableStatus, antiPassbackStatus);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.SmartCardId, obj.SmartCardId);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.ProxId, obj.ProxId);
                // Each card is serialized on its own and written under the same Cards tag, so a
                // user with three cards produces three Cards entries; a null collection writes
                // none.
                if (obj.Cards != null)
                {
                    foreach (var card in obj.Cards)
                    {
                        byte[] cardBytes = SerializeCardsForUser(card);
                        TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.Cards, cardBytes);
                    }
                }
                // Same repeated-entry pattern for biometric records; serializing an item may
                // change its BiometricIndex from -1 to 0 on the caller's object.
                if (obj.ListOfBiometricRecords != null)
                {
                    foreach (var item in obj.ListOfBiometricRecords)
                    {
                        byte[] bioTemplate = SerializeTemplateDeviceForUser(item);
                        TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.ListOfBiometricRecords, bioTemplate);
                    }
                }
                // Overwrite is three-state: null stays null and is handed to WriteTLV as a null
                // byte?, true becomes 1 and false becomes 0.
                byte? overWrite = null;
                if (obj.Overwrite != null)
                {
                    if (obj.Overwrite == true)
                    {
                        overWrite = (byte)1;
                    }
                    else
                    {
                        overWrite = (byte)0;
                    }
                }
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.Overwrite, overWrite);

                byte suspendedUserSettingFlag = obj.SuspendedUser ? (byte)1 : (byte)0;
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.SuspendedUser, suspendedUserSettingFlag);
                // Each group yields one ListOfUserGroup entry whose value is a nested array
                // holding a single GroupId entry.
                if (obj.ListOfUserGroup != null)
                {
                    foreach (var item in obj.ListOfUserGroup)
                    {
                        byte[] groupBytes = SerializeGroup(item.GroupId);
                        TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.ListOfUserGroup, groupBytes);
                    }
                }
                // Alongside null, -1 counts as not set, so FacilityCode is written only when it
                // holds some other value; IssueLevel below follows the same rule.
                if (obj.FacilityCode != null)
                {
                    if (obj.FacilityCode.Value != -1L)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.FacilityCode, obj.FacilityCode);
                    }
                }
                if (obj.IssueLevel != null)
                {
                    if (obj.IssueLevel.Value != -1)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.IssueLevel, obj.IssueLevel);
                    }
                }

                // These four values are passed through without a byte cast, unlike the other
                // numeric settings.
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.ScheduleId, obj.ScheduleId);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.ShiftId, obj.ShiftId);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.ShiftAccess, obj.ShiftAccess);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.HolidayId, obj.HolidayId);
                // When the image is null or empty, the ASCII bytes of the word Delete are written
                // under the UserImage tag instead, so that tag appears in every record.
                if (obj.UserImage != null && obj.UserImage.Length>0)
                {
                    TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.UserImage, obj.UserImage);
                }
                else
                {
                    byte[] delete = Encoding.ASCII.GetBytes("Delete");
                    TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.UserImage, delete);
                }
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.IsMaskDetection, obj.IsMaskDetection);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.MaskDetectionRule, (byte)obj.MaskDetectionRule);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.IsThermalScreening, obj.IsThermalScreening);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.ThermalScreeningRule, (byte)obj.ThermalScreeningRule);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.IXMVitalEnabled, obj.IXMVitalEnabled);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.VitalSignsRule, (byte)obj.VitalSignsRule);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.AttestationEnabled, obj.AttestationEnabled);
                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.IXMAttestationRule, (byte)obj.IXMAttestationRule);
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Encodes one card as a nested TLV array using CardPropertyTag values. It mirrors the user
        /// record's handling: each date is split into a date entry and a whole-second time entry,
        /// and -1 or null means an unset facility code or issue level.
        /// </summary>
        internal static byte[] SerializeCardsForUser(ICard obj)
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardId, obj.CardId);
                TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardType, (byte)obj.CardType);
                TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardStatus, (byte)obj.CardStatus);
                if (obj.CardStartDate != null)
                {
                    TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardStartDate, obj.CardStartDate.Value);
                    TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardStartTime, new TimeSpan(obj.CardStartDate.Value.Hour, obj.CardStartDate.Value.Minute, obj.CardStartDate.Value.Second));
                }
                if (obj.CardEndDate != null)
                {
                    TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardEndDate, obj.CardEndDate.Value);
                    TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardEndTime, new TimeSpan(obj.CardEndDate.Value.Hour, obj.CardEndDate.Value.Minute, obj.CardEndDate.Value.Second));
                }
                if (obj.FacilityCode != null)
                {
                    if (obj.FacilityCode.Value != -1L)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.FacilityCode, obj.FacilityCode);
                    }
                }
                if (obj.IssueLevel != null)
                {
                    if (obj.IssueLevel.Value != -1)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.IssueLevel, obj.IssueLevel);
                    }
                }
                TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.Pin, obj.Pin);
                // For a numeric CardPriority, Convert.ToBoolean makes 0 false and any other value,
                // such as 2, true.
                TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardPriority, Convert.ToBoolean(obj.CardPriority));
                TLVSerializer.WriteTLV(writer, (byte)CardPropertyTag.CardTechnology, (byte)obj.CardTechnology);
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Concatenates every record's payload, each wrapped as one UserRecord entry, in the
        /// collection's enumeration order. An empty collection yields an empty array, and a null
        /// one throws when enumerated.
        /// </summary>
        internal static byte[] SerializeUserRecordDeviceList(ICollection<IDeviceUserRecordForSync> obj)
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                foreach (var item in obj)
                {
                    byte[] userRecord = SerializeUserRecordDevice(item);
                    TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyForSyncTag.UserRecord, userRecord);
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Encodes one biometric record. It first sets a BiometricIndex of -1 to 0 on the passed
        /// object itself, so the caller sees the change. It then walks the properties of obj's
        /// runtime type and writes the nine listed tags in reflection order.
        /// </summary>
        internal static byte[] SerializeTemplateDeviceForUser(IBiometricRecord obj)
        {
            if (obj.BiometricIndex == -1)
            {
                obj.BiometricIndex = 0;
            }
            System.Reflection.PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                foreach (var item in properties)
                {
                    // This loop has no IsDefined check, so every public property name of the
                    // record's type must be a member of UserRecordDevicePropertyTag or Enum.Parse
                    // throws ArgumentException.
                    var tagname = (UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), item.Name);

                    switch (tagname)
                    {
                        case UserRecordDevicePropertyTag.BiometricIndex:
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.BiometricIndex, (byte)obj.BiometricIndex);
                            break;
                        case UserRecordDevicePropertyTag.DuressFinger:
                            byte duressFlag = obj.DuressFinger ? (byte)1 : (byte)0;
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.DuressFinger, duressFlag);
                            break;
                        case UserRecordDevicePropertyTag.SensorType:
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.SensorType, (byte)obj.SensorType);
                            break;
                        case UserRecordDevicePropertyTag.BiometricType:
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.BiometricType, (byte)obj.BiometricType);
                            break;
                        case UserRecordDevicePropertyTag.BiometricData:
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.BiometricData, obj.BiometricData);
                            break;
                        case UserRecordDevicePropertyTag.Quality:
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.Quality, (byte)obj.Quality);
                            break;
                        case UserRecordDevicePropertyTag.TemplateQuality:
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.TemplateQuality, (byte)obj.TemplateQuality);
                            break;
                        case UserRecordDevicePropertyTag.FaceType:
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.FaceType, (byte)obj.FaceType);
                            break;
                        case UserRecordDevicePropertyTag.FaceTemplateVersion:
                            // FaceTemplateVersion is passed through with no cast, so the WriteTLV
                            // overload chosen by its type decides how it is encoded.
                            TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.FaceTemplateVersion, obj.FaceTemplateVersion);
                            break;                           
                    }
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Returns a nested array holding a single GroupId entry with the given int.
        /// </summary>
        internal static byte[] SerializeGroup(int groupId)
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                if ((UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), UserRecordDevicePropertyTag.GroupId.ToString()) == UserRecordDevicePropertyTag.GroupId)
                {
                    TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.GroupId, groupId);
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Declared apart from the other properties; a null or -1 value in either one makes
        /// SerializeUserRecordDevice leave it out.
        /// </summary>
        public long? FacilityCode { get; set; }
        public int? IssueLevel { get; set; }
        /// <summary>
        /// Writes the licence key as a lone string entry under the literal tag 3, not a named tag
        /// enum member.
        /// </summary>
        internal static byte[] SerializeLicenseKey(string licenseKey)
        {
            using (var memoryStream = new System.IO.MemoryStream())
            using (var writer = new System.IO.BinaryWriter(memoryStream))
            {
                TLVSerializer.WriteTLV(writer, 3, licenseKey);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Of the properties whose names are UserRecordDevicePropertyTag members, only FirstName is
        /// written. The result is one FirstName entry, or an empty array if the runtime type has no
        /// such property.
        /// </summary>
        internal static byte[] SerializeUserRecordForSearch(IDeviceUserRecord obj)
        {
            System.Reflection.PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var memoryStream = new System.IO.MemoryStream())
            using (var writer = new System.IO.BinaryWriter(memoryStream))
            {
                foreach (var item in properties)
                {
                    if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), item.Name))
                    {
                        var tagname = (UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), item.Name);

                        switch (tagname)
                        {
                            case UserRecordDevicePropertyTag.FirstName:
                                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.FirstName, obj.FirstName);
                                break;
                        }
                    }
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Adds paging to the search payload: FirstName, StartIndex and EndIndex, each written at
        /// most once in reflection order, with the indexes cast to uint as in
        /// SerializeUserRecordFetch.
        /// </summary>
        internal static byte[] SerializeUserRecordFetchAsPerSearch(IDeviceUserRecord obj)
        {
            System.Reflection.PropertyInfo[] properties = obj.GetType().GetProperties();
            using (var memoryStream = new System.IO.MemoryStream())
            using (var writer = new System.IO.BinaryWriter(memoryStream))
            {
                foreach (var item in properties)
                {
                    if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), item.Name))
                    {
                        var tagname = (UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), item.Name);

                        switch (tagname)
                        {
                            case UserRecordDevicePropertyTag.FirstName:
                                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.FirstName, obj.FirstName);
                                break;
                            case UserRecordDevicePropertyTag.StartIndex:
                                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.StartIndex, (uint)obj.StartIndex);
                                break;
                            case UserRecordDevicePropertyTag.EndIndex:
                                TLVSerializer.WriteTLV(writer, (byte)UserRecordDevicePropertyTag.EndIndex, (uint)obj.EndIndex);
                                break;
                        }
                    }
                }
                return memoryStream.ToArray();
            }
        }
    }
}
