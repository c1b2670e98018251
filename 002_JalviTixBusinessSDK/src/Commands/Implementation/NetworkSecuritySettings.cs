/*
 * Holds a status flag plus lists of IP and MAC address entries, all packed into one
 * tag-length-value buffer. Serialize writes the status record first, then each IP entry nested in
 * a MainIPAddressTag record and each MAC entry nested in a MainMacAddressTag record. The inner
 * payloads come from the single-entry serializers of IPAddressSecurityInfo and
 * MACAddressSecurityInfo. Deserialize walks the same buffer, sends the nested payloads back to
 * those classes' readers and appends the results to new lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class NetworkSecuritySettings : INetworkSecuritySettings
    {
        public bool Status { get; set; }

        public ICollection<IIPAddressSecurityInfo> IPAddressList { get; set; }

        public ICollection<IMACAddressSecurityInfo> MACAddressList { get; set; }

        internal static byte[] SerializeNetworkSecurityData(INetworkSecuritySettings obj)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    // The status is written as an int, 1 for true and 0 for false; Deserialize
                    // reads only the first byte of that payload back as a bool.
                    int statusResult = (obj.Status) == true ? 1 : 0;
                    TLVSerializer.WriteTLV(bw, (byte)NetworkSecurityPropertyTag.Status, statusResult);

                    //Serialize IPAddressList
                    if (obj != null && obj.IPAddressList != null && obj.IPAddressList.Count > 0)
                    {
                        // A null or empty IPAddressList writes nothing here, and the same holds
                        // for MACAddressList below, so a reader cannot tell null from empty and
                        // returns empty lists.
                        foreach (var IPAddress in obj.IPAddressList)
                        {
                            byte[] ipAdressBuffer = IPAddressSecurityInfo.SerializeIPAddress(IPAddress);
                            TLVSerializer.WriteTLV(bw, (byte)NetworkSecurityPropertyTag.MainIPAddressTag, ipAdressBuffer);
                        }
                    }
                    //Serialize MAC Address List
                    if (obj != null && obj.MACAddressList != null && obj.MACAddressList.Count > 0)
                    {
                        foreach (var MACAddress in obj.MACAddressList)
                        {
                            byte[] macAddressBuffer = MACAddressSecurityInfo.SerializeMACAddress(MACAddress);
                            TLVSerializer.WriteTLV(bw, (byte)NetworkSecurityPropertyTag.MainMacAddressTag, macAddressBuffer);
                        }
                    }
                }
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Both lists are created before reading, so they are non-null on return even when the
        /// buffer has no address records. Entries are added in buffer order, and a repeated Status
        /// record keeps its last value.
        /// </summary>
        internal static INetworkSecuritySettings Deserialize(byte[] buffer)
        {
            NetworkSecuritySettings networkSettings = new NetworkSecuritySettings();
            networkSettings.IPAddressList = new List<IIPAddressSecurityInfo>();
            networkSettings.MACAddressList = new List<IMACAddressSecurityInfo>();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        //Read the tag
                        byte tag = TLVSerializer.ReadTag(br);

                        if (Enum.IsDefined(typeof(NetworkSecurityPropertyTag), (int)tag))
                        {
                            if (Enum.IsDefined(typeof(NetworkSecurityPropertyTag), (int)tag))
                            {
                                // The tag has already been consumed, so each case reads its own
                                // length and payload; the braces give each case its own readLength
                                // and payLoad.
                                switch ((NetworkSecurityPropertyTag)tag)
                                {
                                    case NetworkSecurityPropertyTag.Status:
                                        {
                                            //Read the length
                                            int readLength = TLVSerializer.ReadPayLoadLength(br);

                                            //Read the payload
                                            byte[] payLoad = TLVSerializer.ReadPayLoad(br, readLength);
                                            // Only payLoad[0] is used, and any nonzero byte reads
                                            // as true; an empty payload makes
                                            // BitConverter.ToBoolean throw.
                                            networkSettings.Status = BitConverter.ToBoolean(payLoad, 0);
                                            break;
                                        }
                                    case NetworkSecurityPropertyTag.MainIPAddressTag:
                                        {
                                            //Read the length
                                            int readLength = TLVSerializer.ReadPayLoadLength(br);

                                            //Read the payload
                                            byte[] payLoad = TLVSerializer.ReadPayLoad(br, readLength);
                                            var IPInfo = IPAddressSecurityInfo.DeserializeIPAddressInfo(payLoad);
                                            networkSettings.IPAddressList.Add(IPInfo);
                                            break;
                                        }
                                    case NetworkSecurityPropertyTag.MainMacAddressTag:
                                        {
                                            //Read the length
                                            int readLength = TLVSerializer.ReadPayLoadLength(br);

                                            //Read the payload
                                            byte[] payLoad = TLVSerializer.ReadPayLoad(br, readLength);
                                            var macADress = MACAddressSecurityInfo.DeserializeMacAddress(payLoad);
                                            networkSettings.MACAddressList.Add(macADress);
                                            break;
                                        }
                                    // Defined tags with no case here, such as a bare IPAddress or
                                    // MACAddress record at the top level, have their payload read
                                    // and dropped, so the next tag is still read from the right
                                    // place.
                                    default:
                                        TLVSerializer.ReadPayLoad(br, TLVSerializer.ReadPayLoadLength(br));
                                        break;
                                }
                            }
                            else
                            {
                                int length = TLVSerializer.ReadPayLoadLength(br);
                                br.BaseStream.Position += length;
                            }
                        }
                        else
                        {
                            // Tags outside NetworkSecurityPropertyTag are passed over by moving
                            // the position past their payload without reading it.
                            int length = TLVSerializer.ReadPayLoadLength(br);
                            br.BaseStream.Position += length;
                        }
                    }
                }
            return networkSettings;
        }
    }
}
