/*
 * Converts thermal calibration settings (two offsets, two optical offsets and a calibration type)
 * to and from TLVSerializer tag-length-value buffers. Serialize writes all five properties, while
 * Serialize_Type writes only the calibration type. Deserialize accepts either output because it
 * fills only the properties whose tags appear and leaves the rest at their defaults. Every value
 * travels as an int: the enum is cast to int on the way out and back to the enum on the way in.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class ThermalCalibrationSettings : IThermalCalibrationSettings
    {
        
        public int Offset_X { get; set; }
        public int Offset_Y { get; set; }

        public ThermalCalibrationType CalibrationType { get; set; }

        public int OpticalOffset_X { get; set; }
        public int OpticalOffset_Y { get; set; }

        public static byte[] Serialize(IThermalCalibrationSettings thermalCalibration)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(writer, (byte)ThermalCalibrationPropertyTag.Offset_X, thermalCalibration.Offset_X);
                    TLVSerializer.WriteTLV(writer, (byte)ThermalCalibrationPropertyTag.Offset_Y, thermalCalibration.Offset_Y);
                    // The enum is sent as its int value, and Deserialize casts that int back
                    // without checking that it is a defined member.
                    TLVSerializer.WriteTLV(writer, (byte)ThermalCalibrationPropertyTag.CalibrationType, (int)thermalCalibration.CalibrationType);
                    TLVSerializer.WriteTLV(writer, (byte)ThermalCalibrationPropertyTag.OpticalOffset_X, thermalCalibration.OpticalOffset_X);
                    TLVSerializer.WriteTLV(writer, (byte)ThermalCalibrationPropertyTag.OpticalOffset_Y, thermalCalibration.OpticalOffset_Y);
                }

                return ms.ToArray();
            }
        }
        /// <summary>
        /// Produces a buffer holding the single CalibrationType record. Passed to Deserialize, it
        /// yields settings with the type set and Offset_X, Offset_Y, OpticalOffset_X and
        /// OpticalOffset_Y all 0.
        /// </summary>
        public static byte[] Serialize_Type(ThermalCalibrationType  type)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(writer, (byte)ThermalCalibrationPropertyTag.CalibrationType, (int)type);
                }

                return ms.ToArray();
            }
        }
        public static IThermalCalibrationSettings Deserialize(byte[] buffer)
        {
            // The result starts with every int at 0 and CalibrationType at the enum's zero value,
            // so any property without a record in the buffer keeps that default.
            IThermalCalibrationSettings result = new ThermalCalibrationSettings();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                   

                    // Walks the records until the end of the buffer. Tags outside the switch are
                    // consumed and skipped, and a repeated tag leaves its last value in place.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                      
                        switch ((ThermalCalibrationPropertyTag)tag)
                        {
                            case ThermalCalibrationPropertyTag.Offset_X:
                                // BitConverter.ToInt32 takes the first four payload bytes in the
                                // machine's byte order. A payload shorter than four bytes throws
                                // ArgumentException, and any extra bytes are ignored; the same
                                // holds for every int case below.
                                result.Offset_X = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationPropertyTag.Offset_Y:
                                result.Offset_Y= BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationPropertyTag.CalibrationType:
                                result.CalibrationType = ((ThermalCalibrationType)BitConverter.ToInt32(payLoad, 0));
                                break;
                            case ThermalCalibrationPropertyTag.OpticalOffset_X:
                                result.OpticalOffset_X = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case ThermalCalibrationPropertyTag.OpticalOffset_Y:
                                result.OpticalOffset_Y = BitConverter.ToInt32(payLoad, 0);
                                break;

                        }

                    }
                }
            }
            return result;
        }
    }
}
