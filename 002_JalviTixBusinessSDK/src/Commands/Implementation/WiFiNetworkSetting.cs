/*
 * Converts a network's IP configuration to and from tag-length-value records using
 * WiFiCommunicationPropertyTag values. The serializer always writes IPMode, then each address that
 * is not null, as a 32-bit integer from TLVSerializer.ParseIPAddressToInt. The deserializer reads
 * every record and maps the known ones back to dotted strings with ParseToIPAddress. IPMode here
 * is four bytes wide, while WiFiNetwork writes and reads it as one byte, so each reader expects
 * the width its own serializer writes.
 */
using System;
using System.Globalization;
using System.IO;

using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class WiFiNetworkSetting : IWiFiNetworkSetting
    {
        public IPMode IPMode { get; set; }
        public string IPAddress { get; set; }
        public string Gateway { get; set; }
        public string Subnetmask { get; set; }
        public string Dns1 { get; set; }
        public string Dns2 { get; set; }

        /// <summary>
        /// There is no DHCP cut-off here: addresses are written whenever they are set, whatever the
        /// mode.
        /// </summary>
        internal static Byte[] SerializeWiFiNetworkSettings(IWiFiNetworkSetting obj)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // Convert.ToUInt32 widens the enum, so IPMode goes through the same uint overload
                // of WriteTLV that carries the addresses.
                TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.IPMode, Convert.ToUInt32(obj.IPMode));

                if (obj.IPAddress != null)
                {
                    // A null field emits no record. A non-null field must be text that
                    // ParseIPAddressToInt accepts.
                    uint ipAddress = TLVSerializer.ParseIPAddressToInt(obj.IPAddress.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.IPAddress, ipAddress);
                }
                
                if (obj.Gateway != null)
                {
                    var gateway = TLVSerializer.ParseIPAddressToInt(obj.Gateway.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.Gateway, gateway);
                }

                if (obj.Subnetmask != null)
                {
                    uint subnetMask = TLVSerializer.ParseIPAddressToInt(obj.Subnetmask.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.Netmask, subnetMask);
                }

                if (obj.Dns1 != null)
                {
                    uint dns1 = TLVSerializer.ParseIPAddressToInt(obj.Dns1.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.DNS1, dns1);
                }

                if (obj.Dns2 != null)
                {
                    uint dns2 = TLVSerializer.ParseIPAddressToInt(obj.Dns2.ToString(CultureInfo.InvariantCulture));
                    TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.DNS2, dns2);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Every record's tag, length and payload are read before the switch. Tags with no case,
        /// including values outside the enum, are dropped without losing alignment. A field with no
        /// record stays null, and IPMode stays at its zero value.
        /// </summary>
        internal static IWiFiNetworkSetting DeserializeWifiNetworkSettings(byte[] buffer)
        {
            var wifiNetworkObject = new WiFiNetworkSetting();

            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);
                    var len = TLVSerializer.ReadPayLoadLength(reader);
                    var value = TLVSerializer.ReadPayLoad(reader, len);
                    switch ((WiFiCommunicationPropertyTag)tag)
                    {
                        case WiFiCommunicationPropertyTag.IPMode:
                            // Needs a payload of at least four bytes, as
                            // SerializeWiFiNetworkSettings writes it.
                            wifiNetworkObject.IPMode = (IPMode)BitConverter.ToUInt32(value, 0);
                            break;
                        case WiFiCommunicationPropertyTag.IPAddress:
                            // Address payloads need at least four bytes. The uint is read in the
                            // machine's byte order and handed to ParseToIPAddress, and that
                            // result's ToString gives the stored text.
                            wifiNetworkObject.IPAddress = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                            break;
                        case WiFiCommunicationPropertyTag.Gateway:
                            wifiNetworkObject.Gateway = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                            break;
                        case WiFiCommunicationPropertyTag.Netmask:
                            wifiNetworkObject.Subnetmask = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                            break;
                        case WiFiCommunicationPropertyTag.DNS1:
                            wifiNetworkObject.Dns1 = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                            break;
                        case WiFiCommunicationPropertyTag.DNS2:
                            wifiNetworkObject.Dns2 = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(value, 0)).ToString();
                            break;
                    }
                }
            }
            return wifiNetworkObject;
        }

    }
}
