/*
 * Converts panel feedback settings, including a nested collection of panel feedback entries, to
 * and from a tag-length-value buffer. Serialize writes the scalar settings first, then each
 * PanelFeedbacks entry as its own tag 1 record whose payload comes from PanelFeedback.Serialize.
 * Deserialize hands each such payload to PanelFeedback.Deserialize and appends the result, so
 * entries come back in buffer order. Scalar tags are literal numbers on the write side and
 * PanelFeedbackConfigurationPropertyTag names on the read side, so the two must stay in step.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class PanelFeedbackConfiguration : IPanelFeedbackConfiguration
    {
        public int IsPanelFeedbackEnabled { get; set; }

        public int Timeout { get; set; }

        public int PanelFeedbackMode { get; set; }

        public int PanelFeedbackLedMode { get; set; }

        public ICollection<IPanelFeedback> PanelFeedbacks { get; set; }
        public bool EnablePulseProcessing { get; set; }
        public int PulseProcessingTime { get; set; }
        public LEDDrivingMode LEDDrivingMode { get; set; }

        public bool VisitorStatus { get; set; }

        public static byte[] Serialize(IPanelFeedbackConfiguration obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter inWriter = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)9, obj.IsPanelFeedbackEnabled);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)10, obj.Timeout);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)12, obj.PanelFeedbackMode);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)13, obj.PanelFeedbackLedMode);
                    // The flag becomes 1 or 0 and is sent as an int; the reader turns it back into
                    // a bool from the first payload byte.
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)14, Convert.ToInt32(obj.EnablePulseProcessing));
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)15, obj.PulseProcessingTime);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)16, (int)obj.LEDDrivingMode);
                    TLVSerializer.WriteTLV<bool>(inWriter, (byte)17, obj.VisitorStatus); // Writing the Visitor status to the TLV structure

                    // A null or empty collection writes no tag 1 records, and after
                    // deserialization that comes back as an empty list, not null.
                    if (obj.PanelFeedbacks != null && obj.PanelFeedbacks.Count > 0)
                    {
                        foreach (IPanelFeedback panelFeedback in obj.PanelFeedbacks)
                        {
                            byte[] buffer = PanelFeedback.Serialize(panelFeedback);
                            // Each entry is a separate record, so three entries produce three tag
                            // 1 records, each wrapping one nested buffer.
                            TLVSerializer.WriteTLV<byte[]>(inWriter, (byte)1, buffer);
                        }
                    }
                }
                return memoryStream.ToArray();
            }
        }

        public static IPanelFeedbackConfiguration Deserialize(byte[] buffer)
        {
            PanelFeedbackConfiguration configuration = new PanelFeedbackConfiguration();
            // The list is created before reading so entries can be appended as their records
            // arrive, and so the property is never null on return.
            configuration.PanelFeedbacks = new List<IPanelFeedback>();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                        switch ((PanelFeedbackConfigurationPropertyTag)tag)
                        {
                            case PanelFeedbackConfigurationPropertyTag.IsPanelFeedbackEnabled:
                                // Only the first payload byte is taken, although Serialize writes
                                // this field as an int. An empty payload throws
                                // IndexOutOfRangeException.
                                configuration.IsPanelFeedbackEnabled = Convert.ToInt32(data[0]);
                                break;
                            case PanelFeedbackConfigurationPropertyTag.Timeout:
                                configuration.Timeout = BitConverter.ToInt32(data, 0);
                                break;
                            case PanelFeedbackConfigurationPropertyTag.PanelFeedbackMode:
                                configuration.PanelFeedbackMode = Convert.ToInt32(data[0]);
                                break;
                            case PanelFeedbackConfigurationPropertyTag.PanelFeedbackLedMode:
                                configuration.PanelFeedbackLedMode = BitConverter.ToInt32(data, 0);
                                break;
                            case PanelFeedbackConfigurationPropertyTag.EnablePulseProcessing:
                                configuration.EnablePulseProcessing = BitConverter.ToBoolean(data, 0);
                                break;
                            case PanelFeedbackConfigurationPropertyTag.PulseProcessingTime:
                                configuration.PulseProcessingTime = BitConverter.ToInt32(data, 0);
                                break;
                            case PanelFeedbackConfigurationPropertyTag.LEDDrivingMode:
                                configuration.LEDDrivingMode = (LEDDrivingMode)BitConverter.ToInt32(data, 0);
                                break;
                            case PanelFeedbackConfigurationPropertyTag.PanelFeedbacks:
                                // Each record adds one entry, whereas a repeated scalar tag
                                // overwrites the earlier value.
                                configuration.PanelFeedbacks.Add(PanelFeedback.Deserialize(data));
                                break;
                            case PanelFeedbackConfigurationPropertyTag.IXMTagPanelFeedbackVisitorStatus:
                                configuration.VisitorStatus = BitConverter.ToBoolean(data, 0);
                                break;
                            // Unknown tags land here and are dropped; their payload was already
                            // consumed above.
                            default:
                                break;
                        }
                    }
                    // Returning inside the using blocks still disposes the reader and the stream.
                    return configuration;
                }
            }
        }

    }
}
