/*
 * Converts video streaming settings (status flag, port, protocol, format, resolution, feature
 * value and frame rate) to and from a tag-length-value buffer. Serialize writes every property on
 * each call, with enums cast to int. Deserialize assigns each property from the record whose
 * VideoSettingsPropertyTag matches and casts integers back to the enum types without range checks.
 * The writer uses literal tag numbers, so each must equal the enum value the reader expects.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class VideoSettings: IVideoSettings
    {
        public bool VideoStreamStatus {get;set;}
        public int VideoStreamPort {get;set;}

        public VideoStreamingProtocol VideoStreamType { get; set; }

        public VideoStreamFormat VideoStreamFormat { get; set; }

        public VideoStreamResolution VideoStreamResolution { get; set; }

        public int VideoStreamFeature { get; set; }

        public int FramePerSecond { get; set; }


        internal static byte[] Serialize(IVideoSettings obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter inWriter = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<bool>(inWriter, (byte)1, obj.VideoStreamStatus);
                    // Records are written out of tag order (1, 7, 5, 3, 6, 4, 8). The reader
                    // dispatches by tag, so the order carries no meaning.
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)7, obj.VideoStreamFeature);
                    // Enum properties are cast to int, so the underlying numeric value, not the
                    // member name, goes into the payload.
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)5, (int)obj.VideoStreamFormat);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)3, obj.VideoStreamPort);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)6, (int)obj.VideoStreamResolution);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)4, (int)obj.VideoStreamType);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)8, (int)obj.FramePerSecond);
                }
                return memoryStream.ToArray();
            }
        }

        internal static IVideoSettings Deserialize(byte[] buffer)
        {
            // Defaults stand in for any absent record: false, 0 and each enum's zero value.
            VideoSettings data = new VideoSettings();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // Each record's tag, length and payload are read before dispatch, so unmatched
                    // tags are passed over.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] buff = TLVSerializer.ReadPayLoad(reader, length);
                        switch ((VideoSettingsPropertyTag)tag)
                        {
                            case VideoSettingsPropertyTag.VideoStreamStatus:
                                // True when the payload's first byte is nonzero.
                                data.VideoStreamStatus = BitConverter.ToBoolean(buff, 0);
                                break;

                            case VideoSettingsPropertyTag.VideoStreamPort:
                                data.VideoStreamPort = BitConverter.ToInt32(buff, 0);
                                break;

                            case VideoSettingsPropertyTag.VideoStreamFeature:
                                data.VideoStreamFeature = BitConverter.ToInt32(buff, 0);
                                break;
                            case VideoSettingsPropertyTag.VideoStreamFormat:
                                // An integer with no matching member still casts, leaving an
                                // unnamed enum value. A payload under four bytes makes ToInt32
                                // throw ArgumentException.
                                data.VideoStreamFormat = (VideoStreamFormat)BitConverter.ToInt32(buff, 0);
                                break;
                            case VideoSettingsPropertyTag.VideoStreamResolution:
                                data.VideoStreamResolution = (VideoStreamResolution)BitConverter.ToInt32(buff, 0);
                                break;
                            case VideoSettingsPropertyTag.VideoStreamType:
                                data.VideoStreamType = (VideoStreamingProtocol)BitConverter.ToInt32(buff, 0);
                                break;
                            case VideoSettingsPropertyTag.FramePerSecond:
                                data.FramePerSecond = (int)BitConverter.ToInt32(buff, 0);
                                break;

                        }
                    }
                }
            }
            return data;
        }
    }
}
