/*
 * Drives device test and production-setup commands over a NetworkConnection. It triggers hardware
 * tests, reads the reset-button state and panel feedback, plays recorded audio, reads and stores
 * serial number, product type and secure code, relays smart-card APDU data, and reads RTC status.
 * Each public call builds one request packet, sends it, and reads one reply. Request payloads are
 * TLV records written by TLVSerializer under the tag constants below. Replies are either checked
 * only for presence, scanned TLV by TLV for one tag, or decoded by DeviceProductInfo. The static
 * serialize and deserialize helpers build and parse those TLV payloads without touching the
 * network.
 */
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;


namespace JalviTix.Business.SDK
{


    public class TestUtilityManager
    {

        #region FormalNotation

        /// <summary>
        /// Tag under which the requested test enum value is sent. RetrieveRTCStatus also reads its
        /// reply under this tag.
        /// </summary>
        const byte HardWareTestingTagId = 0x01;
        /// <summary>
        /// TLV tag for the playback duration in the audio request. Its value is written after the
        /// file name.
        /// </summary>
        const int AudioDuration = 0x0E;
        /// <summary>
        /// TLV tag for the audio file name, which is written first in the audio request.
        /// </summary>
        const int AudioFile = 0x04;
        /// <summary>
        /// Tag picked out of the panel-feedback reply. It has the same numeric value as
        /// ResetButtonTag and HardWareTestingTagId, and the command being answered decides what it
        /// means.
        /// </summary>
        const int PanelFeedbackTag = 0x01;
        const int ResetButtonTag = 0x01;
        /// <summary>
        /// Public, unlike the other tags, so code outside this class can name the tag the secure
        /// code travels under.
        /// </summary>
        public const int SecureCodeTag = 0x01;
        /// <summary>
        /// Tag for the password written after the secure code in a store request.
        /// </summary>
        const int SecureCodePasswordTag = 0x02;
        /// <summary>
        /// Request tag that wraps the raw APDU bytes sent to the device.
        /// </summary>
        const int SmartCardAPDUData = 0x23;
        /// <summary>
        /// Reply tag that SendSmartCardAPDUData looks for. Records with any other tag are read and
        /// skipped.
        /// </summary>
        const int SmartCardAPDUResponse = 0x24;
        #endregion

        #region Properties

        public NetworkConnection NetworkConnection { get; set; }
        /// <summary>
        /// Private and built in the constructor over the same NetworkConnection instance, so both
        /// managers address the same device.
        /// </summary>
        TransactionLogManager TransactionLogManager { get; set; }

        #endregion

        #region Constructor

        public TestUtilityManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
            TransactionLogManager = new TransactionLogManager(networkConnection);
        }

        #endregion

        #region PublicMethods

        public bool TestHardware(TestUitlityEnumeration enumValueForHardwareTest)
        {
            try
            {
                // The enum's integer value becomes one TLV record. The same request shape serves
                // several hardware actions; the operation type tells them apart: Store here,
                // Retrieve for reset-button and panel reads.
                byte[] payLoadData = TLVSerializer.WriteTLV((int)enumValueForHardwareTest, HardWareTestingTagId);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoadData, (ushort)TestUtilityCommandCode.HardwareTestingPerformCommand, (uint)OperationType.Store);
                NetworkConnection.SendData(dataPacket);
                var response = NetworkConnection.ReceiveData();
                // True whenever any reply with a non-null payload arrives, including an empty
                // payload. The reply's content is not inspected.
                return response != null && response.Payload != null;
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }

        }

        internal static byte[] SerializeMicrophone(string AudioFileName, uint PlayAudioDuration)
        {
            using (MemoryStream objMemoryStream = new MemoryStream())
            {
                using (BinaryWriter objBinarywriter = new BinaryWriter(objMemoryStream))
                {
                    // File name goes first and duration second. Both use the writer overloads for
                    // string and uint.
                    TLVSerializer.WriteTLV(objBinarywriter, AudioFile, AudioFileName);
                    TLVSerializer.WriteTLV(objBinarywriter, AudioDuration, PlayAudioDuration);
                }
                // ToArray runs after the writer is disposed, so everything written is flushed.
                // MemoryStream.ToArray still works once the stream is closed.
                return objMemoryStream.ToArray();
            }
        }

        internal static byte[] SerializeSmartCardAPDUCommand(byte[] smartCardAPDUData)
        {
            using (MemoryStream objMemoryStream = new MemoryStream())
            {
                using (BinaryWriter objBinarywriter = new BinaryWriter(objMemoryStream))
                {
                    // The APDU bytes are wrapped in a single TLV record and are not otherwise
                    // interpreted.
                    TLVSerializer.WriteTLV(objBinarywriter, SmartCardAPDUData, smartCardAPDUData);
                }
                return objMemoryStream.ToArray();
            }
        }

        public bool RecordedAudioFile(string audioFile, uint duration)
        {
            try
            {
                byte[] payLoadData = SerializeMicrophone(audioFile, duration);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoadData, (ushort)TestUtilityCommandCode.RecordedAudioFile, (uint)OperationType.Store);
                NetworkConnection.SendData(dataPacket);
                var response = NetworkConnection.ReceiveData();
                return response != null && response.Payload != null;
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }
        }
        public bool ResetButtonCommand(TestUitlityEnumeration enumValueForHardwareTest)
        {
            try
            {
                // Stays false unless the reply contains a ResetButtonTag record, so an empty reply
                // reports false.
                bool resetButtonState = false;
                byte[] payLoadData = TLVSerializer.WriteTLV((int)enumValueForHardwareTest, HardWareTestingTagId);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoadData, (ushort)TestUtilityCommandCode.HardwareTestingPerformCommand, (uint)OperationType.Retrieve);
                NetworkConnection.SendData(dataPacket);

                var response = NetworkConnection.ReceiveData();
                using (MemoryStream objMemoryStream = new MemoryStream(response.Payload))
                {
                    using (BinaryReader objBinaryReader = new BinaryReader(objMemoryStream))
                    {
                        // Walks every TLV record until the payload is exhausted. Each record's
                        // length must fit in the remaining bytes or the reader throws, and the
                        // catch wraps that.
                        while (objBinaryReader.BaseStream.Position != objBinaryReader.BaseStream.Length)
                        {
                            var tag = TLVSerializer.ReadTag(objBinaryReader);
                            var length = TLVSerializer.ReadPayLoadLength(objBinaryReader);
                            var value = TLVSerializer.ReadPayLoad(objBinaryReader, length);
                            // When the tag repeats, the last record wins. BitConverter.ToBoolean
                            // is true for any nonzero first byte, so a value of 0x02 still reads
                            // as true.
                            if (tag == ResetButtonTag)
                                resetButtonState = BitConverter.ToBoolean(value, 0);
                        }
                    }
                }

                return resetButtonState;


            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }

        public byte[] ReadPanelFeedbackData(TestUitlityEnumeration enumValueForHardwareTest)
        {
            try
            {
                byte[] payLoadData = TLVSerializer.WriteTLV((int)enumValueForHardwareTest, HardWareTestingTagId);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoadData, (ushort)TestUtilityCommandCode.HardwareTestingPerformCommand, (uint)OperationType.Retrieve);
                NetworkConnection.SendData(dataPacket);

                var response = NetworkConnection.ReceiveData();
                // Returns only the value bytes of the PanelFeedbackTag record, left raw for the
                // caller to interpret.
                return TLVSerializer.ReadSingleTLV(response.Payload, PanelFeedbackTag);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }



        public bool RestoreDeviceProductInfoSettings()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)TestUtilityCommandCode.DeviceInfo,
                    (uint)OperationType.RestoreDefaults);

                NetworkConnection.SendData(dataPacket);
                // Success means an empty reply payload, the same rule as the other restore
                // commands.
                return NetworkConnection.ReceiveData().Payload.Length == 0;

            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }
        public string RetrieveDeviceSerialNumber()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)TestUtilityCommandCode.DeviceProductInfo, (uint)(OperationType.Retrieve));
                NetworkConnection.SendData(dataPacket);
                // Reads from the DeviceProductInfo command, while restore uses DeviceInfo. The
                // serial-number field is pulled out by DeviceProductInfo.DeserializeSerialNo.
                return DeviceProductInfo.DeserializeSerialNo(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }

        }
        public void StoreDeviceSerialNumber(string serialNo, int password, string MacAddress)
        {
            try
            {
                // The serial number, password and MAC address are encoded together by
                // DeviceProductInfo and stored in one request.
                var deviceProductInfoSerialized = DeviceProductInfo.SerializeSerialNo(serialNo, password, MacAddress);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, deviceProductInfoSerialized, (ushort)TestUtilityCommandCode.DeviceProductInfo, (uint)(OperationType.Store));
                NetworkConnection.SendData(dataPacket);
                NetworkConnection.ReceiveData(); // ack should come


            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }
        public int RetrieveDeviceProductType()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)TestUtilityCommandCode.DeviceProductType, (uint)(OperationType.Retrieve));
                NetworkConnection.SendData(dataPacket);
                // The product type is read under its own DeviceProductType command and decoded to
                // an int by DeviceProductInfo.
                return DeviceProductInfo.DeserializeProductType(NetworkConnection.ReceiveData().Payload);

            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }

        }
        public void StoreDeviceProductType(int productType, int password)
        {
            try
            {
                // The password travels alongside the product type in the same payload.
                var deviceProductTypeSerialized = DeviceProductInfo.SerializeProductType(productType, password);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, deviceProductTypeSerialized, (ushort)TestUtilityCommandCode.DeviceProductType, (uint)(OperationType.Store));
                NetworkConnection.SendData(dataPacket);
                NetworkConnection.ReceiveData(); // ack should come

            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }

        #region Secure Code
        /// <summary>
        /// Produces two TLV records, code then password, under SecureCodeTag and
        /// SecureCodePasswordTag. For example, (1234, 99) yields the code record followed by the
        /// password record.
        /// </summary>
        public static byte[] SerializeSecureCode(uint secureCode, uint Password)
        {
            using (MemoryStream objMemoryStream = new MemoryStream())
            {
                using (BinaryWriter objBinaryWriter = new BinaryWriter(objMemoryStream))
                {
                    TLVSerializer.WriteTLV(objBinaryWriter, SecureCodeTag, secureCode);
                    TLVSerializer.WriteTLV(objBinaryWriter, SecureCodePasswordTag, Password);
                }
                return objMemoryStream.ToArray();
            }
        }

        public static uint DeserializeSecureCode(byte[] buffer)
        {
            try
            {
                // Returns 0 when no SecureCodeTag record is present, so a missing code and a
                // stored 0 look the same to the caller.
                uint secureCode = 0;
                using (MemoryStream objMemoryStream = new MemoryStream(buffer))
                {
                    using (BinaryReader objBinaryReader = new BinaryReader(objMemoryStream))
                    {
                        while (objBinaryReader.BaseStream.Length != objBinaryReader.BaseStream.Position)
                        {
                            var tag = TLVSerializer.ReadTag(objBinaryReader);
                            var length = TLVSerializer.ReadPayLoadLength(objBinaryReader);
                            var value = TLVSerializer.ReadPayLoad(objBinaryReader, length);
                            // Any password or unknown records are skipped. ToUInt32 needs at least
                            // four value bytes; a shorter value throws ArgumentException, which is
                            // wrapped below.
                            if (tag == SecureCodeTag)
                                secureCode = BitConverter.ToUInt32(value, 0);
                        }
                    }
                }

                return secureCode;


            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }

        public void StoreSecureCodeOnDevice(uint SecureCode, uint Password)
        {
            try
            {
                // Uses the static serializer, so stored data has exactly the layout
                // DeserializeSecureCode reads back.
                var secureCodeSerialized = SerializeSecureCode(SecureCode, Password);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, secureCodeSerialized, (ushort)TestUtilityCommandCode.SecureCode, (uint)(OperationType.Store));
                NetworkConnection.SendData(dataPacket);
                NetworkConnection.ReceiveData(); // ack should come
            }
            catch (IXMSDKException)
            {

                throw;
            }

            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }

        }

        public uint RetrieveSecureCode()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)TestUtilityCommandCode.SecureCode, (uint)(OperationType.Retrieve));
                NetworkConnection.SendData(dataPacket);
                // The device reply is parsed by the same static routine, with its default of 0
                // when the tag is absent.
                return DeserializeSecureCode(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }


        }
        #endregion

        #region DummyMethods

        /// <summary>
        /// Builds one user holding one default biometric record without contacting the device. It
        /// gives callers a fixed sample shape.
        /// </summary>
        public ICollection<Commands.IDeviceUserRecord> DummyListofDeviceUsers()
        {
            try
            {
                List<Commands.IDeviceUserRecord> users = new List<Commands.IDeviceUserRecord>();
                Commands.Implementation.DeviceUserRecord user = new Commands.Implementation.DeviceUserRecord();
                user.ListOfBiometricRecords = new List<Commands.IBiometricRecord>();
                Commands.Implementation.BiometricRecord record = new Commands.Implementation.BiometricRecord();
                user.ListOfBiometricRecords.Add(record);
                users.Add(user);
                return users;

            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }

        public Commands.IIxmFile DummyRetrieveFile()
        {

            // Returns a new, default IxmFile without any device request.
            return new IxmFile();
        }
        #endregion

        #region SmartCardAPDUData

        /// <summary>
        /// This method has no try/catch, so serialization, network and parsing errors reach the
        /// caller as their original exception types rather than IXMSDKException.
        /// </summary>
        public byte[] SendSmartCardAPDUData(byte[] smarCardAPDUData)
        {
            byte[] APDUResponse = null;
            var payLoadData = SerializeSmartCardAPDUCommand(smarCardAPDUData);
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoadData, (ushort)TestUtilityCommandCode.SmartCardAPDUData, (uint)OperationType.Store);
            NetworkConnection.SendData(dataPacket);
            var response = NetworkConnection.ReceiveData();
            using (MemoryStream objMemoryStream = new MemoryStream(response.Payload))
            {
                using (BinaryReader objBinaryReader = new BinaryReader(objMemoryStream))
                {
                    while (objBinaryReader.BaseStream.Position != objBinaryReader.BaseStream.Length)
                    {
                        var tag = TLVSerializer.ReadTag(objBinaryReader);
                        var length = TLVSerializer.ReadPayLoadLength(objBinaryReader);
                        var value = TLVSerializer.ReadPayLoad(objBinaryReader, length);
                        // Keeps the last SmartCardAPDUResponse value. Records with other tags are
                        // consumed and ignored.
                        if (tag == SmartCardAPDUResponse)
                            APDUResponse = value;
                    }
                }
            }

            // Both a missing response tag and a zero-length response value come back as null, so
            // callers only see non-empty APDU bytes.
            if (APDUResponse == null || APDUResponse.Length == 0)
            {
                return null;
            }
            else
            {
                return APDUResponse;
            }
        }
        #endregion

        #region RTC Status

        public int RetrieveRTCStatus()
        {
            try
            {
                // The command code is cast to uint here, while the other calls cast to ushort,
                // before it goes to PrepareDataPacket.
                const uint TestUtilityRetrieveRTCStatus = (uint)TestUtilityCommandCode.RetrieveRTCStatus;
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, TestUtilityRetrieveRTCStatus, (uint)OperationType.Retrieve);
                NetworkConnection.SendData(dataPacket);
                var response = TLVSerializer.ReadSingleTLV(NetworkConnection.ReceiveData().Payload, HardWareTestingTagId);
                // Reads the first four bytes of the tagged value as an Int32 in the machine's byte
                // order. A value shorter than four bytes throws and is wrapped.
                return BitConverter.ToInt32(response, 0);
            }
            catch (IXMSDKException)
            {

                throw;
            }

            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }

        }
        #endregion

        #endregion


    }
}
