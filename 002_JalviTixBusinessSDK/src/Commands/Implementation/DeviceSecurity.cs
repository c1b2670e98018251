/*
 * Converts device security settings to and from a nested tag-length-value byte format. Serialize
 * writes the mode, an optional password, the timeout and then one record per user-based access.
 * Each of those records carries a TLV buffer built by SerializeUserBasedAccess, which in turn
 * nests one SerializeAppList buffer per app. Deserialize and DeserializeUserBasedAccess walk their
 * buffers record by record to the end and recurse into the nested payloads, handing app entries to
 * DeviceAppList.DeserializeAppList. Both directions share the
 * PropertyTag.DeviceSecurityPropertyTag values, so a tag change must be made on both sides.
 */
namespace JalviTix.Business.SDK.Commands.Implementation
{
    using JalviTix.Business.SDK.Data;
    using JalviTix.Business.SDK.Helper;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Serves both as the settings holder and as the object that Deserialize creates and fills in.
    /// </summary>
    class DeviceSecurity : IDeviceSecurity
    {
        public DeviceSecurityMode DeviceSecurityMode { get; set; }

        public string Password { get; set; }

        public int TimeOut { get; set; }

        public ICollection<IUserBasedAppAccess> UserBasedAppAccesses { get; set; }


        /// <summary>
        /// Returns the concatenated TLV records; obj must not be null, and access entries are
        /// written in the order the collection enumerates them.
        /// </summary>
        public static byte[] Serialize(IDeviceSecurity obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var binaryWriter = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.SecurityMode, (uint)obj.DeviceSecurityMode);

                    // A null or empty password writes no record, so Deserialize leaves Password
                    // null for it.
                    if(!string.IsNullOrEmpty(obj.Password))
                        TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.Password, obj.Password);

                    // The timeout record is always written; a zero or negative value is written as
                    // 0, so -5 becomes 0.
                    if(obj.TimeOut > 0)
                        TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.TimeOut, obj.TimeOut);
                    else
                    {
                        // This also sets the caller's object to 0, a change that stays visible
                        // after Serialize returns.
                        obj.TimeOut = 0;
                        TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.TimeOut, obj.TimeOut);
                    }

                    // A null list writes nothing; each entry becomes its own UserBasedAccessList
                    // record rather than part of one combined list record.
                    if (obj.UserBasedAppAccesses != null)
                    {
                        foreach (IUserBasedAppAccess userbasedAccess in obj.UserBasedAppAccesses)
                        {
                            var bytes = SerializeUserBasedAccess(userbasedAccess);
                            TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.UserBasedAccessList, bytes);
                        }
                    }
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Builds the inner payload for one access entry; the Authority value itself is not
        /// written, only the identifier it selects.
        /// </summary>
        public static byte[] SerializeUserBasedAccess(IUserBasedAppAccess userbasedAccess)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var binaryWriter = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.SettingNo, (uint)userbasedAccess.SettingNo);

                    // UserId and UserGroupId are exclusive here: with any Authority other than
                    // these two, neither is written.
                    if(userbasedAccess.Authority == DeviceSecurityAuthority.UserId)
                        TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.UserId, userbasedAccess.UserId);

                    if (userbasedAccess.Authority == DeviceSecurityAuthority.UserGroupId)
                        TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.UserGroupId, userbasedAccess.UserGroupId);

                    if(!string.IsNullOrEmpty(userbasedAccess.PIN))
                        TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.PIN, userbasedAccess.PIN);

                    // Each app becomes a separate AppList record inside this entry's payload, and
                    // a null AppList writes none.
                    if (userbasedAccess.AppList != null)
                    {
                        foreach (IDeviceAppList appList in userbasedAccess.AppList)
                        {
                            var bytes = SerializeAppList(appList);
                            TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.AppList, bytes);
                        }
                    }
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// The payload for one app holds only its AppId record.
        /// </summary>
        public static byte[] SerializeAppList(IDeviceAppList appList)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var binaryWriter = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV(binaryWriter, (byte)PropertyTag.DeviceSecurityPropertyTag.AppId, (uint)appList.AppId);
                }

                return memoryStream.ToArray();
            }
        }


        /// <summary>
        /// An empty buffer yields a DeviceSecurity with default values and a null access list.
        /// </summary>
        public static IDeviceSecurity Deserialize(byte[] buffer)
        {
            var obj = new DeviceSecurity();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (var binaryReader = new BinaryReader(memoryStream))
                {
                    while (binaryReader.BaseStream.Length != binaryReader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(binaryReader);
                        int payloadLen = TLVSerializer.ReadPayLoadLength(binaryReader);
                        // The payload is read before the switch, so records with unknown tags are
                        // skipped and parsing stays aligned on the next record.
                        byte[] payLoad = TLVSerializer.ReadPayLoad(binaryReader, payloadLen);
                        switch ((PropertyTag.DeviceSecurityPropertyTag)tag)
                        {
                            case PropertyTag.DeviceSecurityPropertyTag.SecurityMode:
                                // Reads the first four payload bytes as the mode, matching the
                                // uint cast used in Serialize.
                                obj.DeviceSecurityMode = (DeviceSecurityMode)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case PropertyTag.DeviceSecurityPropertyTag.Password:
                                obj.Password = Encoding.UTF8.GetString(payLoad);
                                break;
                            case PropertyTag.DeviceSecurityPropertyTag.TimeOut:
                                obj.TimeOut = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case PropertyTag.DeviceSecurityPropertyTag.UserBasedAccessList:
                                // The list is created on the first access record only, so it stays
                                // null when none were sent, just as Serialize writes nothing for a
                                // null list.
                                if (obj.UserBasedAppAccesses == null)
                                    obj.UserBasedAppAccesses = new List<IUserBasedAppAccess>();

                                obj.UserBasedAppAccesses.Add(DeserializeUserBasedAccess(payLoad));
                                break;
                        }
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Parses one payload made by SerializeUserBasedAccess; Authority is not set here because
        /// that payload does not carry it.
        /// </summary>
        public static IUserBasedAppAccess DeserializeUserBasedAccess(byte[] buffer)
        {
            UserBasedAppAccess obj = new UserBasedAppAccess();
            var p = obj.GetType().GetProperties();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (var binaryReader = new BinaryReader(memoryStream))
                {
                    while (binaryReader.BaseStream.Length != binaryReader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(binaryReader);
                        int payloadLen = TLVSerializer.ReadPayLoadLength(binaryReader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(binaryReader, payloadLen);
                        switch ((PropertyTag.DeviceSecurityPropertyTag)tag)
                        {
                            case PropertyTag.DeviceSecurityPropertyTag.SettingNo:
                                // The full four-byte number is read, matching the uint written by
                                // SerializeUserBasedAccess.
                                obj.SettingNo = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case PropertyTag.DeviceSecurityPropertyTag.UserId:
                                obj.UserId = Encoding.UTF8.GetString(payLoad);
                                break;
                            case PropertyTag.DeviceSecurityPropertyTag.PIN:
                                obj.PIN = Encoding.UTF8.GetString(payLoad);
                                break;
                            case PropertyTag.DeviceSecurityPropertyTag.UserGroupId:
                                // The full four-byte group ID is read, matching the int written
                                // by SerializeUserBasedAccess.
                                obj.UserGroupId = BitConverter.ToInt32(payLoad, 0);
                                break;

                            case PropertyTag.DeviceSecurityPropertyTag.AppList:
                                // Same lazy creation as the access list: AppList stays null when
                                // the entry had no app records.
                                if (obj.AppList == null)
                                    obj.AppList = new List<IDeviceAppList>();

                                obj.AppList.Add(DeviceAppList.DeserializeAppList(payLoad));
                                break;
                        }
                    }
                }
            }

            return obj;
        }
    }
}
