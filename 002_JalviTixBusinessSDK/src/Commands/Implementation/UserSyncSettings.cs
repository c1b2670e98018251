/*
 * Converts user synchronisation settings, an auto-sync flag plus server, user name and password
 * strings, to and from TLV byte payloads through TLVSerializer. AutoSync is always written, while
 * each string is written only when it is non-empty. Deserialize restores whichever records are
 * present by tag, so a string left out on write comes back null, not empty.
 */
using System;
using System.IO;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class UserSyncSettings : IUserSyncSettings
    {
        public bool AutoSync { get; set; }
        public string Server { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        internal static byte[] Serialize(IUserSyncSettings obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    // Sent as a bool record and read back from the first payload byte, where any
                    // nonzero value means true.
                    TLVSerializer.WriteTLV(writer, (byte)UserSyncSettingsPropertyTag.AutoSync, obj.AutoSync);
                    // Skipping null or empty strings means WriteTLV never receives a null string
                    // here; a round trip therefore turns an empty string into null.
                    if (!string.IsNullOrEmpty(obj.Server))
                    {
                        TLVSerializer.WriteTLV(writer, (byte)UserSyncSettingsPropertyTag.Server, obj.Server);
                    }
                    if (!string.IsNullOrEmpty(obj.UserName))
                    {
                        TLVSerializer.WriteTLV(writer, (byte)UserSyncSettingsPropertyTag.UserName, obj.UserName);
                    }
                    if (!string.IsNullOrEmpty(obj.Password))
                    {
                        TLVSerializer.WriteTLV(writer, (byte)UserSyncSettingsPropertyTag.Password, obj.Password);
                    }
                }
                return stream.ToArray();
            }
        }

        internal static IUserSyncSettings Deserialize(byte[] buffer)
        {
            UserSyncSettings obj = new UserSyncSettings();

            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {                    
                    // Each iteration consumes one complete record; unknown tags are passed over
                    // because their payload is already read, and a repeated tag overwrites the
                    // earlier value.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var buf = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        switch ((UserSyncSettingsPropertyTag)tag)
                        {
                            case UserSyncSettingsPropertyTag.AutoSync:
                                obj.AutoSync = BitConverter.ToBoolean(buf, 0);
                                break;
                            case UserSyncSettingsPropertyTag.Server:
                                // Strings are decoded as UTF-8 from the whole payload, matching
                                // how Serialize passes them as strings.
                                obj.Server = Encoding.UTF8.GetString(buf);
                                break;
                            case UserSyncSettingsPropertyTag.UserName:
                                obj.UserName = Encoding.UTF8.GetString(buf);
                                break;
                            case UserSyncSettingsPropertyTag.Password:
                                obj.Password = Encoding.UTF8.GetString(buf);
                                break;
                        }
                    }
                }
            }
            return obj;
        }
    }
}
