/*
 * Reads a thermal calibration test result from a TLVSerializer tag-length-value buffer: four
 * TearDuct values, a temperature, the image dimensions and the raw image bytes. Only the reading
 * direction exists here. It loops over records until the buffer ends and assigns each recognised
 * tag to its property, so the sender may emit records in any order.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class ThermalCalibrationTest : IThermalCalibrationTest
    {
        public int TearDuctTop { get; set; }

        public int TearDuctRight { get; set; }

        public int TearDuctBottom { get; set; }

        public int TearDuctLeft { get; set; }

        public byte[] ThermalImage { get; set; }

        public int ImageWidth { get; set; }

        public int ImageHeight { get; set; }

        public int Temperature { get; set; }

        /// <summary>
        /// Properties whose tags are absent keep their defaults, 0 for the ints and null for
        /// ThermalImage, so an empty buffer returns an object whose ThermalImage is null.
        /// </summary>
        public static IThermalCalibrationTest Deserialize(byte[] buffer)
        {
            IThermalCalibrationTest result = new ThermalCalibrationTest();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {

                    // Each pass consumes one whole record (tag, length, payload), so an
                    // unrecognised tag is stepped over rather than misread. When a tag repeats,
                    // the later record wins.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);

                        switch ((ThermalCalibrationTestPropertyTag)tag)
                        {
                            case ThermalCalibrationTestPropertyTag.TearDuctTop:
                                // Reads the first four payload bytes in machine byte order; fewer
                                // than four throws ArgumentException. The other int cases follow
                                // the same rule.
                                result.TearDuctTop = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationTestPropertyTag.ThermalImage:
                                // The payload array is stored as is rather than parsed, so its
                                // length is whatever the record declared. Nothing here checks it
                                // against ImageWidth times ImageHeight.
                                result.ThermalImage = payLoad;
                                break;
                            case ThermalCalibrationTestPropertyTag.TearDuctRight:
                                result.TearDuctRight = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationTestPropertyTag.TearDuctBottom:
                                result.TearDuctBottom = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationTestPropertyTag.TearDuctLeft:
                                result.TearDuctLeft = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationTestPropertyTag.ImageHeight:
                                result.ImageHeight = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationTestPropertyTag.ImageWidth:
                                result.ImageWidth = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationTestPropertyTag.Temperature:
                                result.Temperature = BitConverter.ToInt32(payLoad, 0);
                                break;

                        }

                    }
                }
            }
            return result;
        }
    }
}
