/*
 * Converts MAC address entries to and from nested tag-length-value buffers, with the same layout
 * the IP address entries use. SerializeMACAddress writes one MACAddress record, and
 * SerializeMacAddressCollection wraps each such buffer in a MainMacAddressTag record. The readers
 * remove the layers in reverse: DeserializeMacAddressCollection passes each outer payload to
 * DeserializeMacAddress. NetworkSecuritySettings calls the single-entry pair to embed MAC entries
 * in its own buffer.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class MACAddressSecurityInfo : IMACAddressSecurityInfo
    {
        public string MACAddress { get; set; }

        internal static byte[] SerializeMACAddress(IMACAddressSecurityInfo obj)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw=new System.IO.BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)NetworkSecurityPropertyTag.MACAddress, obj.MACAddress);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Each entry becomes one MainMacAddressTag record whose payload is a complete MACAddress
        /// record, so three addresses give three outer records and an empty collection gives an
        /// empty array.
        /// </summary>
        internal static byte[] SerializeMacAddressCollection(IEnumerable<IMACAddressSecurityInfo> macAddressCollection)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using(System.IO.BinaryWriter bw=new System.IO.BinaryWriter(ms))
                {
                    foreach(var MACAddress in macAddressCollection)
                    {
                        byte[] buffer = SerializeMACAddress(MACAddress);
                        TLVSerializer.WriteTLV(bw, (byte)NetworkSecurityPropertyTag.MainMacAddressTag, buffer);
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Keeps only the payload of the MACAddress record, decoded as UTF-8. Other tags are
        /// consumed and ignored, a repeated MACAddress tag keeps its last value, and with no such
        /// record the result's MACAddress stays null.
        /// </summary>
        internal static MACAddressSecurityInfo DeserializeMacAddress(byte[] buffer)
        {
            MACAddressSecurityInfo MacAddressSecurityInfo = new MACAddressSecurityInfo();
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

                    if (tag == (byte)NetworkSecurityPropertyTag.MACAddress)
                    {
                        MacAddressSecurityInfo.MACAddress = Encoding.UTF8.GetString(payLoad);
                    }
                }
            }

            return MacAddressSecurityInfo;
        }

        /// <summary>
        /// Collects one entry per MainMacAddressTag record, in buffer order. Records with any other
        /// tag are stepped over by their length without being decoded, so the result is empty when
        /// the buffer holds no such records.
        /// </summary>
        internal static ICollection<IMACAddressSecurityInfo> DeserializeMacAddressCollection(byte[] buffer)
        {
            List<IMACAddressSecurityInfo> MacAddressSecurityInfoCollection = new List<IMACAddressSecurityInfo>();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                using(System.IO.BinaryReader br=new System.IO.BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        //Read the tag
                        byte tag = TLVSerializer.ReadTag(br);

                        // Tags that are not NetworkSecurityPropertyTag members are skipped by
                        // their length.
                        if (Enum.IsDefined(typeof(NetworkSecurityPropertyTag), (int)tag))
                        {
                            if (tag == (byte)NetworkSecurityPropertyTag.MainMacAddressTag)
                            {
                                //Read the length
                                int length = TLVSerializer.ReadPayLoadLength(br);

                                //Read the payload
                                byte[] payLoad = TLVSerializer.ReadPayLoad(br, length);

                                //Deserialize the MAC Address
                                MACAddressSecurityInfo MacSecurityInfo = DeserializeMacAddress(payLoad);

                                //Add the MAC Address info to the collection
                                MacAddressSecurityInfoCollection.Add(MacSecurityInfo);
                            }
                            else
                            {
                                int length = TLVSerializer.ReadPayLoadLength(br);
                                // The length is read first because it sits between the tag and the
                                // payload; moving the position past the payload leaves the reader
                                // on the next tag.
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
            return MacAddressSecurityInfoCollection;
        }
    }
}
