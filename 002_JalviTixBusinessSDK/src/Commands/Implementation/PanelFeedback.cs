/*
 * Holds seven integer feedback settings and converts them to and from a tag-length-value buffer.
 * Serialize writes one record per property in a fixed order. Deserialize matches records by tag,
 * so it accepts them in any order.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.Linq;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class PanelFeedback:IPanelFeedback
    {
        public int FeedbackEvent { get; set; }

        public int FeedbackEventStatus { get; set; }

        public int FeedbackOnTime { get; set; }

        public int FeedbackOffTime { get; set; }

        public int FeedbackCount { get; set; }

        public int FeedbackTrigger { get; set; }

        public int FeedbackPINNo { get; set; }

        /// <summary>
        /// Every property is written on each call, zeros included, so the output holds seven
        /// records.
        /// </summary>
        internal static byte[] Serialize(IPanelFeedback obj)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)PanelFeedbackPropertyTag.FeedbackEvent, obj.FeedbackEvent);
                    TLVSerializer.WriteTLV(bw, (byte)PanelFeedbackPropertyTag.FeedbackEventStatus, obj.FeedbackEventStatus);
                    TLVSerializer.WriteTLV(bw, (byte)PanelFeedbackPropertyTag.FeedbackOnTime, obj.FeedbackOnTime);
                    TLVSerializer.WriteTLV(bw, (byte)PanelFeedbackPropertyTag.FeedbackOffTime, obj.FeedbackOffTime);
                    TLVSerializer.WriteTLV(bw, (byte)PanelFeedbackPropertyTag.FeedbackCount, obj.FeedbackCount);
                    TLVSerializer.WriteTLV(bw, (byte)PanelFeedbackPropertyTag.FeedbackTrigger, obj.FeedbackTrigger);
                    TLVSerializer.WriteTLV(bw, (byte)PanelFeedbackPropertyTag.FeedbackPINNo, obj.FeedbackPINNo);
                }
            
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Fields with no record stay 0, and a repeated tag keeps its last value. An unknown tag is
        /// consumed and ignored because its payload is read before the switch.
        /// </summary>
        internal static IPanelFeedback Deserialize(byte[] buffer)
        {
            IPanelFeedback data = new PanelFeedback();
            using(System.IO.MemoryStream ms=new System.IO.MemoryStream(buffer))
                using(System.IO.BinaryReader br=new System.IO.BinaryReader(ms))
                {
                    while(br.BaseStream.Length!=br.BaseStream.Position)
                    {
                        byte tag=TLVSerializer.ReadTag(br);
                        int length=TLVSerializer.ReadPayLoadLength(br);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(br, length);
                        switch((PanelFeedbackPropertyTag)tag)
                        {
                            // BitConverter.ToInt32 reads the first four payload bytes in the
                            // machine's byte order and throws if fewer than four are present; on a
                            // little-endian machine, the bytes 0x05 0x00 0x00 0x00 give 5.
                            case PanelFeedbackPropertyTag.FeedbackEvent:data.FeedbackEvent = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case PanelFeedbackPropertyTag.FeedbackEventStatus:data.FeedbackEventStatus = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case PanelFeedbackPropertyTag.FeedbackOnTime:data.FeedbackOnTime = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case PanelFeedbackPropertyTag.FeedbackOffTime:data.FeedbackOffTime = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case PanelFeedbackPropertyTag.FeedbackCount:data.FeedbackCount = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case PanelFeedbackPropertyTag.FeedbackTrigger:data.FeedbackTrigger = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case PanelFeedbackPropertyTag.FeedbackPINNo:data.FeedbackPINNo= BitConverter.ToInt32(payLoad, 0);
                                break;
                        }
                    }
                }
            return data;
        }
    }
}
