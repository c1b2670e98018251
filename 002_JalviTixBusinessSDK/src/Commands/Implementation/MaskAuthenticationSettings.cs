/*
 * Converts mask-detection authentication settings to and from a stream of tag-length-payload
 * records produced by TLVSerializer. Serialize writes all twenty properties, one record each, in
 * declaration order. Deserialize reads records until the buffer is exhausted and assigns each
 * recognised tag to a fresh object, so record order does not matter on read. Booleans and byte
 * timeouts are decoded from the first payload byte, the mode enum from four bytes and the messages
 * as UTF-8 text.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Plain property bag. The static methods do all the encoding and touch no instance except the
    /// new one that Deserialize fills.
    /// </summary>
    internal class MaskAuthenticationSettings: IMaskAuthenticationSettings
    {
		public bool Status { get; set; }

		public bool FullFaceAuthentication { get; set; }

		public MaskAuthenticationMode AuthenticationMode { get; set; }

		public bool SendWiegand { get; set; }

		public bool DuressStatus { get; set; }

		public bool CaptureImageOnMaskNotDetected { get; set; }

		public string MaskNotDetectedDisplayMessage { get; set; }

		public byte MaskNotDetectedMessageTimeout { get; set; }

		public bool DisplayBorderOnMaskDetection { get; set; }

		public bool EnableMaskDetectionStatusLogging { get; set; }

		public string CustomEyeGlassMessage { get; set; }

		public byte CustomEyeGlassMessageTime { get; set; }

		public bool EnableVisitorScreening { get; set; }

		public string VisitorScreeningDisplayMessage { get; set; }

		public byte VisitorScreeningDisplayMessageTime { get; set; }

		public string VisitorScreeningDisplayMessageOnMaskNotDetected { get; set; }

		public bool VisitorDoorControl { get; set; }

		public bool EyeGlassDetectionStatus { get; set; }

		public string RemoveMaskWarningMessage { get; set; }

		public byte RemoveMaskWarningMessageTimeout { get; set; }

		/// <summary>
		/// Every property is written unconditionally, nulls and defaults included, so a buffer
		/// produced here always carries all twenty tags.
		/// </summary>
		public static byte[] Serialize(IMaskAuthenticationSettings objMask)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                   
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.Status, objMask.Status);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.FullFaceAuthentication, objMask.FullFaceAuthentication);
					// The mode enum travels as its int value. Deserialize reverses this with
					// ToInt32 and a cast, which accepts numbers that have no named member.
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.AuthenticationMode, (int)objMask.AuthenticationMode);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.SendWiegand, objMask.SendWiegand);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.DuressStatus, objMask.DuressStatus);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.CaptureImageOnMaskNotDetected, objMask.CaptureImageOnMaskNotDetected);
					// Message strings go to WriteTLV as they stand; the reader turns them back
					// with UTF-8, and an empty payload gives an empty string.
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.MaskNotDetectedDisplayMessage, objMask.MaskNotDetectedDisplayMessage);
					// Timeouts are passed as bytes, and the reader takes only payload[0], so the
					// usable range is 0 to 255.
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.MaskNotDetectedMessageTimeout, objMask.MaskNotDetectedMessageTimeout);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.DisplayBorderOnMaskDetection, objMask.DisplayBorderOnMaskDetection);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.EnableMaskDetectionStatusLogging, objMask.EnableMaskDetectionStatusLogging);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.CustomEyeGlassMessage, objMask.CustomEyeGlassMessage);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.CustomEyeGlassMessageTime, objMask.CustomEyeGlassMessageTime);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.EnableVisitorScreening, objMask.EnableVisitorScreening);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.VisitorScreeningDisplayMessage, objMask.VisitorScreeningDisplayMessage);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.VisitorScreeningDisplayMessageTime, objMask.VisitorScreeningDisplayMessageTime);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.VisitorScreeningDisplayMessageOnMaskNotDetected, objMask.VisitorScreeningDisplayMessageOnMaskNotDetected);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.VisitorDoorControl, objMask.VisitorDoorControl);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.EyeGlassDetectionStatus, objMask.EyeGlassDetectionStatus);
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.RemoveMaskWarningMessage, objMask.RemoveMaskWarningMessage);
					// This is the last record. The writer must be disposed, and so flushed, before
					// ToArray reads the stream, which is why the return sits outside the inner
					// using block.
					TLVSerializer.WriteTLV(bw, (byte)MaskAuthenticationPropertyTag.RemoveMaskWarningMessageTimeout, objMask.RemoveMaskWarningMessageTimeout);

				}
				return ms.ToArray();
            }
        }
		/// <summary>
		/// Starts from a new object, so absent tags keep null, false or 0, and an empty buffer
		/// returns all defaults. When a tag repeats, the last record wins.
		/// </summary>
		public static IMaskAuthenticationSettings Deserialize(byte[] buffer)
		{
			IMaskAuthenticationSettings maskAuthenticationSettings = new MaskAuthenticationSettings();
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				using (BinaryReader binaryReader =new BinaryReader(ms))
				{
					while (binaryReader.BaseStream.Length != binaryReader.BaseStream.Position)
					{
						byte tag = TLVSerializer.ReadTag(binaryReader);
						int payloadLength = TLVSerializer.ReadPayLoadLength(binaryReader);
						// The payload is read before the switch, so records with unknown tags are
						// skipped and the reader stays aligned on the next record.
						var payload = TLVSerializer.ReadPayLoad(binaryReader, payloadLength);
						switch ((MaskAuthenticationPropertyTag)tag)
						{
							// ToBoolean needs at least one byte and treats any nonzero byte as
							// true; for example, a payload of {2} sets Status to true.
							case MaskAuthenticationPropertyTag.Status: maskAuthenticationSettings.Status = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.FullFaceAuthentication: maskAuthenticationSettings.FullFaceAuthentication = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.AuthenticationMode: maskAuthenticationSettings.AuthenticationMode =(MaskAuthenticationMode) System.BitConverter.ToInt32(payload, 0); break;
							case MaskAuthenticationPropertyTag.SendWiegand: maskAuthenticationSettings.SendWiegand = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.DuressStatus: maskAuthenticationSettings.DuressStatus = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.CaptureImageOnMaskNotDetected: maskAuthenticationSettings.CaptureImageOnMaskNotDetected = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.MaskNotDetectedDisplayMessage: maskAuthenticationSettings.MaskNotDetectedDisplayMessage = Encoding.UTF8.GetString(payload); break;
							// Indexing an empty payload raises IndexOutOfRangeException, so each
							// byte field expects at least one payload byte.
							case MaskAuthenticationPropertyTag.MaskNotDetectedMessageTimeout: maskAuthenticationSettings.MaskNotDetectedMessageTimeout = (payload[0]); break;
							case MaskAuthenticationPropertyTag.DisplayBorderOnMaskDetection: maskAuthenticationSettings.DisplayBorderOnMaskDetection = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.EnableMaskDetectionStatusLogging: maskAuthenticationSettings.EnableMaskDetectionStatusLogging = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.CustomEyeGlassMessage: maskAuthenticationSettings.CustomEyeGlassMessage = Encoding.UTF8.GetString(payload); break;
							case MaskAuthenticationPropertyTag.CustomEyeGlassMessageTime: maskAuthenticationSettings.CustomEyeGlassMessageTime = (payload[0]); break;
							case MaskAuthenticationPropertyTag.EnableVisitorScreening: maskAuthenticationSettings.EnableVisitorScreening = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.VisitorScreeningDisplayMessage: maskAuthenticationSettings.VisitorScreeningDisplayMessage = Encoding.UTF8.GetString(payload); break;
							case MaskAuthenticationPropertyTag.VisitorScreeningDisplayMessageTime: maskAuthenticationSettings.VisitorScreeningDisplayMessageTime = (payload[0]); break;
							case MaskAuthenticationPropertyTag.VisitorScreeningDisplayMessageOnMaskNotDetected: maskAuthenticationSettings.VisitorScreeningDisplayMessageOnMaskNotDetected = Encoding.UTF8.GetString(payload); break;
							case MaskAuthenticationPropertyTag.VisitorDoorControl: maskAuthenticationSettings.VisitorDoorControl = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.EyeGlassDetectionStatus: maskAuthenticationSettings.EyeGlassDetectionStatus = System.BitConverter.ToBoolean(payload, 0); break;
							case MaskAuthenticationPropertyTag.RemoveMaskWarningMessage: maskAuthenticationSettings.RemoveMaskWarningMessage = Encoding.UTF8.GetString(payload); break;
							case MaskAuthenticationPropertyTag.RemoveMaskWarningMessageTimeout: maskAuthenticationSettings.RemoveMaskWarningMessageTimeout = (payload[0]); break;
						}
					}
				}
				
				// Returned after the reader is disposed; the populated object holds no reference
				// to the stream.
				return maskAuthenticationSettings;
			}
		}

    }
				
}
