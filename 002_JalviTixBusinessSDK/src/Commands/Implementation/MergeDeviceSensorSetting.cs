/*
 * Converts a device sensor setting between an object and a byte buffer of tagged entries.
 * SerializeMergeDeviceSensorSetting writes the five properties one entry each through
 * TLVSerializer, narrowing the two enums to single bytes. DeserializeMergeDeviceSensorSetting
 * walks a buffer entry by entry, reading a tag, a length and a payload, and sets the property that
 * matches each tag. Each call builds its own stream, so the two static methods share no state.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class MergeDeviceSensorSetting : IMergeDeviceSensorSetting
    {
        public ImageMode Next_ImageMode { get; set; }
        public FingerSensitivity Next_SensorSensitivity { get; set; }
        public bool U10_SmartCaptureStatus { get; set; }
        public byte U10_EnrollImageCaptureAreThreshold { get; set; }
        public byte U10_VerifyImageCaptureAreaThreshold { get; set; }
        /// <summary>
        /// The reader matches entries by tag, not by position, so reordering these writes does not
        /// change what DeserializeMergeDeviceSensorSetting returns.
        /// </summary>
        internal static byte[] SerializeMergeDeviceSensorSetting(IMergeDeviceSensorSetting obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(writer, (byte)MergeDeviceSensorPropertyTag.Next_ImageMode, (byte)obj.Next_ImageMode);
                    TLVSerializer.WriteTLV(writer, (byte)MergeDeviceSensorPropertyTag.Next_SensorSensitivity, (byte)obj.Next_SensorSensitivity);
                    TLVSerializer.WriteTLV(writer, (byte)MergeDeviceSensorPropertyTag.U10_SmartCapture, obj.U10_SmartCaptureStatus);
                    TLVSerializer.WriteTLV(writer, (byte)MergeDeviceSensorPropertyTag.U10_EnrollImageCaptureAreaThreshold, obj.U10_EnrollImageCaptureAreThreshold);
                    TLVSerializer.WriteTLV(writer, (byte)MergeDeviceSensorPropertyTag.U10_VerifyImageCaptureAreaThreshold, obj.U10_VerifyImageCaptureAreaThreshold);
                }
                return ms.ToArray();
            }
        }
        internal static IMergeDeviceSensorSetting DeserializeMergeDeviceSensorSetting(byte[] buffer)
        {
            // Properties whose tag never appears keep their defaults: zero for the enums and
            // thresholds, and false for the flag.
            MergeDeviceSensorSetting setting = new MergeDeviceSensorSetting();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // The loop runs until the position reaches the end of the buffer, so an empty
                    // buffer returns a setting with all defaults. Each pass consumes one whole
                    // entry, including the payload of a tag the switch ignores, so unknown tags
                    // are skipped and the next read still starts on a tag byte.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] value = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        // A repeated tag overwrites the earlier value. No case checks the byte it
                        // reads, so an enum can end up holding a number that names no member.
                        switch (tag)
                        {
                            case (byte)MergeDeviceSensorPropertyTag.Next_ImageMode:
                                // Only the first payload byte is read, matching the byte written
                                // by the serializer.
                                setting.Next_ImageMode = (ImageMode)(value[0]);
                                break;
                            case (byte)MergeDeviceSensorPropertyTag.Next_SensorSensitivity:
                                setting.Next_SensorSensitivity = (FingerSensitivity)(value[0]);
                                break;
                            case (byte)MergeDeviceSensorPropertyTag.U10_SmartCapture:
                                // BitConverter.ToBoolean reads the byte at index 0 and returns
                                // true for any nonzero value. An empty payload throws.
                                setting.U10_SmartCaptureStatus = (System.BitConverter.ToBoolean(value, 0));
                                break;
                            case (byte)MergeDeviceSensorPropertyTag.U10_EnrollImageCaptureAreaThreshold:
                                setting.U10_EnrollImageCaptureAreThreshold = (byte)(value[0]);
                                break;
                            case (byte)MergeDeviceSensorPropertyTag.U10_VerifyImageCaptureAreaThreshold:
                                setting.U10_VerifyImageCaptureAreaThreshold = (byte)(value[0]);
                                break;

                        }
                    }
                }
            }
            return setting;
        }
    }
}
