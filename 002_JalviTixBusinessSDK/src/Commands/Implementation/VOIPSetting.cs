/*
 * Converts VOIP account settings to and from a TLV byte buffer. SerializeVOIPSetting writes the
 * status flag, call type and remote video value unconditionally and each text field only when it
 * holds a value. DeserializeVOIPSetting reads entries in any order and assigns each known tag to
 * the matching property of a new VOIPSetting.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class VOIPSetting : IVOIPSetting
    {
        public bool VOIPStatus { get; set; }
        
        public string ServerURI { get; set; }

        public string VOIPID { get; set; }

        public string DisplayName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Never written by SerializeVOIPSetting; it is set only when an incoming buffer carries
        /// the Registered tag.
        /// </summary>
        public bool Registered { get; set; }

        public int CallType { get; set; }

        public int RemoteVideo { get; set; }

        public string VOIPAuthentication { get; set; }

        /// <summary>
        /// Output order is fixed: VOIPStatus, ServerURI, VOIPID, DisplayName, Password, CallType,
        /// RemoteVideo, VOIPAuthentication, with null or empty strings left out. Example: a setting
        /// with only VOIPID set and both ints zero produces four entries: status 0, VOIPID,
        /// CallType 0 and RemoteVideo 0.
        /// </summary>
        internal static byte[] SerializeVOIPSetting(IVOIPSetting obj)
        {
            using (var ms = new MemoryStream())
            {
                using (var tw = new BinaryWriter(ms))
                {
                    // The flag goes out as the int 1 or 0, and DeserializeVOIPSetting reads it
                    // back with BitConverter.ToBoolean, which checks just the first payload byte.
                    int voipstatus = obj.VOIPStatus ? 1 : 0;
                    TLVSerializer.WriteTLV(tw, (Byte)VOIPSettingPropertyTag.VOIPStatus, voipstatus);
                    if (obj.ServerURI != null && obj.ServerURI != "")
                    {
                        TLVSerializer.WriteTLV(tw, (Byte)VOIPSettingPropertyTag.ServerURI, obj.ServerURI);
                    }
                    if (obj.VOIPID != null && obj.VOIPID != "")
                    {
                        TLVSerializer.WriteTLV(tw, (Byte)VOIPSettingPropertyTag.VOIPID, obj.VOIPID);
                    }
                    if (obj.DisplayName != "" && obj.DisplayName != null)
                    {
                        TLVSerializer.WriteTLV(tw, (Byte)VOIPSettingPropertyTag.DisplayName, obj.DisplayName);
                    }
                    if (obj.Password != null && obj.Password != "")
                    {
                        TLVSerializer.WriteTLV(tw, (Byte)VOIPSettingPropertyTag.Password, obj.Password);
                    }
                    // CallType and RemoteVideo are written even when zero, so a buffer built here
                    // always carries both.
                    TLVSerializer.WriteTLV(tw, (Byte)VOIPSettingPropertyTag.CallType, obj.CallType);
                    TLVSerializer.WriteTLV(tw, (Byte)VOIPSettingPropertyTag.RemoteVideo, obj.RemoteVideo);
                    if(!string.IsNullOrEmpty(obj.VOIPAuthentication))
                    {
                        TLVSerializer.WriteTLV(tw, (Byte)VOIPSettingPropertyTag.VOIPAuthentication, obj.VOIPAuthentication);
                    }
                }
                return ms.ToArray();
            }
        }

        internal static IVOIPSetting DeserializeVOIPSetting(byte[] buffer)
        {
            // Properties whose tags are absent keep their defaults, so an empty buffer returns a
            // setting with null strings, false flags and zero ints.
            var result = new VOIPSetting();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                        byte[] payload = TLVSerializer.ReadPayLoad(tr, payloadLength);
                        // The payload is read before this switch, so a tag with no case is skipped
                        // and the loop stays aligned on the next entry.
                        switch ((VOIPSettingPropertyTag)tag)
                        {
                            case VOIPSettingPropertyTag.VOIPStatus:
                                result.VOIPStatus = BitConverter.ToBoolean(payload, 0);
                                break;
                            case VOIPSettingPropertyTag.ServerURI:
                                result.ServerURI = Encoding.UTF8.GetString(payload);
                                break;
                            case VOIPSettingPropertyTag.VOIPID:
                                result.VOIPID = Encoding.UTF8.GetString(payload);
                                break;
                            case VOIPSettingPropertyTag.DisplayName:
                                result.DisplayName = Encoding.UTF8.GetString(payload);
                                break;
                            case VOIPSettingPropertyTag.Password:
                                result.Password = Encoding.UTF8.GetString(payload);
                                break;
                            case VOIPSettingPropertyTag.Registered:
                                result.Registered = BitConverter.ToBoolean(payload, 0);
                                break;
                            case VOIPSettingPropertyTag.CallType:
                                // ToInt32 needs at least four payload bytes and throws on a
                                // shorter payload.
                                result.CallType = BitConverter.ToInt32(payload, 0);
                                break;
                            case VOIPSettingPropertyTag.RemoteVideo:
                                result.RemoteVideo = BitConverter.ToInt32(payload, 0);
                                break;
                            case VOIPSettingPropertyTag.VOIPAuthentication:
                                result.VOIPAuthentication = Encoding.UTF8.GetString(payload);
                                break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
