/*
 * Converts user records, with their cards, biometric templates and groups, to and from nested
 * tag-length-value byte buffers. It also converts card reads and license data. Writing goes
 * through the WriteTLV writer extension and reading through the TLVSerializer helpers. Each
 * Serialize method fills a MemoryStream through a BinaryWriter and returns its bytes, while each
 * Deserialize method walks a buffer tag by tag until the stream ends and fills a new object.
 * Cards, biometric records, groups and visit configurations travel as whole TLV payloads, one per
 * item under a repeated tag, and each kind is decoded by its own method. A time of day travels in
 * its own tag after its date, and the readers merge it only onto a date they have already read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Data;
using System.Reflection;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
  /// <summary>
  /// Holds one user record sent to or read from a device. The reflection-based serializers match
  /// the property names of the record's runtime type against UserRecordDevicePropertyTag member
  /// names, so renaming a property changes which tags those methods write.
  /// </summary>
  class DeviceUserRecord : IDeviceUserRecord
  {
    #region IDeviceUserRecord Members
    public string UserRecordId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public DateTime? DateOfBirth { get; set; }
    /// <summary>
    /// Sent as a single byte like the security levels, AccessSchedule and AccessRule, so only
    /// values 0 to 255 come back unchanged.
    /// </summary>
    public int UserType { get; set; }
    /// <summary>
    /// The date and its hour, minute and second are sent as two tags; fractional seconds are not
    /// carried, so a time of 14:05:09.750 comes back as 14:05:09.
    /// </summary>
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    /// <summary>
    /// Key for identification
    /// </summary>
    public string PinNumber { get; set; }
    public int IdentifySecurityLevel { get; set; }
    public int VerifySecurityLevel { get; set; }
    /// <summary>
    /// DeSerialzeUserRecordDevice sets this and FaceVerifySecurityLevel to 1 before parsing, so a
    /// reply without these tags yields 1 rather than 0.
    /// </summary>
    public int FaceIdentifySecurityLevel { get; set; }
    public int FaceVerifySecurityLevel { get; set; }
    public int FaceTypeLiveSpoof { get; set; }

    public int AccessSchedule { get; set; }
    public bool ObserveHoliday { get; set; }
    public int AccessRule { get; set; }


    /// <summary>
    /// optional
    /// </summary>
    public int? DoorTimeout { get; set; }
    /// <summary>
    /// Its fo read only purpose
    /// </summary>
    public byte[] SmartCardId { get; set; }
    /// <summary>
    /// Its fo read only purpose
    /// </summary>
    public byte[] ProxId { get; set; }
    /// <summary>
    /// Most recent card read
    /// </summary>
    public byte[] CardCSN { get; set; }
    /// <summary>
    /// Card type of card last read
    /// </summary>
    public int CardType { get; set; }
    /// <summary>
    /// Sl card details
    /// </summary>
    public ICollection<ICard> Cards { get; set; }
    /// <summary>
    /// Fingers
    /// </summary>
    public ICollection<IBiometricRecord> ListOfBiometricRecords { get; set; }

    /// <summary>
    /// Used with EndIndex only by the fetch requests, where both are sent as unsigned 32-bit
    /// values.
    /// </summary>
    public int StartIndex { get; set; }
    public int EndIndex { get; set; }
    public int BiometricRecordCount { get; set; }
    public int NonBiometric { get; set; }
    public int UserRecordCount { get; set; }
    /// <summary>
    /// Override flag used during Storel and Update.
    /// </summary>
    public bool? Overwrite { get; set; }
    /// <summary>
    /// Filled only when parsing a device reply, from a 4-byte integer; none of the serializers send
    /// it.
    /// </summary>
    public int StatusErrorCode { get; set; }
    /// <summary>
    /// Filled from the reply's error bytes, written as their decimal values each followed by a
    /// comma; for example, bytes 3 and 7 give "3,7,". It stays null when the payload is empty.
    /// </summary>
    public string BiometricRecordErrorCode { get; set; }
    /// <summary>
    /// Has value of all fields in database.
    /// </summary>
    public byte[] HashValue { get; set; }
    public bool SuspendedUser { get; set; }
    public ICollection<IGroup> ListOfUserGroup { get; set; }
    /// <summary>
    /// Not sent by SerializeUserRecordDevice; groups go out through ListOfUserGroup, each as its
    /// own GroupId TLV.
    /// </summary>
    public int GroupId { get; set; }

    public bool AntiPassBackEnableStatus { get; set; }
    public int ShiftId { get; set; }
    public int ScheduleId { get; set; }
    public bool ShiftAccess { get; set; }
    public int HolidayId { get; set; }
    public bool IsMaskDetection { get; set; }
    public AuthenticationRule MaskDetectionRule { get; set; }
    public bool IsThermalScreening { get; set; }
    public AuthenticationRule ThermalScreeningRule { get; set; }
    /// <summary>
    /// This flag, VitalSignsRule, AttestationEnabled and IXMAttestationRule are read from replies
    /// but are not written by SerializeUserRecordDevice.
    /// </summary>
    public bool IXMVitalEnabled { get; set; }
    public VitalSignRule VitalSignsRule { get; set; }
    public bool AttestationEnabled { get; set; }
    public AttestationRule IXMAttestationRule { get; set; }
    public bool VisitConfigStatus { get; set; }
    public ICollection<IVisitConfiguration> VisitConfiguration { get; set; }
    #endregion


    #region Serialize and Deserialize
    /// <summary>
    /// Builds a fetch request that holds only StartIndex and EndIndex as unsigned 32-bit TLVs.
    /// Every other property is skipped, either because no tag has its name or because the switch
    /// does not handle it. The two TLVs appear in the order GetProperties returns the properties.
    /// </summary>
    internal static byte[] SerializeUserRecordFetch(IDeviceUserRecord obj)
    {
      var propInfos = obj.GetType().GetProperties();

      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          foreach (var propInfo in propInfos)
          {
            // Enum.IsDefined with a string checks for a member of exactly that name, which keeps
            // Enum.Parse on the next line from throwing on properties that have no tag.
            if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), propInfo.Name))
            {
              switch ((UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), propInfo.Name))
              {
                case UserRecordDevicePropertyTag.StartIndex:
                  // The int is cast to uint, so in an unchecked context a negative index is sent
                  // as a large unsigned number; for example, -1 goes out as 4294967295.
                  writer.WriteTLV<uint>((byte)UserRecordDevicePropertyTag.StartIndex, (uint)obj.StartIndex);
                  break;

                case UserRecordDevicePropertyTag.EndIndex:
                  writer.WriteTLV<uint>((byte)UserRecordDevicePropertyTag.EndIndex, (uint)obj.EndIndex);
                  break;

              }

            }
          }
        }
        // ToArray is called after the writer's using block has disposed and flushed the
        // BinaryWriter; MemoryStream.ToArray still returns the data after the stream is closed.
        return stream.ToArray();
      }
    }
    /// <summary>
    /// Writes a full user record in a fixed tag order. Scalars go out directly and hand-converted
    /// flags as 0 or 1 bytes. Each card, biometric record, group and visit configuration is
    /// serialized by its own method and written as a separate TLV under its collection's tag, so a
    /// reader sees repeated tags and adds one item per occurrence. A null collection produces no
    /// TLVs.
    /// </summary>
    internal static byte[] SerializeUserRecordDevice(IDeviceUserRecord obj)
    {
      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          // Strings and the nullable DateOfBirth are passed to WriteTLV as they are, so their byte
          // encoding and the handling of a null value depend on WriteTLV.
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.UserRecordId, obj.UserRecordId);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.FirstName, obj.FirstName);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.LastName, obj.LastName);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.DateOfBirth, obj.DateOfBirth);
          // In unchecked code the byte cast keeps only the low 8 bits; for example, a UserType of
          // 300 is sent as 44.
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.UserType, (byte)obj.UserType);
          if (obj.StartDate.HasValue)
          {

            // The date and then its time of day are written as two tags. The TimeSpan is built
            // from hour, minute and second only, so milliseconds are dropped.
            writer.WriteTLV((byte)UserRecordDevicePropertyTag.StartDate, obj.StartDate.Value);
            writer.WriteTLV((byte)UserRecordDevicePropertyTag.StartTime, new TimeSpan(obj.StartDate.Value.Hour, obj.StartDate.Value.Minute, obj.StartDate.Value.Second)); //For time
          }
          if (obj.EndDate.HasValue)
          {
            writer.WriteTLV((byte)UserRecordDevicePropertyTag.EndDate, obj.EndDate.Value);
            writer.WriteTLV((byte)UserRecordDevicePropertyTag.EndTime, new TimeSpan(obj.EndDate.Value.Hour, obj.EndDate.Value.Minute, obj.EndDate.Value.Second));

          }
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.PinNumber, obj.PinNumber);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.IdentifySecurityLevel, (byte)obj.IdentifySecurityLevel);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.VerifySecurityLevel, (byte)obj.VerifySecurityLevel);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.FaceIdentifySecurityLevel, (byte)obj.FaceIdentifySecurityLevel);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.FaceVerifySecurityLevel, (byte)obj.FaceVerifySecurityLevel);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.AccessSchedule, (byte)obj.AccessSchedule);
          //Convert observe holiday to byte
          byte observeHoliday = obj.ObserveHoliday ? (byte)1 : (byte)0;
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.ObserveHoliday, observeHoliday);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.AccessRule, (byte)obj.AccessRule);
          // DoorTimeout is passed as a nullable int, so how a null timeout appears in the buffer
          // depends on WriteTLV.
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.DoorTimeout, obj.DoorTimeout);
          byte antiPassBackEnableStatus = obj.AntiPassBackEnableStatus ? (byte)1 : (byte)0;
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.AntiPassBackEnableStatus, antiPassBackEnableStatus);
          //ReadOnly properties
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.SmartCardId, obj.SmartCardId);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.ProxId, obj.ProxId);
          // Each card becomes one Cards TLV whose payload is itself a TLV list of CardPropertyTag
          // values; DeserializeCardsForUser reads that inner list.
          if (obj.Cards != null)
          {
            foreach (var l in obj.Cards)
            {
              var cardserialized = DeviceUserRecord.SerializeCardsForUser(l);
              writer.WriteTLV<byte[]>((byte)UserRecordDevicePropertyTag.Cards, cardserialized);
            }
          }
          if (obj.ListOfBiometricRecords != null)
          {
            foreach (var biometricRecord in obj.ListOfBiometricRecords)
            {
              var biometricRecordSerialized = DeviceUserRecord.SerializeTemplateDeviceForUser(biometricRecord);
              writer.WriteTLV<byte[]>((byte)UserRecordDevicePropertyTag.ListOfBiometricRecords, biometricRecordSerialized);
            }
          }


          // Overwrite has three states: null stays null, true becomes 1 and false becomes 0. This
          // keeps "not specified" distinct from false.
          byte? boolVal = obj.Overwrite.HasValue ? (obj.Overwrite.Value ? (byte)1 : (byte)0) : (byte?)null;
          writer.WriteTLV<byte?>((byte)UserRecordDevicePropertyTag.Overwrite, boolVal);
          var susPendStatus = obj.SuspendedUser ? (byte)1 : (byte)0;
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.SuspendedUser, susPendStatus);
          if (obj.ListOfUserGroup != null)
          {
            foreach (var group in obj.ListOfUserGroup)
            {
              // Only each group's GroupId is sent; the other members of IGroup are not serialized.
              var groupSerialize = DeviceUserRecord.SerializeGroup(group.GroupId);
              writer.WriteTLV<byte[]>((byte)UserRecordDevicePropertyTag.ListOfUserGroup, groupSerialize);
            }
          }
          // A FacilityCode or IssueLevel of -1 is treated like null and no tag is written, so a
          // reader of this buffer leaves the property unset.
          if (obj.FacilityCode.HasValue == true)
          {
            if (obj.FacilityCode.Value != -1)
              writer.WriteTLV((byte)UserRecordDevicePropertyTag.FacilityCode, obj.FacilityCode);
          }
          if (obj.IssueLevel.HasValue == true)
          {
            if (obj.IssueLevel.Value != -1)
              writer.WriteTLV((byte)UserRecordDevicePropertyTag.IssueLevel, obj.IssueLevel);
          }
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.ScheduleId, obj.ScheduleId);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.ShiftId, obj.ShiftId);
          // ShiftAccess and the mask and thermal flags are passed as bool rather than as a
          // hand-made 0 or 1 byte. The reader treats ShiftAccess as true only when the first
          // payload byte is 1, and the other two as true for any nonzero first byte.
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.ShiftAccess, obj.ShiftAccess);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.HolidayId, obj.HolidayId);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.IsMaskDetection, obj.IsMaskDetection);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.MaskDetectionRule, (byte)obj.MaskDetectionRule);

          writer.WriteTLV((byte)UserRecordDevicePropertyTag.IsThermalScreening, obj.IsThermalScreening);
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.ThermalScreeningRule, (byte)obj.ThermalScreeningRule);
          // IsThreatLevel goes out as an int, 1 for true and 0 for false, while the reader applies
          // BitConverter.ToBoolean to the first payload byte.
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.IsThreatLevel, Convert.ToInt32(obj.IsThreatLevel));
          writer.WriteTLV((byte)UserRecordDevicePropertyTag.VisitConfigStatus, obj.VisitConfigStatus);
          if (obj.VisitConfiguration != null)
          {
            foreach (var vc in obj.VisitConfiguration)
            {
              // Each visit configuration uses VisitConfiguration's own Serialize and goes out
              // under a repeated VisitConfiguration tag.
              var serialized = Implementation.VisitConfiguration.Serialize(vc);
              writer.WriteTLV<byte[]>((byte)UserRecordDevicePropertyTag.VisitConfiguration, serialized);
            }
          }
        }
        return stream.ToArray();
      }


    }
    /// <summary>
    /// Wraps each record's serialized bytes in a UserRecord TLV and concatenates them, which is the
    /// layout DeserializeUserRecordCollection walks. An empty collection yields an empty array, and
    /// a null one throws when the foreach enumerates it.
    /// </summary>
    internal static byte[] SerializeUserRecordDeviceList(ICollection<IDeviceUserRecord> obj)
    {
      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          foreach (var item in obj)
          {
            var serializedResult = DeviceUserRecord.SerializeUserRecordDevice(item);
            writer.WriteTLV((byte)UserRecordDevicePropertyTag.UserRecord, serializedResult);
          }
        }
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Writes one biometric record by walking the properties of its runtime type and switching on
    /// the tag with the same name. There is no IsDefined guard before Enum.Parse, so every public
    /// property of that type must have a matching UserRecordDevicePropertyTag member, or an
    /// ArgumentException is thrown.
    /// </summary>
    internal static byte[] SerializeTemplateDeviceForUser(IBiometricRecord obj)
    {
      // A BiometricIndex of -1 is rewritten to 0 on the caller's own object before serializing, so
      // the caller sees 0 afterwards.
      if (obj.BiometricIndex == -1)
        obj.BiometricIndex = 0;

      var propInfos = obj.GetType().GetProperties();

      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          foreach (var propInfo in propInfos)
          {
            var propertyTag = (UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), propInfo.Name);
            switch (propertyTag)
            {
              case UserRecordDevicePropertyTag.BiometricIndex:
                writer.WriteTLV<byte>((byte)UserRecordDevicePropertyTag.BiometricIndex, (byte)obj.BiometricIndex);
                break;
              case UserRecordDevicePropertyTag.DuressFinger:
                // Any DuressFinger value other than true is sent as 0.
                var boolVal = obj.DuressFinger == true ? (byte)1 : (byte)0;
                writer.WriteTLV<byte>((byte)UserRecordDevicePropertyTag.DuressFinger, boolVal);
                break;
              case UserRecordDevicePropertyTag.SensorType:
                writer.WriteTLV<byte>((byte)UserRecordDevicePropertyTag.SensorType, (byte)obj.SensorType);
                break;
              case UserRecordDevicePropertyTag.BiometricType:
                writer.WriteTLV<byte>((byte)UserRecordDevicePropertyTag.BiometricType, (byte)obj.BiometricType);
                break;
              case UserRecordDevicePropertyTag.BiometricData:
                writer.WriteTLV((byte)UserRecordDevicePropertyTag.BiometricData, obj.BiometricData);
                break;
              case UserRecordDevicePropertyTag.Quality:
                writer.WriteTLV((byte)UserRecordDevicePropertyTag.Quality, (byte)obj.Quality);
                break;
              case UserRecordDevicePropertyTag.TemplateQuality:
                writer.WriteTLV<byte>((byte)UserRecordDevicePropertyTag.TemplateQuality, (byte)obj.TemplateQuality);
                break;
              case UserRecordDevicePropertyTag.FaceType:
                writer.WriteTLV<byte>((byte)UserRecordDevicePropertyTag.FaceType, (byte)obj.FaceType);
                break;
              case UserRecordDevicePropertyTag.FaceTemplateVersion:
                writer.WriteTLV((byte)UserRecordDevicePropertyTag.FaceTemplateVersion, obj.FaceTemplateVersion);
                break;
              case UserRecordDevicePropertyTag.SmartCardBiometricDataForTouch2:
                // This template is written only when it is present and BiometricType equals 3; for
                // any other type the tag is left out even when data exists.
                if (obj.SmartCardBiometricDataForTouch2 != null && obj.BiometricType == 3)
                {
                  writer.WriteTLV((byte)UserRecordDevicePropertyTag.SmartCardBiometricDataForTouch2, obj.SmartCardBiometricDataForTouch2);
                }
                break;

            }

          }
        }
        return stream.ToArray();
      }
    }
    /// <summary>
    /// Writes one card as a CardPropertyTag TLV list, which becomes the inner payload of a Cards
    /// TLV. The start and end dates and their times of day go out as separate tags, as for the
    /// user's own dates. A FacilityCode or IssueLevel of -1 is left out as if it were null.
    /// </summary>
    internal static byte[] SerializeCardsForUser(ICard obj)
    {
      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          writer.WriteTLV<byte[]>((byte)CardPropertyTag.CardId, obj.CardId);
          writer.WriteTLV<byte>((byte)CardPropertyTag.CardType, (byte)obj.CardType);
          writer.WriteTLV<byte>((byte)CardPropertyTag.CardStatus, (byte)obj.CardStatus);
          if (obj.CardStartDate != null)
          {
            writer.WriteTLV((byte)CardPropertyTag.CardStartDate, obj.CardStartDate.Value);
            // send time from Card StartDate
            writer.WriteTLV((byte)CardPropertyTag.CardStartTime, new TimeSpan(obj.CardStartDate.Value.Hour, obj.CardStartDate.Value.Minute, obj.CardStartDate.Value.Second)); //For time
          }
          if (obj.CardEndDate != null)
          {
            writer.WriteTLV((byte)CardPropertyTag.CardEndDate, obj.CardEndDate.Value);
            // send time from Card EndDate
            writer.WriteTLV((byte)CardPropertyTag.CardEndTime, new TimeSpan(obj.CardEndDate.Value.Hour, obj.CardEndDate.Value.Minute, obj.CardEndDate.Value.Second));
          }
          if (obj.FacilityCode.HasValue == true)
          {
            if (obj.FacilityCode.Value != -1)
              writer.WriteTLV((byte)CardPropertyTag.FacilityCode, obj.FacilityCode);
          }
          if (obj.IssueLevel.HasValue == true)
          {
            if (obj.IssueLevel.Value != -1)
              writer.WriteTLV((byte)CardPropertyTag.IssueLevel, obj.IssueLevel);
          }
          writer.WriteTLV((byte)CardPropertyTag.Pin, obj.Pin);
          // CardPriority is converted to bool, so any nonzero priority is sent as true;
          // DeserializeCardsForUser stores the first payload byte back.
          writer.WriteTLV((byte)CardPropertyTag.CardPriority, Convert.ToBoolean(obj.CardPriority));
          writer.WriteTLV<byte>((byte)CardPropertyTag.CardTechnology, (byte)obj.CardTechnology);
        }
        return stream.ToArray();
      }
    }
    /// <summary>
    /// Rebuilds a Card from a CardPropertyTag TLV list, reading until the stream ends. Each payload
    /// is read in full before the switch, so tags the switch does not handle are consumed and
    /// ignored without upsetting the position of the next tag.
    /// </summary>
    internal static Card DeserializeCardsForUser(byte[] buffer)
    {
      Card obj = new Card();
      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {

          while (reader.BaseStream.Length != reader.BaseStream.Position)
          {
            var tag = TLVSerializer.ReadTag(reader);
            var length = TLVSerializer.ReadPayLoadLength(reader);
            var data = TLVSerializer.ReadPayLoad(reader, length);

            CardPropertyTag cardProperty = (CardPropertyTag)tag;
            switch (cardProperty)
            {
              case CardPropertyTag.CardId:
                obj.CardId = data;
                break;

              case CardPropertyTag.CardType:
                obj.CardType = data[0];
                break;

              case CardPropertyTag.CardStatus:
                obj.CardStatus = (Data.CardStatus)data[0];
                break;

              case CardPropertyTag.CardStartDate:
                obj.CardStartDate = TLVSerializer.PrepareDateTimeValue(data).Value;
                break;

              case CardPropertyTag.CardEndDate:
                obj.CardEndDate = TLVSerializer.PrepareDateTimeValue(data).Value;
                break;

              case CardPropertyTag.FacilityCode:
                // FacilityCode needs at least 8 payload bytes and IssueLevel at least 4, or
                // BitConverter throws ArgumentException; the byte order follows the host's
                // BitConverter.IsLittleEndian.
                long v = BitConverter.ToInt64(data, 0);
                obj.FacilityCode = v;
                break;

              case CardPropertyTag.IssueLevel:
                int i = BitConverter.ToInt32(data, 0);
                obj.IssueLevel = i;
                break;

              case CardPropertyTag.Pin:
                obj.Pin = Encoding.UTF8.GetString(data);
                break;

              case CardPropertyTag.CardPriority:
                obj.CardPriority = data[0];
                break;

              // The time is merged only if CardStartDate is already set, and the day is kept, so a
              // CardStartTime tag that arrives before its date is dropped. For a date part D and a
              // time of 08:30:15, the result is D at 08:30:15.
              case CardPropertyTag.CardStartTime:
                DateTime? timeValue = TLVSerializer.PrepareTimeValue(data).Value;
                if (obj.CardStartDate != null && timeValue != null)
                {
                  var datevalue = obj.CardStartDate;
                  obj.CardStartDate = new DateTime(datevalue.Value.Year, datevalue.Value.Month, datevalue.Value.Day, timeValue.Value.Hour, timeValue.Value.Minute, timeValue.Value.Second);
                }
                break;

              // Same merge as for the start time: CardEndTime changes CardEndDate only when the
              // end date was read earlier in the buffer.
              case CardPropertyTag.CardEndTime:
                DateTime? timeValue2 = TLVSerializer.PrepareTimeValue(data).Value;
                if (obj.CardEndDate != null && timeValue2 != null)
                {
                  var datevalue = obj.CardEndDate;
                  obj.CardEndDate = new DateTime(datevalue.Value.Year, datevalue.Value.Month, datevalue.Value.Day, timeValue2.Value.Hour, timeValue2.Value.Minute, timeValue2.Value.Second);
                }
                break;
              case CardPropertyTag.CardTechnology:
                obj.CardTechnology = (Data.CardTechnology)data[0];
                break;

            }
          }
        }
      }
      return obj;
    }
    #region Response
    /// <summary>
    /// Splits a reply into user records. Each TLV whose tag is any defined
    /// UserRecordDevicePropertyTag value is decoded as a whole record by
    /// DeSerialzeUserRecordDevice. Undefined tags are skipped by moving the stream position past
    /// their payload, which keeps the following records aligned. An empty buffer returns an empty
    /// list.
    /// </summary>
    internal static ICollection<IDeviceUserRecord> DeserializeUserRecordCollection(byte[] buffer)
    {
      ICollection<IDeviceUserRecord> collection = new List<IDeviceUserRecord>();
      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {
          while (reader.BaseStream.Length != reader.BaseStream.Position)
          {
            var tag = TLVSerializer.ReadTag(reader);
            if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), (int)tag))
            {
              var length = TLVSerializer.ReadPayLoadLength(reader);
              var obj = DeSerialzeUserRecordDevice(TLVSerializer.ReadPayLoad(reader, length));
              collection.Add(obj);
            }
            else
            {
              var length = TLVSerializer.ReadPayLoadLength(reader);
              reader.BaseStream.Position = reader.BaseStream.Position + length; //if not found go to next position
            }
          }
        }
      }
      return collection;
    }
    /// <summary>
    /// Reads a store-error reply. Each TLV with a defined tag becomes a new record whose FirstName
    /// holds the payload decoded as UTF-8, and no other property is set. Undefined tags are skipped
    /// as in DeserializeUserRecordCollection.
    /// </summary>
    internal static ICollection<IDeviceUserRecord> DeserializeStoreErrorCollection(byte[] buffer)
    {
      ICollection<IDeviceUserRecord> collection = new List<IDeviceUserRecord>();
      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {
          while (reader.BaseStream.Length != reader.BaseStream.Position)
          {
            var tag = TLVSerializer.ReadTag(reader);
            if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), (int)tag))
            {
              var length = TLVSerializer.ReadPayLoadLength(reader);
              var data = TLVSerializer.ReadPayLoad(reader, length);
              DeviceUserRecord obj = new DeviceUserRecord();
              obj.FirstName = System.Text.Encoding.UTF8.GetString(data);
              collection.Add(obj);
            }
            else
            {
              var length = TLVSerializer.ReadPayLoadLength(reader);
              reader.BaseStream.Position = reader.BaseStream.Position + length; //if not found go to next position
            }
          }
        }
      }
      return collection;
    }
    /// <summary>
    /// Reads one biometric record. The loop runs until the end of the buffer, so a payload with
    /// more TLVs than BiometricRecord has properties is read in full.
    /// </summary>
    internal static BiometricRecord DeSerialzeUserRecordForUser(byte[] buffer)
    {
      // Properties whose tag is absent from the buffer keep BiometricRecord's defaults, and tags
      // the switch does not handle are read and ignored.
      BiometricRecord obj = new BiometricRecord();

      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {
          while (true)
          {
            if (reader.BaseStream.Length == reader.BaseStream.Position)
              break;
            var tag = TLVSerializer.ReadTag(reader);
            var length = TLVSerializer.ReadPayLoadLength(reader);
            var data = TLVSerializer.ReadPayLoad(reader, length);
            // Biometric tags share UserRecordDevicePropertyTag with the user record fields, so the
            // raw tag byte is cast straight to that enum.
            var propertyTag = (UserRecordDevicePropertyTag)tag;
            switch (propertyTag)
            {
              case UserRecordDevicePropertyTag.BiometricIndex:
                obj.BiometricIndex = data[0];
                break;
              case UserRecordDevicePropertyTag.DuressFinger:
                obj.DuressFinger = ((data[0] == 1) ? true : false);
                break;
              case UserRecordDevicePropertyTag.SensorType:
                obj.SensorType = data[0];
                break;
              case UserRecordDevicePropertyTag.BiometricType:
                obj.BiometricType = data[0];
                break;
              case UserRecordDevicePropertyTag.BiometricData:
                obj.BiometricData = data;
                break;
              case UserRecordDevicePropertyTag.Quality:
                obj.Quality = data[0];
                break;
              case UserRecordDevicePropertyTag.TemplateQuality:
                obj.TemplateQuality = data[0];
                break;
              case UserRecordDevicePropertyTag.FaceType:
                // FaceType is read as a signed byte, so a payload byte of 255 becomes -1 and any
                // value above 127 turns negative.
                obj.FaceType = (sbyte)data[0];
                break;
              case UserRecordDevicePropertyTag.FaceTemplateVersion:
                obj.FaceTemplateVersion = Encoding.UTF8.GetString(data);
                break;
              case UserRecordDevicePropertyTag.SmartCardBiometricDataForTouch2:
                obj.SmartCardBiometricDataForTouch2 = data;
                break;
            }

          }
        }
      }
      return obj;
    }
    /// <summary>
    /// Decodes one user record payload, reading TLVs until the end and ignoring tags the switch
    /// does not handle. Repeated tags for cards, biometric records, groups and visit configurations
    /// each add one item and create the list on first use, so a record with none of them leaves
    /// that list null.
    /// </summary>
    internal static DeviceUserRecord DeSerialzeUserRecordDevice(byte[] buffer)
    {
      DeviceUserRecord obj = new DeviceUserRecord();
      // These values are check for if values not sent from device.
      obj.FaceVerifySecurityLevel = 1;
      obj.FaceIdentifySecurityLevel = 1;
      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {

          while (reader.BaseStream.Length != reader.BaseStream.Position)
          {
            var tag = TLVSerializer.ReadTag(reader);
            var length = TLVSerializer.ReadPayLoadLength(reader);
            var data = TLVSerializer.ReadPayLoad(reader, length);
            UserRecordDevicePropertyTag userRecordDeviceTag = (UserRecordDevicePropertyTag)tag;
            switch (userRecordDeviceTag)
            {
              case UserRecordDevicePropertyTag.UserRecordId:
                obj.UserRecordId = System.Text.Encoding.UTF8.GetString(data);
                break;
              case UserRecordDevicePropertyTag.FirstName:
                obj.FirstName = System.Text.Encoding.UTF8.GetString(data);
                break;
              case UserRecordDevicePropertyTag.LastName:
                obj.LastName = System.Text.Encoding.UTF8.GetString(data);
                break;
              case UserRecordDevicePropertyTag.UserType:
                obj.UserType = data[0];
                break;
              case UserRecordDevicePropertyTag.DateOfBirth:
                obj.DateOfBirth = TLVSerializer.PrepareDateTimeValue(data).Value;
                break;
              case UserRecordDevicePropertyTag.StartDate:
                obj.StartDate = TLVSerializer.PrepareDateTimeValue(data).Value;
                break;
              case UserRecordDevicePropertyTag.EndDate:
                obj.EndDate = TLVSerializer.PrepareDateTimeValue(data).Value;
                break;
              case UserRecordDevicePropertyTag.PinNumber:
                obj.PinNumber = System.Text.Encoding.UTF8.GetString(data);
                break;
              case UserRecordDevicePropertyTag.IdentifySecurityLevel:
                obj.IdentifySecurityLevel = data[0];
                break;
              case UserRecordDevicePropertyTag.VerifySecurityLevel:
                obj.VerifySecurityLevel = data[0];
                break;
              case UserRecordDevicePropertyTag.FaceIdentifySecurityLevel:
                obj.FaceIdentifySecurityLevel = data[0];
                break;
              case UserRecordDevicePropertyTag.FaceVerifySecurityLevel:
                obj.FaceVerifySecurityLevel = data[0];
                break;
              case UserRecordDevicePropertyTag.AccessSchedule:
                obj.AccessSchedule = data[0];
                break;
              case UserRecordDevicePropertyTag.ObserveHoliday:
                obj.ObserveHoliday = (data[0] == 1) ? true : false;
                break;
              case UserRecordDevicePropertyTag.AccessRule:
                obj.AccessRule = data[0];
                break;
              case UserRecordDevicePropertyTag.DoorTimeout:
                // DoorTimeout, StatusErrorCode, ScheduleId, ShiftId and HolidayId each need at
                // least 4 payload bytes for BitConverter.ToInt32.
                obj.DoorTimeout = BitConverter.ToInt32(data, 0);
                break;
              case UserRecordDevicePropertyTag.AntiPassBackEnableStatus:
                obj.AntiPassBackEnableStatus = (data[0] == 1) ? true : false;
                break;
              case UserRecordDevicePropertyTag.SmartCardId:
                obj.SmartCardId = data;
                break;
              case UserRecordDevicePropertyTag.ProxId:
                obj.ProxId = data;
                break;
              case UserRecordDevicePropertyTag.Cards:
                if (obj.Cards == null)
                  obj.Cards = new List<ICard>();
                // Each Cards payload is a nested CardPropertyTag list decoded by
                // DeserializeCardsForUser.
                obj.Cards.Add(DeserializeCardsForUser(data));
                break;
              case UserRecordDevicePropertyTag.ListOfBiometricRecords:
                if (obj.ListOfBiometricRecords == null)
                  obj.ListOfBiometricRecords = new List<IBiometricRecord>();
                obj.ListOfBiometricRecords.Add(DeSerialzeUserRecordForUser(data));
                break;
              case UserRecordDevicePropertyTag.StatusErrorCode:
                obj.StatusErrorCode = BitConverter.ToInt32(data, 0);
                break;
              case UserRecordDevicePropertyTag.BiometricRecordErrorCode:
                var newVal = string.Empty;
                if (data.Length > 0)
                {
                  foreach (var t in data)
                  {
                    newVal += t.ToString() + ",";
                  }
                  obj.BiometricRecordErrorCode = newVal;
                }
                break;
              case UserRecordDevicePropertyTag.HashValue:
                obj.HashValue = data;
                break;
              case UserRecordDevicePropertyTag.SuspendedUser:
                obj.SuspendedUser = (data[0] == 1) ? true : false;
                break;
              case UserRecordDevicePropertyTag.ListOfUserGroup:
                if (obj.ListOfUserGroup == null)
                  obj.ListOfUserGroup = new List<IGroup>();
                obj.ListOfUserGroup.Add(DeSerialzeGroup(data));
                break;
              case UserRecordDevicePropertyTag.FacilityCode:
                obj.FacilityCode = BitConverter.ToInt64(data, 0);
                break;
              case UserRecordDevicePropertyTag.IssueLevel:
                obj.IssueLevel = BitConverter.ToInt32(data, 0);
                break;
              case UserRecordDevicePropertyTag.ScheduleId:
                obj.ScheduleId = BitConverter.ToInt32(data, 0);
                break;
              case UserRecordDevicePropertyTag.ShiftId:
                obj.ShiftId = BitConverter.ToInt32(data, 0);
                break;
              case UserRecordDevicePropertyTag.ShiftAccess:
                obj.ShiftAccess = (data[0] == 1) ? true : false;
                break;
              case UserRecordDevicePropertyTag.HolidayId:
                obj.HolidayId = BitConverter.ToInt32(data, 0);
                break;
              case UserRecordDevicePropertyTag.IsMaskDetection:
                // BitConverter.ToBoolean reads only the first payload byte and gives true for any
                // nonzero value, while ObserveHoliday, ShiftAccess and the other hand-decoded
                // flags need exactly 1.
                obj.IsMaskDetection = BitConverter.ToBoolean(data, 0);
                break;
              case UserRecordDevicePropertyTag.MaskDetectionRule:
                obj.MaskDetectionRule = (AuthenticationRule)data[0];
                break;
              case UserRecordDevicePropertyTag.IsThermalScreening:
                obj.IsThermalScreening = BitConverter.ToBoolean(data, 0);
                break;
              case UserRecordDevicePropertyTag.ThermalScreeningRule:
                obj.ThermalScreeningRule = (AuthenticationRule)data[0];
                break;
              case UserRecordDevicePropertyTag.IXMVitalEnabled:
                obj.IXMVitalEnabled = BitConverter.ToBoolean(data, 0);
                break;
              case UserRecordDevicePropertyTag.VitalSignsRule:
                obj.VitalSignsRule = (VitalSignRule)data[0];
                break;
              case UserRecordDevicePropertyTag.AttestationEnabled:
                obj.AttestationEnabled = BitConverter.ToBoolean(data, 0);
                break;
              case UserRecordDevicePropertyTag.IXMAttestationRule:
                obj.IXMAttestationRule = (AttestationRule)data[0];
                break;

              // StartTime is merged onto StartDate only if the date tag came earlier in the
              // buffer. The day is kept and the hour, minute and second are replaced, so a
              // StartTime seen first, or with no StartDate at all, is dropped.
              case UserRecordDevicePropertyTag.StartTime:
                DateTime? startTime = TLVSerializer.PrepareTimeValue(data).Value;
                if (obj.StartDate != null && startTime != null)
                {
                  var datevalue = obj.StartDate;
                  obj.StartDate = new DateTime(datevalue.Value.Year, datevalue.Value.Month, datevalue.Value.Day, startTime.Value.Hour, startTime.Value.Minute, startTime.Value.Second);

                }
                break;
              // EndTime follows the same rule against EndDate.
              case UserRecordDevicePropertyTag.EndTime:
                DateTime? endTime = TLVSerializer.PrepareTimeValue(data).Value;
                if (obj.EndDate != null && endTime != null)
                {
                  var datevalue = obj.EndDate;
                  obj.EndDate = new DateTime(datevalue.Value.Year, datevalue.Value.Month, datevalue.Value.Day, endTime.Value.Hour, endTime.Value.Minute, endTime.Value.Second);

                }
                break;
              case UserRecordDevicePropertyTag.IsThreatLevel:
                obj.IsThreatLevel = BitConverter.ToBoolean(data, 0);
                break;
              case UserRecordDevicePropertyTag.VisitConfigStatus:
                obj.VisitConfigStatus = BitConverter.ToBoolean(data, 0);
                break;
              case UserRecordDevicePropertyTag.VisitConfiguration:
                if (obj.VisitConfiguration == null)
                  obj.VisitConfiguration = new List<IVisitConfiguration>();

                obj.VisitConfiguration.Add(Implementation.VisitConfiguration.Deserialize(data));
                break;
            }
          }
        }
      }
      return obj;
    }

    /// <summary>
    /// Builds the inner payload for one group, a single GroupId TLV. Parsing GroupId's own name
    /// always yields GroupId, so the condition holds on every call.
    /// </summary>
    internal static byte[] SerializeGroup(int groupId)
    {
      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          var val1 = (UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), UserRecordDevicePropertyTag.GroupId.ToString());
          if (val1 == UserRecordDevicePropertyTag.GroupId)
          {
            writer.WriteTLV((byte)UserRecordDevicePropertyTag.GroupId, groupId);
          }
        }
        return stream.ToArray();
      }
    }
    /// <summary>
    /// Reads a group payload and takes GroupId from a 4-byte integer. Other tags are skipped, and a
    /// repeated GroupId tag overwrites the earlier value. An empty payload returns a Group with its
    /// default GroupId.
    /// </summary>
    internal static Group DeSerialzeGroup(byte[] buffer)
    {
      Group obj = new Group();
      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {
          while (reader.BaseStream.Length != reader.BaseStream.Position)
          {
            var tag = TLVSerializer.ReadTag(reader);
            var length = TLVSerializer.ReadPayLoadLength(reader);
            var data = TLVSerializer.ReadPayLoad(reader, length);
            if (tag == (byte)UserRecordDevicePropertyTag.GroupId)
            {
              obj.GroupId = BitConverter.ToInt32(data, 0);
            }
          }
        }
      }
      return obj;
    }
    #endregion
    #endregion

    /// <summary>
    /// When serializing, -1 counts as not set and is never sent; replies set this value from an
    /// 8-byte integer and IssueLevel from a 4-byte one.
    /// </summary>
    public long? FacilityCode { get; set; }
    public int? IssueLevel { get; set; }
    public bool IsThreatLevel { get; set; }

    /// <summary>
    /// Reads a prox card read. TLVs are read until the end of the buffer.
    /// </summary>
    internal static IDeviceUserRecord DeserialzeProxCardRead(byte[] buffer)
    {
      // Only ProxId, FacilityCode and IssueLevel are set, and every other property keeps its
      // default. Tags here are read as ProxCardDetailsPropertyTag, not as user record tags.
      DeviceUserRecord obj = new DeviceUserRecord();
      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {
          while (true)
          {
            if (reader.BaseStream.Length == reader.BaseStream.Position)
              break;
            var tag = TLVSerializer.ReadTag(reader);
            var length = TLVSerializer.ReadPayLoadLength(reader);
            var data = TLVSerializer.ReadPayLoad(reader, length);
            switch ((ProxCardDetailsPropertyTag)tag)
            {
              case ProxCardDetailsPropertyTag.ProxID:
                obj.ProxId = data;
                break;
              case ProxCardDetailsPropertyTag.FacilityCode:
                var val = BitConverter.ToInt64(data, 0);
                obj.FacilityCode = val;
                break;
              case ProxCardDetailsPropertyTag.IssueLevel:
                var val2 = BitConverter.ToInt32(data, 0);
                obj.IssueLevel = val2;
                break;
            }
          }
        }
      }
      return obj;
    }
    /// <summary>
    /// Decodes a card read into a new record and sets only CardType, CardCSN, FacilityCode and
    /// IssueLevel from CardDetailsPropertyTag TLVs. CardType here needs a 4-byte integer payload,
    /// unlike the one-byte card type inside stored cards.
    /// </summary>
    internal static IDeviceUserRecord DeserialzeCardRead(byte[] buffer)
    {
      DeviceUserRecord obj = new DeviceUserRecord();
      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {
          while (true)
          {
            if (reader.BaseStream.Length == reader.BaseStream.Position)
              break;
            var tag = TLVSerializer.ReadTag(reader);
            var length = TLVSerializer.ReadPayLoadLength(reader);
            var data = TLVSerializer.ReadPayLoad(reader, length);
            switch ((CardDetailsPropertyTag)tag)
            {
              case CardDetailsPropertyTag.CardType:
                obj.CardType = BitConverter.ToInt32(data, 0);
                break;
              case CardDetailsPropertyTag.CardCSN:
                obj.CardCSN = data;
                break;
              case CardDetailsPropertyTag.FacilityCode:
                var val = BitConverter.ToInt64(data, 0);
                obj.FacilityCode = val;
                break;
              case CardDetailsPropertyTag.IssueLevel:
                var val2 = BitConverter.ToInt32(data, 0);
                obj.IssueLevel = val2;
                break;
            }
          }
        }
      }
      return obj;
    }

    /// <summary>
    /// Reads at most two TLVs, so the machine ID and the status must be the first two entries;
    /// anything after them is ignored. The method returns false with an empty machineId when the
    /// tags are absent, and the status is true for any nonzero first payload byte.
    /// </summary>
    internal static bool DesiralizeLicenseInformation(byte[] buffer, out string machineId)
    {
      machineId = string.Empty;
      bool isLicensed = false;
      using (var stream = new MemoryStream(buffer))
      {
        using (var reader = new BinaryReader(stream))
        {
          for (int i = 0; i < 2; i++)
          {
            if (reader.BaseStream.Length == reader.BaseStream.Position)
              break;
            var tag = TLVSerializer.ReadTag(reader);
            var length = TLVSerializer.ReadPayLoadLength(reader);
            var data = TLVSerializer.ReadPayLoad(reader, length);
            switch ((CredenceLicencsePropertyTag)tag)
            {
              case CredenceLicencsePropertyTag.MachineID:
                machineId = System.Text.Encoding.UTF8.GetString(data);
                break;
              case CredenceLicencsePropertyTag.LicenseStatus:
                isLicensed = BitConverter.ToBoolean(data, 0);
                break;
            }
          }
        }
      }
      return isLicensed;
    }
    /// <summary>
    /// The whole request is a single TLV with tag 3 that carries the key string.
    /// </summary>
    internal static byte[] SerializeLicenseKey(string licenseKey)
    {
      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          writer.WriteTLV(3, licenseKey);
        }
        return stream.ToArray();
      }
    }
    /// <summary>
    /// Builds a search request that holds only FirstName. Because the property is found by
    /// reflection, the TLV is written only if the runtime type has a FirstName property and the
    /// enum has a member of that name.
    /// </summary>
    internal static byte[] SerializeUserRecordForSearch(IDeviceUserRecord obj)
    {
      var propInfos = obj.GetType().GetProperties();

      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          foreach (var propInfo in propInfos)
          {
            if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), propInfo.Name))
            {
              var val = (UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), propInfo.Name);
              if (val == UserRecordDevicePropertyTag.FirstName)
                writer.WriteTLV((byte)UserRecordDevicePropertyTag.FirstName, obj.FirstName);
            }
          }
        }
        return stream.ToArray();
      }
    }
    /// <summary>
    /// Combines the search and fetch requests into one buffer of FirstName, StartIndex and
    /// EndIndex, in the order GetProperties returns them. The indexes are cast to uint as in
    /// SerializeUserRecordFetch.
    /// </summary>
    internal static byte[] SerializeUserRecordFetchAsPerSearch(IDeviceUserRecord obj)
    {
      var propInfos = obj.GetType().GetProperties();

      using (var stream = new MemoryStream())
      {
        using (var writer = new BinaryWriter(stream))
        {
          foreach (var propInfo in propInfos)
          {
            if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), propInfo.Name))
            {
              switch ((UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), propInfo.Name))
              {
                case UserRecordDevicePropertyTag.FirstName:
                  writer.WriteTLV((byte)UserRecordDevicePropertyTag.FirstName, obj.FirstName);
                  break;
                case UserRecordDevicePropertyTag.StartIndex:
                  writer.WriteTLV<uint>((byte)UserRecordDevicePropertyTag.StartIndex, (uint)obj.StartIndex);
                  break;

                case UserRecordDevicePropertyTag.EndIndex:
                  writer.WriteTLV<uint>((byte)UserRecordDevicePropertyTag.EndIndex, (uint)obj.EndIndex);
                  break;
              }
            }
          }
        }
        return stream.ToArray();
      }
    }
  }
}
