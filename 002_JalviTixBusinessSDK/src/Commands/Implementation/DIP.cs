/*
 * Holds one DIP settings record and converts it to and from a flat byte buffer of tag-length-value
 * entries. TLVSerializer does the framing, and DIPPropertyTag supplies the one-byte tags.
 * SerializeDIP writes the fields in a fixed sequence, but leaves out VisitorMode when it is null
 * and the three prefix keys when EnablePrefix is false. DeserializeDIP starts from a freshly
 * constructed DIP, so any entry absent from the buffer keeps its constructor default. It applies
 * entries in whatever order they arrive.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class DIP : IDIP
    {
        public bool EnableDIP { get; set; }

        public bool SSLStatus { get; set; }

        public uint ServerPort { get; set; }

        public string ServerIP { get; set; }

        public string InterfaceNameType { get; set; }

        public byte InterfaceVersion { get; set; }

        public string InterfaceNameVersion { get; set; }

        public string Channel { get; set; }

        public bool DebugLevel { get; set; }

        public byte Timeout { get; set; }

        /// <summary>
        /// The constructor leaves this null, and null means "not sent": the serializer skips it,
        /// and the deserializer sets it only when its tag is present.
        /// </summary>
        public bool? VisitorMode { get; set; }

        public bool EnablePrefix { get; set; }

        public byte PrefixFkey1 { get; set; }

        public byte PrefixFkey2 { get; set; }

        public byte PrefixFkeyOther { get; set; }        

        /// <summary>
        /// Any record rebuilt by DeserializeDIP keeps these values for fields the buffer does not
        /// carry. For example, a buffer written with EnablePrefix false has no prefix entries, so
        /// PrefixFkey1, PrefixFkey2 and PrefixFkeyOther come back as 17, 34 and 51.
        /// </summary>
        public DIP()
        {
            EnableDIP = false;
            SSLStatus = false;
            ServerPort = 8001;
            ServerIP = "127.0.0.1";
            InterfaceNameType = "IXMDIP";
            InterfaceVersion = 2;
            InterfaceNameVersion = "IXMDIP_v2";
            Channel = "78654321";
            DebugLevel = false;
            Timeout = 10;
            EnablePrefix = false;
            PrefixFkey1 = 17;
            PrefixFkey2 = 34;
            PrefixFkeyOther = 51;
        }

        /// <summary>
        /// Serialize the DIP data into byte
        /// </summary>
        /// <returns>byte representation of the DIP object</returns>
        public static byte[] SerializeDIP(IDIP dIP)
        {
            // The writer is disposed before ms.ToArray() runs, which flushes anything it buffered;
            // MemoryStream.ToArray still returns the bytes after the stream has been closed.
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.EnableDIP, dIP.EnableDIP);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.SSLStatus, dIP.SSLStatus);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.ServerPort, dIP.ServerPort);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.ServerIP, dIP.ServerIP);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.InterfaceNameType, dIP.InterfaceNameType);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.InterfaceVersion, dIP.InterfaceVersion);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.InterfaceNameVersion, dIP.InterfaceNameVersion);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.Channel, dIP.Channel);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.DebugLevel, dIP.DebugLevel);
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.Timeout, dIP.Timeout);
                    // A null VisitorMode produces no entry at all. The reading side turns that
                    // back into null because the constructor never assigns it.
                    if (dIP.VisitorMode != null)
                    {
                        TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.VisitorMode, dIP.VisitorMode);
                    }
                    TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.EnablePrefix, dIP.EnablePrefix);
                    // EnablePrefix itself is always written, but the three key bytes follow only
                    // when it is true, so a reader cannot rely on the prefix tags being present
                    // otherwise.
                    if (dIP.EnablePrefix)
                    {
                        TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.PrefixFkey1, dIP.PrefixFkey1);
                        TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.PrefixFkey2, dIP.PrefixFkey2);
                        TLVSerializer.WriteTLV(bw, (byte)DIPPropertyTag.PrefixFkeyOther, dIP.PrefixFkeyOther);
                    }
                }
                return ms.ToArray();
            }
        }

        public static IDIP DeserializeDIP(byte[] buffer)
        {
            // Starting from the constructor's defaults, rather than a blank object, is what gives
            // omitted tags their fallback values.
            IDIP dIP = new DIP();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Reads entries until the stream position reaches the end. Each pass takes a
                    // tag, a length and the payload through TLVSerializer before the tag is
                    // examined.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                        
                        // Casting an unknown byte to the enum is legal in C#, so such a tag
                        // matches no case and changes nothing. A tag seen twice keeps the later
                        // value.
                        switch ((DIPPropertyTag)tag)
                        {
                            case DIPPropertyTag.EnableDIP:
                                // BitConverter.ToBoolean treats any nonzero first byte as true and
                                // throws on an empty payload.
                                dIP.EnableDIP = BitConverter.ToBoolean(payload, 0);
                                break;
                            case DIPPropertyTag.SSLStatus:
                                dIP.SSLStatus = BitConverter.ToBoolean(payload, 0);
                                break;
                            case DIPPropertyTag.ServerPort:
                                // Needs at least four payload bytes, read in host byte order; for
                                // example, bytes 41 1F 00 00 give 0x1F41 = 8001 on a little-endian
                                // host.
                                dIP.ServerPort = BitConverter.ToUInt32(payload, 0);
                                break;
                            case DIPPropertyTag.ServerIP:
                                // The whole payload is decoded as UTF-8, so any trailing
                                // terminator byte written by the other side would end up inside
                                // the string.
                                dIP.ServerIP = Encoding.UTF8.GetString(payload);
                                break;
                            case DIPPropertyTag.InterfaceNameType:
                                dIP.InterfaceNameType = Encoding.UTF8.GetString(payload);
                                break;
                            case DIPPropertyTag.InterfaceVersion:
                                // Single-byte fields use only payload[0]; any further bytes in the
                                // entry are ignored.
                                dIP.InterfaceVersion = Convert.ToByte(payload[0]);
                                break;
                            case DIPPropertyTag.InterfaceNameVersion:
                                dIP.InterfaceNameVersion = Encoding.UTF8.GetString(payload);
                                break;
                            case DIPPropertyTag.Channel:
                                dIP.Channel = Encoding.UTF8.GetString(payload);
                                break;
                            case DIPPropertyTag.DebugLevel:
                                dIP.DebugLevel = BitConverter.ToBoolean(payload, 0);
                                break;
                            case DIPPropertyTag.Timeout:
                                dIP.Timeout = Convert.ToByte(payload[0]);
                                break;
                            case DIPPropertyTag.VisitorMode:
                                // Assigning here turns VisitorMode from null into a definite true
                                // or false.
                                dIP.VisitorMode = Convert.ToBoolean(payload[0]);
                                break;
                            case DIPPropertyTag.EnablePrefix:
                                dIP.EnablePrefix = Convert.ToBoolean(payload[0]);
                                break;
                            case DIPPropertyTag.PrefixFkey1:
                                dIP.PrefixFkey1 = Convert.ToByte(payload[0]);
                                break;
                            case DIPPropertyTag.PrefixFkey2:
                                dIP.PrefixFkey2 = Convert.ToByte(payload[0]);
                                break;
                            case DIPPropertyTag.PrefixFkeyOther:
                                dIP.PrefixFkeyOther = Convert.ToByte(payload[0]);
                                break;
                        }
                    }
                }
                return dIP;
            }
        }
    }
}
