/*
 * Builds single-entry command payloads for camera requests. Each static method opens a fresh
 * stream, writes exactly one tagged entry through WriteTLV and returns the bytes. These methods do
 * not read the instance properties CaptureRequest and NotifyDevice; callers pass the value in.
 */
using System.IO;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class CameraCapture:ICameraCapture
    {
        public CameraCaptureRequest CaptureRequest { get; set; }

        public bool NotifyDevice { get; set; }

        public static byte[] Serialize(CameraCaptureRequest request)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.WriteTLV(PropertyTag.CameraCapturePropertyTag.CaptureRequest, (int)request);
                return stream.ToArray();
            }
        }
		public static byte[] SerializeCaptureThermalImage()
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // The thermal capture entry carries a fixed one-byte value of 1 and takes no
                // input.
                writer.WriteTLV(PropertyTag.CameraCapturePropertyTag.CaptureTemperature, (byte)1);
                return stream.ToArray();
            }
        }
        public static byte[] SerializeForUtilityCommand(CameraCaptureRequest request)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // Uses the same int encoding of CameraCaptureRequest as Serialize, but under the
                // CaptureUtilityRequest tag, so the two requests differ only by tag.
                writer.WriteTLV(PropertyTag.CameraCapturePropertyTag.CaptureUtilityRequest, (int)request);
                return stream.ToArray();
            }
        }

        public static byte[] Serialize_NotifyDevice(bool NotifyDevice)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.WriteTLV(PropertyTag.CameraCapturePropertyTag.NotifyDevice, NotifyDevice);
                return stream.ToArray();
            }
        }
    }
}
