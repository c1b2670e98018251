namespace JalviTix.Business.SDK.Commands.Implementation
{
    using Data;
    using Helper;
    using System;
    using System.Linq;
    using System.Text;
    using System.Net;
    using System.IO;
    using JalviTix.Business.SDK.Commands.PropertyTag;

    /// <summary>
    /// Holds the values that Deserialize fills and Serialize reads; it has no logic of its own.
    /// </summary>
    internal class EthernetNetworkSetting : IEthernetNetworkSetting
    {
        public IPMode IPMode { get; set; }
        public IPAddress IPAddress { get; set; }
        public uint Port { get; set; }
        public IPAddress Gateway { get; set; }
        public IPAddress Netmask { get; set; }
        public IPAddress Dns1 { get; set; }
        public IPAddress Dns2 { get; set; }
        public string MacAddress { get; set; }


        public static byte[] Serialize(IEthernetNetworkSetting obj)
        {
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    // The enum is turned into its number so the mode goes out as an unsigned
                    // integer, which Deserialize reads back with BitConverter.ToUInt32, and so the
                    // branches below can compare it with 1 and 0.
                    uint ipMode = Convert.ToUInt32(obj.IPMode);
                    bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.IpMode, value: ipMode);
                    bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Port, value: obj.Port);
                    // MacAddress is written as a string whatever its format; Deserialize decodes
                    // it as UTF-8 text.
                    bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.MacAddress, value: obj.MacAddress);
                    //IPMode = 1: Static
                    if (ipMode == 1u)
                    {
                        if(obj.IPAddress != null && !obj.IPAddress.Equals(IPAddress.Parse("0.0.0.0")))
                        {
                            // Each address goes from dotted text to a uint through
                            // TLVSerializer.ParseIPAddressToInt; Deserialize reverses this with
                            // ParseToIPAddress.
                            uint ip = TLVSerializer.ParseIPAddressToInt(obj.IPAddress.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.IpAddress, value: ip);
                        }

                        if (obj.Gateway != null && !obj.Gateway.Equals(IPAddress.Parse("0.0.0.0")))
                        {
                            uint gateway = TLVSerializer.ParseIPAddressToInt(obj.Gateway.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Gateway, value: gateway);
                        }

                        if (obj.Netmask != null && !obj.Netmask.Equals(IPAddress.Parse("0.0.0.0")))
                        {
                            uint subnetmask = TLVSerializer.ParseIPAddressToInt(obj.Netmask.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Netmask, value: subnetmask);
                        }

                        if (obj.Dns1 != null && !obj.Dns1.Equals(IPAddress.Parse("0.0.0.0")))
                        {
                            uint dns1 = TLVSerializer.ParseIPAddressToInt(obj.Dns1.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Dns1, value: dns1);
                        }

                        if (obj.Dns2 != null && !obj.Dns2.Equals(IPAddress.Parse("0.0.0.0")))
                        {
                            uint dns2 = TLVSerializer.ParseIPAddressToInt(obj.Dns2.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Dns2, value: dns2);
                        }
                    }

                    // IPMode = 0: DHCP
                    if (ipMode == 0u)
                    {
                        if(obj.IPAddress != null)
                        {
                            uint ip = TLVSerializer.ParseIPAddressToInt(obj.IPAddress.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.IpAddress, value: ip);
                        }

                        if (obj.Gateway != null)
                        {
                            uint gateway = TLVSerializer.ParseIPAddressToInt(obj.Gateway.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Gateway, value: gateway);
                        }

                        if (obj.Netmask != null)
                        {
                            uint subnetmask = TLVSerializer.ParseIPAddressToInt(obj.Netmask.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Netmask, value: subnetmask);
                        }

                        if (obj.Dns1 != null)
                        {
                            uint dns1 = TLVSerializer.ParseIPAddressToInt(obj.Dns1.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Dns1, value: dns1);
                        }

                        if (obj.Dns2 != null)
                        {
                            uint dns2 = TLVSerializer.ParseIPAddressToInt(obj.Dns2.ToString());
                            bw.WriteTLV(id: (byte)EthernetNetworkSettingPropertyTag.Dns2, value: dns2);
                        }
                    }
                }

                // Disposing the writer also closes the MemoryStream. ToArray still returns the
                // bytes after close, and by this point the writer has flushed everything.
                return ms.ToArray();
            }
        }

        public static IEthernetNetworkSetting Deserialize(byte[] buffer)
        {
            // Starts from a default object, so any field without a record keeps its default: null
            // for the addresses and MAC, 0 for Port, and the zero value of IPMode.
            IEthernetNetworkSetting command = new EthernetNetworkSetting();

            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    // Each pass reads one whole record (tag, length, then that many payload bytes)
                    // until the position reaches the stream length; an empty buffer returns the
                    // default object.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int payLoadLength = br.ReadPayLoadLength();
                        byte[] payLoad = br.ReadPayLoad(payLoadLength);

                        // Tags with no case here are ignored. Their payload has already been
                        // consumed, so parsing goes on with the next record.
                        switch (tag)
                        {
                            case (byte)EthernetNetworkSettingPropertyTag.IpMode:
                                // The uint is cast straight to IPMode without checking that it is
                                // a defined member, so an unknown mode number is kept as it is.
                                command.IPMode = (IPMode)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)EthernetNetworkSettingPropertyTag.IpAddress:
                                // BitConverter.ToUInt32 reads the first four payload bytes in the
                                // host's byte order, and ParseToIPAddress turns that number back
                                // into an address.
                                command.IPAddress = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(payLoad, 0));
                                break;
                            case (byte)EthernetNetworkSettingPropertyTag.Port:
                                command.Port = BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)EthernetNetworkSettingPropertyTag.Gateway:
                                command.Gateway = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(payLoad, 0));
                                break;
                            case (byte)EthernetNetworkSettingPropertyTag.Netmask:
                                command.Netmask = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(payLoad, 0));
                                break;
                            case (byte)EthernetNetworkSettingPropertyTag.Dns1:
                                command.Dns1 = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(payLoad, 0));
                                break;
                            case (byte)EthernetNetworkSettingPropertyTag.Dns2:
                                command.Dns2 = TLVSerializer.ParseToIPAddress(BitConverter.ToUInt32(payLoad, 0));
                                break;
                            case (byte)EthernetNetworkSettingPropertyTag.MacAddress:
                                command.MacAddress = Encoding.UTF8.GetString(payLoad);
                                break;


                        }
                    }
                }
            }

            return command;
        }


    }
}
