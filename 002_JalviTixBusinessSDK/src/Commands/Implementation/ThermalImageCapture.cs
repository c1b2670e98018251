/*
 * Builds a thermal image capture result from a stream of tag-length-value records. The result
 * holds two byte-array images plus integer geometry and temperature values. Deserialize is the
 * only conversion here: it reads records until the buffer ends and sets the field chosen by each
 * tag.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Fields absent from the buffer keep their defaults: null for the images and zero for the
    /// integers.
    /// </summary>
    class ThermalImageCapture : IThermalImageCapture
    {
        public byte[] RawImage { get; set; }

        public byte[] ThermalImage { get; set; }
        public int ThermalImageLeft { get; set; }
        public int ThermalImageRight { get; set; }
        public int ThermalImageTop { get; set; }
        public int ThermalImageBottom { get; set; }
        public int ThermalImageWidth { get; set; }
        public int ThermalImageHeight { get; set; }
        public int ThermalImageIOD { get; set; }
        public int FaceTemperature { get; set; }
        public int AmbientTemperature { get; set; }

        internal static IThermalImageCapture Deserialize(byte[] buffer)
        {
            var result = new ThermalImageCapture();

            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    // The end check comes before any read, so an empty buffer returns an object
                    // with all defaults instead of failing on a missing tag.
                    while (true)
                    {
                        if (br.BaseStream.Length == br.BaseStream.Position)
                        {
                            break;
                        }
                        byte tag;
                        int payloadLength;
                        byte[] payload;

                        tag = TLVSerializer.ReadTag(br);
                        payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        // The payload is consumed for every tag, so records this switch does not
                        // know are skipped without losing alignment on the next record.
                        payload = TLVSerializer.ReadPayLoad(br, payloadLength);

                        // A repeated tag overwrites the earlier value, so the last record of each
                        // tag wins.
                        switch ((ThermalImageCapturePropertyTag)tag)
                        {
                            case ThermalImageCapturePropertyTag.RawImage:
                                // Image bytes are stored as the array returned by ReadPayLoad,
                                // with no decoding and no size check against the width and height
                                // fields.
                                result.RawImage = payload;
                                break;
                            case ThermalImageCapturePropertyTag.ThermalImage:
                                result.ThermalImage = payload;
                                break;
                            case ThermalImageCapturePropertyTag.ThermalImageBottom:
                                // Each integer field uses the first four payload bytes in the
                                // machine's byte order; a shorter payload throws and extra bytes
                                // are ignored. For example, bytes 0x10 0x00 0x00 0x00 give 16 on a
                                // little-endian machine.
                                result.ThermalImageBottom = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalImageCapturePropertyTag.ThermalImageHeight:
                                result.ThermalImageHeight = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalImageCapturePropertyTag.ThermalImageIOD:
                                result.ThermalImageIOD = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalImageCapturePropertyTag.ThermalImageLeft:
                                result.ThermalImageLeft = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalImageCapturePropertyTag.ThermalImageRight:
                                result.ThermalImageRight = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalImageCapturePropertyTag.ThermalImageTop:
                                result.ThermalImageTop = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalImageCapturePropertyTag.ThermalImageWidth:
                                result.ThermalImageWidth = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalImageCapturePropertyTag.FaceTemperature:
                                // Temperatures are taken as whole ints, with no scaling applied
                                // here.
                                result.FaceTemperature = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalImageCapturePropertyTag.AmbientTemperature:
                                result.AmbientTemperature = BitConverter.ToInt32(payload, 0);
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
