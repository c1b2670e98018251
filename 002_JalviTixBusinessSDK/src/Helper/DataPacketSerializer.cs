/*
 * Turns raw device bytes into a DataPacket and back. Deserialize reads little-endian header fields
 * in a fixed order. It throws early if the device reported a non-zero error code that maps to an
 * exception, then reads Length payload bytes and the trailing CRC and checks that CRC over
 * everything between the sync word and the CRC. Serialize writes the header fields, swaps in an
 * encrypted block from EncryptPayload when the packet is secure and has a payload, then computes
 * the CRC over the bytes written after the sync word and appends it. DecryptPayload removes
 * EncryptPayload's framing from a received secure payload.
 */
using System;
using System.IO;

using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK.Helper
{
    // <summary>
    // A wrapper class for reconstructing the data packet from the raw data.
    // Put simple code for serialization/deserialization.
    // Logically this is meant to be used by only the SDK. 
    // </summary>
    internal static class DataPacketSerializer
    {

        /// <summary>
        /// Header sizes in bytes. The 24 counts the six 4-byte fields that follow the sync word
        /// when reading: device id, response type, packet id, error code, tag id and length. Adding
        /// the 4-byte sync word gives 28, and adding the 4-byte CRC as well gives 32.
        /// </summary>
        private const int DataPacketHeaderLengthWithSyncWord = 28;
        private const int DataPacketHeaderLengthWithoutSyncWord = 24;
        private const int DataPacketSyncWordLength = 4;
        private const int DataPacketTotalLengthExcludePayload = 32;
        /// <summary>
        /// Number of bytes after the sync word that Serialize writes when there is no payload:
        /// device id, response type, packet id, tag id and length, five 4-byte fields.
        /// </summary>
        private const int IntTwenty = 20;            
        /// <summary>
        /// The two sync-word values that CheckDataPacketSyncWord accepts; any other value is
        /// rejected.
        /// </summary>
        private const uint DataPacketSyncWord = 0xAABBCCDD;
        private const uint DataPacketSecureSyncWord = 0xAABBCCEE;
        /// <summary>
        /// Sizes of the prefix EncryptPayload puts before the payload ahead of encryption: 5
        /// serial-number bytes, then a 4-byte payload length.
        /// </summary>
        private const int DeviceSerialByte = 5;
        private const int ActualTLVDataLength = 4;
        #region DataPacketOperations
        internal static IDataPacket Deserialize(byte[] rawData)
        {
            // Starts reading at the first byte of the array.
            return Deserialize(rawData, 0);
        }

        /// <summary>
        /// position is the offset in rawData where the packet starts, and the stream covers the
        /// rest of the array from there. Fields are read in the order sync, device id, response
        /// type, packet id, error code, tag id, length, payload, CRC. If the array ends before the
        /// CRC, BinaryReader throws EndOfStreamException.
        /// </summary>
        private static IDataPacket Deserialize(byte[] rawData, int position)
        {
            if (rawData == null)
            {
                throw new ArgumentNullException("DataPacket Deserialization Error: Rawdata is empty");
            }            
            var item = new DataPacket();
            using (var stream = new MemoryStream(rawData, position, rawData.Length - position))
            {
                using (var reader = new BinaryReader(stream))
                {                    
                    item.Sync = reader.ReadUInt32();
                    item.DeviceId = reader.ReadUInt32();
                    item.ResponseType = reader.ReadUInt32();
                    item.PacketId = reader.ReadUInt32();
                    // A non-zero error code can throw here, before the payload is read or the CRC
                    // is checked.
                    DataPacketSerializer.ReadErrorCode(item, reader);
                    item.TagId = reader.ReadUInt32();
                    item.Length = reader.ReadUInt32();
                    item.Payload = reader.ReadBytes((int)item.Length);
                    item.Crc32 = reader.ReadUInt32();
                    // Must run after the CRC is read, because the check compares against
                    // item.Crc32 and rereads the header and payload from this same stream.
                    VerifyDataIntegrityUsingCrc32(item, stream);
                }
            }
            return item;
        }

        /// <summary>
        /// SecureKey and serialNumber are used only when the packet is secure and has a non-empty
        /// payload; the default empty serialNumber makes EncryptPayload's Substring throw in that
        /// case.
        /// </summary>
        internal static byte[] Serialize(IDataPacket item, byte[] SecureKey,string serialNumber="")
        {
            if (item == null)
            {
                throw new ArgumentNullException("DataPacket Serialization Error : DataPacket is null or empty");
            }

            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(item.Sync);
                    writer.Write(item.DeviceId);
                    writer.Write(item.ResponseType);
                    writer.Write(item.PacketId);
                    writer.Write(item.TagId);
                    // For a secure packet the length field carries the encrypted size rather than
                    // item.Length, so a reader takes the whole ciphertext block as the payload.
                    if (item.IsSecure && item.Payload != null && item.Payload.Length != 0)
                    {
                        byte[] SecurePayload = new byte[0];
                        SecurePayload = EncryptPayload(item.Payload, SecureKey, serialNumber);
                        writer.Write((uint)SecurePayload.Length);
                        writer.Write(SecurePayload);
                    }
                    else
                    {
                        writer.Write(item.Length);
                        writer.Write(item.Payload);
                    }
                    // The CRC covers the bytes already in the stream, so it must follow every
                    // other field and precede the CRC write itself; the value is also stored back
                    // into item.
                    item.Crc32 = ComputeCrc32FromDataPacket(item, stream);
                    writer.Write(item.Crc32);
                }
                return stream.ToArray();
            }
        }
        #endregion

        #region Secure DataPacketOperations
        /// <summary>
        /// Builds the plaintext as 5 serial-number bytes, the payload length in machine byte order,
        /// then the payload, and encrypts it with IXMSecurity.Encrypt. A 10-byte payload gives 19
        /// bytes of plaintext and 32 bytes of AES output. A serial number shorter than 5 characters
        /// makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        internal static byte[] EncryptPayload(byte[] Payload, byte[] SecureKey, string SerialNumber)
        {
            byte[] DeviceSerial = new byte[Payload.Length + DeviceSerialByte + ActualTLVDataLength];
            Buffer.BlockCopy(System.Text.Encoding.UTF8.GetBytes(SerialNumber.Substring(0, DeviceSerialByte)), 0, DeviceSerial, 0, DeviceSerialByte);
            Buffer.BlockCopy(BitConverter.GetBytes(Payload.Length), 0, DeviceSerial, DeviceSerialByte, ActualTLVDataLength);
            Buffer.BlockCopy(Payload, 0, DeviceSerial, DeviceSerialByte + ActualTLVDataLength, Payload.Length);
            DeviceSerial = IXMSecurity.Encrypt(DeviceSerial, SecureKey);
            return DeviceSerial;
        }

        /// <summary>
        /// Reverses EncryptPayload: decrypts, drops the 9-byte serial and length prefix, and
        /// returns the rest without consulting the embedded length. A 19-byte plaintext yields a
        /// 10-byte payload. Null or empty input returns an empty array without decrypting.
        /// </summary>
        internal static byte[] DecryptPayload(byte[] securePayload, byte[] SecureKey)
        {
            var dataPacketPayload = new byte[0];
            if (securePayload != null && securePayload.Length != 0)
            {
                var data = IXMSecurity.Decrypt(securePayload, SecureKey);
                int length = data.Length - DeviceSerialByte - ActualTLVDataLength;
                dataPacketPayload = new byte[length];
                System.Buffer.BlockCopy(data, DeviceSerialByte + ActualTLVDataLength, dataPacketPayload, 0, length);
            }
            return dataPacketPayload;
        }
        #endregion
        /// <summary>
        /// Zero means success. Any other value goes to IXMErrorHandler and the returned exception
        /// is thrown; when the handler returns null, reading continues as if there were no error.
        /// </summary>
        internal static void ReadErrorCode(DataPacket item, BinaryReader reader)
        {
            item.ErrorCode = reader.ReadInt32();
            if (item.ErrorCode == 0)
            {
                return;
            }

            IXMSDKException exc = IXMErrorHandler.GetExceptionByErrorCode(item.ErrorCode);

            if (exc != null)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Throws IXMSDKException for any value other than the plain or the secure sync word.
        /// </summary>
        internal static void CheckDataPacketSyncWord(uint syncWord)
        {
            if (syncWord == DataPacketSyncWord)
            {
                return;
            }
            if (syncWord == DataPacketSecureSyncWord)
            {
                return;
            }

            throw new IXMSDKException("Not able to process the data. Invalid Sync word received from the Device.");
        }

        /// <summary>
        /// Applies ReadErrorCode's mapping to an error code the caller already holds.
        /// </summary>
        internal static void CheckErrorCode(int errorCode)
        {
            if (errorCode == 0)
            {
                return;
            }

            IXMSDKException exc = IXMErrorHandler.GetExceptionByErrorCode(errorCode);

            if (exc != null)
            {
                throw exc;
            }
        }
        
        /// <summary>
        /// Rereads, from just after the sync word, the 24 header bytes plus Length payload bytes
        /// and compares their CRC-32 with the received value. For Length 10 that is 34 bytes
        /// starting at offset 4.
        /// </summary>
        internal static void VerifyDataIntegrityUsingCrc32(IDataPacket item, MemoryStream stream)
        {                          
            stream.Position = DataPacketSyncWordLength;
            int _length;
            if (item.Length <= 0)
            {
                _length = DataPacketHeaderLengthWithoutSyncWord;
            }
            else
            {
                _length = (int)item.Length + DataPacketHeaderLengthWithoutSyncWord;
            }
            byte[] data = new byte[_length];
                      
            stream.Read(data, 0, _length);

            var crc = new CRC32();                  
            int crc_value = CRC32.ToInt32(crc.ComputeHash(data, 0, data.Length));
            if (crc_value == (int)item.Crc32)
            {                
                return;
            }

            // On a mismatch the constant is passed to IXMErrorHandler as an error code; if that
            // yields no exception, the method returns without error.
            IXMSDKException exc = IXMErrorHandler.GetExceptionByErrorCode(DataPacketTotalLengthExcludePayload);

            if (exc != null)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Computes the CRC-32 over everything written after the sync word. With no payload that is
        /// the 20 bytes of five header fields; otherwise it is the whole stream minus 4, for
        /// example 30 bytes for a 10-byte payload.
        /// </summary>
        internal static uint ComputeCrc32FromDataPacket(IDataPacket item, MemoryStream stream)
        {                       
            int length;
            if (item.Length <= 0)
            {                
                length = IntTwenty;                
            }
            else
            {                
                length = stream.ToArray().Length - DataPacketSyncWordLength;
            }
            byte[] data = new byte[length];            
            stream.Position = DataPacketSyncWordLength;
            stream.Read(data, 0, (int)length);
            // Moves back to the end so the caller's next write appends the CRC instead of
            // overwriting header bytes.
            stream.Position = stream.Length;            
            var crc = new CRC32();            
            return (uint)CRC32.ToInt32(crc.ComputeHash(data, 0, data.Length));
        }
    }
}
