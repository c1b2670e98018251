/*
 * Decodes a device-information reply, a sequence of tag-length-value records, into a DeviceInfo
 * object through the shared TLVSerializer read helpers; this class only reads and has no matching
 * writer. Each record's one-byte tag selects a property, and the payload is converted according to
 * that property. It can be UTF-8 text, a 4-byte integer, a 4-byte integer turned into an address
 * string by ParseIntToIPAddress, or a flag taken from the first byte. Properties whose tag never
 * arrives keep their defaults, so a null string, a zero number or a false flag can mean either
 * "not reported" or a real value.
 */
using System;
using System.IO;
using System.Reflection;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Plain data holder returned by Deserializer; every property has a public setter, so callers
    /// receive a mutable object, and nothing here keeps the fields consistent with one another.
    /// </summary>
    internal class DeviceInfo : IDeviceInfo
    {
        #region Public Properties

        /// <summary>
        /// Set from the four payload bytes as an unsigned value with no cast, unlike most numeric
        /// fields here, which are read as unsigned and then cast to int.
        /// </summary>
        public uint Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Read as UInt32 and cast to int; in the default unchecked context a payload of FF FF FF
        /// FF gives -1 rather than 4294967295.
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// Arrives as a 4-byte integer and is stored as the string returned by
        /// TLVSerializer.ParseIntToIPAddress; Netmask, Gateway, Dns and the Wi-Fi and VPN addresses
        /// take the same path.
        /// </summary>
        public string IPAddress { get; set; }

        public string Netmask { get; set; }

        public string Gateway { get; set; }

        public string Dns { get; set; }

        public string SerialNo { get; set; }

        /// <summary>
        /// Stored as the UTF-8 text of the payload, not as raw address bytes.
        /// </summary>
        public string Mac { get; set; }

        public string WiFiMac { get; set; }

        public int BaudRate { get; set; }

        public string FwVersion { get; set; }

        /// <summary>
        /// Kept as the text the device sends; no date parsing happens here.
        /// </summary>
        public string SyncTime { get; set; }

        public int UserSupportInIdentification { get; set; }

        public int UsedUserRecord { get; set; }

        /// <summary>
        /// Stays unsigned from payload to property, so values above int.MaxValue are kept
        /// unchanged.
        /// </summary>
        public uint Port { get; set; }

        /// <summary>
        /// Filled from the first payload byte only: any nonzero byte is true.
        /// </summary>
        public bool IpMode { get; set; }

        public int MaxTranslog { get; set; }

        public int UsedTranslog { get; set; }

        public int ProductEnggCode { get; set; }

        public string SSID { get; set; }

        public string WiFiIPAddress { get; set; }

        public string WiFiNetmask { get; set; }

        public string WiFiGateway { get; set; }

        public string WiFiDns { get; set; }

        public bool WiFiIpMode { get; set; }

        public bool IsDeviceSupportWiFi { get; set; }

        public bool IsVPNConnected { get; set; }

        public string VPNIPAddress { get; set; }

        public int UserSupportInVerification { get; set; }

        public int UnreadTransactionLogCount { get; set; }

        public int ReadTransactionLogCount { get; set; }

        public bool IsBatteryPresent { get; set; }

        public int BatteryChargePercentage { get; set; }

        public int DeviceAccessMode { get; set; }

        public string KeyBoard { get; set; }

        public string LanguageName { get; set; }

        public int VersionType { get; set; }

        /// <summary>
        /// These counters and capacities are each read on their own from four payload bytes. No
        /// check ties a count to its capacity, so a count larger than its capacity is stored
        /// exactly as sent.
        /// </summary>
        public int UnreadImageTransactionLogCount { get; set; }

        public int ImageTransactionLogCapacity { get; set; }

        public int BiometricRecordCount { get; set; }

        public int FaceRecords { get; set; }

        public int BiometricCapacity { get; set; }

        public int FaceCapacity { get; set; }

        public int DeviceMode { get; set; }

        /// <summary>
        /// GSM addresses, unlike the Ethernet, Wi-Fi and VPN ones, arrive as UTF-8 text and are
        /// stored as sent, without ParseIntToIPAddress.
        /// </summary>
        public string GsmIPAddress { get; set; }
        public string GsmGateway { get; set; }
        public string GsmDNS1 { get; set; }
        public string GsmDNS2 { get; set; }
        public string GsmIMEI { get; set; }
        public string GsmSerialNumber { get; set; }
        public string GsmPhoneNumber { get; set; }
        /// <summary>
        /// Nullable, so it stays null when the reply has no record for it, which lets callers tell
        /// a missing value from zero; the non-nullable fields cannot make that distinction.
        /// </summary>
        public int? GsmSignalType { get; set; }
        public bool IsGsmDataConnected { get; set; }
        /// <summary>
        /// Nullable like GsmSignalType: null means no record arrived, while false means the device
        /// sent a zero byte.
        /// </summary>
        public bool? IsGsmSupported { get; set; }
        public string GsmCompanyName { get; set; }
        public string GsmAPNName { get; set; }
        public string GsmNetworkType { get; set; }
        public string GsmCountryCode { get; set; }
        public string GsmSimState { get; set; }
        /// <summary>
        /// These data-usage figures are kept as the device's text; no unit or number parsing is
        /// done.
        /// </summary>
        public string TotalTransferDataCurrentMonth { get; set; }
        public string TotalReceiveDataCurrentMonth { get; set; }
        public string TotalDataUsageCurrentMonth { get; set; }
        public string TotalDataUsage { get; set; }
        public bool FaceLicenseStatus { get; set; }
        public string FaceAlgoVersion { get; set; }
        /// <summary>
        /// The license and attachment flags come from the first payload byte, some through
        /// Convert.ToBoolean and some through BitConverter.ToBoolean, which give the same result.
        /// </summary>
        public bool IsThermalAttached { get; set; }
        public bool TnALicenseStatus { get; set; }
        public int CardRecord { get; set; }
        public bool VitalLicenseStatus { get; set; }
        public int HardwareRevision { get; set; }

        public bool IsMycroBLE { get; set; }
        public bool IsSecureFlag { get; set; }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Reads records until the stream position reaches its length. Each record's tag, length
        /// and payload are consumed before the next record starts. A repeated tag overwrites the
        /// earlier value. A null buffer throws from the MemoryStream constructor, and an empty
        /// buffer returns an object with all defaults.
        /// </summary>
        internal static IDeviceInfo Deserializer(byte[] buffer)
        {
            DeviceInfo obj = new DeviceInfo();

            // The loop runs until the buffer ends, so a reply with more records than DeviceInfo
            // has properties is read in full.

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    while (true)
                    {
                        // Checked before each tag read, so an empty buffer, or one that ends
                        // exactly on a record boundary, ends the loop without another read.
                        if (reader.BaseStream.Position >= reader.BaseStream.Length)
                        {
                            break;
                        }

                        // Tag, length and payload are read in this order for every record; leaving
                        // out any of the three reads would misalign every record after it.
                        byte tag = TLVSerializer.ReadTag(reader);

                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);

                        // The payload is read in full before the switch, which keeps the reader at
                        // the next record's start even when the tag is not handled below.
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        // The cast accepts any byte, including values with no named member; such
                        // tags reach the default case.
                        DeviceInfoCommandTag devInfoTag = (DeviceInfoCommandTag)tag;

                        switch (devInfoTag)
                        {
                            case DeviceInfoCommandTag.Id:
                                // BitConverter reads the first four payload bytes in the host's
                                // byte order; a payload shorter than four bytes throws and ends
                                // the whole decode, and any extra bytes are ignored.
                                obj.Id = BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.Name:
                                // The entire payload becomes the string, so any trailing bytes the
                                // device includes end up in the name.
                                obj.Name = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.Channel:
                                obj.Channel = (int)BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.IpAddress:
                                // The four bytes are reinterpreted as a signed int only to match
                                // ParseIntToIPAddress's parameter; the conversion to text happens
                                // in that helper.
                                obj.IPAddress = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.Netmask:
                                obj.Netmask = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.Gateway:
                                obj.Gateway = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.Dns:
                                obj.Dns = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.DevSerialNo:
                                obj.SerialNo = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.Mac:
                                obj.Mac = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.WiFiMac:
                                obj.WiFiMac = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.BaudRate:
                                obj.BaudRate = (int)BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.FwVersion:
                                obj.FwVersion = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.SyncTime:
                                // A zero-length payload decodes to a zero-length string, while an
                                // absent record leaves the property null.
                                obj.SyncTime = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.UserSupportInIdentification:
                                obj.UserSupportInIdentification = (int)BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.UsedUr:
                                obj.UsedUserRecord = (int)BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.Port:
                                obj.Port = BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.IpMode:
                                // BitConverter.ToBoolean looks at one byte only; for example a
                                // payload of 01 00 00 00 gives true and a payload of 00 01 gives
                                // false.
                                obj.IpMode = BitConverter.ToBoolean(payload, 0);
                                break;

                            case DeviceInfoCommandTag.MaxTranslog:
                                obj.MaxTranslog = (int)BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.UsedTranslog:
                                obj.UsedTranslog = (int)BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.ProductEnggCode:
                                obj.ProductEnggCode = (int)BitConverter.ToUInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.SSID:
                                obj.SSID = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.WiFiIPAdderss:
                                // Wi-Fi addresses use the same integer-to-string conversion as the
                                // wired addresses above.
                                obj.WiFiIPAddress = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.WiFiNetmask:
                                obj.WiFiNetmask = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.WiFiGateway:
                                obj.WiFiGateway = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.WiFiDns:
                                obj.WiFiDns = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.WiFiIpMode:
                                obj.WiFiIpMode = BitConverter.ToBoolean(payload, 0);
                                break;

                            case DeviceInfoCommandTag.IsDeviceSupportWiFi:
                                obj.IsDeviceSupportWiFi = BitConverter.ToBoolean(payload, 0);
                                break;

                            case DeviceInfoCommandTag.IsVPNConnected:
                                obj.IsVPNConnected = BitConverter.ToBoolean(payload, 0);
                                break;

                            case DeviceInfoCommandTag.VPNIPAddress:
                                obj.VPNIPAddress = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(payload, 0));
                                break;

                            case DeviceInfoCommandTag.UserSupportInVerification:
                                // ToInt32 here and the (int)ToUInt32 cast in earlier cases yield
                                // the same value for the same four bytes, so either form can be
                                // used when adding a case.
                                obj.UserSupportInVerification = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.UnreadTransactionLogCount:
                                obj.UnreadTransactionLogCount = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.ReadTransactionLogCount:
                                obj.ReadTransactionLogCount = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.IsBatteryPresent:
                                // Convert.ToBoolean on the first byte behaves like
                                // BitConverter.ToBoolean: zero is false and anything else is true.
                                obj.IsBatteryPresent = Convert.ToBoolean(payload[0]);
                                break;

                            case DeviceInfoCommandTag.BatteryChargePercentage:
                                obj.BatteryChargePercentage = BitConverter.ToInt32(payload, 0);
                                break;
                            case DeviceInfoCommandTag.DeviceAccessMode:
                                obj.DeviceAccessMode = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.DeviceKeyBoardName:
                                obj.KeyBoard = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.DeviceLanguageName:
                                obj.LanguageName = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.VersionType:
                                obj.VersionType = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.BiometricRecordCount:
                                obj.BiometricRecordCount = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.UnreadImageTransactionLogCount:
                                obj.UnreadImageTransactionLogCount = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.ImageTransactionLogCapacity:
                                obj.ImageTransactionLogCapacity = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.FaceRecords:
                                obj.FaceRecords = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.BiometricCapacity:
                                obj.BiometricCapacity = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.FaceCapacity:
                                obj.FaceCapacity = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.DeviceMode:
                                obj.DeviceMode = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.GsmIPAddress:
                                // Because GSM values are plain text, an address field holds
                                // whatever string the device sent, with no format check.
                                obj.GsmIPAddress = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmGW:
                                obj.GsmGateway = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmDNS1:
                                obj.GsmDNS1 = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmDNS2:
                                obj.GsmDNS2 = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmIMEI:
                                obj.GsmIMEI = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmSerialNumber:
                                obj.GsmSerialNumber = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmPhoneNumber:
                                obj.GsmPhoneNumber = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmSignalType:
                                // Assigning the int makes the nullable field non-null; it stays
                                // null only if this tag never appears.
                                obj.GsmSignalType = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.IsGsmDataConnected:
                                obj.IsGsmDataConnected = Convert.ToBoolean(payload[0]);
                                break;

                            case DeviceInfoCommandTag.IsGsmSupported:
                                // Even a zero byte sets a non-null false, which differs from the
                                // null left when the record is absent.
                                obj.IsGsmSupported = Convert.ToBoolean(payload[0]);
                                break;

                            case DeviceInfoCommandTag.GsmCompanyName:
                                obj.GsmCompanyName = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmAPNName:
                                obj.GsmAPNName = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmNetworkType:
                                obj.GsmNetworkType = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmCountryCode:
                                obj.GsmCountryCode = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.GsmSimState:
                                obj.GsmSimState = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.TotalReceiveDataCurrentMonth:
                                // Receive and transfer totals have separate tags, so the order in
                                // which they arrive in the buffer does not matter.
                                obj.TotalReceiveDataCurrentMonth = System.Text.Encoding.UTF8.GetString(payload);
                                break;
                            case DeviceInfoCommandTag.TotalTransferDataCurrentMonth:
                                obj.TotalTransferDataCurrentMonth = System.Text.Encoding.UTF8.GetString(payload);
                                break;
                            case DeviceInfoCommandTag.TotalDataUsageCurrentMonth:
                                obj.TotalDataUsageCurrentMonth = System.Text.Encoding.UTF8.GetString(payload);
                                break;
                            case DeviceInfoCommandTag.TotalDataUsage:
                                obj.TotalDataUsage = System.Text.Encoding.UTF8.GetString(payload);
                                break;
                            case DeviceInfoCommandTag.FaceLicenseStatus:
                                // These Convert.ToBoolean reads index payload[0] directly, which
                                // throws IndexOutOfRangeException when the payload is empty.
                                obj.FaceLicenseStatus = Convert.ToBoolean(payload[0]);
                                break;
                            case DeviceInfoCommandTag.FaceAlgoVersion:
                                obj.FaceAlgoVersion = System.Text.Encoding.UTF8.GetString(payload);
                                break;

                            case DeviceInfoCommandTag.IsThermalAttached:
                                obj.IsThermalAttached = Convert.ToBoolean(payload[0]);
                                break;

                            case DeviceInfoCommandTag.TnALicenseStatus:
                                obj.TnALicenseStatus = Convert.ToBoolean(payload[0]);
                                break;

                            case DeviceInfoCommandTag.CardRecord:
                                obj.CardRecord = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.VitalLicenseStatus:
                                obj.VitalLicenseStatus = BitConverter.ToBoolean(payload, 0);
                                break;

                            case DeviceInfoCommandTag.HardwareRevision:
                                obj.HardwareRevision = BitConverter.ToInt32(payload, 0);
                                break;

                            case DeviceInfoCommandTag.IsMycroBLE:
                                // The last two flags are read the same way as VitalLicenseStatus,
                                // from the first payload byte.
                                obj.IsMycroBLE = BitConverter.ToBoolean(payload, 0);
                                break;
                            case DeviceInfoCommandTag.IsSecureFlag:
                                obj.IsSecureFlag = BitConverter.ToBoolean(payload, 0);
                                break;
                            // No error is raised for a tag outside this list, and its data leaves
                            // no trace in the returned object.
                            default:
                                break;
                        }
                    }
                }
            }
            // The object is returned even when no recognised tag was present.
            return obj;
        }

        #endregion Private Methods
    }
}
