/*
 * Encodes and decodes Wi-Fi network descriptions as tag-length-value records keyed by
 * WiFiCommunicationPropertyTag. SerializeWiFi writes one network with its optional password,
 * encryption type and static IP settings. The three readers serve different buffers:
 * DeserializeWiFi reads one network's own fields, DesearilizeWiFiInformation reads one network
 * together with its IP settings, and DeserializeWiFiConnection reads a list of nested network
 * records and then attaches the connected network's settings to the matching entry. Text is UTF-8,
 * addresses travel as 32-bit integers through TLVSerializer, and IPMode and the encryption type
 * are taken from the first payload byte.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class WiFiNetwork : IWiFiNetwork
    {
        public string SSID { get; set; }
        public string SecurityMode { get; set; }
        public int SignalStrength { get; set; }
        public string ConnectedSSID { get; set; }
        public IWiFiNetworkSetting WifiNetworkSetting { get; set; }
        public string Password { get; set; }
        public WiFiEncryptionType WiFiEncryptionType { get; set; }

        /// <summary>
        /// Writes records in a fixed order: SSID, password, encryption type, IPMode, then the
        /// addresses. It stops early at two points. Without network settings, only the first three
        /// records go out. In DHCP mode, only IPMode follows them, so a DHCP network carries no
        /// address records.
        /// </summary>
        internal static Byte[] SerializeWiFi(IWiFiNetwork obj)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // SSID is written unconditionally, so it is always the first record.
                TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.SSID, obj.SSID);
                if (obj.Password != null)
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.Password, obj.Password);
                // The encryption type is sent only when its byte value is nonzero. When it is left
                // out, the readers in this class leave the field at its zero default.
                if (((byte)obj.WiFiEncryptionType)>0)
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.WiFiEncryptionType,(byte)obj.WiFiEncryptionType);
                if (obj.WifiNetworkSetting == null)
                    return stream.ToArray();

                // IPMode is cast to a byte, giving a one-byte payload that the readers in this
                // class take from value[0].
                TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.IPMode,(byte)obj.WifiNetworkSetting.IPMode);
                if (obj.WifiNetworkSetting.IPMode == IPMode.DHCP)
                    return stream.ToArray();

                // Each address field is optional, and a null string emits no record.
                // ParseIPAddressToInt turns the dotted text into a uint, and
                // ToString(CultureInfo.InvariantCulture) on a string returns that same string.
                if (obj.WifiNetworkSetting.IPAddress != null)
                {
                    uint ipAddress = TLVSerializer.ParseIPAddressToInt(obj.WifiNetworkSetting.IPAddress.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.IPAddress, ipAddress);
                }

                if (obj.WifiNetworkSetting.Gateway != null)
                {
                    var gateway = TLVSerializer.ParseIPAddressToInt(obj.WifiNetworkSetting.Gateway.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.Gateway, gateway);
                }

                if (obj.WifiNetworkSetting.Subnetmask != null)
                {
                    uint subnetMask = TLVSerializer.ParseIPAddressToInt(obj.WifiNetworkSetting.Subnetmask.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.Netmask, subnetMask);
                }

                if (obj.WifiNetworkSetting.Dns1 != null)
                {
                    uint dns1 = TLVSerializer.ParseIPAddressToInt(obj.WifiNetworkSetting.Dns1.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.DNS1, dns1);
                }
                if (obj.WifiNetworkSetting.Dns2 != null)
                {
                    uint dns2 = TLVSerializer.ParseIPAddressToInt(obj.WifiNetworkSetting.Dns2.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.DNS2, dns2);
                }
                
                
                // For a static configuration, the address records follow IPMode in the order IP
                // address, gateway, netmask, DNS1, DNS2.
                return stream.ToArray();
            }
        }


        /// <summary>
        /// Decodes one network's own fields. WifiNetworkSetting and ConnectedSSID stay null because
        /// no branch here sets them, and IP-setting tags are read and dropped. Records may come in
        /// any order, and a repeated tag overwrites the earlier value.
        /// </summary>
        internal static IWiFiNetwork DeserializeWiFi(byte[] buffer)
        {
            WiFiNetwork wifiObject = new WiFiNetwork();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);

                    if (Enum.IsDefined(typeof(WiFiCommunicationPropertyTag), (int)tag))
                    {
                        var wifiTag = (WiFiCommunicationPropertyTag)tag;
                    
                        // Length and payload are read for every known tag before the switch. Tags
                        // with no handler below are therefore still consumed whole, and the loop
                        // stays aligned on the next tag.
                        var len = TLVSerializer.ReadPayLoadLength(reader);
                        var value = TLVSerializer.ReadPayLoad(reader, len);
                        switch (wifiTag)
                        {
                            case WiFiCommunicationPropertyTag.SSID:
                                // The whole payload is decoded as UTF-8 text.
                                wifiObject.SSID = Encoding.UTF8.GetString(value);
                                break;
                            case WiFiCommunicationPropertyTag.SecurityMode:
                                wifiObject.SecurityMode =Encoding.UTF8.GetString(value);
                                break;
                            case WiFiCommunicationPropertyTag.SignalStrength:
                                // ToInt32 needs at least four payload bytes and reads them in the
                                // machine's byte order.
                                wifiObject.SignalStrength = BitConverter.ToInt32(value,0);
                                break;
                        }
                        // Password and encryption type are handled after the switch, each from the
                        // payload already read.
                        if (wifiTag == WiFiCommunicationPropertyTag.Password)
                            wifiObject.Password=Encoding.UTF8.GetString(value);
                        if (wifiTag == WiFiCommunicationPropertyTag.WiFiEncryptionType)
                            wifiObject.WiFiEncryptionType = (WiFiEncryptionType)value[0];

                    }
                    else
                    {
                        int len = TLVSerializer.ReadPayLoadLength(reader);
                        reader.BaseStream.Position += len;  // Skip the unknown data
                        continue;
                    }
                }
            }
            return wifiObject;
        }

        /// <summary>
        /// Decodes a list of networks plus the settings of the connected one. A separate working
        /// object gathers ConnectedSSID and the IP records. Those IP records only count after
        /// ConnectedSSID has been seen. An empty buffer gives an empty list.
        /// </summary>
        internal static ICollection<IWiFiNetwork> DeserializeWiFiConnection(byte[] buffer)
        {
            var wifiList = new List<IWiFiNetwork>();
            // This working object is never returned. Only its WifiNetworkSetting and ConnectedSSID
            // are handed on to the matching list entry.
            WiFiNetwork wifiObject = new WiFiNetwork();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);
                    // Length and payload are read before the tag is checked, so the same read also
                    // skips records with unknown tags.
                    var len = TLVSerializer.ReadPayLoadLength(reader);
                    var value = TLVSerializer.ReadPayLoad(reader, len);

                    if (Enum.IsDefined(typeof(WiFiCommunicationPropertyTag), (int)tag))
                    {
                        var wifiTag = (WiFiCommunicationPropertyTag)tag;
                        IWiFiNetwork wifi;
                        if (wifiTag == WiFiCommunicationPropertyTag.WiFiTag)
                        {
                            // A WiFiTag payload is itself a TLV buffer. DeserializeWiFi parses it,
                            // and each such record adds one entry in buffer order.
                            var wifiObj = DeserializeWiFi(value);
                            wifiList.Add(wifiObj);
                        }
                        // Until ConnectedSSID has created the settings object, every other tag
                        // stops here, so IPMode or address records that come before ConnectedSSID
                        // are dropped. Once settings exist, WiFiTag records fall through as well,
                        // which lets a network added after ConnectedSSID still be matched below.
                        if (wifiObject.WifiNetworkSetting == null && wifiTag != WiFiCommunicationPropertyTag.ConnectedSSID)
                            continue;
                        switch (wifiTag)
                        {
                            
                            case WiFiCommunicationPropertyTag.ConnectedSSID:
                                wifiObject.ConnectedSSID = Encoding.UTF8.GetString(value);
                                // A fresh settings object is made here. A second ConnectedSSID
                                // record replaces it, and the working object loses the earlier IP
                                // values.
                                wifiObject.WifiNetworkSetting = new WiFiNetworkSetting();
                                break;
                            case WiFiCommunicationPropertyTag.IPMode:
                                // IPMode is a single byte here, unlike the four-byte form
                                // WiFiNetworkSetting reads.
                                wifiObject.WifiNetworkSetting.IPMode = (IPMode)value[0];
                                break;
                            case WiFiCommunicationPropertyTag.IPAddress:
                                // The four-byte payload becomes a dotted address string through
                                // ParseToIPAddress.
                                wifiObject.WifiNetworkSetting.IPAddress = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.Gateway:
                                wifiObject.WifiNetworkSetting.Gateway = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.Netmask:
                                wifiObject.WifiNetworkSetting.Subnetmask = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.DNS1:
                                wifiObject.WifiNetworkSetting.Dns1 = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.DNS2:
                                wifiObject.WifiNetworkSetting.Dns2 = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                        }
                        if ((wifiObject.WifiNetworkSetting != null) )
                        {
                            // Runs after every processed tag. Find returns the first entry whose
                            // SSID equals ConnectedSSID, so with duplicate SSIDs only that one is
                            // updated. The entry receives the same settings object, not a copy, so
                            // IP records arriving later still show up on it. Example: WiFiTag{SSID
                            // A}, WiFiTag{SSID B}, ConnectedSSID B, IPMode gives [A, B], where B
                            // carries the settings and ConnectedSSID B, and A carries neither.
                            wifi = wifiList.Find(e => e.SSID == wifiObject.ConnectedSSID);
                            if(wifi!=null)
                            {
                                wifi.WifiNetworkSetting = wifiObject.WifiNetworkSetting;
                                wifi.ConnectedSSID = wifiObject.ConnectedSSID;
                            }
                        }
                    }
                }
            }
            // Entries whose SSID never matched ConnectedSSID keep a null WifiNetworkSetting.
            return wifiList;
        }

        /// <summary>
        /// Decodes one network with its IP settings. Unlike DeserializeWiFi, the settings object is
        /// created up front, so IP records are kept whatever their position and the result's
        /// WifiNetworkSetting is never null. Password and WiFiTag records are read and ignored.
        /// </summary>
        internal static IWiFiNetwork DesearilizeWiFiInformation(byte[] buffer)
        {
            WiFiNetwork wifiObject = new WiFiNetwork
            {
                WifiNetworkSetting = new WiFiNetworkSetting()
            };
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);

                    if (Enum.IsDefined(typeof(WiFiCommunicationPropertyTag), (int)tag))
                    {
                        var wifiTag = (WiFiCommunicationPropertyTag)tag;
                        var len = TLVSerializer.ReadPayLoadLength(reader);
                        // Reading the payload before the switch keeps the loop aligned for known
                        // tags that have no case.
                        var value = TLVSerializer.ReadPayLoad(reader, len);
                        switch (wifiTag)
                        {
                            case WiFiCommunicationPropertyTag.SSID:
                                wifiObject.SSID = Encoding.UTF8.GetString(value);
                                break;
                            case WiFiCommunicationPropertyTag.SecurityMode:
                                wifiObject.SecurityMode = Encoding.UTF8.GetString(value);
                                break;
                            case WiFiCommunicationPropertyTag.SignalStrength:
                                wifiObject.SignalStrength = BitConverter.ToInt32(value, 0);
                                break;
                            case WiFiCommunicationPropertyTag.ConnectedSSID:
                                wifiObject.ConnectedSSID = Encoding.UTF8.GetString(value);
                                break;
                            case WiFiCommunicationPropertyTag.IPMode:
                                // One-byte IPMode, matching what SerializeWiFi writes.
                                wifiObject.WifiNetworkSetting.IPMode = (IPMode)value[0];
                                break;
                            case WiFiCommunicationPropertyTag.IPAddress:
                                wifiObject.WifiNetworkSetting.IPAddress = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.Gateway:
                                wifiObject.WifiNetworkSetting.Gateway = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.Netmask:
                                wifiObject.WifiNetworkSetting.Subnetmask = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.DNS1:
                                wifiObject.WifiNetworkSetting.Dns1 = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.DNS2:
                                wifiObject.WifiNetworkSetting.Dns2 = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                                break;
                            case WiFiCommunicationPropertyTag.WiFiEncryptionType:
                                // Only the first payload byte is used.
                                wifiObject.WiFiEncryptionType = (WiFiEncryptionType)value[0];
                                break;
                        }
                    }
                    else
                    {
                        int len = TLVSerializer.ReadPayLoadLength(reader);
                        reader.BaseStream.Position += len;  // Skip the unknown data
                        continue;
                    }
                }
            }
            return wifiObject;
        }
    }
}
