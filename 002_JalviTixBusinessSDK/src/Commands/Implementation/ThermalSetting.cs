/*
 * Holds the thermal screening settings and converts them to and from a stream of tag-length-value
 * records. Serialize writes one record per property: flags as bool, enums as int or byte, times
 * narrowed to a byte and messages as strings. Deserialize reads records until the buffer ends and
 * decodes each payload with the same width its tag was written with. Because the reader dispatches
 * on tag, record order does not matter, but each tag's width must stay the same on both sides.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Every property is written by Serialize and read back by Deserialize, so a new property needs
    /// a tag, a write line and a matching case.
    /// </summary>
    class ThermalSetting : IThermalSetting
    {
        public bool Status { get; set; }
        public ThermalAuthenticationMode AuthenticationMode { get; set; }
        public int ThresholdTemperature { get; set; }
        public bool SendWiegand { get; set; }
        public bool DuressStatus { get; set; }
        public bool DisplayTemperature { get; set; }
        public TemperatureUnit TemperatureUnit { get; set; }

        public bool CaptureImageOnEBT { get; set; }
        public string EBTDisplayMessage { get; set; }
        public int EBTDisplayMessageTime { get; set; }

        public bool IsSecondTrial { get; set; }
        public int SecondTrialWaitTime { get; set; }
        public string SecondTrialDisplayMessage { get; set; }
        public int SecondTrialDisplayMessageTime { get; set; }

        public bool EnableVisitorScreening { get; set; }
        public string VisitorScreeningMessage { get; set; }
        public int VisitorScreeningMessageDisplayTime { get; set; }
        public string VisitorScreeningMessageDisplayOnEBT { get; set; }
        public bool ThermalOnVoIPCall { get; set; }
        public bool TemperatureLogging { get; set; }
        public ThermalCameraSensitivity ThermalCameraSensitivity { get; set; }
        public bool OpenDoorForVisitor { get; set; }
        public static byte[] Serialize(IThermalSetting obj)
        {
            using (var ms = new MemoryStream())
            {

                using (var bw = new BinaryWriter(ms))
                {
                    // Records go out in a fixed order that differs from the property order; only
                    // the tag identifies a record, so reordering these lines does not change what
                    // Deserialize produces.
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.Status, obj.Status);

                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.DuressStatus, obj.DuressStatus);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.SendWiegand, obj.SendWiegand);
                    // The threshold is sent as a full int and read back with BitConverter.ToInt32,
                    // so negative and large values round-trip, unlike the display times below,
                    // which are narrowed to a byte.
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.TresholdTemperature, obj.ThresholdTemperature);
                    // AuthenticationMode and ThermalCameraSensitivity travel as int and are
                    // matched by ToInt32 on the reading side; TemperatureUnit travels as a byte
                    // and is matched by payload[0].
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.AuthenticatinMode, (int)obj.AuthenticationMode);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.DisplayTemperature, obj.DisplayTemperature);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.TemperatureUnit, (byte)obj.TemperatureUnit);

                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.CaptureImageOnEBT, obj.CaptureImageOnEBT);
                    // Messages come back through Encoding.UTF8, so the string overload of WriteTLV
                    // must encode them as UTF-8 for the text to survive the round trip.
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.EBTDisplayMessage, obj.EBTDisplayMessage);
                    // Only the low byte of the time is written, so values 0 to 255 come back
                    // unchanged, while 300 is sent as 44 and read back as 44.
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.EBTDisplayMessageTime, (byte)obj.EBTDisplayMessageTime);

                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.IsSecondTrial, obj.IsSecondTrial);
                    // The same one-byte range applies to the wait time and to the other two
                    // display times.
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.SecondTrialWaitTime, (byte)obj.SecondTrialWaitTime);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.SecondTrialDisplayMessage, obj.SecondTrialDisplayMessage);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.SecondTrialDisplayMessageTime, (byte)obj.SecondTrialDisplayMessageTime);

                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.EnableVisitorScreening, obj.EnableVisitorScreening);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.VisitorScreeningMessage, obj.VisitorScreeningMessage);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.VisitorScreeningMessageDisplayTime, (byte)obj.VisitorScreeningMessageDisplayTime);

                    // VisitorScreeningMessageDisplayOnEBT is a string, so it is written and read
                    // as text like the other messages.
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.VisitorScreeningMessageDisplayOnEBT, obj.VisitorScreeningMessageDisplayOnEBT);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.ThermalCameraSensitivity, (int)obj.ThermalCameraSensitivity);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.TemperatureLogging, obj.TemperatureLogging);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.ThermalOnVoIPCall, obj.ThermalOnVoIPCall);
                    TLVSerializer.WriteTLV(bw, (byte)ThermalPropertyTag.OpenDoorForVisitor, obj.OpenDoorForVisitor);

                }
                return ms.ToArray();
            }
        }

        public static IThermalSetting Deserialize(byte[] buffer)
        {
            var result = new ThermalSetting();
            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    // An empty buffer returns all defaults: flags false, numbers zero, strings
                    // null and enums at their zero value; a repeated tag keeps the last record.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        // The payload is consumed before the tag is examined, so unknown tags fall
                        // to the default case and the next pass starts on a fresh record.
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);

                        switch ((ThermalPropertyTag)tag)
                        {
                            case ThermalPropertyTag.Status:
                                // BitConverter.ToBoolean treats any nonzero first byte as true and
                                // throws on an empty payload.
                                result.Status = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.AuthenticatinMode:
                                // ToInt32 needs at least four payload bytes and reads them in the
                                // machine's byte order; any int is accepted, including values with
                                // no named member.
                                result.AuthenticationMode = (ThermalAuthenticationMode)BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalPropertyTag.TresholdTemperature:
                                result.ThresholdTemperature = BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalPropertyTag.SendWiegand:
                                result.SendWiegand = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.DuressStatus:
                                result.DuressStatus = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.DisplayTemperature:
                                result.DisplayTemperature = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.TemperatureUnit:
                                // The unit was written as a single byte, so the first payload byte
                                // holds the whole value; an empty payload throws.
                                result.TemperatureUnit = (TemperatureUnit)payload[0];
                                break;
                            case ThermalPropertyTag.CaptureImageOnEBT:
                                result.CaptureImageOnEBT = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.EBTDisplayMessage:
                                // The whole payload is decoded as UTF-8; an empty payload gives an
                                // empty string, not null.
                                result.EBTDisplayMessage = Encoding.UTF8.GetString(payload);
                                break;
                            case ThermalPropertyTag.EBTDisplayMessageTime:
                                // The byte widens back to int, so the result is always 0 to 255.
                                result.EBTDisplayMessageTime = payload[0];
                                break;
                            case ThermalPropertyTag.IsSecondTrial:
                                result.IsSecondTrial = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.SecondTrialWaitTime:
                                result.SecondTrialWaitTime = payload[0];
                                break;
                            case ThermalPropertyTag.SecondTrialDisplayMessage:
                                result.SecondTrialDisplayMessage = Encoding.UTF8.GetString(payload);
                                break;
                            case ThermalPropertyTag.SecondTrialDisplayMessageTime:
                                result.SecondTrialDisplayMessageTime = payload[0];
                                break;
                            case ThermalPropertyTag.EnableVisitorScreening:
                                result.EnableVisitorScreening = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.VisitorScreeningMessage:
                                result.VisitorScreeningMessage = Encoding.UTF8.GetString(payload);
                                break;
                            case ThermalPropertyTag.VisitorScreeningMessageDisplayTime:
                                result.VisitorScreeningMessageDisplayTime = payload[0];
                                break;
                            case ThermalPropertyTag.VisitorScreeningMessageDisplayOnEBT:
                                result.VisitorScreeningMessageDisplayOnEBT = Encoding.UTF8.GetString(payload);
                                break;
                            case ThermalPropertyTag.ThermalCameraSensitivity:
                                result.ThermalCameraSensitivity = (ThermalCameraSensitivity)BitConverter.ToInt32(payload, 0);
                                break;
                            case ThermalPropertyTag.TemperatureLogging:
                                result.TemperatureLogging = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.ThermalOnVoIPCall:
                                result.ThermalOnVoIPCall = BitConverter.ToBoolean(payload, 0);
                                break;
                            case ThermalPropertyTag.OpenDoorForVisitor:
                                result.OpenDoorForVisitor = BitConverter.ToBoolean(payload, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
