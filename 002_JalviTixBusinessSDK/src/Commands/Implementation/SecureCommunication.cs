/*
 * Holds the secure-communication switch, two communication keys as raw bytes and a flag choosing
 * between them, and converts these to and from tag-length-value bytes via TLVSerializer. Status
 * and IsdefaultKey are always written, each as a single byte of 1 or 0 from Convert.ToByte. Each
 * key is written only when its array is not null. Deserialization fills a fresh object from
 * whatever known tags appear, so a key missing from the buffer stays null.
 */
using System;
using System.IO;
using System.Linq;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class SecureCommunication : ISecureCommunication
    {        
        
        public bool Status { get; set; }
       
        public byte[] DefaultCommunicationKey { get; set; }
        
        public byte[] UserDefinedCommunicationkey { get; set; }
        
        public bool IsdefaultKey { get; set; }


        public static byte[] SerializeSecureCommunication(ISecureCommunication obj)
        {
            byte[] serializerData = null;
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {

                    // Convert.ToByte(bool) yields 1 for true and 0 for false, and
                    // BitConverter.ToBoolean in the reader maps these back.
                    TLVSerializer.WriteTLV(bw, (byte)SecureCommunicationPropertyTag.Status, Convert.ToByte(obj.Status));
                    // A null key produces no entry, and a deserialized object then keeps that key
                    // null.
                    if (obj.DefaultCommunicationKey != null)
                    {
                        if (obj.DefaultCommunicationKey.ToString() != string.Empty)
                        {
                            TLVSerializer.WriteTLV(bw, (byte)SecureCommunicationPropertyTag.DefaultCommunicationKey, obj.DefaultCommunicationKey);
                        }
                    }
                    if (obj.UserDefinedCommunicationkey != null)
                    {
                        if (obj.UserDefinedCommunicationkey.ToString() != string.Empty)
                        {
                            TLVSerializer.WriteTLV(bw, (byte)SecureCommunicationPropertyTag.UserDefinedCommunicationkey, obj.UserDefinedCommunicationkey);
                        }
                    }

                    // IsdefaultKey follows the keys in the byte stream, but the reader does not
                    // depend on this order.
                    TLVSerializer.WriteTLV(bw, (byte)SecureCommunicationPropertyTag.IsdefaultKey, Convert.ToByte(obj.IsdefaultKey));

                }
                serializerData = ms.ToArray();
            }
            return serializerData;

        }
        public static ISecureCommunication DeserializeSecureCommunication(byte[] buffer)
        {
            ISecureCommunication obj = new SecureCommunication();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Each pass reads a tag, a length and a payload. Tags with no case are
                    // dropped, and a repeated tag overwrites the earlier value.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {


                        byte tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                        switch ((SecureCommunicationPropertyTag)tag)
                        {
                            case SecureCommunicationPropertyTag.Status:
                                // Any nonzero byte reads as true; an empty payload makes
                                // BitConverter.ToBoolean throw.
                                obj.Status = BitConverter.ToBoolean(payload, 0);
                                break;
                            case SecureCommunicationPropertyTag.DefaultCommunicationKey:
                                // The payload array is stored as it was read. Its length is
                                // whatever the entry's length field gave, with no key-size check
                                // here.
                                obj.DefaultCommunicationKey = (payload);
                                break;
                            case SecureCommunicationPropertyTag.UserDefinedCommunicationkey:
                                obj.UserDefinedCommunicationkey = payload;
                                break;
                            case SecureCommunicationPropertyTag.IsdefaultKey:
                                obj.IsdefaultKey = BitConverter.ToBoolean(payload,0);
                                break;

                        }


                    }

                }
            }
            return obj;
        }
    }
}
