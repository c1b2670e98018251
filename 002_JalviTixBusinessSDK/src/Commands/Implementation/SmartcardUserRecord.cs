/*
 * Converts a smartcard user record to and from nested tag-length-value bytes, using the WriteTLV,
 * ReadTag, ReadPayLoadLength and ReadPayLoad helpers. SerializeSmartcard wraps the output of
 * SerializeUserRecordSmartcardRecordByTag in one outer SmartcardSerializedData TLV. Inside it,
 * each biometric record, group and card is its own nested TLV, built by
 * SerializeTemplateDeviceForUser, SerializeGroup or DeviceUserRecord.SerializeCardsForUser.
 * DeserializeUserRecordCollection unwraps the outer layer and hands the payload to
 * DeSerialzeUserRecordDevice, which walks the inner tags and calls DeSerialzeUserRecordForUser,
 * DeSerialzeGroup or DeviceUserRecord.DeserializeCardsForUser for the repeated child tags. The
 * reader depends on the writer's tag order in one place: a StartTime or EndTime tag only takes
 * effect after its date tag has been read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using System.IO;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Property bag whose static methods do the wire conversion. Only some of its properties take
    /// part, and the reader and writer do not cover the same set, so a round trip can lose fields.
    /// </summary>
    class SmartcardUserRecord : ISmartcardUserRecord
    {
        /// <summary>
        /// Written as the first inner TLV and read back by decoding its payload as UTF-8, as are
        /// FirstName, LastName and PinNumber.
        /// </summary>
        public string UserRecordId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Serialized as a whole DateTime; the reader takes .Value of PrepareDateTimeValue's
        /// result, so it throws InvalidOperationException when that result has no value.
        /// </summary>
        public DateTime? DateOfBirth { get; set; }
        /// <summary>
        /// Sent as one byte, so only values 0 to 255 survive unchanged; the reader widens
        /// payload[0] back to int.
        /// </summary>
        public int? UserType { get; set; }

        /// <summary>
        /// When set, the writer emits a StartDate TLV and a separate StartTime TLV holding hour,
        /// minute and second. The reader then replaces the time of day with the one from StartTime,
        /// so sub-second parts do not come back.
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Same two-tag scheme as StartDate, using the EndDate and EndTime tags.
        /// </summary>
        public DateTime? EndDate { get; set; }

        public string PinNumber { get; set; }
        /// <summary>
        /// This and the other nullable security levels, AccessSchedule and AccessRule go out as
        /// single bytes and come back from payload[0].
        /// </summary>
        public int? IdentifySecurityLevel { get; set; }
        public int? VerifySecurityLevel { get; set; }
        public int? FaceIdentifySecurityLevel { get; set; }
        public int? FaceVerifySecurityLevel { get; set; }
        /// <summary>
        /// Neither this nor BiometricRecordCount, NonBiometric, UserRecordCount, StartIndex,
        /// EndIndex, HashValue or GroupId is read or written by the methods of this class.
        /// </summary>
        public int? FaceTypeLiveSpoof { get; set; }
        public int? AccessSchedule { get; set; }
        /// <summary>
        /// Encoded as byte 1 for true and 0 for false. On reading, only 1 maps to true, so any
        /// other byte becomes false.
        /// </summary>
        public bool? ObserveHoliday { get; set; }
        public int? AccessRule { get; set; }
        /// <summary>
        /// Passed to WriteTLV as int? and read back with BitConverter.ToInt32, so the reader needs
        /// at least four payload bytes.
        /// </summary>
        public int? DoorTimeout { get; set; }
        /// <summary>
        /// Written and read as raw bytes with no conversion; ProxId is handled the same way.
        /// </summary>
        public byte[] SmartCardId { get; set; }
        public byte[] ProxId { get; set; }
        /// <summary>
        /// Each element becomes its own ListOfBiometricRecords TLV. The reader creates the list on
        /// the first such tag and appends one record per tag, so a stream with none of these tags
        /// leaves the property null.
        /// </summary>
        public System.Collections.Generic.ICollection<IBiometricRecord> ListOfBiometricRecords { get; set; }
        public int? BiometricRecordCount { get; set; }
        public int? NonBiometric { get; set; }
        public int? UserRecordCount { get; set; }
        public int? StartIndex { get; set; }
        public int? EndIndex { get; set; }
        /// <summary>
        /// Written by the serializer but has no case in DeSerialzeUserRecordDevice, so it is not
        /// restored on reading.
        /// </summary>
        public bool? Overwrite { get; set; }
        /// <summary>
        /// Filled only by the reader, from a four-byte int; the serializer never writes it.
        /// </summary>
        public int? StatusErrorCode { get; set; }
        /// <summary>
        /// Filled only by the reader, as the payload's bytes in decimal text, each followed by a
        /// comma.
        /// </summary>
        public string BiometricRecordErrorCode { get; set; }
        public byte[] HashValue { get; set; }
        /// <summary>
        /// Uses the same 1/0 byte encoding as ObserveHoliday, as does AntiPassBackEnableStatus.
        /// </summary>
        public bool? SuspendedUser {get; set;}
        /// <summary>
        /// Only each group's GroupId is sent, as one nested TLV per group; the reader rebuilds
        /// Group objects that hold just that id.
        /// </summary>
        public System.Collections.Generic.ICollection<IGroup> ListOfUserGroup { get; set; }
        public int? GroupId { get; set; }
        public bool? AntiPassBackEnableStatus { get; set; }
        /// <summary>
        /// Passed on as long? and decoded by the reader with BitConverter.ToInt64, so the payload
        /// must have at least eight bytes.
        /// </summary>
        public long? FacilityCode { get; set; }
        public int? IssueLevel { get; set; }
        /// <summary>
        /// The value-typed properties from here to IsThreatLevel cannot be null, so the writer
        /// emits each one every time, including defaults such as 0 and false.
        /// </summary>
        public int ShiftId { set; get; }
        public int ScheduleId { set; get; }
        public bool ShiftAccess { set; get; }
        public int HolidayId { set; get; }
        public bool IsMaskDetection { set; get; }
        public AuthenticationRule MaskDetectionRule { set; get; }
        public bool IsThermalScreening { set; get; }
        public AuthenticationRule ThermalScreeningRule { set; get; }
        /// <summary>
        /// Each card becomes a nested Cards TLV produced and parsed by DeviceUserRecord; the reader
        /// creates the list on the first Cards tag.
        /// </summary>
        public System.Collections.Generic.ICollection<ICard> Cards { set; get; }
        public bool IXMVitalEnabled { set; get; }
        public VitalSignRule VitalSignsRule { set; get; }
        public bool AttestationEnabled { set; get; }
        public AttestationRule IXMAttestationRule { set; get; }
        /// <summary>
        /// Written as int 1 or 0 through Convert.ToInt32 and read back with BitConverter.ToBoolean
        /// on the first payload byte.
        /// </summary>
        public bool IsThreatLevel { set; get; }

        /// <summary>
        /// Produces the outer frame: one SmartcardSerializedData TLV whose payload is the full
        /// inner record, which is the shape DeserializeUserRecordCollection unwraps.
        /// </summary>
        internal static byte[] SerializeSmartcard(ISmartcardUserRecord obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.SmartcardSerializedData, SerializeUserRecordSmartcardRecordByTag(obj));
                }
                // ToArray runs after the writer's using block has flushed and closed the stream;
                // MemoryStream.ToArray still returns the contents of a closed stream.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes every supported field as a flat sequence of TLVs in a fixed order, with one
        /// repeated tag per list item. Nullable fields are narrowed to their wire width and handed
        /// to WriteTLV even when null. The order matters for StartTime and EndTime, which must
        /// follow their date tags for the reader to apply them.
        /// </summary>
        internal static byte[] SerializeUserRecordSmartcardRecordByTag(ISmartcardUserRecord obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {

                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.UserRecordId, obj.UserRecordId);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.FirstName, obj.FirstName);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.LastName, obj.LastName);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.DateOfBirth, obj.DateOfBirth);
                    
                    // Narrowed to one byte; in the default unchecked context a value such as 300
                    // keeps only its low eight bits and becomes 44.
                    byte? userType = null;
                    if (obj.UserType != null)
                    {
                        userType = (byte)obj.UserType;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.UserType, userType);
                    
                    // Both tags are skipped when StartDate is null. StartTime repeats only hour,
                    // minute and second, so for a time of 14:05:09.750 it carries 14:05:09.
                    if (obj.StartDate != null)
                    {
                        bw.WriteTLV((byte)UserRecordDevicePropertyTag.StartDate, obj.StartDate.Value);
                        bw.WriteTLV((byte)UserRecordDevicePropertyTag.StartTime, new TimeSpan(obj.StartDate.Value.Hour, obj.StartDate.Value.Minute, obj.StartDate.Value.Second));
                    }
                    if (obj.EndDate != null)
                    {
                        bw.WriteTLV((byte)UserRecordDevicePropertyTag.EndDate, obj.EndDate.Value);
                        bw.WriteTLV((byte)UserRecordDevicePropertyTag.EndTime, new TimeSpan(obj.EndDate.Value.Hour, obj.EndDate.Value.Minute, obj.EndDate.Value.Second));
                    }

                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.PinNumber, obj.PinNumber);
                    
                    // A null level is passed on as null rather than as zero; the same pattern
                    // repeats for the other levels, the schedule and the rule below.
                    byte? idSecleveKeyPadLess = null;
                    if (obj.IdentifySecurityLevel != null)
                    {
                        idSecleveKeyPadLess = (byte)obj.IdentifySecurityLevel;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.IdentifySecurityLevel, idSecleveKeyPadLess);
                    
                    byte? verifySec = null;
                    if (obj.VerifySecurityLevel != null)
                    {
                        verifySec = (byte)obj.VerifySecurityLevel;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.VerifySecurityLevel, verifySec);

                    byte? faceIdentifySecurityLevel = null;
                    if (obj.FaceIdentifySecurityLevel != null)
                    {
                        faceIdentifySecurityLevel = (byte)obj.FaceIdentifySecurityLevel;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.FaceIdentifySecurityLevel, faceIdentifySecurityLevel);

                    byte? faceVerifySecurityLevel = null;
                    if (obj.FaceVerifySecurityLevel != null)
                    {
                        faceVerifySecurityLevel = (byte)obj.FaceVerifySecurityLevel;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.FaceVerifySecurityLevel, faceVerifySecurityLevel);

                    byte? accessSchedule = null;
                    if (obj.AccessSchedule != null)
                    {
                        accessSchedule = (byte)obj.AccessSchedule;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.AccessSchedule, accessSchedule);
                    
                    // Mapped to 1 or 0 by hand, while a null flag stays null.
                    byte? observeHoliday = null;
                    if (obj.ObserveHoliday != null)
                    {
                        if (obj.ObserveHoliday == true)
                        {
                            observeHoliday = (byte)1;
                        }
                        else
                        {
                            observeHoliday = (byte)0;
                        }
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.ObserveHoliday, observeHoliday);

                    byte? accessRule = null;
                    if (obj.AccessRule != null)
                    {
                        accessRule = (byte)obj.AccessRule;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.AccessRule, accessRule);
                    
                    // Not narrowed, unlike the byte-sized fields above; the reader takes four
                    // bytes for this tag.
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.DoorTimeout, obj.DoorTimeout);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.SmartCardId, obj.SmartCardId);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.ProxId, obj.ProxId);
                    
                    // One TLV per record, all with the same tag; each payload is a nested TLV
                    // stream from SerializeTemplateDeviceForUser.
                    if (obj.ListOfBiometricRecords != null)
                    {
                        foreach (var element in obj.ListOfBiometricRecords)
                        {
                            byte[] templateValue = SerializeTemplateDeviceForUser(element);
                            bw.WriteTLV((byte)UserRecordDevicePropertyTag.ListOfBiometricRecords, templateValue);
                        }
                    }

                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.Overwrite, obj.Overwrite);

                    byte? suspendUser = null;
                    if (obj.SuspendedUser != null)
                    {
                        if (obj.SuspendedUser == true)
                        {
                            suspendUser = 0x01;
                        }
                        else
                        {
                            suspendUser = 0x00;
                        }
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.SuspendedUser, suspendUser);

                    // Each group contributes one nested TLV holding only its GroupId; no other
                    // group data is sent.
                    if (obj.ListOfUserGroup != null)
                    {
                        foreach (var element in obj.ListOfUserGroup)
                        {
                            byte[] groupbuffer = SerializeGroup(element.GroupId); 
                            bw.WriteTLV((byte)UserRecordDevicePropertyTag.ListOfUserGroup, groupbuffer);
                        }
                    }
                    byte? antiPassBackEnableStatus = null;

                    if (obj.AntiPassBackEnableStatus != null)
                    {

                        if (obj.AntiPassBackEnableStatus == true)
                        {
                            antiPassBackEnableStatus = 0x01;

                        }
                        else
                        {
                            antiPassBackEnableStatus = 0x00;
                        }
                    }

                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.AntiPassBackEnableStatus, antiPassBackEnableStatus);

                    long? facilityCode = null;
                    if (obj.FacilityCode != null)
                    {
                        facilityCode = (long)obj.FacilityCode;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.FacilityCode, facilityCode);


                    int? issueLevel = null;
                    if (obj.IssueLevel != null)
                    {
                        issueLevel = (int)obj.IssueLevel;
                    }
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.IssueLevel, issueLevel);

                    // These fields are written unconditionally, and the rule enums below travel as
                    // their int values.
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.ShiftId, obj.ShiftId);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.ScheduleId, obj.ScheduleId);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.ShiftAccess, obj.ShiftAccess);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.HolidayId, obj.HolidayId);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.IsThermalScreening, obj.IsThermalScreening);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.ThermalScreeningRule, (int)obj.ThermalScreeningRule);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.IsMaskDetection, obj.IsMaskDetection);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.MaskDetectionRule, (int)obj.MaskDetectionRule);
                    
                    // A null Cards collection writes no Cards tag, and the reader then leaves
                    // Cards null.
                    if (obj.Cards != null)
                    {
                        foreach (var element in obj.Cards)
                        {
                            byte[] groupbuffer = DeviceUserRecord.SerializeCardsForUser(element);
                            bw.WriteTLV((byte)UserRecordDevicePropertyTag.Cards, groupbuffer);
                        }
                    }

                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.IXMVitalEnabled, obj.IXMVitalEnabled);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.VitalSignsRule, (int)obj.VitalSignsRule);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.AttestationEnabled, obj.AttestationEnabled);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.IXMAttestationRule, (int)obj.IXMAttestationRule);
                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.IsThreatLevel, Convert.ToInt32(obj.IsThreatLevel));
                   
                }
                return ms.ToArray();
            }
            }

        /// <summary>
        /// Unwraps the outer frame made by SerializeSmartcard. Any tag defined in
        /// UserRecordDevicePropertyTag, not only SmartcardSerializedData, has its payload parsed as
        /// a full inner record. An empty buffer returns a new record with every property at its
        /// default.
        /// </summary>
        internal static ISmartcardUserRecord DeserializeUserRecordCollection(byte[] buffer)
        {
            ISmartcardUserRecord obj = new SmartcardUserRecord();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Loops while unread bytes remain in the stream.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), (int)tag))
                        {
                            int len = br.ReadPayLoadLength();
                            byte[] payload = br.ReadPayLoad(len);
                            // The result is replaced rather than merged, so when several defined
                            // tags appear, the last one decides what is returned.
                            obj = DeSerialzeUserRecordDevice(payload);
                        }
                        else
                        {
                            // Undefined tags are skipped by moving the position past their payload
                            // without reading it.
                            int len = br.ReadPayLoadLength();
                            br.BaseStream.Position = br.BaseStream.Position + len;
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Parses one inner record. Each TLV is read in full before the switch, so tags without a
        /// case, including Overwrite and the outer frame tag, are consumed and ignored. A later
        /// duplicate of a scalar tag overwrites the earlier value, while list tags append.
        /// </summary>
        internal static SmartcardUserRecord DeSerialzeUserRecordDevice(byte[] buffer)
        {
            SmartcardUserRecord obj = new SmartcardUserRecord();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int len = br.ReadPayLoadLength();
                        byte[] payload = br.ReadPayLoad(len);

                        switch (tag)
                        {
                            case (byte)UserRecordDevicePropertyTag.UserRecordId:
                                obj.UserRecordId = Encoding.UTF8.GetString(payload);
                                break;

                            case (byte)UserRecordDevicePropertyTag.FirstName:
                                obj.FirstName = Encoding.UTF8.GetString(payload);
                                break;

                            case (byte)UserRecordDevicePropertyTag.LastName:
                                obj.LastName = Encoding.UTF8.GetString(payload);
                                break;

                            case (byte)UserRecordDevicePropertyTag.UserType:
                                // Single-byte fields read payload[0], so a zero-length payload for
                                // any of them throws IndexOutOfRangeException.
                                obj.UserType = (int)payload[0];
                                break;

                            case (byte)UserRecordDevicePropertyTag.DateOfBirth:
                                // Throws InvalidOperationException when PrepareDateTimeValue
                                // yields no value; StartDate and EndDate below behave the same.
                                obj.DateOfBirth = TLVSerializer.PrepareDateTimeValue(payload).Value;
                                break;

                            case (byte)UserRecordDevicePropertyTag.StartDate:
                                obj.StartDate = TLVSerializer.PrepareDateTimeValue(payload).Value;
                                break;

                            case (byte)UserRecordDevicePropertyTag.EndDate:
                                obj.EndDate = TLVSerializer.PrepareDateTimeValue(payload).Value;
                                break;

                            case (byte)UserRecordDevicePropertyTag.PinNumber:
                                obj.PinNumber = Encoding.UTF8.GetString(payload);
                                break;

                            case (byte)UserRecordDevicePropertyTag.IdentifySecurityLevel:
                                obj.IdentifySecurityLevel = (int)payload[0];
                                break;

                            case (byte)UserRecordDevicePropertyTag.VerifySecurityLevel:
                                obj.VerifySecurityLevel = (int)payload[0];
                                break;

                            case (byte)UserRecordDevicePropertyTag.FaceIdentifySecurityLevel:
                                obj.FaceIdentifySecurityLevel = (int)payload[0];
                                break;

                            case (byte)UserRecordDevicePropertyTag.FaceVerifySecurityLevel:
                                obj.FaceVerifySecurityLevel = (int)payload[0];
                                break;

                            case (byte)UserRecordDevicePropertyTag.AccessSchedule:
                                obj.AccessSchedule = (int)payload[0];
                                break;

                            case (byte)UserRecordDevicePropertyTag.ObserveHoliday:
                                // Only a byte of 1 yields true; 0, 2 or any other value yields
                                // false.
                                obj.ObserveHoliday = payload[0] == 1 ? true : false;
                                break;

                            case (byte)UserRecordDevicePropertyTag.AccessRule:
                                obj.AccessRule = (int)payload[0];
                                break;

                            case (byte)UserRecordDevicePropertyTag.DoorTimeout:
                                // BitConverter uses the machine's byte order and reads four bytes
                                // from index 0; the same holds for the other ToInt32 and ToInt64
                                // reads below.
                                obj.DoorTimeout = BitConverter.ToInt32(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.SmartCardId:
                                obj.SmartCardId = payload;
                                break;

                            case (byte)UserRecordDevicePropertyTag.ProxId:
                                obj.ProxId = payload;
                                break;

                            case (byte)UserRecordDevicePropertyTag.ListOfBiometricRecords:
                                if (obj.ListOfBiometricRecords == null)
                                {
                                    obj.ListOfBiometricRecords = new List<IBiometricRecord>();
                                }
                                // The nested payload is a TLV stream of biometric fields, parsed
                                // by DeSerialzeUserRecordForUser.
                                obj.ListOfBiometricRecords.Add((IBiometricRecord)DeSerialzeUserRecordForUser(payload));
                                break;

                            case (byte)UserRecordDevicePropertyTag.StatusErrorCode:

                                obj.StatusErrorCode = BitConverter.ToInt32(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.BiometricRecordErrorCode:
                                // Each byte becomes its decimal text plus a comma, so bytes 3 and
                                // 17 give "3,17,". An empty payload leaves the property unchanged.
                                string output = string.Empty;
                                if (payload.Length > 0)
                                {

                                    foreach (byte value in payload)
                                    {
                                        output = output + value.ToString() + ",";
                                    }

                                    obj.BiometricRecordErrorCode = output;
                                }
                                break;

                            case (byte)UserRecordDevicePropertyTag.SuspendedUser:
                                obj.SuspendedUser = payload[0] == 1 ? true : false;
                                break;

                            case (byte)UserRecordDevicePropertyTag.ListOfUserGroup:
                                if (obj.ListOfUserGroup == null)
                                {
                                    obj.ListOfUserGroup = new List<IGroup>();
                                }
                                // DeSerialzeGroup returns a Group carrying only GroupId.
                                obj.ListOfUserGroup.Add((IGroup)DeSerialzeGroup(payload));
                                break;

                            case (byte)UserRecordDevicePropertyTag.AntiPassBackEnableStatus:
                                obj.AntiPassBackEnableStatus = payload[0] == 1 ? true : false;
                                break;

                            case (byte)UserRecordDevicePropertyTag.FacilityCode:
                                obj.FacilityCode = BitConverter.ToInt64(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.IssueLevel:
                                obj.IssueLevel = BitConverter.ToInt32(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.ShiftId:
                                obj.ShiftId = BitConverter.ToInt32(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.ScheduleId:
                                obj.ScheduleId = BitConverter.ToInt32(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.ShiftAccess:
                                // ToBoolean looks at payload[0] only, so any non-zero byte reads
                                // as true.
                                obj.ShiftAccess = BitConverter.ToBoolean(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.HolidayId:
                                obj.HolidayId = BitConverter.ToInt32(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.IsThermalScreening:
                                obj.IsThermalScreening = BitConverter.ToBoolean(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.ThermalScreeningRule:
                                obj.ThermalScreeningRule = (AuthenticationRule)BitConverter.ToInt32(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.IsMaskDetection:
                                obj.IsMaskDetection = BitConverter.ToBoolean(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.MaskDetectionRule:
                                obj.MaskDetectionRule = (AuthenticationRule)BitConverter.ToInt32(payload, 0);
                                break;

                            case (byte)UserRecordDevicePropertyTag.Cards:
                                if (obj.Cards == null)
                                {
                                    obj.Cards = new List<ICard>();
                                }
                                obj.Cards.Add((ICard)DeviceUserRecord.DeserializeCardsForUser(payload));
                                break;

                            case (byte)UserRecordDevicePropertyTag.StartTime:
                                // The time is merged only if StartDate was already read; a
                                // StartTime that comes first, or with no StartDate at all, is
                                // dropped. For a StartDate on some day and a StartTime of
                                // 08:30:00, the result keeps that day with 08:30:00, no
                                // milliseconds and DateTimeKind.Unspecified.
                                DateTime? startTime = TLVSerializer.PrepareTimeValue(payload);
                                if (obj.StartDate != null && startTime != null)
                                {
                                    obj.StartDate = new DateTime(obj.StartDate.Value.Year, obj.StartDate.Value.Month, obj.StartDate.Value.Day, startTime.Value.Hour, startTime.Value.Minute, startTime.Value.Second); ;
                                }
                                break;

                            case (byte)UserRecordDevicePropertyTag.EndTime:
                                // Same merge as for StartTime, applied to EndDate.
                                DateTime? endTime = TLVSerializer.PrepareTimeValue(payload);
                                if (obj.EndDate != null && endTime != null)
                                {
                                    obj.EndDate = new DateTime(obj.EndDate.Value.Year, obj.EndDate.Value.Month, obj.EndDate.Value.Day, endTime.Value.Hour, endTime.Value.Minute, endTime.Value.Second); ;
                                }
                                break;
                            case (byte)UserRecordDevicePropertyTag.IXMVitalEnabled:
                                obj.IXMVitalEnabled = BitConverter.ToBoolean(payload, 0);
                                break;
                            case (byte)UserRecordDevicePropertyTag.VitalSignsRule:
                                obj.VitalSignsRule = (VitalSignRule)BitConverter.ToInt32(payload, 0);
                                break;
                            case (byte)UserRecordDevicePropertyTag.AttestationEnabled:
                                obj.AttestationEnabled = BitConverter.ToBoolean(payload, 0);
                                break;
                            case (byte)UserRecordDevicePropertyTag.IXMAttestationRule:
                                obj.IXMAttestationRule = (AttestationRule)BitConverter.ToInt32(payload, 0);
                                break;
                            case (byte)UserRecordDevicePropertyTag.IsThreatLevel:
                                obj.IsThreatLevel = BitConverter.ToBoolean(payload, 0);
                                break;
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Reads TLVs until the stream is used up, however many the buffer holds.
        /// </summary>
        internal static BiometricRecord DeSerialzeUserRecordForUser(byte[] buffer)
        {
            // Properties whose tag is absent from the stream keep the defaults of a new
            // BiometricRecord.
            BiometricRecord obj = new BiometricRecord();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int len = br.ReadPayLoadLength();
                        byte[] payload = br.ReadPayLoad(len);

                        // Tags with no case here are read and discarded, so those fields are not
                        // restored on a round trip.
                        switch ((UserRecordDevicePropertyTag)tag)
                        {
                            case UserRecordDevicePropertyTag.BiometricIndex:
                                obj.BiometricIndex = payload[0];
                                break;

                            case UserRecordDevicePropertyTag.DuressFinger:
                                // A byte of 1 means true and anything else false, matching the 1/0
                                // byte the writer sends.
                                obj.DuressFinger = payload[0] == 1 ? true : false;
                                break;

                            case UserRecordDevicePropertyTag.SensorType:
                                obj.SensorType = payload[0];
                                break;

                            case UserRecordDevicePropertyTag.BiometricType:
                                obj.BiometricType = payload[0];
                                break;

                            case UserRecordDevicePropertyTag.BiometricData:
                                // Template bytes are stored as read, with no length or format
                                // check.
                                obj.BiometricData = payload;
                                break;

                            case UserRecordDevicePropertyTag.Quality:
                                obj.Quality = payload[0];
                                break;

                            case UserRecordDevicePropertyTag.TemplateQuality:
                                obj.TemplateQuality = payload[0];
                                break;

                            case UserRecordDevicePropertyTag.FaceTemplateVersion:
                                obj.FaceTemplateVersion = Encoding.UTF8.GetString(payload);
                                break;

                            // This tag is only present when the writer saw a non-null value and a
                            // BiometricType of 3.
                            case UserRecordDevicePropertyTag.SmartCardBiometricDataForTouch2:
                                obj.SmartCardBiometricDataForTouch2 = payload;
                                break;
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Only the GroupId tag is used, read as the full int that SerializeGroup writes.
        /// </summary>
        internal static Group DeSerialzeGroup(byte[] buffer)
        {            
            // Tags other than GroupId are read and skipped. With several GroupId tags the last one
            // wins, and with none GroupId keeps its default.
            Group obj = new Group();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int len = br.ReadPayLoadLength();
                        byte[] payload = br.ReadPayLoad(len);

                        if (tag == (byte)UserRecordDevicePropertyTag.GroupId)
                        {
                            obj.GroupId = BitConverter.ToInt32(payload, 0);
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Builds a group's nested payload: a single GroupId TLV holding the int id.
        /// </summary>
        internal static byte[] SerializeGroup(int groupId)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // The condition parses the GroupId member's own name back to the enum and
                    // compares it with GroupId, so it holds and the TLV is written.
                    if ((UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), UserRecordDevicePropertyTag.GroupId.ToString()) == UserRecordDevicePropertyTag.GroupId)
                    {
                        bw.WriteTLV((byte)UserRecordDevicePropertyTag.GroupId, groupId);
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes a biometric record by reflecting over its runtime type's public properties
        /// and mapping each property name to the enum member of the same name. The loop follows
        /// GetProperties order, which .NET does not guarantee, so the TLV order can vary;
        /// DeSerialzeUserRecordForUser does not depend on order for these tags.
        /// </summary>
        internal static byte[] SerializeTemplateDeviceForUser(IBiometricRecord obj)
        {
            PropertyInfo[] pinfos = obj.GetType().GetProperties();

            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    foreach (PropertyInfo pinfo in pinfos)
                    {
                        // Enum.Parse throws ArgumentException for a property whose name has no
                        // matching enum member, so every public property of the runtime type needs
                        // one. Properties that match a member without a case here write nothing.
                        UserRecordDevicePropertyTag tag = (UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), pinfo.Name);
                        switch (tag)
                        {
                            case UserRecordDevicePropertyTag.BiometricIndex:
                                // Numeric fields are cast to one byte each, matching the reader's
                                // use of payload[0].
                                bw.WriteTLV((byte)UserRecordDevicePropertyTag.BiometricIndex, (byte)obj.BiometricIndex); 
                                break;

                            case UserRecordDevicePropertyTag.DuressFinger:
                                // The flag is sent as a single byte, 1 or 0.
                                var val = ((bool)obj.DuressFinger) ? (byte)1 : (byte)0;
                                bw.WriteTLV((byte)UserRecordDevicePropertyTag.DuressFinger, val);
                                break;

                            case UserRecordDevicePropertyTag.SensorType:
                                bw.WriteTLV((byte)UserRecordDevicePropertyTag.SensorType, (byte)obj.SensorType); 
                                break;

                            case UserRecordDevicePropertyTag.BiometricType:
                                bw.WriteTLV((byte)UserRecordDevicePropertyTag.BiometricType, (byte)obj.BiometricType);
                                break;

                            case UserRecordDevicePropertyTag.BiometricData:
                                bw.WriteTLV((byte)UserRecordDevicePropertyTag.BiometricData, obj.BiometricData); 
                                break;

                            case UserRecordDevicePropertyTag.Quality:
                                bw.WriteTLV((byte)UserRecordDevicePropertyTag.Quality, (byte)obj.Quality);
                                break;

                            case UserRecordDevicePropertyTag.TemplateQuality:
                                bw.WriteTLV((byte)UserRecordDevicePropertyTag.TemplateQuality, (byte)obj.TemplateQuality); 
                                break;

                            case UserRecordDevicePropertyTag.SmartCardBiometricDataForTouch2: 
                                // Written only for a non-null value when BiometricType equals 3;
                                // otherwise the tag is left out, and the reader leaves the
                                // property as a new record has it.
                                if (obj.SmartCardBiometricDataForTouch2 != null && obj.BiometricType == 3)
                                {
                                    bw.WriteTLV((byte)UserRecordDevicePropertyTag.SmartCardBiometricDataForTouch2, obj.SmartCardBiometricDataForTouch2); 
                                }
                                break;

                            case UserRecordDevicePropertyTag.FaceTemplateVersion:
                                // The reader decodes this string tag as UTF-8.
                                bw.WriteTLV((byte)UserRecordDevicePropertyTag.FaceTemplateVersion, obj.FaceTemplateVersion); 
                                break;
                        }
                    }
                }
                return ms.ToArray();
            }
        }
    }
}
