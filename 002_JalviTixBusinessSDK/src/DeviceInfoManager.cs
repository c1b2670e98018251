/*
 * Builds command packets for a connected device, sends them, and turns each reply into a settings
 * object, a status value or a success flag. There are two transport paths.
 * GetDeviceInfoByClientSocket and GetDeviceInfoBySSLStream drive a caller-supplied Socket or
 * SslStream through this class's own send and receive code, while the other command methods hand
 * their packets to the NetworkConnection property's SendData and ReceiveData. The class's own send
 * code serializes with the secure key and serial number from NetworkConnection.DeviceSettings when
 * present. Its receive code reads a 28-byte header of seven 4-byte fields, a payload of the
 * announced length and a trailing CRC, all under one deadline per packet. Each method that talks
 * to the device sends one request, then reads one reply, and most store and restore methods report
 * success when that reply carries no payload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Text.RegularExpressions;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Holds no state besides the NetworkConnection property; the byte constants are TLV tags that
    /// are either written into request payloads or matched against records in a reply.
    /// </summary>
    public class DeviceInfoManager
    {
       /// <summary>
       /// TLV tag used only by UpgradeDeviceParamAfterBackupRestore. It has the same value as
       /// HasLaguageTagId, but the two go into different requests, so they never appear in the same
       /// payload.
       /// </summary>
       public const byte RestoreDeviceParamTagId = 0x07;
       /// <summary>
       /// HasAudioTagId through HasUserTagId, together with HasLaguageTagId, tag the boolean option
       /// flags sent by GetMemorySatusForSelectedOptions, one TLV record per flag.
       /// </summary>
       public const byte HasAudioTagId = 0x01;
        public const byte HasDeviceParameterTagId = 0x02;
        public const byte HasImageTagId = 0x03;
        public const byte HasTransactionLogTagId = 0x04;
        public const byte HasUserTagId = 0x05;
        /// <summary>
        /// Tag looked for in the memory status reply, whose value is read as a 32-bit BackupStatus.
        /// No request flag in GetMemorySatusForSelectedOptions uses 0x06, so request tags and this
        /// reply tag stay distinct.
        /// </summary>
        public const byte BackupStatusTagId = 0x06;
        public const byte HasLaguageTagId = 0x07;

        /// <summary>
        /// Leaves NetworkConnection null, so every method that reads NetworkConnection.DeviceId or
        /// calls NetworkConnection.SendData needs the property set before use.
        /// </summary>
        public DeviceInfoManager()
        {
        }

        /// <summary>
        /// The connection serves both as the transport for the command methods and as the source of
        /// the secure key and serial number used by SendData and SendDataOnSslStream.
        /// </summary>
        public DeviceInfoManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        ///     Gets Or Sets Network Connection
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        ///     Gets the device information by client socket
        /// </summary>
        /// <returns></returns>
        public IDeviceInfo GetDeviceInfoByClientSocket(System.Net.Sockets.Socket clientsocket)
        {
            try
            {
                IDeviceInfo deviceInfo = null;
                // This path puts device id 0 in the packet instead of NetworkConnection.DeviceId,
                // so building the request does not read the property. The empty payload makes it a
                // pure query.
                var dataPacket = DataPacket.PrepareDataPacket(0, new byte[0], (ushort)CommnadTagID.Received_Device_Info, 0x00020002);

                // Send and receive each get their own 4000 ms budget; the receive deadline is
                // computed inside ReceiveData, so it starts only after the send has finished.
                SendData(dataPacket, 4000, clientsocket);
                var responseDataPacket = ReceiveData(4000, clientsocket);

                // A missing packet, a null payload and a zero-length payload all leave deviceInfo
                // null, so callers must check the result for null rather than expect an exception
                // in those cases.
                if (responseDataPacket != null && responseDataPacket.Payload != null && responseDataPacket.Payload.Length > 0)
                {
                    deviceInfo = DeviceInfo.Deserializer(responseDataPacket.Payload);
                }
                return deviceInfo;
            }
            catch (IXMSDKException fenlerelEx)
            {
                // SDK exceptions are rethrown as they are; anything else, such as a failure inside
                // DeviceInfo.Deserializer, is wrapped below with its message and the original as
                // inner exception.
                throw fenlerelEx;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Gets the device information by SSL stream
        /// </summary>
        /// <returns></returns>
        public IDeviceInfo GetDeviceInfoBySSLStream(SslStream sslStream)
        {
            try
            {
                IDeviceInfo deviceInfo = null;
                // Same request as the socket overload, but sent over an SslStream; the stream must
                // already be authenticated, or SendDataOnSslStream rejects it before writing
                // anything.
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(0, new byte[0], (ushort)CommnadTagID.Received_Device_Info, 0x00020002);

                SendDataOnSslStream(dataPacket, 4000, sslStream);
                IDataPacket responseDataPacket = ReceiveDataFromSslStream(4000, sslStream);
                // As on the socket path, an empty or absent reply payload yields null rather than
                // an exception.
                if (responseDataPacket != null && responseDataPacket.Payload != null && responseDataPacket.Payload.Length > 0)
                {
                    deviceInfo = DeviceInfo.Deserializer(responseDataPacket.Payload);
                }
                return deviceInfo;
            }
            catch (IXMSDKException fenlerelEx)
            {
                throw fenlerelEx;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Sends data on SSL stream
        /// </summary>
        /// <param name="dataPacket"></param>
        /// <param name="sendTimeout"></param>
        /// <param name="_sslStream"></param>
        public void SendDataOnSslStream(IDataPacket dataPacket, int sendTimeout, SslStream _sslStream)
        {
            try
            {
                // Checked inside the try, so the IXMSDKException raised for a null or
                // unauthenticated stream falls through to the final catch-all and is wrapped in a
                // second IXMSDKException carrying the same message.
                if (_sslStream == null || !_sslStream.IsAuthenticated)
                {

                    throw new IXMSDKException("Socket connection error or SSL Authentication Error.");
                }

                // Deadline in TickCount milliseconds: with TickCount at 50,000 and sendTimeout
                // 4000, retries stop once TickCount passes 54,000. WriteTimeout separately bounds
                // each single Write call.
                var timeout = Environment.TickCount + sendTimeout;
                _sslStream.WriteTimeout = sendTimeout;
                byte[] secureKey = null;
                var serialNO = "";
                // Without a connection or its DeviceSettings the packet is serialized with a null
                // key and an empty serial string; SendData passes null for the serial in the same
                // situation, so the two send paths differ there.
                if (NetworkConnection != null && NetworkConnection.DeviceSettings != null)
                {
                    secureKey = NetworkConnection.DeviceSettings.SecureKey;
                    serialNO = NetworkConnection.DeviceSettings.SerialNumber;
                }
               
                var buf = DataPacketSerializer.Serialize(dataPacket, secureKey, serialNO);

                // SslStream.Write sends the whole buffer or throws, so remains drops to zero after
                // the first successful write, and the loop repeats only after one of the retryable
                // socket errors below.
                int remains = buf.Length;
                do
                {
                    try
                    {
                        if (Environment.TickCount > timeout)
                        {
                            throw new IXMSDKException("Ethernet connection data send timeout");
                        }
                        // Every retry writes the full buffer again from offset 0, because a failed
                        // Write gives no count of bytes already sent.
                        _sslStream.Write(buf, 0, buf.Length);
                        _sslStream.Flush();
                        remains = 0;
                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        // IOPending, WouldBlock, InProgress, AlreadyInProgress and
                        // NoBufferSpaceAvailable sleep 30 ms and retry until the deadline check
                        // above throws; TimedOut and every other socket error end the send at
                        // once.
                        switch (e.SocketErrorCode)
                        {
                            case System.Net.Sockets.SocketError.IOPending:
                            case System.Net.Sockets.SocketError.WouldBlock:
                            case System.Net.Sockets.SocketError.InProgress:
                            case System.Net.Sockets.SocketError.AlreadyInProgress:
                            case System.Net.Sockets.SocketError.NoBufferSpaceAvailable:
                                System.Threading.Thread.Sleep(30);
                                break;
                            case System.Net.Sockets.SocketError.TimedOut:
                                throw new IXMSDKException("Send data time out error", e.InnerException);
                            default:
                                throw new IXMSDKException(e.Message, e.InnerException);
                        }
                    }
                }
                while (remains > 0);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                // The outer handlers convert exceptions that escape the retry loop. The deadline
                // exception and the exceptions from the inner switch are IXMSDKException, have no
                // handler of their own here, and so reach the catch-all, which wraps them again.
                throw new IXMSDKException(e.Message, e.InnerException);
            }
            catch (System.IO.IOException ioEx)
            {
                throw new IXMSDKException(ioEx.Message, ioEx);
            }
            catch (System.ObjectDisposedException objEx)
            {
                throw new IXMSDKException(objEx.Message, objEx);
            }
            catch (System.TimeoutException timeoutEx)
            {
                throw new IXMSDKException(timeoutEx.Message, timeoutEx);
            }
            catch (System.ArgumentOutOfRangeException rangeEx)
            {
                throw new IXMSDKException(rangeEx.Message, rangeEx);
            }
            catch (System.ArgumentNullException nullEx)
            {
                throw new IXMSDKException(nullEx.Message, nullEx);
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Sends Data
        /// </summary>
        /// <param name="dataPacket"></param>
        /// <param name="sendTimeout"></param>
        /// <param name="clientsocket"></param>
        public void SendData(IDataPacket dataPacket, int sendTimeout, System.Net.Sockets.Socket clientsocket)
        {
            // This connection check sits outside the try, so its IXMSDKException reaches the
            // caller unwrapped, unlike the deadline exception raised inside the loop, which the
            // catch-all wraps.
            if (clientsocket == null || !NetworkConnection.SocketConnected(clientsocket))
            {
                throw new IXMSDKException("Ethernet connection error");
            }
            try
            {
                var sendSize = 0;
                // One deadline covers all partial sends of this buffer, while SendTimeout limits
                // each individual Socket.Send call.
                var timeout = Environment.TickCount + sendTimeout;
                clientsocket.SendTimeout = sendTimeout;
                byte[] secureKey = null;
                byte[] buf;
                // With DeviceSettings present the key and serial number come from it; otherwise
                // the packet is serialized with no key and a null serial.
                if (NetworkConnection != null && NetworkConnection.DeviceSettings != null)
                {
                    buf = DataPacketSerializer.Serialize(dataPacket, NetworkConnection.DeviceSettings.SecureKey, NetworkConnection.DeviceSettings.SerialNumber);
                }
                else
                {
                    buf = DataPacketSerializer.Serialize(dataPacket, secureKey, null);
                }

                // Socket.Send may accept only part of the buffer, so sendSize advances by each
                // call's count. For a 100-byte buffer, a first Send of 60 bytes makes the next
                // call send bytes 60 to 99, and the loop ends when sendSize reaches 100.
                do
                {
                    try
                    {
                        if (Environment.TickCount > timeout)
                        {
                            throw new IXMSDKException("Ethernet connection data send timeout");
                        }
                        sendSize += clientsocket.Send(buf, sendSize, buf.Length - sendSize,  System.Net.Sockets.SocketFlags.None);
                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        // IOPending, WouldBlock and NoBufferSpaceAvailable sleep 30 ms and retry
                        // from the current offset. Unlike the SSL path, this list does not retry
                        // the InProgress codes; TimedOut and any other code end the send.
                        switch (e.SocketErrorCode)
                        {
                            case System.Net.Sockets.SocketError.IOPending:
                            case System.Net.Sockets.SocketError.WouldBlock:
                            case System.Net.Sockets.SocketError.NoBufferSpaceAvailable:
                                System.Threading.Thread.Sleep(30);
                                break;
                            case System.Net.Sockets.SocketError.TimedOut:
                                throw new IXMSDKException("Send data time out error", e.InnerException);
                            default:
                                throw new IXMSDKException(e.Message, e.InnerException);
                        }
                    }
                }
                while (sendSize < buf.Length);
            }
            catch (System.IO.IOException ioEx)
            {
                // Errors not raised by the retry loop are wrapped with their original as inner
                // exception. The IXMSDKExceptions thrown inside the loop have no handler of their
                // own and end in the catch-all, which wraps them once more.
                throw new IXMSDKException(ioEx.Message, ioEx);
            }
            catch (System.ObjectDisposedException objEx)
            {
                throw new IXMSDKException(objEx.Message, objEx);
            }
            catch (System.TimeoutException timeoutEx)
            {
                throw new IXMSDKException(timeoutEx.Message, timeoutEx);
            }
            catch (System.ArgumentOutOfRangeException rangeEx)
            {
                throw new IXMSDKException(rangeEx.Message, rangeEx);
            }
            catch (System.ArgumentNullException nullEx)
            {
                throw new IXMSDKException(nullEx.Message, nullEx);
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Receives the data from SSL stream
        /// </summary>
        /// <param name="receiveTimeout"></param>
        /// <param name="sslStream"></param>
        /// <returns></returns>
        public IDataPacket ReceiveDataFromSslStream(int receiveTimeout, SslStream sslStream)
        {
            // The method has no try block. Read failures arrive already wrapped by
            // ReceiveFromSslStream, while anything thrown by the DataPacketSerializer checks
            // propagates exactly as thrown.
            if (sslStream == null || !sslStream.IsAuthenticated)
            {
                throw new IXMSDKException("Unable to receive data from the device. Socket connection error or SSL authentication error");
            }
            IDataPacket dataPacket;
            // One deadline is shared by every read of this packet, so header, payload and CRC
            // together must arrive within receiveTimeout milliseconds. ReadTimeout separately
            // limits each single Read call.
            var timeout = Environment.TickCount + receiveTimeout;
            sslStream.ReadTimeout = receiveTimeout;

            // Each field is written back into memoryStream as it is parsed, rebuilding the
            // received bytes so that VerifyDataIntegrityUsingCrc32 can work on them afterwards.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
                {
                    //SyncWord
                    dataPacket = new DataPacket { Sync = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout, sslStream), 0) };
                    // The sync word goes to CheckDataPacketSyncWord before any other field is
                    // read. The seven header fields are each four bytes wide and are decoded by
                    // BitConverter in the host's byte order.
                    DataPacketSerializer.CheckDataPacketSyncWord(dataPacket.Sync);
                    binaryWriter.Write(dataPacket.Sync);
                    //Device Id
                    dataPacket.DeviceId = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout, sslStream), 0);
                    binaryWriter.Write(dataPacket.DeviceId);
                    //Response Tag
                    dataPacket.ResponseType = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout, sslStream), 0);
                    binaryWriter.Write(dataPacket.ResponseType);
                    //Packet Id
                    dataPacket.PacketId = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout, sslStream), 0);
                    binaryWriter.Write(dataPacket.PacketId);
                    //Error Code
                    dataPacket.ErrorCode = BitConverter.ToInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout, sslStream), 0);
                    binaryWriter.Write(dataPacket.ErrorCode);
                    //Tag Id
                    dataPacket.TagId = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout, sslStream), 0);
                    binaryWriter.Write(dataPacket.TagId);
                    //Length
                    dataPacket.Length = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout, sslStream), 0);
                    binaryWriter.Write(dataPacket.Length);
                    //Payload
                    if (dataPacket.Length > int.MaxValue)
                    {
                        // Length arrives unsigned. A value such as 0x80000000 = 2,147,483,648
                        // exceeds int.MaxValue and is rejected here, before any payload byte is
                        // read.
                        throw new IXMSDKException("Invalid payload length received from the device");
                    }
                    // After the range check the cast keeps the value unchanged: a Length of 5000
                    // becomes a payloadLength of 5000.
                    var payloadLength = (int)dataPacket.Length;
                    // The payload is read in chunks, so memory grows with the bytes actually
                    // received and is not allocated in one piece from the Length field up front.
                    dataPacket.Payload = ReceivePayloadFromSslStream(payloadLength, timeout, sslStream);
                    binaryWriter.Write(dataPacket.Payload);
                    //Crc
                    dataPacket.Crc32 = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout, sslStream), 0);
                    binaryWriter.Write(dataPacket.Length);
                    // CRC check
                    DataPacketSerializer.VerifyDataIntegrityUsingCrc32(dataPacket, memoryStream);
                    // Error check
                    DataPacketSerializer.CheckErrorCode(dataPacket.ErrorCode);
                }
            }
            // Returned only after VerifyDataIntegrityUsingCrc32 and CheckErrorCode have both run.
            // The CRC step comes first, so the error code is examined only for a packet that got
            // through that step.
            return dataPacket;
        }

        /// <summary>
        ///     Receives a payload from SSL stream, growing the buffer as data arrives
        /// </summary>
        private byte[] ReceivePayloadFromSslStream(int size, int timeout, SslStream sslStream)
        {
            // Example: a 20,000-byte payload is read as 8192, 8192 and 3616 bytes into one reused
            // chunk. Each chunk is copied out before the next read overwrites it.
            using (var payloadStream = new MemoryStream())
            {
                // A size of 0 allocates an empty chunk, skips the loop and returns an empty array
                // without reading from the stream.
                var chunk = new byte[Math.Min(size, 8192)];
                var remaining = size;
                while (remaining > 0)
                {
                    var count = Math.Min(remaining, chunk.Length);
                    // ReceiveFromSslStream either fills exactly count bytes or throws, so the
                    // following write never copies stale bytes from an earlier round.
                    ReceiveFromSslStream(chunk, 0, count, timeout, sslStream);
                    payloadStream.Write(chunk, 0, count);
                    remaining -= count;
                }
                return payloadStream.ToArray();
            }
        }

        /// <summary>
        ///     Receives From SSL Stream
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <param name="timeout"></param>
        /// <param name="sslStream"></param>
        /// <returns></returns>
        private byte[] ReceiveFromSslStream(byte[] buffer, int offset, int size, int timeout, SslStream sslStream)
        {
            // Loops until size bytes sit at buffer[offset] onward. Read may return fewer bytes
            // than asked for, so each call asks only for the rest. A Read returning 0 adds
            // nothing, and the loop continues until the deadline check throws.
            var recvSize = 0;
            do
            {
                try
                {
                    // The deadline is checked before each Read, not during one, so a single
                    // blocking Read is bounded by the stream's ReadTimeout rather than by this
                    // check.
                    if (Environment.TickCount > timeout)
                    {
                        throw new IXMSDKException("Ethernet secure connection Receive data timeout");
                    }
                    recvSize += sslStream.Read(buffer, offset + recvSize, size - recvSize);
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    // Transient socket codes sleep 30 ms and retry; TimedOut and any other code
                    // stop the read, with the SocketException kept as inner exception.
                    switch (e.SocketErrorCode)
                    {
                        case System.Net.Sockets.SocketError.IOPending:
                        case System.Net.Sockets.SocketError.WouldBlock:
                        case System.Net.Sockets.SocketError.NoBufferSpaceAvailable:
                            System.Threading.Thread.Sleep(30);
                            break;
                        case System.Net.Sockets.SocketError.TimedOut:
                            throw new IXMSDKException("Ethernet secure connection Receive data timeout", e);
                        default:
                            throw new IXMSDKException(e.Message, e);
                    }
                }
                catch (System.ArgumentOutOfRangeException rangeEx)
                {
                    throw new IXMSDKException(rangeEx.Message, rangeEx);
                }
                catch (System.ArgumentNullException nullEx)
                {
                    throw new IXMSDKException(nullEx.Message, nullEx);
                }
                catch (System.ObjectDisposedException objEx)
                {
                    throw new IXMSDKException(objEx.Message, objEx);
                }
                catch (IXMSDKException fenlerelEx)
                {
                    // The deadline exception thrown inside the try lands here and is wrapped in a
                    // new IXMSDKException with the same message, so callers see the timeout text
                    // with the original as inner exception.
                    throw new IXMSDKException(fenlerelEx.Message, fenlerelEx);
                }
                catch (System.IO.IOException oiEx)
                {
                    // IOException, which a stream read can raise when the connection fails, is
                    // converted like the other failures.
                    throw new IXMSDKException(oiEx.Message, oiEx);
                }
                catch (Exception ex)
                {
                    throw new IXMSDKException(ex.Message, ex);
                }
            }
            while (recvSize < size);
            // Returns the same array it was given, which lets callers decode a 4-byte field inline
            // with BitConverter.
            return buffer;
        }

        /// <summary>
        ///     Receives Data
        /// </summary>
        /// <param name="receiveTimeout"></param>
        /// <param name="clientsocket"></param>
        /// <returns></returns>
        public IDataPacket ReceiveData(int receiveTimeout, System.Net.Sockets.Socket clientsocket)
        {
            // Uses the same framing as ReceiveDataFromSslStream over a plain Socket: connection
            // check, one shared deadline, seven 4-byte header fields, a chunked payload and a
            // trailing CRC, followed by the same two serializer checks.
            if (clientsocket == null || !NetworkConnection.SocketConnected(clientsocket))
            {
                throw new IXMSDKException("Unable to receive data from the device. Socket connection error");
            }
            IDataPacket dataPacket;
            // Example: receiveTimeout 4000 with TickCount at 10,000 gives a deadline of 14,000 for
            // every Receive in this packet. ReceiveTimeout separately limits each single
            // Socket.Receive call.
            var timeout = Environment.TickCount + receiveTimeout;
            clientsocket.ReceiveTimeout = receiveTimeout;

            // The header fields, the payload and the following bytes are written back into this
            // stream as they are read, so the CRC check has them available.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
                {
                    //SyncWord
                    dataPacket = new DataPacket { Sync = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout, clientsocket), 0) };
                    // The sync check runs first. Since this method has no try block, whatever it
                    // throws propagates from here unchanged.
                    DataPacketSerializer.CheckDataPacketSyncWord(dataPacket.Sync);
                    binaryWriter.Write(dataPacket.Sync);
                    //Device Id
                    dataPacket.DeviceId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout, clientsocket), 0);
                    binaryWriter.Write(dataPacket.DeviceId);
                    //Response Tag
                    dataPacket.ResponseType = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout, clientsocket), 0);
                    binaryWriter.Write(dataPacket.ResponseType);
                    //Packet Id
                    dataPacket.PacketId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout, clientsocket), 0);
                    binaryWriter.Write(dataPacket.PacketId);
                    //Error Code
                    dataPacket.ErrorCode = BitConverter.ToInt32(Receive(new byte[4], 0, 4, timeout, clientsocket), 0);
                    binaryWriter.Write(dataPacket.ErrorCode);
                    //Tag Id
                    dataPacket.TagId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout, clientsocket), 0);
                    binaryWriter.Write(dataPacket.TagId);
                    //Length
                    dataPacket.Length = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout, clientsocket), 0);
                    binaryWriter.Write(dataPacket.Length);
                    //Payload
                    if (dataPacket.Length > int.MaxValue)
                    {
                        throw new IXMSDKException("Invalid payload length received from the device");
                    }
                    // Values above 2,147,483,647 were rejected just above, so this cast never
                    // yields a negative length.
                    var payloadLength = (int)dataPacket.Length;
                    // Same chunked read as the SSL path, held to the packet's shared deadline, so
                    // a long payload still has to arrive within receiveTimeout.
                    dataPacket.Payload = ReceivePayload(payloadLength, timeout,  clientsocket);
                    binaryWriter.Write(dataPacket.Payload);
                    //Crc
                    dataPacket.Crc32 = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout, clientsocket), 0);
                    binaryWriter.Write(dataPacket.Length);
                    // CRC check
                    DataPacketSerializer.VerifyDataIntegrityUsingCrc32(dataPacket, memoryStream);
                    // Error check
                    DataPacketSerializer.CheckErrorCode(dataPacket.ErrorCode);
                }
            }
            return dataPacket;
        }

        /// <summary>
        ///     Receives a payload, growing the buffer as data arrives
        /// </summary>
        private byte[] ReceivePayload(int size, int timeout, System.Net.Sockets.Socket clientsocket)
        {
            // Reuses one chunk of at most 8192 bytes. A 10,000-byte payload is read as 8192 then
            // 1808 bytes, and a size of 0 returns an empty array without touching the socket.
            using (var payloadStream = new MemoryStream())
            {
                var chunk = new byte[Math.Min(size, 8192)];
                var remaining = size;
                while (remaining > 0)
                {
                    var count = Math.Min(remaining, chunk.Length);
                    // Receive fills exactly count bytes or throws, so only the bytes received in
                    // this round are copied out.
                    Receive(chunk, 0, count, timeout, clientsocket);
                    payloadStream.Write(chunk, 0, count);
                    remaining -= count;
                }
                return payloadStream.ToArray();
            }
        }

        /// <summary>
        ///     Receives
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <param name="timeout"></param>
        /// <param name="clientsocket"></param>
        /// <returns></returns>
        private byte[] Receive(byte[] buffer, int offset, int size, int timeout, System.Net.Sockets.Socket clientsocket)
        {
            // Accumulates partial receives until size bytes sit at buffer[offset] onward: asking
            // for 4 bytes and getting 1 then 3 finishes in two calls. A Receive returning 0, as
            // Socket does once the peer has shut down, adds nothing, so the loop repeats until the
            // deadline throws.
            var recvSize = 0;
            do
            {
                try
                {
                    // Checked before each Receive, so a single blocking call is bounded by
                    // ReceiveTimeout rather than by this deadline.
                    if (Environment.TickCount > timeout)
                    {
                        throw new IXMSDKException("Ethernet connection Receive data timeout");
                    }
                    recvSize += clientsocket.Receive(buffer, offset + recvSize, size - recvSize, System.Net.Sockets.SocketFlags.None);
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    // IOPending, WouldBlock and NoBufferSpaceAvailable sleep 30 ms and retry at
                    // the current offset; TimedOut, which Socket raises when ReceiveTimeout
                    // expires, and all other codes end the read.
                    switch (e.SocketErrorCode)
                    {
                        case System.Net.Sockets.SocketError.IOPending:
                        case System.Net.Sockets.SocketError.WouldBlock:
                        case System.Net.Sockets.SocketError.NoBufferSpaceAvailable:
                            System.Threading.Thread.Sleep(30);
                            break;
                        case System.Net.Sockets.SocketError.TimedOut:
                            throw new IXMSDKException("Ethernet connection Receive data timeout", e);
                        default:
                            throw new IXMSDKException(e.Message, e);
                    }
                }
                catch (System.ArgumentOutOfRangeException rangeEx)
                {
                    throw new IXMSDKException(rangeEx.Message, rangeEx);
                }
                catch (System.ArgumentNullException nullEx)
                {
                    throw new IXMSDKException(nullEx.Message, nullEx);
                }
                catch (System.ObjectDisposedException objEx)
                {
                    throw new IXMSDKException(objEx.Message, objEx);
                }
                catch (IXMSDKException fenlerelEx)
                {
                    // Re-wraps the deadline exception raised inside the try. There is no separate
                    // IOException handler here, so such failures reach the catch-all and end up
                    // wrapped the same way.
                    throw new IXMSDKException(fenlerelEx.Message, fenlerelEx);
                }
                catch (Exception ex)
                {
                    throw new IXMSDKException(ex.Message, ex);
                }
            }
            while (recvSize < size);
            return buffer;
        }

        /// <summary>
        ///     Gets the device information by IP
        /// </summary>
        /// <returns></returns>
        public IDeviceInfo GetDeviceInfoByIP()
        {
            try
            {
                IDeviceInfo deviceInfo = null;
                // Uses NetworkConnection for the transport and its DeviceId in the packet header,
                // so the property must be set.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Received_Device_Info, 0x00020002);

                NetworkConnection.SendData(dataPacket);
                var responseDataPacket = NetworkConnection.ReceiveData();
                // A null reply, a null payload and an empty payload all return null.
                if (responseDataPacket != null && responseDataPacket.Payload != null && responseDataPacket.Payload.Length > 0)
                {
                    deviceInfo = DeviceInfo.Deserializer(responseDataPacket.Payload);
                }
                return deviceInfo;
            }
            catch (IXMSDKException)
            {
                // SDK exceptions pass through as they are; only other exception types are wrapped
                // with their message below.
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Gets device information by serial
        /// </summary>
        /// <returns></returns>
        public IDeviceInfo GetDeviceInfoBySerial()
        {
            try
            {
                IDeviceInfo deviceInfo = null;
                // Builds and sends exactly the same packet, through the same NetworkConnection
                // calls, as GetDeviceInfoByIP; nothing in the method body differs between the two.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Received_Device_Info, 0x00020002);

                NetworkConnection.SendData(dataPacket);
                var responseDataPacket = NetworkConnection.ReceiveData();
                if (responseDataPacket != null && responseDataPacket.Payload != null && responseDataPacket.Payload.Length > 0)
                {
                    deviceInfo = DeviceInfo.Deserializer(responseDataPacket.Payload);
                }
                return deviceInfo;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Retrieves the device status information.
        /// </summary>
        /// <returns></returns>
        public IDeviceStatus RetrieveDeviceStatusInfo()
        {
            try
            {
                // Unlike the device-info queries, the reply payload goes to
                // DeviceStatus.Deserialize without a null or length check. A null reply packet
                // becomes a NullReferenceException, which the catch-all wraps.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Device_Status, 0x00020002);

                NetworkConnection.SendData(dataPacket);
                return DeviceStatus.Deserialize(NetworkConnection.ReceiveData().Payload);                
            }
            catch (IXMSDKException ex)
            {
                // An SDK exception whose message is exactly DEVICE_BUSY becomes a result with
                // IsDeviceBusy set, so callers can poll without handling an exception. The
                // comparison is ordinal and case-sensitive, and any other message is rethrown.
                if (ex.Message == "DEVICE_BUSY")
                {
                    return new DeviceStatus { IsDeviceBusy = true};
                }
                else
                {
                    throw ex;
                }                
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Retrieves the device changed settings.
        /// </summary>
        /// <returns></returns>
        public IDeviceSettingsParameter RetrieveDeviceChangedSettings()
        {
            // Builds the result locally without contacting the device. Every HasChanged flag
            // listed is set to true, so callers that act on changed sections will treat all of
            // them as changed.
            var retValue = new DeviceSettingsParameter
            {
                HasChangedEthernetSettings = true,
                HasChangedWifiSettings = true,
                HasChangedSerailSettings = true,
                HasChangedUsbAuxSettings = true,
                HasChangedComPortSettings = true,
                HasChangedLedSettings = true,
                HasChangedBuzzerSettings = true,
                HasChangedAudioSettings = true,
                HasChangedDeviceInfoSettings = true,
                HasChangedAccessScheduleSettings = true,
                HasChangedHolidayScheduleSettings = true,
                HasChangedBiometricScheduleSettings = true,
                HasChangedDeviceAccessRuleSettings = true,
                HasChangedTimeAndAttendanceSettings = true,
                HasChangedAntiShockConfigSettings = true,
                HasChangedFingerPrintSensorSettings = true,
                HasChangedProximitySensorSettings = true,
                HasChangedSPInSettings = true,
                HasChangedSPOutSettings = true,
                HasChangedDeviceProductInfoSettings = true,
                HasChangedTTSSettings = true,
                HasChangedDeviceNotificationSettings = true,
                HasChangedDevcieSerialNo = true,
                HasChangedDeviceProductType = true,
                HasChangedDoorAccessControlSettings = true,
                HasChangedInputWiegandFormatSettings = true,
                HasChangedOutputWiegandFormatSettings = true,
                HasChangedSystemNotificationSettings = true,
                HasChangedFireAlarmSettings = true,
                HasChangedSSLSettings = true,
                HasChangedDeviceLogSettings = true,
                HasChangedDeviceSecuritySettings = true,
                HasChangedWiegandPulseSettings = true,
                HasChangedTimeZoneSettings = true,
                HasChangedVNCServerSettings = true,
                HasChangedSESUpdateSettings = true,
                HasChangedDeviceIdSettings = true,
                HasChangedCSNByteBitOrderSettings = true,
                HasChangedMultiUserSettings = true,
                HasChangedSmartCardLayoutSettings = true,
                HasChangedDESFireSmartCardSettings = true,
                HasChangedSmartCardKeyFlagSettings = true,
                HasChangedSRLMatchOnServerSettings = true,
                HasChangedVOIPSettings = true,
                HasChangedBluetoothSettings = true,
                HasChangedDisplaySettings = true,
                HasChangedCustomizeCapacitySettings = true,
                HasChangedMAX = true,
                HasChangedIClassSmartCardSettings = true,
            };
            return retValue;
        }


        /// <summary>
        ///     Retrieves the name of the device.
        /// </summary>
        /// <returns></returns>
        public string RetrieveDeviceName()
        {
            try
            {
                // Queries the name with the Model_Name command; StoreDeviceName uses the same
                // command with a different fourth argument.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Model_Name, 0x00020000);

                NetworkConnection.SendData(dataPacket);
                return DeviceProductInfo.DeserializeDeviceName(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Stores the name of the device.
        /// </summary>
        /// <returns></returns>
        public bool StoreDeviceName(uint deviceId, string deviceName, int deviceMode)
        {
            try
            {
                // deviceId and deviceMode are serialized into the payload, while the packet header
                // still carries NetworkConnection.DeviceId; the two values are independent and may
                // differ.
                var deviceNameBinaryValue = DeviceProductInfo.SerializeDeviceName(deviceId, deviceName, deviceMode);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, deviceNameBinaryValue, (ushort)CommnadTagID.Model_Name, 0x00010002);

                NetworkConnection.SendData(dataPacket);

                var responsePacket = NetworkConnection.ReceiveData();
                // The store counts as successful only when the device answers with no payload; any
                // returned bytes give false instead of an exception.
                return (responsePacket.Payload == null || responsePacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Restores to factory defaults.
        /// </summary>
        /// <returns></returns>
        public bool RestoreToFactoryDefaults()
        {
            try
            {
                byte[] payLoadData = null;
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
                    {
                        TLVSerializer.WriteTLV(binaryWriter, (byte)1, 1); //Here 1 indicates Restore To Factory Defaults
                    }
                    // ToArray runs after the writer's using block has closed the stream.
                    // MemoryStream.ToArray still returns the written bytes after the stream is
                    // closed.
                    payLoadData = memoryStream.ToArray();
                }
                var restoredataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoadData, (ushort)CommnadTagID.Factory_Restore, 0x00030000);

                NetworkConnection.SendData(restoredataPacket);

                var responsePacket = NetworkConnection.ReceiveData();

                // Success here is judged by a reply ErrorCode of 0, not by an empty payload as in
                // the store and restore methods.
                return responsePacket.ErrorCode == 0;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Factories the reset.
        /// </summary>
        /// <returns></returns>
        public bool FactoryReset()
        {
            try
            {
                // Sends a null payload rather than an empty array and, like
                // RestoreToFactoryDefaults, reports success only for a reply ErrorCode of 0.
                var rebootdataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, null, (ushort)CommnadTagID.Factory_Reset,
                    0x00030000);

                NetworkConnection.SendData(rebootdataPacket);

                var responsePacket = NetworkConnection.ReceiveData();
                if (responsePacket.ErrorCode == 0)
                {
                    return true;
                }
                return false;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }       

        /// <summary>
        /// Store application menu status.
        /// </summary>
        /// <param name="Status">Status.</param>
        /// <returns>true if store successfull, otherwise false.</returns>
        public bool StoreAppMenuStatus(bool Status)
        {
            try
            {
                // ProtectAppMenu.Serialize encodes the flag; an empty reply payload means the
                // device accepted it.
                var payload = ProtectAppMenu.Serialize(Status);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, (ushort)CommnadTagID.AppMenu_Status,
                                                           0x00010000);
                NetworkConnection.SendData(dataPacket);
                var response = NetworkConnection.ReceiveData();
                return (response.Payload == null || response.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Retrieves the application menu status.
        /// </summary>
        /// <returns>true if application menu is protected, otherwise false.</returns>
        public bool RetrieveAppMenuStatus()
        {
            try
            {
                var dataPackect = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.AppMenu_Status,
                                                               0x00020000);
                NetworkConnection.SendData(dataPackect);
                var response = NetworkConnection.ReceiveData();
                // The boolean comes straight from ProtectAppMenu.Deserialize applied to the reply
                // payload.
                return ProtectAppMenu.Deserialize(response.Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Restores the application menu status.
        /// </summary>
        /// <returns></returns>
        public bool RestoreAppMenuStatus()
        {
            try
            {
                // Same AppMenu_Status command with the fourth argument shared by the other restore
                // methods; success again means an empty reply payload.
                var dataPackect = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.AppMenu_Status,
                                                              0x00030000);
                NetworkConnection.SendData(dataPackect);
                var response = NetworkConnection.ReceiveData();
                return (response.Payload == null || response.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Stores the device security mode.
        /// </summary>
        /// <returns></returns>
        public bool StoreDeviceSecurityMode(IDeviceSecurity deviceSecurity)
        {
            try
            {
                // Validation applies only when a password is set; null or empty skips it.
                // Otherwise the password must have 4 to 10 characters, all ASCII digits: 1234
                // passes, 123 fails on length and 12a4 fails the pattern.
                if (!String.IsNullOrEmpty(deviceSecurity.Password))
                {
                    // These checks throw inside the try, so their IXMSDKException passes through
                    // the first catch unchanged. A null deviceSecurity instead raises a
                    // NullReferenceException that the catch-all wraps.
                    if (deviceSecurity.Password.Length < 4 || deviceSecurity.Password.Length > 10)
                    {
                        throw new IXMSDKException("Password length should be between 4 to 10 characters");
                    }
                    Regex regex = new Regex("^[0-9]+$");
                    if (!regex.IsMatch(deviceSecurity.Password))
                    {
                        throw new IXMSDKException("Invalid password. Only digits (i.e 0-9) are allow for password text");
                    }
                }
                // Serialization happens only after validation has passed, so an invalid password
                // never reaches the device.
                var payload = DeviceSecurity.Serialize(deviceSecurity);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload,
                    (ushort)CommnadTagID.Security_Management, 0x00010000);

                NetworkConnection.SendData(dataPacket);

                var responsePacket = NetworkConnection.ReceiveData();
                return (responsePacket.Payload == null || responsePacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Retrieves the device security mode.
        /// </summary>
        /// <returns></returns>
        public IDeviceSecurity RetrieveDeviceSecurityMode()
        {
            try
            {
                // The device's security settings are rebuilt from the reply by
                // DeviceSecurity.Deserialize.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
                    (ushort)CommnadTagID.Security_Management, 0x00020000);

                NetworkConnection.SendData(dataPacket);

                return DeviceSecurity.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }

        }

        /// <summary>
        ///     Restores the device security mode.
        /// </summary>
        /// <returns></returns>
        public bool RestoreDeviceSecurityMode()
        {
            try
            {
                // Restores use the same Security_Management command as store and retrieve with a
                // different fourth argument, and succeed on an empty reply payload.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
                    (ushort)CommnadTagID.Security_Management, 0x00030000);

                NetworkConnection.SendData(dataPacket);

                var responsePacket = NetworkConnection.ReceiveData();
                return (responsePacket.Payload == null || responsePacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Stores the device debug log.
        /// </summary>
        /// <param name="obj">Obj.</param>
        public void StoreDeviceDebugLog(IDeviceDebugLog obj)
        {
            try
            {
                // The reply is read and discarded, so the call counts as successful whenever
                // NetworkConnection.ReceiveData returns without throwing.
                var payLoad = DeviceDebugLog.Serialize(obj);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (ushort)CommnadTagID.Debug_Log,
                                                              0x00010000);
                NetworkConnection.SendData(dataPacket);
                NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Retrieves the device debug log.
        /// </summary>
        /// <returns>The device debug log.</returns>
        public IDeviceDebugLog RetrieveDeviceDebugLog()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Debug_Log,
                                                              0x00020000);
                NetworkConnection.SendData(dataPacket);
                // Whatever DeviceDebugLog.Deserialize builds from the reply payload is returned
                // without further checks.
                return DeviceDebugLog.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Restores the device debug log.
        /// </summary>
        /// <returns>The device debug log.</returns>
        public bool RestoreDeviceDebugLog()
        {
            try
            {
                // Success again means an empty reply payload; any returned bytes give false.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Debug_Log,
                                                           0x00030000);
                NetworkConnection.SendData(dataPacket);

                var responsePacket = NetworkConnection.ReceiveData();
                return (responsePacket.Payload == null || responsePacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Start full firmware upgrade
        /// </summary>
        /// <returns></returns>
        public bool StartFirmwareUpgrade()
        {
            try
            {
                // The firmware upgrade and the device-parameter upgrade send the same
                // Upgrade_Packet command with the same fourth argument and differ only in the 0x05
                // or 0x04 passed to WriteTLV.
                var payLoad = TLVSerializer.WriteTLV(true, 0x05);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (ushort)CommnadTagID.Upgrade_Packet, 0x00010000);
                NetworkConnection.SendData(dataPacket);
                var receiveDataPacket = NetworkConnection.ReceiveData();
                return (receiveDataPacket.Payload == null || receiveDataPacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Start upgrade device parameters
        /// </summary>
        /// <returns>true if success otherwise false</returns>
        public bool StartUpgradeDeviceParameters()
        {
            try
            {
                // Same request as StartFirmwareUpgrade except for the 0x04 in the payload, with
                // the same empty-payload success test.
                var payLoad = TLVSerializer.WriteTLV(true, 0x04);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (ushort)CommnadTagID.Upgrade_Packet, 0x00010000);
                NetworkConnection.SendData(dataPacket);
                var receiveDataPacket = NetworkConnection.ReceiveData();
                return (receiveDataPacket.Payload == null || receiveDataPacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Call this upgrade device API after we restore the device from the backup set
        ///     to update restore device parameters and force the terminal to re-boot
        /// </summary>
        /// <returns></returns>
        public bool UpgradeDeviceParamAfterBackupRestore()
        {
            try
            {
                byte[] payLoadData = null;
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
                    {
                        // The payload is a single TLV record with RestoreDeviceParamTagId and the
                        // byte 1.
                        TLVSerializer.WriteTLV(binaryWriter, RestoreDeviceParamTagId, (byte)1);
                    }
                    payLoadData = memoryStream.ToArray();
                }
                // Sent as Upgrade_Packet, like the other upgrade calls; success means an empty
                // reply payload.
                var diffriedupdataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoadData, (ushort)CommnadTagID.Upgrade_Packet,
                                                                      0x00010000);
                NetworkConnection.SendData(diffriedupdataPacket);

                var responsePacket = NetworkConnection.ReceiveData();
                
                return (responsePacket.Payload == null || responsePacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Reboots the device forcefully.
        /// </summary>
        public void RebootDeviceForcefully()
        {
            try
            {
                // The reply is awaited but ignored, so the call returns once the device has
                // answered, or throws if ReceiveData fails.
                var restartCommandDataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Reboot_Forcefully,
                                                                          0x00010000);

                NetworkConnection.SendData(restartCommandDataPacket);

                NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Reboots the device gracefully.
        /// </summary>
        public void RebootDeviceGracefully()
        {
            try
            {
                // Differs from RebootDeviceForcefully only in using the Strict_Reboot command.
                var restartCommandDataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Strict_Reboot,
                                                                          0x00010000);

                NetworkConnection.SendData(restartCommandDataPacket);

                NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Stores the VNC.
        /// </summary>
        /// <param name="obj">Obj.</param>
        public void StoreVNC(IVNCSetting obj)
        {
            try
            {
                // Validation runs only for a non-empty password: it must have 1 to 20 characters
                // from ASCII letters and digits, so Abc123 passes and abc-123 fails on the hyphen.
                if (!String.IsNullOrEmpty(obj.Password))
                {
                    if (obj.Password.Length < 1 || obj.Password.Length > 20)
                    {
                        throw new IXMSDKException("Password length should be between 1 to 20.");
                    }
                    Regex regex = new Regex("^[a-zA-Z0-9]+$");
                    if (!regex.IsMatch(obj.Password))
                    {
                        throw new IXMSDKException("Invalid Password. Use only alphanumeric (a-z/A-Z/0-9).");
                    }
                }
                // The settings are serialized only after the password checks pass, and the reply
                // is read but not inspected.
                var payLoad = VNCSetting.Serialize(obj);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (ushort)CommnadTagID.VNC_Settings,
                                                              0x00010000);
                NetworkConnection.SendData(dataPacket);
                NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Retrieves the VNC.
        /// </summary>
        /// <returns>The VNC.</returns>
        public IVNCSetting RetrieveVNC()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.VNC_Settings,
                                                              0x00020000);
                NetworkConnection.SendData(dataPacket);
                // The settings come straight from VNCSetting.Deserialize applied to the reply
                // payload.
                return VNCSetting.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Restores the VNC.
        /// </summary>
        /// <returns>true if success, otherwise false.</returns>
        public bool RestoreVNC()
        {
            try
            {
                // VNC settings are restored with the same VNC_Settings command and the restore
                // argument, and the call succeeds on an empty reply payload.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.VNC_Settings,
                                                              0x00030000);
                NetworkConnection.SendData(dataPacket);

                var responsePacket = NetworkConnection.ReceiveData();
                return (responsePacket.Payload == null || responsePacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }


        /// <summary>
        ///     Retrieves the customize capacity.
        /// </summary>
        /// <returns>The customize capacity.</returns>
        public ICustomizeCapacity RetrieveCustomizeCapacity()
        {
            // There is no try block here, so any exception from NetworkConnection or the
            // deserializer reaches the caller in its original type rather than as an
            // IXMSDKException.
            var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
                (ushort)CommnadTagID.Max_Capacity_Setting, 0x00020000);
            NetworkConnection.SendData(command);

            var buffer = NetworkConnection.ReceiveData().Payload;
            // The payload goes to DeserializeCustomizeCapacity without a null check.
            return CustomizeCapacity.DeserializeCustomizeCapacity(buffer);
        }

        /// <summary>
        ///     Stores the customize capacity.
        /// </summary>
        /// <param name="maxTransactionLogCapacity">Max transaction log capacity.</param>
        /// <param name="maxVerifyTemplateCapacity">Max verify template capacity.</param>
        public void StoreCustomizeCapacity(int maxTransactionLogCapacity, int maxVerifyTemplateCapacity)
        {
            // The two limits are passed through without range checks. As in
            // RetrieveCustomizeCapacity, failures are not wrapped.
            var deviceInfo = new CustomizeCapacity
            {
                MaxTransactionLogCapacity = maxTransactionLogCapacity,
                MaxVerifyTemplateCapacity = maxVerifyTemplateCapacity
            };


            var buffer = CustomizeCapacity.SerializeCustomizeCapactiy(deviceInfo);
            var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, buffer,
                (ushort)CommnadTagID.Max_Capacity_Setting, 0x00010000);
            NetworkConnection.SendData(packet);

            // The reply is read and ignored; returning without an exception is the only sign of
            // success.
            NetworkConnection.ReceiveData();
        }       

        /// <summary>
        ///     Gets the device battery information.
        /// </summary>
        /// <returns>The device battery information.</returns>
        public IBattery GetDeviceBatteryInfo()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Battery_Indication, 0x00020000);
                NetworkConnection.SendData(dataPacket);
                // Battery data is decoded directly from the reply payload by Battery.Deserialize.
                return Battery.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///     Gets the memory saturation status for selected option.
        /// </summary>
        /// <returns>The memory saturation status for selected option.</returns>
        /// <param name="hasAudio">If set to <c>true</c> has audio.</param>
        /// <param name="hasDeviceParameter">If set to <c>true</c> has device parameter.</param>
        /// <param name="hasImage">If set to <c>true</c> has image.</param>
        /// <param name="hasTransactionLog">If set to <c>true</c> has transaction log.</param>
        /// <param name="hasUser">If set to <c>true</c> has user.</param>
        public BackupStatus GetMemorySatusForSelectedOptions(bool hasAudio, bool hasDeviceParameter, bool hasImage, bool hasTransactionLog, bool hasUser, bool hasLanguages)
        {
            try
            {
                // The request carries one boolean TLV per option, with tags 0x01 to 0x05 and then
                // 0x07, written in that order. Tag 0x06 is not used, leaving it for the status in
                // the reply.
                var reqPayload = new byte[0];
                using (var memStream = new MemoryStream())
                {
                    using (var writer = new BinaryWriter(memStream))
                    {
                        TLVSerializer.WriteTLV(writer, HasAudioTagId, hasAudio);
                        TLVSerializer.WriteTLV(writer, HasDeviceParameterTagId, hasDeviceParameter);
                        TLVSerializer.WriteTLV(writer, HasImageTagId, hasImage);
                        TLVSerializer.WriteTLV(writer, HasTransactionLogTagId, hasTransactionLog);
                        TLVSerializer.WriteTLV(writer, HasUserTagId, hasUser);
                        TLVSerializer.WriteTLV(writer, HasLaguageTagId, hasLanguages);
                    }
                    reqPayload = memStream.ToArray();
                }

                // This query sends the fourth argument used by the retrieval methods, with a
                // non-empty payload.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, reqPayload, (ushort)CommnadTagID.Memory_Status, 0x00020000);
                NetworkConnection.SendData(dataPacket);
                var receivePackect = NetworkConnection.ReceiveData();

                // MemorySuccess is the result when the reply holds no BackupStatusTagId record.
                BackupStatus backupStatus = BackupStatus.MemorySuccess;
                // A null Payload makes this constructor throw ArgumentNullException, which the
                // catch-all wraps; an empty payload skips the loop and returns MemorySuccess.
                using (var memoryStream = new MemoryStream(receivePackect.Payload))
                {
                    using (var binaryReader = new BinaryReader(memoryStream))
                    {
                        // Walks the reply as consecutive tag, length and value records until the
                        // stream ends. Records with other tags are read and skipped, and if the
                        // status tag appears more than once the last one wins.
                        while (binaryReader.BaseStream.Position != binaryReader.BaseStream.Length)
                        {
                            var tag = TLVSerializer.ReadTag(binaryReader);
                            var length = TLVSerializer.ReadPayLoadLength(binaryReader);
                            var value = TLVSerializer.ReadPayLoad(binaryReader, length);
                            if (tag == BackupStatusTagId)
                            {
                                // The first four bytes of the value become the status, so the
                                // bytes 02 00 00 00 give (BackupStatus)2 on a little-endian host.
                                // A value shorter than four bytes makes BitConverter throw, and
                                // that exception is wrapped below.
                                backupStatus = (BackupStatus)BitConverter.ToInt32(value, 0);
                            }
                        }
                    }
                    return backupStatus;
                }
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Stores the telner settings.
        /// </summary>
        /// <returns><c>true</c>, if telner settings was stored, <c>false</c> otherwise.</returns>
        /// <param name="telnetSettings">Telnet settings.</param>
        public bool StoreTelnetSettings(ITelnetSettings telnetSettings)
        {
            try
            {
                // The telnet settings are serialized and sent with the store argument; an empty
                // reply payload means success.
                var payLoad = TelnetSettings.Serialize(telnetSettings);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (ushort)CommnadTagID.Telnet_Settings,
                                                              0x00010000);
                NetworkConnection.SendData(dataPacket);
                var response = NetworkConnection.ReceiveData();
                return (response.Payload == null || response.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Retrieves the telnet settings.
        /// </summary>
        /// <returns>The telnet settings.</returns>
        public ITelnetSettings RetrieveTelnetSettings()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Telnet_Settings,
                                                              0x00020000);
                NetworkConnection.SendData(dataPacket);
                var response = NetworkConnection.ReceiveData();
                // The reply payload is handed to TelnetSettings.Deserialize unchecked.
                return TelnetSettings.Deserialize(response.Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Restores the telnet settings.
        /// </summary>
        /// <returns><c>true</c>, if telner settings was restored, <c>false</c> otherwise.</returns>
        public bool RestoreTelnetSettings()
        {
            try
            {
                // Same Telnet_Settings command with the restore argument; success again means an
                // empty reply payload.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (ushort)CommnadTagID.Telnet_Settings,
                                                              0x00030000);
                NetworkConnection.SendData(dataPacket);

                var response = NetworkConnection.ReceiveData();
                return (response.Payload == null || response.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends an Upgrade_Packet request with the fourth argument used by retrievals, carrying
        /// seven boolean TLV records, and returns true only when the reply has no payload.
        /// </summary>
        public bool RetrieveUSBStatus(bool hasDeviceParameter, bool transLog, bool deviceLog, bool restore, bool reourceCSVFile, bool languageName, bool languageDB)
        {
            try
            {
                byte[] payLoad;
                using (var memStream = new MemoryStream())
                {
                    using (var writer = new BinaryWriter(memStream))
                    {
                        // The tags are literals here, not the class constants, and they follow a
                        // different scheme from the memory status request: 0x06 and 0x07 carry
                        // deviceLog and restore, and 0x03 to 0x05 and 0x09 are not written.
                        TLVSerializer.WriteTLV(writer, 0x01, hasDeviceParameter);
                        TLVSerializer.WriteTLV(writer, 0x02, transLog);
                        TLVSerializer.WriteTLV(writer, 0x06, deviceLog);
                        TLVSerializer.WriteTLV(writer, 0x07, restore);
                        TLVSerializer.WriteTLV(writer, 0x08, reourceCSVFile);
                        TLVSerializer.WriteTLV(writer, 0x0A, languageName);
                        TLVSerializer.WriteTLV(writer, 0x0B, languageDB);
                    }
                    payLoad = memStream.ToArray();
                }
                // The packet is built and sent in one expression, with NetworkConnection.DeviceId
                // in its header.
                NetworkConnection.SendData(DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (ushort)CommnadTagID.Upgrade_Packet,
                                                           0x00020000));
                var receiveDataPacket = NetworkConnection.ReceiveData();
                return (receiveDataPacket.Payload == null || receiveDataPacket.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public List<IDeviceAppList> RetrieveAppList()
        {
            try
            {
                // Sends a null payload. The fourth argument matches the one used by the
                // device-info queries, not the one used by the other retrievals.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, null, (ushort)CommnadTagID.App_List,
                                                              0x00020002);
                NetworkConnection.SendData(dataPacket);
                // Returns whatever list DeviceAppList.Deserialize builds from the reply payload,
                // without checking the payload first.
                return DeviceAppList.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException exp)
            {
                throw exp;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }
    }
}
