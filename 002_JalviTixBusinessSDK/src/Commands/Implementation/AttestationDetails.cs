/*
 * Carries attestation settings (flags, modes, timeouts, custom messages and a list of
 * question-and-answer pairs) and converts them to and from a tagged binary buffer. Serialize
 * writes one entry per scalar setting in a fixed order, plus one QuestionsAnswerList entry per
 * question, each holding a nested buffer built by Serialize_QuestionWithAnswer. Deserialize loops
 * over tag, length and payload and decodes each payload by its tag. It hands every nested question
 * buffer to Deserialize_QuestionWithAnswer and appends the results in wire order.
 * Serialize_QuestionWithAnswerList emits the question entries on their own.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class AttestationDetails : IAttestationDetails
    {
        public bool Status
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null after Deserialize when the buffer has no question entries; the list is
        /// created on the first one.
        /// </summary>
        public List<IQuestionWithAnswer> QuestionsWithAnswer
        {
            get;
            set;
        }

        public bool Wiegand
        {
            get;
            set;
        }

        public bool DuressStatus
        {
            get;
            set;
        }

        public bool CaptureImage
        {
            get;
            set;
        }

        /// <summary>
        /// The three mode enums are written as integers and cast back from ToInt32, so a numeric
        /// value that names no enum member still round-trips unchanged.
        /// </summary>
        public AttestationAuthenticationMode Mode
        {
            get;
            set;
        }

        public AttestationMeasureMode MeasureMode
        {
            get;
            set;
        }
        public AttestationMode AQMode
        {
            get;
            set;
        }

        public int QRCodeValidTime { get; set; }

        public bool DataLogging { get; set; }

        public string CustomMsgForInvalidAttestation { get; set; }

        /// <summary>
        /// Both message timeouts are single bytes, covering 0 to 255, and are read back from the
        /// first payload byte.
        /// </summary>
        public byte CustomMsgForInvalidAttestationDisplayTimeout { get; set; }

        public bool AttestationOnAuthenticationFailOrVisitor { get; set; }

        public string CustomMsgForVisitor { get; set; }

        public byte CustomVisitorMsgTimeout { get; set; }

        public string CustomMsgForVisitorWithInvalidAttestation { get; set; }

        public int AttestationResponseTimeout { get; set; }

        /// <summary>
        /// Every scalar setting is written on each call, whatever its value. Only the question
        /// block depends on the list: a null or empty list writes nothing for it.
        /// </summary>
        public static byte[] Serialize(IAttestationDetails details)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.Status, details.Status);
                if (details.QuestionsWithAnswer != null)
                {
                    // Each question becomes its own nested buffer, written as the payload of one
                    // QuestionsAnswerList entry. This keeps the inner AQId, Question and Answer
                    // tags from mixing with the outer settings tags.
                    foreach (var question in details.QuestionsWithAnswer)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.QuestionsAnswerList, Serialize_QuestionWithAnswer(question));
                    }
                }
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.Wiegand, details.Wiegand);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.DuressStatus, details.DuressStatus);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.CaptureImage, details.CaptureImage);
                // The enums are widened to int to match the ToInt32 calls that Deserialize uses
                // for the Mode, MeasureMode and AQMode tags.
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.Mode, (int)details.Mode);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.MeasureMode, (int)details.MeasureMode);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.AQMode, (int)details.AQMode);

                // QRCodeValidTime and AttestationResponseTimeout are ints read back with ToInt32,
                // while DataLogging is a boolean read from the first payload byte.
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.QRCodeValidTime, details.QRCodeValidTime);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.DataLogging, details.DataLogging);

                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.CustomMsgForInvalidAttestation, details.CustomMsgForInvalidAttestation);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.CustomMsgForInvalidAttestationDisplayTimeout , details.CustomMsgForInvalidAttestationDisplayTimeout );
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.AttestationOnAuthenticationFailOrVisitor, details.AttestationOnAuthenticationFailOrVisitor);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.CustomMsgForVisitor, details.CustomMsgForVisitor);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.CustomVisitorMsgTimeout, details.CustomVisitorMsgTimeout);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.CustomMsgForVisitorWithInvalidAttestation , details.CustomMsgForVisitorWithInvalidAttestation );
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.AttestationResponseTimeout, details.AttestationResponseTimeout);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Produces the same question entries that Serialize writes inside its full buffer, without
        /// any scalar settings. Deserialize on this output yields an object whose only filled
        /// member is QuestionsWithAnswer, with every other member at its default. A null list gives
        /// an empty array.
        /// </summary>
        public static byte[] Serialize_QuestionWithAnswerList(List<IQuestionWithAnswer> details)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                if (details != null)
                {
                    foreach (var question in details)
                    {
                        TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.QuestionsAnswerList, Serialize_QuestionWithAnswer(question));
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the id, text and answer of one question in that order;
        /// Deserialize_QuestionWithAnswer accepts them in any order.
        /// </summary>
        public static byte[] Serialize_QuestionWithAnswer(IQuestionWithAnswer questionWithAnswer)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.AQId, questionWithAnswer.AQId);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.Question, questionWithAnswer.Question);
                TLVSerializer.WriteTLV(writer, (byte)AttestationSettingPropertyTag.Answer, questionWithAnswer.Answer);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Unknown tags fall through the switch and are ignored once their payload is read. A
        /// repeated scalar tag overwrites the earlier value, while each QuestionsAnswerList entry
        /// adds one more question.
        /// </summary>
        public static IAttestationDetails Deserialize(byte[] buffer)
        {
            IAttestationDetails target = new AttestationDetails();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                // The loop stops exactly at the end of the buffer. An empty buffer returns an
                // object with all defaults and QuestionsWithAnswer null.
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);
                    int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                    switch ((AttestationSettingPropertyTag)tag)
                    {
                        case AttestationSettingPropertyTag.Status:
                            // BitConverter.ToBoolean reads only the first payload byte, and any
                            // non-zero value means true. An empty payload throws
                            // ArgumentOutOfRangeException.
                            target.Status = BitConverter.ToBoolean(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.QuestionsAnswerList:
                            if (target.QuestionsWithAnswer == null) { target.QuestionsWithAnswer = new List<IQuestionWithAnswer>(); }
                            target.QuestionsWithAnswer.Add(Deserialize_QuestionWithAnswer(payload));
                            break;
                        case AttestationSettingPropertyTag.Wiegand:
                            target.Wiegand = BitConverter.ToBoolean(payload,0);
                            break;
                        case AttestationSettingPropertyTag.DuressStatus:
                            target.DuressStatus = BitConverter.ToBoolean(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.CaptureImage:
                            target.CaptureImage = BitConverter.ToBoolean(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.Mode:
                            // ToInt32 needs at least four payload bytes. On a little-endian
                            // machine the bytes 02 00 00 00 give 2, which is cast to the enum
                            // member with that value.
                            target.Mode = (AttestationAuthenticationMode)BitConverter.ToInt32(payload,0);
                            break;
                        case AttestationSettingPropertyTag.MeasureMode:
                            target.MeasureMode = (AttestationMeasureMode)BitConverter.ToInt32(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.AQMode:
                            target.AQMode = (AttestationMode)BitConverter.ToInt32(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.QRCodeValidTime:
                            target.QRCodeValidTime = BitConverter.ToInt32(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.DataLogging:
                            target.DataLogging = BitConverter.ToBoolean(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.CustomMsgForInvalidAttestation:
                            // Text settings are decoded as UTF-8 from the whole payload; a
                            // zero-length payload gives an empty string, not null.
                            target.CustomMsgForInvalidAttestation = Encoding.UTF8.GetString(payload);
                            break;
                        case AttestationSettingPropertyTag.CustomMsgForInvalidAttestationDisplayTimeout:
                            // Only the first byte is taken, so a payload starting 0x0A sets 10. An
                            // empty payload throws IndexOutOfRangeException.
                            target.CustomMsgForInvalidAttestationDisplayTimeout = payload[0];
                            break;
                        case AttestationSettingPropertyTag.AttestationOnAuthenticationFailOrVisitor:
                            target.AttestationOnAuthenticationFailOrVisitor = BitConverter.ToBoolean(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.CustomMsgForVisitor:
                            target.CustomMsgForVisitor = Encoding.UTF8.GetString(payload);
                            break;
                        case AttestationSettingPropertyTag.CustomVisitorMsgTimeout:
                            target.CustomVisitorMsgTimeout = payload[0];
                            break;
                        case AttestationSettingPropertyTag.CustomMsgForVisitorWithInvalidAttestation:
                            target.CustomMsgForVisitorWithInvalidAttestation = Encoding.UTF8.GetString(payload);
                            break;
                        case AttestationSettingPropertyTag.AttestationResponseTimeout:
                            target.AttestationResponseTimeout = BitConverter.ToInt32(payload, 0);
                            break;
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// Builds one QuestionWithAnswer from a nested question buffer. Members whose tags are
        /// absent keep their defaults (AQId 0, Question null, Answer false), and any other tag met
        /// here is ignored.
        /// </summary>
        public static IQuestionWithAnswer Deserialize_QuestionWithAnswer(byte[] buffer)
        {
            IQuestionWithAnswer target = new QuestionWithAnswer();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);
                    int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                    switch ((AttestationSettingPropertyTag)tag)
                    {
                        case AttestationSettingPropertyTag.AQId:
                            // The nested id is decoded with ToInt32 and the answer with ToBoolean,
                            // following the same conventions as the outer settings.
                            target.AQId = BitConverter.ToInt32(payload, 0);
                            break;
                        case AttestationSettingPropertyTag.Question:
                            target.Question = Encoding.UTF8.GetString(payload);
                            break;
                        case AttestationSettingPropertyTag.Answer:
                            target.Answer = BitConverter.ToBoolean(payload, 0);
                            break;
                    }
                }
            }
            return target;
        }
    }
}
