/*
 * Holds a status flag, an API address, a user name, a password and a timeout, and converts them to
 * and from a tagged binary buffer. Serialize writes all five entries in a fixed order. Deserialize
 * reads tag, length and payload until the buffer ends and fills a fresh SmartStoreQRSetting,
 * whatever order the entries arrive in.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class SmartStoreQRSetting : ISmartStoreQRSetting
    {
        public bool Status
        {
            get;
            set;
        }

        public string APIUrl
        {
            get;
            set;
        }

        public string UseName
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public int TimeOut
        {
            get;
            set;
        }

        /// <summary>
        /// All five properties are written on each call, in the order Status, APIUrl, UseName,
        /// Password, TimeOut.
        /// </summary>
        internal static byte[] Serialize(ISmartStoreQRSetting obj)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                TLVSerializer.WriteTLV(writer, (byte)SmartStoreQRSettingPropertyTag.Status, obj.Status);
                TLVSerializer.WriteTLV(writer, (byte)SmartStoreQRSettingPropertyTag.APIUrl, obj.APIUrl);
                TLVSerializer.WriteTLV(writer, (byte)SmartStoreQRSettingPropertyTag.UseName, obj.UseName);
                TLVSerializer.WriteTLV(writer, (byte)SmartStoreQRSettingPropertyTag.Password, obj.Password);
                TLVSerializer.WriteTLV(writer, (byte)SmartStoreQRSettingPropertyTag.TimeOut, obj.TimeOut);
                return ms.ToArray();
            }
        }

        internal static ISmartStoreQRSetting Deserialize(byte[] buffer)
        {
            ISmartStoreQRSetting target = new SmartStoreQRSetting();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                // An empty buffer returns all defaults (Status false, TimeOut 0 and null strings);
                // a repeated tag overwrites the earlier value.
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);
                    int payloadLength = TLVSerializer.ReadPayLoadLength(reader);

                    byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);

                    // Tags not listed here are read and dropped.
                    switch ((SmartStoreQRSettingPropertyTag)tag)
                    {
                        case SmartStoreQRSettingPropertyTag.Status:
                            // Only the first payload byte matters, and any non-zero value is true.
                            target.Status = BitConverter.ToBoolean(payload, 0);
                            break;
                        case SmartStoreQRSettingPropertyTag.TimeOut:
                            // TimeOut needs four bytes; on a little-endian machine the bytes 1E 00
                            // 00 00 give 30.
                            target.TimeOut = BitConverter.ToInt32(payload, 0);
                            break;
                        case SmartStoreQRSettingPropertyTag.UseName:
                            // The three text fields are decoded as UTF-8 from the whole payload.
                            target.UseName = Encoding.UTF8.GetString(payload);
                            break;
                        case SmartStoreQRSettingPropertyTag.APIUrl:
                            target.APIUrl = Encoding.UTF8.GetString(payload);
                            break;
                        case SmartStoreQRSettingPropertyTag.Password:
                            target.Password = Encoding.UTF8.GetString(payload);
                            break;
                    }
                }
            }
            return target;
        }
    }
}
