using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Table name TBL_TIMELOG
    /// </summary>
    internal class TransactionLog : ITransactionLog
    {
        /// <summary>
        /// ID field int
        /// Gets or sets the device tran log id.
        /// </summary>
        /// <value>
        /// The device tran log id.
        /// </value>
        public int DeviceTranLogId
        {
            get;
            set;
        }

        /// <summary>
        /// DATE_TIME field datetime
        /// Gets or sets the date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        public DateTime Date
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public string Time
        {
            get;
            set;
        }

        /// <summary>
        /// MODE_FUNCTION_KEY field int
        /// Gets or sets the event.
        /// </summary>
        /// <value>
        /// The event.
        /// </value>
        public TransactionLogEvent Event
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the event.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        public TransactionLogEventType EventType
        {
            get;
            set;
        }

        /// <summary>
        /// MEMBER_ID field char (16)
        /// Gets or sets the user id.
        /// </summary>
        /// <value>
        /// The user id.
        /// </value>
        public string UserId
        {
            get;
            set;
        }

        /// <summary>
        /// FIRST_NAME field VARCHAR (35)
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// CATEGORY field int
        /// Gets or sets the type of the user.
        /// </summary>
        /// <value>
        /// The type of the user.
        /// </value>
        public int UserType
        {
            get;
            set;
        }

        /// <summary>
        /// FIRSTTEMPLATEUSED field int
        /// Gets or sets the index of the template.
        /// </summary>
        /// <value>
        /// The index of the template.
        /// </value>
        public int TemplateIndex
        {
            get;
            set;
        }

        /// <summary>
        /// ERROR_MESSAGE field int
        /// Gets or sets the error message code.
        /// </summary>
        /// <value>
        /// The error message code.
        /// </value>
        public int ErrorMsgCode
        {
            get;
            set;
        }

        /// <summary>
        /// METHOD field int
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public int Port
        {
            get;
            set;
        }

        /// <summary>
        /// FINGERQUALITY field int
        /// Gets or sets the quality.
        /// </summary>
        /// <value>
        /// The quality.
        /// </value>
        public int FingerQuality
        {
            get;
            set;
        }

        /// <summary>
        /// FKEY field int
        /// Gets or sets the f key.
        /// </summary>
        /// <value>
        /// The f key.
        /// </value>
        public int FKey
        {
            get;
            set;
        }

        /// <summary>
        /// JOBCODE field varchar
        /// Gets or sets the job code.
        /// </summary>
        /// <value>
        /// The job code.
        /// </value>
        public int JobCode
        {
            get;
            set;
        }

        /// <summary>
        /// RESERVEDFIELD field int which is actually an event type Enum
        /// -2 - Verification Failed
        /// -1 - Is Device R610 Or not
        /// 0  - General
        /// 1  - Identification Successful
        /// 2  - Verification Successful
        /// Gets or sets the reserved field1 used for internal purpose.
        /// </summary>
        /// <value>
        /// The reserved field1.
        /// </value>
        public TransactionLogReserveField1 ReservedField1
        {
            get;
            set;
        }

        /// <summary>
        /// RESERVEDFIELD2 field int
        /// - Used to store messages which will get displayed as instruction to user.
        /// Gets or sets the reserved field2.
        /// </summary>
        /// <value>
        /// The reserved field2.
        /// </value>
        public int ReservedField2
        {
            get;
            set;
        }

        /// <summary>
        /// LAST_NAME field VARCHAR (35)
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        public string LastName
        {
            get;
            set;
        }

        /// <summary>
        /// CMTS field int
        /// Gets or sets the media flag.
        /// </summary>
        /// <value>
        /// The media flag.
        /// </value>
        public int MediaFlag
        {
            get;
            set;
        }

        /// <summary>
        /// IsMediaDownloaded field bool false . its set in controller if data comes with Media Info
        /// Gets or sets the media flag.
        /// </summary>
        /// <value>
        /// The media flag.
        /// </value>
        public bool IsMediaDownloaded
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the schedule id.
        /// </summary>
        /// <value>
        /// The schedule id.
        /// </value>
        public int ScheduleId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the shift id.
        /// </summary>
        /// <value>
        /// The shift id.
        /// </value>
        public int ShiftId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the device mode.
        /// </summary>
        /// <value>
        /// The device mode.
        /// </value>
        public int DeviceMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the card id.
        /// </summary>
        /// <value>
        /// The card id.
        /// </value>
        public string CardId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the mask status.
        /// </summary>
        /// <value>
        /// The mask status.
        /// </value>
        public MaskStatus MaskStatus
        {
            get;
            set;
        }

        /// <summary>
        /// HeartRate field <int>
        /// Gets or sets the Heart Rate.
        /// </summary>
        /// <value>
        /// The Heart Rate.
        /// </value>
        public int? HeartRate 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Oxygen field <int>
        /// Gets or sets the Oxygen.
        /// </summary>
        /// <value>
        /// The Oxygen.
        /// </value>
        public int? Oxygen
        {
            get;
            set;
        }

        /// <summary>
        /// Respiration field <int>
        /// Gets or sets the Respiration.
        /// </summary>
        /// <value>
        /// The Respiration.
        /// </value>
        public int? Respiration
        {
            get;
            set;
        }

        /// <summary>
        /// StressLevel field <int>
        /// Gets or sets the StressLevel.
        /// </summary>
        /// <value>
        /// The StressLevel.
        /// </value>
        public int? StressLevel
        {
            get;
            set;
        }

        /// <summary>
        /// SDNN field <int>
        /// Gets or sets the SDNN.
        /// </summary>
        /// <value>
        /// The SDNN.
        /// </value>
        public int? SDNN
        {
            get;
            set;
        }

        /// <summary>
        /// Attestation field <List>
        /// Gets or sets the AttestationQuestion.
        /// </summary>
        /// <value>
        /// The AttestationQuestion.
        /// </value>
        public List<ITLogAttestationData> AttestationQuestion
        { 
            get; 
            set; 
        }

        /// <summary>
        /// VitalStatus field <int>
        /// Gets or sets the VitalStatus.
        /// </summary>
        /// <value>
        /// The VitalStatus.
        /// </value>
        public VitalStatus VitalStatus
        {
            get;
            set;
        }

        /// <summary>
        /// AttestationStatus field <int>
        /// Gets or sets the AttestationStatus.
        /// </summary>
        /// <value>
        /// The AttestationStatus.
        /// </value>
        public AttestationStatus AttestationStatus
        {
            get;
            set;
        }

        /// <summary>
        /// EBTThermal field <int>
        /// Gets and set the EBTThermal Value
        /// </summary>
        public int EBTThermal 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// InvalidAttestationQuestions field
        /// Gets or sets the InvalidAttestationQuestions
        /// </summary>
        public int InvalidAttestationQuestions
        {
            get; set;
        }

        /// <summary>
        /// InvalidVital field
        /// Gets or sets the InvalidVital
        /// </summary>
        public int InvalidVital
        {
            get; set;
        }

        /// <summary>
        /// TimeZoneOffset field in min <long>
        /// TransactionLogPropertyTag.TimeZoneOffset used to get the time along with the InOutTime property.
        /// </summary>
        /// <value>
        /// Gets or sets the TimeZoneOffset.
        /// </value>
        public long TimeZoneOffset
        {
            get;
            set;
        }

        #region Serialization and Desrialization

        /// <summary>
        /// Writes the log fields in a fixed order. CardId, attestation answers, EBTThermal,
        /// InvalidVital and InvalidAttestationQuestions are not written, although Deserialize
        /// accepts them.
        /// </summary>
        public static byte[] Serialize(ITransactionLog obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.DeviceTranLogId, obj.DeviceTranLogId);
                    TLVSerializer.WriteTLV<DateTime>(writer, (byte)TransactionLogPropertyTag.Date, obj.Date);
                    TLVSerializer.WriteTLV<String>(writer, (byte)TransactionLogPropertyTag.Time, obj.Time);
                    // Event, EventType and DeviceMode are written as uint, and the reader takes
                    // them back with ToUInt32 or ToInt32 over the same 4 bytes.
                    TLVSerializer.WriteTLV<uint>(writer, (byte)TransactionLogPropertyTag.Event, (uint)obj.Event);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)TransactionLogPropertyTag.EventType, (uint)obj.EventType);
                    TLVSerializer.WriteTLV<string>(writer, (byte)TransactionLogPropertyTag.UserId, obj.UserId);
                    TLVSerializer.WriteTLV<string>(writer, (byte)TransactionLogPropertyTag.UserName, obj.UserName);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.UserType, obj.UserType);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.TemplateIndex, obj.TemplateIndex);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.ErrorMsgCode, obj.ErrorMsgCode);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.Port, obj.Port);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.FingerQuality, obj.FingerQuality);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.FKey, obj.FKey);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.JobCode, obj.JobCode);
                    // The enum is passed as its own type, so its encoding is left to
                    // TLVSerializer.
                    TLVSerializer.WriteTLV<TransactionLogReserveField1>(writer, (byte)TransactionLogPropertyTag.ReservedField1, obj.ReservedField1);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.ReservedField2, obj.ReservedField2);
                    TLVSerializer.WriteTLV<String>(writer, (byte)TransactionLogPropertyTag.LastName, obj.LastName);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.MediaFlag, obj.MediaFlag);                    
                    
                    TLVSerializer.WriteTLV<uint>(writer, (byte)TransactionLogPropertyTag.DeviceMode, (uint)obj.DeviceMode);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.ShiftId, obj.ShiftId);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.ScheduleId, obj.ScheduleId);                    
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.MaskStatus, (int)obj.MaskStatus);
                    // HeartRate through SDNN are written only when they hold values, so a missing
                    // vital leaves its tag out and reads back as null.
                    if (obj.HeartRate.HasValue) TLVSerializer.WriteTLV<uint>(writer, (byte)TransactionLogPropertyTag.HeartRate, (uint)obj.HeartRate.Value);
                    if (obj.Oxygen.HasValue) TLVSerializer.WriteTLV<uint>(writer, (byte)TransactionLogPropertyTag.Oxygen, (uint)obj.Oxygen.Value);
                    if (obj.Respiration.HasValue) TLVSerializer.WriteTLV<uint>(writer, (byte)TransactionLogPropertyTag.Respiration, (uint)obj.Respiration.Value);
                    if (obj.StressLevel.HasValue) TLVSerializer.WriteTLV<uint>(writer, (byte)TransactionLogPropertyTag.StressLevel, (uint)obj.StressLevel.Value);
                    if (obj.SDNN.HasValue) TLVSerializer.WriteTLV<uint>(writer, (byte)TransactionLogPropertyTag.SDNN, (uint)obj.SDNN.Value);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.VitalStatus, (int)obj.VitalStatus);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogPropertyTag.AttestationStatus, (int)obj.AttestationStatus);
                    // The offset is written as an 8-byte long, in minutes.
                    TLVSerializer.WriteTLV<long>(writer, (byte)TransactionLogPropertyTag.TimeZoneOffset, obj.TimeZoneOffset);
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Serializes one attestation question as a Question string tag followed by an Answer bool
        /// tag.
        /// </summary>
        public static byte[] Serialize_AQXML(IQuestionWithAnswer questionWithAnswer)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<String>(writer, (byte)TransactionLogPropertyTag.Question, questionWithAnswer.Question);
                    TLVSerializer.WriteTLV<bool>(writer, (byte)TransactionLogPropertyTag.Answer, questionWithAnswer.Answer);
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Each tag is followed by its length and payload, and all are read before the switch so
        /// the stream stays aligned. The tag is cast without a defined-value check, so unmatched
        /// tags fall to the default case and are ignored.
        /// </summary>
        internal static ITransactionLog Deserialize(byte[] buffer)
        {
            ITransactionLog log = new TransactionLog();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        TransactionLogPropertyTag transactionLogPropertyTag = (TransactionLogPropertyTag)tag;
                        switch (transactionLogPropertyTag)
                        {
                            case TransactionLogPropertyTag.DeviceTranLogId:
                                log.DeviceTranLogId = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.Date:
                                log.Date = TLVSerializer.PrepareDateTimeValue(payLoad).Value;
                                break;
                            case TransactionLogPropertyTag.Time:
                                // The time payload is stored as text in "HH:mm:ss" form; for
                                // example, 7:05:09 becomes "07:05:09".
                                log.Time = TLVSerializer.PrepareTimeValue(payLoad).Value.ToString("HH:mm:ss");
                                break;
                            case TransactionLogPropertyTag.Event:
                                log.Event = (TransactionLogEvent)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.EventType:
                                log.EventType = (TransactionLogEventType)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.UserId:
                                // String fields are decoded as UTF-8 over the whole payload.
                                log.UserId = Encoding.UTF8.GetString(payLoad);
                                break;
                            case TransactionLogPropertyTag.UserName:
                                log.UserName = Encoding.UTF8.GetString(payLoad);
                                break;
                            case TransactionLogPropertyTag.UserType:
                                // Single-byte fields use only payload[0], so they hold 0 to 255
                                // whatever the payload length.
                                log.UserType = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.TemplateIndex:
                                log.TemplateIndex = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.ErrorMsgCode:
                                log.ErrorMsgCode = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.Port:
                                log.Port = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.FingerQuality:
                                log.FingerQuality = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.FKey:
                                log.FKey = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.JobCode:
                                log.JobCode = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.ReservedField1:
                                log.ReservedField1 = (TransactionLogReserveField1)BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.ReservedField2:
                                log.ReservedField2 = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.LastName:
                                log.LastName = Encoding.UTF8.GetString(payLoad);
                                break;
                            case TransactionLogPropertyTag.MediaFlag:
                                log.MediaFlag = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.ScheduleId:
                                log.ScheduleId = BitConverter.ToInt32(payLoad, 0); ;
                                break;
                            case TransactionLogPropertyTag.ShiftId:
                                log.ShiftId = BitConverter.ToInt32(payLoad, 0); ;
                                break;
                            case TransactionLogPropertyTag.DeviceMode:
                                log.DeviceMode = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.CardId:
                                log.CardId = Encoding.UTF8.GetString(payLoad);
                                break;
                            case TransactionLogPropertyTag.MaskStatus:
                                log.MaskStatus = (MaskStatus)BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.HeartRate:
                                log.HeartRate = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.Oxygen:
                                log.Oxygen = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.Respiration:
                                log.Respiration = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.StressLevel:
                                log.StressLevel = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.SDNN:
                                log.SDNN = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case TransactionLogPropertyTag.Attestation:
                                // The list is created only when the first Attestation tag arrives,
                                // so a log without one keeps AttestationQuestion null. Each
                                // further tag adds one entry.
                                if(log.AttestationQuestion == null)
                                {
                                    log.AttestationQuestion = new List<ITLogAttestationData>();
                                }
                                    // The payload is itself a nested TLV block holding one
                                    // question's fields.
                                    ITLogAttestationData attestationData = Deserialize_AQXML(payLoad);
                                    log.AttestationQuestion.Add(attestationData);
                                break;
                            case TransactionLogPropertyTag.VitalStatus:
                                log.VitalStatus = (VitalStatus)payLoad[0];
                                break;
                            case TransactionLogPropertyTag.AttestationStatus:
                                log.AttestationStatus = (AttestationStatus)payLoad[0];
                                break;
                            case TransactionLogPropertyTag.EBTThermal:
                                log.EBTThermal = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.InvalidVital:
                                log.InvalidVital = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.InvalidAttestationQuestions:
                                log.InvalidAttestationQuestions = payLoad[0];
                                break;
                            case TransactionLogPropertyTag.TimeZoneOffset:
                                // Reads the full 8 bytes, matching the long that Serialize writes.
                                log.TimeZoneOffset = BitConverter.ToInt64(payLoad, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }

            }
            return log;
        }
        /// <summary>
        /// Parses one nested attestation block. Only AQId and Answer are kept, and any other tag is
        /// consumed and dropped.
        /// </summary>
        public static ITLogAttestationData Deserialize_AQXML(byte[] buffer)
        {
                ITLogAttestationData questions = new TLogAttestationData();
                using (MemoryStream ms = new MemoryStream(buffer))
                {
                    using (BinaryReader reader = new BinaryReader(ms))
                    {
                        while (reader.BaseStream.Length != reader.BaseStream.Position)
                        {
                            byte tag = TLVSerializer.ReadTag(reader);
                            var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                            byte[] payLoad = TLVSerializer.ReadPayLoad(reader, payloadLength);
                            switch ((TransactionLogPropertyTag)tag)
                            {
                                case TransactionLogPropertyTag.AQId:
                                    questions.AQId = BitConverter.ToInt32(payLoad, 0);
                                    break;
                                case TransactionLogPropertyTag.Answer:
                                    questions.Answer = BitConverter.ToBoolean(payLoad, 0);                                    
                                    break;
                            }
                        }
                    }
                    return questions;
                }
            }

        /// <summary>
        /// Unwraps the outer container, where each Logs tag carries one complete log's TLV bytes.
        /// An empty buffer gives an empty list, and logs keep their stream order.
        /// </summary>
        public static ICollection<ITransactionLog> DeserializeCollection(byte[] buffer)
        {
            List<ITransactionLog> collection = new List<ITransactionLog>();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);

                        // Tags not defined in TransactionLogArgsPropertyTag are skipped by their
                        // length, so only known container tags are examined.
                        if (Enum.IsDefined(typeof(TransactionLogArgsPropertyTag), (int)tag))
                        {
                            switch ((TransactionLogArgsPropertyTag)tag)
                            {
                                case TransactionLogArgsPropertyTag.Log:
                                    var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                                    // The inner payload is parsed by Deserialize, so the same tag
                                    // rules apply to every log.
                                    ITransactionLog transactionLog = Deserialize(TLVSerializer.ReadPayLoad(reader, payloadLength));
                                    collection.Add(transactionLog);
                                    break;
                              default:
                                    var skip = TLVSerializer.ReadPayLoadLength(reader);
                                    reader.BaseStream.Position += skip;
                                    break;
                            }
                        }
                        else
                        {
                            var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position = reader.BaseStream.Position + payloadLength;
                        }
                    }
                }
            }
            return collection;
        }
        #endregion Serialization and Desrialization

    }
}
