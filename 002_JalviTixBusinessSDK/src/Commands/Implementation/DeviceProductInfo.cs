/*
 * Builds and parses the tag-length-value buffers for three device information exchanges: device id
 * with name and mode, serial number with password and MAC address, and product type with password.
 * Each Serialize method writes a small set of records into a fresh buffer. Each Deserialize
 * counterpart scans a buffer and returns just one value: the name, the serial number or the
 * product type. The instance properties serve only as scratch space inside DeserializeDeviceName,
 * and the other methods keep their state in locals.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class DeviceProductInfo : IDeviceProductInfo
    {
        public UInt32 DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string MaCAddress { get; set; }

        /// <summary>
        /// The name record is written without checking deviceName, unlike the serial number and MAC
        /// address, which SerializeSerialNo omits when empty.
        /// </summary>
        public static byte[] SerializeDeviceName(UInt32 deviceId, string deviceName, int DeviceMode)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV(writer, (byte)DeviceProductInfoPropertyTag.DeviceId, deviceId);
                    TLVSerializer.WriteTLV(writer, (byte)DeviceProductInfoPropertyTag.DeviceName, deviceName);
                    TLVSerializer.WriteTLV(writer, (byte)DeviceProductInfoPropertyTag.DeviceMode, DeviceMode);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns null when no DeviceName record is present, since that is the default of the
        /// scratch object's string. The DeviceId is parsed but not returned, and DeviceMode and any
        /// other tag go to the default branch.
        /// </summary>
        public static string DeserializeDeviceName(byte[] buffer)
        {
            DeviceProductInfo dto = new DeviceProductInfo();

            // Records are read until the buffer ends, so records after the third are read too.

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (true)
                    {
                        if (reader.BaseStream.Length == reader.BaseStream.Position)
                        {
                            break;
                        }

                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((DeviceProductInfoPropertyTag)tag)
                        {
                            case DeviceProductInfoPropertyTag.DeviceId:
                                dto.DeviceId = BitConverter.ToUInt32(payload, 0);
                                // continue here moves on to the next iteration of the enclosing
                                // loop, since switch cases cannot fall through.
                                continue;
                            case DeviceProductInfoPropertyTag.DeviceName:
                                // Payload bytes are decoded as UTF-8, and a later DeviceName
                                // record replaces an earlier one.
                                dto.DeviceName = System.Text.Encoding.UTF8.GetString(payload);
                                continue;
                            default:
                                continue;
                        }
                    }
                }
            }

            return dto.DeviceName;
        }

        /// <summary>
        /// The serial number and MAC address records are left out when null or empty, but the
        /// password record is always written, so the shortest possible buffer holds the password
        /// alone.
        /// </summary>
        public static byte[] SerializeSerialNo(string serialNo, int password, string MaCAddress)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    if (!string.IsNullOrEmpty(serialNo))
                    {
                        TLVSerializer.WriteTLV(writer, (byte)DeviceProductInfoPropertyTag.DeviceSerialNo, serialNo);
                    }
                    TLVSerializer.WriteTLV(writer, (byte)DeviceProductInfoPropertyTag.Password, password);

                    if (string.IsNullOrEmpty(MaCAddress) == false)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)DeviceProductInfoPropertyTag.MaCAddress, MaCAddress);
                    }
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns string.Empty rather than null when no DeviceSerialNo record is found. Every
        /// other record, including the password and MAC address, is read and discarded, and the
        /// last serial number record wins.
        /// </summary>
        public static string DeserializeSerialNo(byte[] buffer)
        {
            string serialNo = string.Empty;

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, length);

                        if (tag == (byte)DeviceProductInfoPropertyTag.DeviceSerialNo)
                        {
                            serialNo = System.Text.Encoding.UTF8.GetString(payload);
                        }
                    }
                }
            }

            return serialNo;
        }

        /// <summary>
        /// Writes the product type before the password; DeserializeProductType picks out only the
        /// ProductType tag and passes over the password.
        /// </summary>
        public static byte[] SerializeProductType(int productType, int password)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV(writer, (byte)DeviceProductInfoPropertyTag.ProductType, productType);
                    TLVSerializer.WriteTLV(writer, (byte)DeviceProductInfoPropertyTag.Password, password);
                }

                return stream.ToArray();
            }
        }
        /// <summary>
        /// Returns 0 when the buffer holds no ProductType record, so a stored 0 and a missing
        /// record give the same result; a matching payload needs at least four bytes for ToInt32.
        /// </summary>
        public static int DeserializeProductType(byte[] buffer)
        {
            var productTye = 0;
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, length);

                        if (tag == (byte)DeviceProductInfoPropertyTag.ProductType)
                        {
                            productTye = BitConverter.ToInt32(payload, 0);
                        }
                    }
                }
            }

            return productTye;
        }
    }
}
