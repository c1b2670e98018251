/*
 * Converts a VNC setting to and from a tag-length-value byte buffer built with TLVSerializer.
 * Serialize writes the activation flag and, when present, the password. Deserialize walks a buffer
 * entry by entry and fills a new VNCSetting from the tags it knows.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class VNCSetting : IVNCSetting
    {
        public bool ActivateVNC { get; set; }
        
        public string Password { get; set; }

        /// <summary>
        /// ActivateVNC is always written. Password is written only when it is neither null nor
        /// empty, so a round trip turns an empty password into null.
        /// </summary>
        internal static byte[] Serialize(IVNCSetting obj)
        {
            using (var ms = new MemoryStream())
            {
                using (var tw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(tw, (Byte)VNCSettingPropertyTag.ActivateVNC, obj.ActivateVNC);
                    if (!string.IsNullOrEmpty(obj.Password))
                    {
                        TLVSerializer.WriteTLV(tw, (Byte)VNCSettingPropertyTag.Password, obj.Password);
                    }
                }
                return ms.ToArray();
            }
        }

        internal static IVNCSetting Deserialize(byte[] buffer)
        {
            var result = new VNCSetting();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    // Reads entries until the stream position reaches the buffer's length. Each
                    // entry's payload is consumed before the switch, so a tag with no case is
                    // passed over and the next tag is still read in place.
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                        byte[] payload = TLVSerializer.ReadPayLoad(tr, payloadLength);
                        switch ((VNCSettingPropertyTag)tag)
                        {
                            case VNCSettingPropertyTag.ActivateVNC:
                                // BitConverter.ToBoolean looks only at the first payload byte and
                                // treats any nonzero value as true. A zero-length payload makes it
                                // throw.
                                result.ActivateVNC = BitConverter.ToBoolean(payload, 0);
                                break;
                            case VNCSettingPropertyTag.Password:
                                result.Password = Encoding.UTF8.GetString(payload);
                                break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
