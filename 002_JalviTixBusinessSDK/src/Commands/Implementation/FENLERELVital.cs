/*
 * Converts vital-sign screening settings to and from tag-length-payload records via TLVSerializer,
 * with two repeating parts nested inside. Serialize writes the scalar settings in a fixed order.
 * It encodes each vital-sign option and each user declaration as its own record stream through
 * Serialize_VitalSigns and Serialize_UserDeclarations, then embeds every resulting byte array as
 * the payload of a main-tag record. Deserialize reads records until the buffer ends and decodes
 * scalars in place. It hands each main-tag payload to Deserialize_VitalSign or
 * Deserialize_UserDeclaration and appends the result to the matching list.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Holds the settings as plain auto-properties. The static methods below do all the encoding;
    /// they take and return the interface and read no state of their own instance.
    /// </summary>
    internal class FENLERELVital : IIXMVital
    {
        public bool Status { get; set; }
        public IXMVitalAuthenticationMode AuthenticationMode { get; set; }
        public bool Wiegand { get; set; }
        public bool DuressStatus { get; set; }
        public bool CaptureImage { get; set; }
        /// <summary>
        /// Stays null until it is set or until Deserialize meets a vital-sign record. Serialize
        /// treats null and empty alike and writes no records for either.
        /// </summary>
        public List<IVitalSignOption> VitalSigns { get; set; }
        public MeasureMode MeasureMode { get; set; }
        public int QRCodeTimeDuration { get; set; }
        public bool DataLogging { get; set; }
        public bool DisplayResultOnScreen { get; set; }
        public int CalculationTimeout { get; set; }
        public bool EnableUserDeclaration { get; set; }
        /// <summary>
        /// Null and empty behave as for VitalSigns. This list also decides whether
        /// EnableUserDeclaration is written at all, as described in Serialize.
        /// </summary>
        public List<IUserDeclaration> UserDeclarations { get; set; }
        public string NotInRangeMessage { get; set; }
        public byte NotInRangeMsgTimeout { get; set; }
        public bool VisitorMode { get; set; }
        public string CustomMsgForVisitor { get; set; }
        public byte CustomMsgTimeout { get; set; }
        public string NotInRangeForVisitor { get; set; }
        public string RemoveMaskWarningMsg { get; set; }
        public byte RemoveMaskWarningMsgTimeout { get; set; }
        public AdvancedAuthenticationMode AdvancedAuthenticationMode { get; set; }
        /// <summary>
        /// Parses one nested payload produced by Serialize_VitalSigns, so the buffer holds only
        /// that option's records and the loop reads to its end. Tags other than the three listed
        /// are read and dropped. Missing tags leave the enum default and zero thresholds.
        /// </summary>
        public static IVitalSignOption Deserialize_VitalSign(byte[] buffer)
        {
            IVitalSignOption vitalSignOption = new VitalSignOption();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader binaryReader = new BinaryReader(ms))
                {
                    while (binaryReader.BaseStream.Length != binaryReader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(binaryReader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(binaryReader);
                        var payload = TLVSerializer.ReadPayLoad(binaryReader, payloadLength);
                        switch ((IXMVitalPropertyTag)tag)
                        {
                            // The stored int is cast straight to the enum, so a number with no
                            // matching member is kept rather than rejected.
                            case IXMVitalPropertyTag.VitalSign: vitalSignOption.VitalSign = (VitalSignData)(System.BitConverter.ToInt32(payload,0)); break;
                            case IXMVitalPropertyTag.MinThreshold: vitalSignOption.MinThreshold = (System.BitConverter.ToInt32(payload, 0)); break;
                            case IXMVitalPropertyTag.MaxThreshold: vitalSignOption.MaxThreshold = (System.BitConverter.ToInt32(payload, 0)); break;
                        }
                    }
                }
                return vitalSignOption;
            }
        }
        /// <summary>
        /// Parses one nested declaration with the same read-until-end loop. An empty Question
        /// payload gives an empty string. Answer needs at least one byte, and a nonzero byte means
        /// true.
        /// </summary>
        public static IUserDeclaration Deserialize_UserDeclaration(byte[] buffer)
        {
            IUserDeclaration userDeclaration = new UserDeclaration();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader binaryReader = new BinaryReader(ms))
                {
                    while (binaryReader.BaseStream.Length != binaryReader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(binaryReader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(binaryReader);
                        var payload = TLVSerializer.ReadPayLoad(binaryReader, payloadLength);
                        switch ((IXMVitalPropertyTag)tag)
                        {
                            case IXMVitalPropertyTag.Question: userDeclaration.Question = Encoding.UTF8.GetString(payload); ; break;
                            case IXMVitalPropertyTag.Answer: userDeclaration.Answer = (System.BitConverter.ToBoolean(payload, 0)); break;

                        }
                    }
                }
                return userDeclaration;
            }
        }
        /// <summary>
        /// Builds a fresh object, so tags missing from the buffer leave their defaults, and an
        /// empty buffer yields all defaults with both lists null. Repeated scalar tags overwrite
        /// earlier values, while repeated main tags accumulate list entries.
        /// </summary>
        public static IIXMVital Deserialize(byte[] buffer)
        {
            IIXMVital vitalSetting = new FENLERELVital();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader binaryReader = new BinaryReader(ms))
                {
                    while (binaryReader.BaseStream.Length != binaryReader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(binaryReader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(binaryReader);
                        // The payload is consumed before the switch, so a record whose tag has no
                        // case is skipped without losing position in the stream.
                        var payload = TLVSerializer.ReadPayLoad(binaryReader, payloadLength);
                        switch ((IXMVitalPropertyTag)tag)
                        {
                            case IXMVitalPropertyTag.Status: vitalSetting.Status = (System.BitConverter.ToBoolean(payload, 0)); break;
                            case IXMVitalPropertyTag.AuthenticationMode: vitalSetting.AuthenticationMode = (IXMVitalAuthenticationMode)(System.BitConverter.ToInt32(payload, 0)); break;
                            case IXMVitalPropertyTag.Wiegand: vitalSetting.Wiegand = (System.BitConverter.ToBoolean(payload, 0)); break;
                            case IXMVitalPropertyTag.DuressStatus: vitalSetting.DuressStatus = (System.BitConverter.ToBoolean(payload, 0)); break;
                            case IXMVitalPropertyTag.CaptureImage: vitalSetting.CaptureImage = (System.BitConverter.ToBoolean(payload, 0)); break;
                            case IXMVitalPropertyTag.VitalSignsMainTag:
                                // The list is created on the first vital-sign record; with none in
                                // the buffer it stays null, so an empty list that was serialized
                                // comes back as null. For example, two options written give two
                                // VitalSignsMainTag records, which rebuild a list of two in the
                                // same order.
                                if (vitalSetting.VitalSigns == null)
                                    vitalSetting.VitalSigns = new List<IVitalSignOption>();
                                vitalSetting.VitalSigns.Add(Deserialize_VitalSign(payload));
                                break;
                            case IXMVitalPropertyTag.MeasureMode: vitalSetting.MeasureMode = (MeasureMode)(System.BitConverter.ToInt32(payload, 0)); break;
                            case IXMVitalPropertyTag.QRCodeTimeDuration: vitalSetting.QRCodeTimeDuration = (System.BitConverter.ToInt32(payload, 0)); break;
                            case IXMVitalPropertyTag.DataLogging: vitalSetting.DataLogging = (System.BitConverter.ToBoolean(payload, 0)); break;
                            case IXMVitalPropertyTag.DisplayResultOnScreen: vitalSetting.DisplayResultOnScreen = (System.BitConverter.ToBoolean(payload, 0)); break;
                            case IXMVitalPropertyTag.CalculationTimeout: vitalSetting.CalculationTimeout = (System.BitConverter.ToInt32(payload, 0)); break;
                            // This tag appears only when Serialize had declarations to send. A
                            // buffer without declarations therefore leaves EnableUserDeclaration
                            // false.
                            case IXMVitalPropertyTag.UserDeclaration: vitalSetting.EnableUserDeclaration = (System.BitConverter.ToBoolean(payload, 0)); break;
                            case IXMVitalPropertyTag.UserDeclarationsMainTag:
                                if (vitalSetting.UserDeclarations == null)
                                    vitalSetting.UserDeclarations = new List<IUserDeclaration>();
                                vitalSetting.UserDeclarations.Add(Deserialize_UserDeclaration(payload));
                                break;
                            case IXMVitalPropertyTag.NotInRangeMessage: vitalSetting.NotInRangeMessage = Encoding.UTF8.GetString(payload); break;
                            // The byte timeouts use only the first payload byte, which gives a
                            // range of 0 to 255.
                            case IXMVitalPropertyTag.NotInRangeMsgTimeout: vitalSetting.NotInRangeMsgTimeout = (payload[0]); break;
                            case IXMVitalPropertyTag.VisitorMode: vitalSetting.VisitorMode = (System.BitConverter.ToBoolean(payload, 0)); break;
                            case IXMVitalPropertyTag.CustomMsgForVisitor: vitalSetting.CustomMsgForVisitor = Encoding.UTF8.GetString(payload); break;
                            case IXMVitalPropertyTag.CustomMsgTimeout: vitalSetting.CustomMsgTimeout = (payload[0]); break;
                            case IXMVitalPropertyTag.NotInRangeForVisitor: vitalSetting.NotInRangeForVisitor = Encoding.UTF8.GetString(payload); break;
                            case IXMVitalPropertyTag.RemoveMaskWarningMsg: vitalSetting.RemoveMaskWarningMsg = Encoding.UTF8.GetString(payload); break;
                            case IXMVitalPropertyTag.RemoveMaskWarningMsgTimeout: vitalSetting.RemoveMaskWarningMsgTimeout = (payload[0]); break;
                            // Like every int and enum field here, this needs four payload bytes,
                            // read in the machine's byte order.
                            case IXMVitalPropertyTag.AdvancedAuthenticationMode: vitalSetting.AdvancedAuthenticationMode = (AdvancedAuthenticationMode)(System.BitConverter.ToInt32(payload, 0)); break;

                        }
                    }
                }
                return vitalSetting;
            }
        }
        /// <summary>
        /// Writes exactly three records in order: the enum as an int, then the minimum and maximum
        /// thresholds. The result is returned as a separate buffer because the caller embeds it
        /// whole as one payload in the outer stream.
        /// </summary>
        public static byte[] Serialize_VitalSigns(IVitalSignOption vitalOption)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.VitalSign, (int)vitalOption.VitalSign);
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.MinThreshold, vitalOption.MinThreshold);
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.MaxThreshold, vitalOption.MaxThreshold);
                }
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Writes Question, then Answer, as the nested payload for one declaration.
        /// </summary>
        public static byte[] Serialize_UserDeclarations(IUserDeclaration declaration)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.Question, declaration.Question);
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.Answer, declaration.Answer);
                }
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Enums are written as their int values and read back with ToInt32 and a cast. A new field
        /// therefore needs a matching write here and a case in Deserialize under the same tag.
        /// </summary>
        public static byte[] Serialize(IIXMVital vitalSetting)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.Status, vitalSetting.Status);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.AuthenticationMode, (int)vitalSetting.AuthenticationMode);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.Wiegand, vitalSetting.Wiegand);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.DuressStatus, vitalSetting.DuressStatus);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.CaptureImage, vitalSetting.CaptureImage);

                    // Each option is serialized separately and wrapped in its own
                    // VitalSignsMainTag record rather than one record for the whole list, so the
                    // reader sees one tag per element. For example, three options give three
                    // records with that tag, one after another.
                    if (vitalSetting.VitalSigns != null && vitalSetting.VitalSigns.Count > 0)
                    {
                        foreach (var item in vitalSetting.VitalSigns)
                        {
                            byte[] buffer = Serialize_VitalSigns(item);
                            TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.VitalSignsMainTag, buffer);
                        }
                    }
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.MeasureMode, (int)vitalSetting.MeasureMode);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.QRCodeTimeDuration, vitalSetting.QRCodeTimeDuration);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.DataLogging, vitalSetting.DataLogging);
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.DisplayResultOnScreen, vitalSetting.DisplayResultOnScreen);
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.CalculationTimeout, vitalSetting.CalculationTimeout);

                    if (vitalSetting.UserDeclarations!=null&& vitalSetting.UserDeclarations.Count>0)
                    {
                        // The enable flag is written only inside this block. EnableUserDeclaration
                        // set to true with a null or empty list is therefore not transmitted and
                        // reads back as false.
                        TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.UserDeclaration, vitalSetting.EnableUserDeclaration);

                        foreach (var item in vitalSetting.UserDeclarations)
                        {
                            byte[] buffer = Serialize_UserDeclarations(item);
                            TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.UserDeclarationsMainTag, buffer);
                        }
                    }

                    // String fields are passed to WriteTLV as they stand; Deserialize decodes them
                    // as UTF-8.
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.NotInRangeMessage, vitalSetting.NotInRangeMessage);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.NotInRangeMsgTimeout, vitalSetting.NotInRangeMsgTimeout);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.VisitorMode, vitalSetting.VisitorMode);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.CustomMsgForVisitor, vitalSetting.CustomMsgForVisitor);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.CustomMsgTimeout, vitalSetting.CustomMsgTimeout);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.NotInRangeForVisitor, vitalSetting.NotInRangeForVisitor);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.RemoveMaskWarningMsg, vitalSetting.RemoveMaskWarningMsg);

                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.RemoveMaskWarningMsgTimeout, vitalSetting.RemoveMaskWarningMsgTimeout);

                    // This is the last record. The writer's using block ends next, flushing it
                    // before ToArray reads the buffer.
                    TLVSerializer.WriteTLV(bw, (byte)IXMVitalPropertyTag.AdvancedAuthenticationMode, (int)vitalSetting.AdvancedAuthenticationMode);

                }
                return ms.ToArray();
            }
        }
    }
}
