/*
 * Maps camera and capture settings to and from TLV byte payloads for device commands. Camera keeps
 * its settings nullable so a caller can send only what it sets: Serialize writes a record for each
 * guarded property that has a value, and Deserialize fills only the properties whose tags appear,
 * leaving the rest null. CameraRequest serializes a capture request as three fixed records. Both
 * rely on TLVSerializer for the record layout, and the value type passed for each property on
 * write must match the conversion used to read it back.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// A null property is left out of the payload by Serialize, except CameraReopenTime and
    /// CameraContinuousAuthDelay, which are passed on every call.
    /// </summary>
    internal class Camera : ICamera
    {
        public int? FlashStatus { get; set; }
        public bool? FaceDetection { get; set; }
        public bool? PushNotificationImage { get; set; }
        public bool? FaceIdentification { get; set; }
        public bool? LiveFace { get; set; }
        public int? LivenessLevel { get; set; }
        public int? ShutterVolume { get; set; }
        public bool? MultipleFaceDetection { get; set; }
        public bool? AutoExposure { get; set; }
        public bool? ShortcutIcons { get; set; }
        public bool? CaptureOnTouch { get; set; }
        public bool? FaceDetectionOnAccessDenied { get; set; }
        /// <summary>
        /// The enum settings cross the wire as numbers: LivenessAlgorithm, FaceDetectionAlgorithm
        /// and CaptureRequest are cast to int and read back with ToInt32, while FaceDetectionMode
        /// is cast to byte and read from buf[0].
        /// </summary>
        public Data.LivenessAlgorithm? LivenessAlgorithm { get; set; }
        public Data.FaceDetectionAlgorithm? FaceDetectionAlgorithm { get; set; }
        public Data.FaceDetectionMode? FaceDetectionMode { get; set; }
        public bool? AutoFocusWithPresenceDetect { get; set; }
        public int? CameraReopenTime { get; set; }
        public int? CameraContinuousAuthDelay { get; set; }
        public Data.CaptureRequest? CaptureRequest { get; set; }
        public bool? FusionLiveness { get; set; }

        /// <summary>
        /// Records are written in a fixed order, but Deserialize matches them by tag and does not
        /// depend on that order.
        /// </summary>
        internal static byte[] Serialize(ICamera obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    // Each guarded block writes its record only when the property has a value; a
                    // null property produces no record at all.
                    if (obj.FlashStatus.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.Status, obj.FlashStatus);
                    }
                    if (obj.FaceDetection.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.FaceAuth, obj.FaceDetection);
                    }
                    if (obj.PushNotificationImage.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.PushNotificationImage, obj.PushNotificationImage);
                    }
                    if (obj.FaceIdentification.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.FaceIdentification, obj.FaceIdentification);
                    }
                    if (obj.LiveFace.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.LiveFace, obj.LiveFace);
                    }
                    if (obj.LivenessLevel.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.LivenessLevel, obj.LivenessLevel);
                    }
                    if (obj.ShutterVolume.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.ShutterVolume, obj.ShutterVolume);
                    }
                    if (obj.MultipleFaceDetection.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.MultipleFaceDetection, obj.MultipleFaceDetection);
                    }
                    if (obj.AutoExposure.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.AutoExposure, obj.AutoExposure);
                    }
                    if (obj.ShortcutIcons.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.ShortcutIcons, obj.ShortcutIcons);
                    }
                    // FaceDetectionOnAccessDenied is stored under the AuthenticationOnAccessDenied
                    // tag, and Deserialize maps that same tag back to this property, so both sides
                    // must change together.
                    if (obj.FaceDetectionOnAccessDenied.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.AuthenticationOnAccessDenied, obj.FaceDetectionOnAccessDenied);
                    }
                    if (obj.CaptureOnTouch.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.CaptureOnTouch, obj.CaptureOnTouch);
                    }
                    if (obj.LivenessAlgorithm.HasValue == true)
                    {
                        // The cast sends the enum's numeric value; Deserialize casts the int back
                        // without checking that it names a defined member.
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.LivenessAlgorithm, (int)obj.LivenessAlgorithm);
                    }
                    if (obj.FaceDetectionAlgorithm.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.FaceDetectionAlgorithm, (int)obj.FaceDetectionAlgorithm);
                    }
                    if (obj.FaceDetectionMode.HasValue == true)
                    {
                        // Unlike the other enums, FaceDetectionMode is narrowed to a byte, and its
                        // reader takes only buf[0], so changing the width here means changing that
                        // case too.
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.FaceDetectionMode, (byte)obj.FaceDetectionMode);
                    }
                    if (obj.AutoFocusWithPresenceDetect.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.AutoFocusWithPresenceDetect, obj.AutoFocusWithPresenceDetect);
                    }
                    // These two are passed to WriteTLV on every call, without the HasValue guard
                    // the other properties get.
                    TLVSerializer.WriteTLV(writer, (byte)CameraTag.CameraReopenTime, (obj.CameraReopenTime));                    
                    TLVSerializer.WriteTLV(writer, (byte)CameraTag.CameraContinuousAuthDelay, (obj.CameraContinuousAuthDelay));                    
                    if (obj.CaptureRequest.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.CaptureRequest, (int)obj.CaptureRequest);
                    }
                    if (obj.FusionLiveness.HasValue == true)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)CameraTag.FusionLiveness, obj.FusionLiveness);
                    }
                }
                // ToArray runs after the writer's using block has disposed the writer, which
                // flushes it and closes the stream; MemoryStream.ToArray still returns the
                // contents of a closed stream.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Inverse of Serialize: decodes each record back into the property its tag names.
        /// </summary>
        internal static ICamera Deserialize(byte[] buffer)
        {
            Camera obj = new Camera();
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {                    
                    // Each iteration consumes one full record, tag, then length, then that many
                    // payload bytes, so the loop stops at the buffer's end; an empty buffer
                    // returns a Camera with every property null.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        // The payload is read even for tags the switch does not handle, which
                        // keeps the reader aligned on the start of the next record.
                        var buf = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        // Tags with no matching case are ignored; a repeated tag overwrites the
                        // value set by the earlier record.
                        switch ((CameraTag)tag)
                        {
                            case CameraTag.Status:
                                // ToInt32 requires at least four payload bytes starting at index
                                // 0.
                                obj.FlashStatus = BitConverter.ToInt32(buf, 0);
                                break;

                            case CameraTag.FaceAuth:
                                // ToBoolean looks only at the first payload byte and yields true
                                // for any nonzero value.
                                obj.FaceDetection = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.PushNotificationImage:
                                obj.PushNotificationImage = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.FaceIdentification:
                                obj.FaceIdentification = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.LiveFace:
                                obj.LiveFace = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.LivenessLevel:
                                obj.LivenessLevel = BitConverter.ToInt32(buf, 0);
                                break;

                            case CameraTag.ShutterVolume:
                                obj.ShutterVolume = BitConverter.ToInt32(buf, 0);
                                break;

                            case CameraTag.AutoExposure:
                                obj.AutoExposure = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.MultipleFaceDetection:
                                obj.MultipleFaceDetection = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.ShortcutIcons:
                                obj.ShortcutIcons = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.CaptureOnTouch:
                                obj.CaptureOnTouch = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.AuthenticationOnAccessDenied:
                                obj.FaceDetectionOnAccessDenied = BitConverter.ToBoolean(buf, 0);
                                break;

                            case CameraTag.LivenessAlgorithm:
                                // The cast accepts any int, including values that match no named
                                // member of the enum.
                                obj.LivenessAlgorithm = (Data.LivenessAlgorithm)BitConverter.ToInt32(buf, 0);
                                break;

                            case CameraTag.FaceDetectionAlgorithm:
                                obj.FaceDetectionAlgorithm = (Data.FaceDetectionAlgorithm)BitConverter.ToInt32(buf, 0);
                                break;

                            case CameraTag.FaceDetectionMode:
                                // Single-byte read matching the byte cast used in Serialize.
                                obj.FaceDetectionMode = (Data.FaceDetectionMode)buf[0];
                                break;

                            case CameraTag.AutoFocusWithPresenceDetect:
                                obj.AutoFocusWithPresenceDetect = BitConverter.ToBoolean(buf, 0);
                                break;

                            // This case sits before CameraReopenTime, the reverse of Serialize's
                            // order; the order of switch cases has no effect on decoding.
                            case CameraTag.CameraContinuousAuthDelay:
                                obj.CameraContinuousAuthDelay = BitConverter.ToInt32(buf, 0);
                                break;

                            case CameraTag.CameraReopenTime:
                                obj.CameraReopenTime = BitConverter.ToInt32(buf, 0);
                                break;

                            case CameraTag.CaptureRequest:
                                obj.CaptureRequest = (Data.CaptureRequest)BitConverter.ToInt32(buf, 0);
                                break;

                            case CameraTag.FusionLiveness:
                                obj.FusionLiveness = BitConverter.ToBoolean(buf, 0);
                                break;
                        }
                    }
                }
            }
            return obj;
        }
    }

    /// <summary>
    /// Unlike Camera, its properties are non-nullable, and Serialize always writes all three
    /// records.
    /// </summary>
    internal class CameraRequest : ICameraRequest
    {
        public Data.CameraCaptureRequest CaptureRequest { get; set; }
        public bool LCDNotification { get; set; }
        public bool CaptureRAWImage { get; set; }

        internal static byte[] Serialize(ICameraRequest request)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    // CaptureRequest goes out as its int value, followed by the two flags as bool
                    // records.
                    TLVSerializer.WriteTLV(writer, (byte)CameraRequestTag.CaptureRequest, (int)request.CaptureRequest);
                    TLVSerializer.WriteTLV(writer, (byte)CameraRequestTag.LCDNotification, request.LCDNotification);
                    TLVSerializer.WriteTLV(writer, (byte)CameraRequestTag.CaptureRAWImage, request.CaptureRAWImage);
                }
                return stream.ToArray();
            }
        }
    }
}
