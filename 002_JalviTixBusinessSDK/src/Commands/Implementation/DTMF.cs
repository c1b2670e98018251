/*
 * Turns DTMF settings into a flat stream of tag-length-value records and back. Serialize writes
 * Status and WiegandStatus records, then one DTMFEvents record per event. Each event record's
 * payload is itself a record stream built by SerializeDTMFEvents. Deserialize walks the outer
 * stream and hands each such payload to DeSerialzeDTMFEvents. Both directions use TLVSerializer
 * for framing, and the reader matches records by tag, so record order does not matter.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class DTMF : IDTMF
    {
        public bool Status { get; set; }
        public bool WiegandStatus { get; set; }

        public ICollection<IDTMFEvents> DTMFEvents { get; set; }

        internal static byte[] Serialize(IDTMF obj)
        {
            using (var ms = new MemoryStream())
            {

                using (var bw = new BinaryWriter(ms))
                {

                    

                    TLVSerializer.WriteTLV(bw, (byte)DTMFTag.Status, obj.Status);
                    TLVSerializer.WriteTLV(bw, (byte)DTMFTag.WiegandStatus, obj.WiegandStatus);
                    
                    
                    // A null or empty collection writes no event records, and Deserialize then
                    // leaves DTMFEvents null, so an empty list comes back as null rather than
                    // empty.
                    if (obj.DTMFEvents != null && obj.DTMFEvents.Count > 0) {
                        foreach (var item in obj.DTMFEvents)
                        {
                            var payload = SerializeDTMFEvents(item);
                            // Each event is wrapped as its own record, so two events give two
                            // records with the same DTMFEvents tag; the reader keeps both by
                            // appending.
                            TLVSerializer.WriteTLV(bw, (byte)DTMFTag.DTMFEvents, payload);
                        }
                    }
                }
                // ToArray runs after the writer's using block, so buffered writes are flushed
                // first; MemoryStream.ToArray still works once the writer has closed the stream.
                return ms.ToArray();
            }
        }

        internal static IDTMF Deserialize(byte[] buffer)
        {
            var result = new DTMF();
            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {

                    // An empty buffer skips the loop and returns the defaults: both flags false
                    // and no event list.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {

                        var tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        // The payload is read before the tag is checked, so records with unknown
                        // tags are consumed and the stream stays aligned on the next record.
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                        switch ((DTMFTag)tag)
                        {
                            case DTMFTag.Status:
                                // BitConverter.ToBoolean reads only the first payload byte: any
                                // nonzero byte is true, and an empty payload throws.
                                result.Status = BitConverter.ToBoolean(payload, 0);
                                break;
                            case DTMFTag.WiegandStatus:
                                result.WiegandStatus = BitConverter.ToBoolean(payload, 0);
                                break;
                            case DTMFTag.DTMFEvents:
                                // The list is created on the first event record, which is why a
                                // buffer with no event records leaves the collection null.
                                if (result.DTMFEvents == null)
                                {
                                    result.DTMFEvents = new List<IDTMFEvents>();
                                }
                                result.DTMFEvents.Add(DeSerialzeDTMFEvents(payload));
                                break;
                            default:
                                break;
                        }

                        
                    }
                }
                return result;
            }
        }
        internal static byte[] SerializeDTMFEvents(IDTMFEvents obj)
        {
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)DTMFTag.Code, obj.Code);
                    TLVSerializer.WriteTLV(bw, (byte)DTMFTag.Event, obj.Event);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads records until the inner stream ends, so an inner stream with extra records is
        /// read in full.
        /// </summary>
        internal static IDTMFEvents DeSerialzeDTMFEvents(byte[] buffer)
        {
            var result = new Commands.Implementation.DTMFEvents();

            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    while (true)
                    {
                        if (br.BaseStream.Length == br.BaseStream.Position)
                        {
                            break;
                        }

                        var tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);

                        switch ((DTMFTag)tag)
                        {
                            case DTMFTag.Code:
                                // Only the first payload byte is used, so an empty payload throws;
                                // when a tag repeats inside one event, the last record wins.
                                result.Code = payload[0];
                                break;
                            case DTMFTag.Event:
                                result.Event = payload[0];
                                break;
                            default:
                                break;
                        }

                    }
                }
            }
            return result;
        }
    }
    [Serializable]
    class DTMFEvents : IDTMFEvents
    {
        public Byte? Code { get; set; }
        public Byte? Event { get; set; }
    }
}
