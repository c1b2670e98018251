/*
 * Converts external reader settings to and from a stream of tag-length-value records. Serialize
 * writes a Status record and a Mode record. Deserialize fills a new ExternalReader from whatever
 * records the buffer holds, matched by tag.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class ExternalReader : IExternalReader
    {
        public bool Status { get; set; }
        public ExternalWiegandReaderMode Mode { get; set; }

        internal static byte[] Serialize(IExternalReader obj)
        {
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)ExternalReaderTags.Status, obj.Status);
                    // Mode goes out as its int value, which Deserialize reads back with
                    // BitConverter.ToInt32 in the machine's byte order.
                    TLVSerializer.WriteTLV(bw, (byte)ExternalReaderTags.Mode, (int)obj.Mode);
                }
                return ms.ToArray();
            }
        }

        internal static ExternalReader Deserialize(byte[] buffer)
        {
            var result = new ExternalReader();
            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    // An empty buffer yields Status false and Mode at the enum's zero value;
                    // unknown tags are read and dropped, and a repeated tag keeps the last value.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                        switch ((ExternalReaderTags)tag)
                        {
                            case ExternalReaderTags.Status:
                                result.Status = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ExternalReaderTags.Mode:
                                // Any int converts, so a number with no named member still lands
                                // in Mode unchanged.
                                result.Mode = (ExternalWiegandReaderMode)BitConverter.ToInt32(payload, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }
                return result;
            }
        }
    }
}
