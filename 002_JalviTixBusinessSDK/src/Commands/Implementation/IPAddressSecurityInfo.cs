/*
 * Converts IP address entries to and from nested tag-length-value buffers. SerializeIPAddress
 * writes one address as an IPAddress record, and SerializeIPAddressCollection wraps each of those
 * buffers again in a MainIPAddressTag record. The two deserializers undo the layers in reverse
 * order: the collection reader hands each outer payload to DeserializeIPAddressInfo.
 * NetworkSecuritySettings calls the single-entry methods to nest addresses inside its own buffer.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class IPAddressSecurityInfo : IIPAddressSecurityInfo
    {
        public string IPAddress { get; set; }

        /// <summary>
        /// Writes one record tagged IPAddress, whose payload DeserializeIPAddressInfo reads back as
        /// UTF-8 text.
        /// </summary>
        internal static byte[] SerializeIPAddress(IIPAddressSecurityInfo obj)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)NetworkSecurityPropertyTag.IPAddress, obj.IPAddress);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Two addresses give two consecutive MainIPAddressTag records, each payload being a
        /// complete inner IPAddress record; an empty collection gives an empty array.
        /// </summary>
        internal static byte[] SerializeIPAddressCollection(IEnumerable<IPAddressSecurityInfo> IpAddressCollection)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using(System.IO.BinaryWriter bw=new System.IO.BinaryWriter(ms))
                {
                    foreach(var IPAddress in IpAddressCollection)
                    {
                        byte[] buffer = SerializeIPAddress(IPAddress);
                        TLVSerializer.WriteTLV(bw, (byte)NetworkSecurityPropertyTag.MainIPAddressTag,buffer);
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads records to the end of the buffer and keeps only the IPAddress one, decoded as
        /// UTF-8. Other tags are read and dropped, a repeated IPAddress tag keeps its last value,
        /// and a buffer without one returns an entry whose IPAddress is null.
        /// </summary>
        internal static IPAddressSecurityInfo DeserializeIPAddressInfo(byte[] buffer)
        {
            IPAddressSecurityInfo ipSecurityInfo = new IPAddressSecurityInfo();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        //Read the tag
                        byte tag = TLVSerializer.ReadTag(br);
                        //Read the length
                        int length = TLVSerializer.ReadPayLoadLength(br);

                        //Read the payload
                        byte[] payLoad = TLVSerializer.ReadPayLoad(br, length);

                        if (tag == (byte)NetworkSecurityPropertyTag.IPAddress)
                        {
                            ipSecurityInfo.IPAddress = System.Text.Encoding.UTF8.GetString(payLoad);
                        }
                    }
                }

            return ipSecurityInfo;
        }

        /// <summary>
        /// Only MainIPAddressTag records become entries, added in buffer order. Every other record,
        /// whether its tag is a defined member or not, is passed over without being decoded, so a
        /// buffer with no address records returns an empty list.
        /// </summary>
        internal static ICollection<IPAddressSecurityInfo> DeserializeIpAddressCollection(byte[] buffer)
        {
            List<IPAddressSecurityInfo> ipAddressSecurityInfoCollection = new List<IPAddressSecurityInfo>();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        //Read the tag
                        byte tag = TLVSerializer.ReadTag(br);
                        // Tags that are not NetworkSecurityPropertyTag members are skipped by
                        // their length.
                        if (Enum.IsDefined(typeof(NetworkSecurityPropertyTag), (int)tag))
                        {
                            if (tag == (byte)NetworkSecurityPropertyTag.MainIPAddressTag)
                            {
                                //Read the length
                                int length = TLVSerializer.ReadPayLoadLength(br);

                                //Read the payload
                                byte[] payLoad = TLVSerializer.ReadPayLoad(br, length);

                                //Deserialize the IP Address info
                                IPAddressSecurityInfo ipSecurityInfo = DeserializeIPAddressInfo(payLoad);
                                //Add the IP Address info to the collection
                                ipAddressSecurityInfoCollection.Add(ipSecurityInfo);
                            }
                            else
                            {
                                int length = TLVSerializer.ReadPayLoadLength(br);
                                // The length has to be read because it sits between the tag and
                                // the payload. Moving the position forward by that length lands on
                                // the next tag without copying the payload; for a length of 12,
                                // the position advances 12 bytes.
                                br.BaseStream.Position += length;
                            }
                        }
                        else
                        {
                            int length = TLVSerializer.ReadPayLoadLength(br);
                            br.BaseStream.Position += length;
                        }
                    }
                }
            return ipAddressSecurityInfoCollection;
        }
    }
}
