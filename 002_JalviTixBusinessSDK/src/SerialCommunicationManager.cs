/*
 * Moves device data packets over a serial port: Connect builds and opens a SerialPort from the
 * stored COM settings, SendData serializes a packet with the stored key and serial number and
 * writes it, and ReceiveData reads a reply field by field into an IDataPacket. SendData and
 * ReceiveData both use the single _serialPort that Connect creates and that Close or Dispose
 * release, so Connect must run first. Reads go through Receive, which loops until a requested byte
 * count has arrived or a deadline shared by the whole packet has passed, and ReceivePayload, which
 * feeds Receive in chunks. Most failures reach the caller as IXMSDKException with the original
 * exception kept as the inner exception.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Provider for serial communication
    /// </summary>
    internal class SerialCommunicationManager : IDisposable
    {
        #region Protected_members

        /// <summary>
        /// Null until the first Connect builds it; each TryConnect replaces it with a fresh
        /// instance.
        /// </summary>
        private SerialPort _serialPort;
        private readonly ICOMPort _serialPortSettings;
        /// <summary>
        /// Passed with _serialNumber to DataPacketSerializer.Serialize on every send; both stay
        /// null when the string-based constructor is used.
        /// </summary>
        private readonly byte[] _secureKey;
        private readonly string _serialNumber;
        #endregion

        /// <summary>
        /// Initializes Serial Communication Manager with default COM port and no secure key
        /// </summary>
        /// <param name="serialCommPort">COM port to establish connection</param>
        /// <param name="SecureKey">Secure encryption key used in the device</param>
        /// <param name="serialNumber">Serial Numer of the device that COM port is connected to</param>
        public SerialCommunicationManager(ICOMPort serialCommPort, byte[] SecureKey, string serialNumber)
        {
            _serialPortSettings = serialCommPort;
            _secureKey = SecureKey;
            _serialNumber = serialNumber;
        }

        /// <summary>
        /// Initializes Serial Communication Manager with port name and default port settings
        /// </summary>
        /// <param name="portName">Port name</param>
        /// <param name="baudRate">Baud rate</param>
        /// <param name="parity">Parity</param>
        /// <param name="stopbits">Number of stop bits per byte</param>
        /// <param name="databits">Number of standard data bits per byte</param>
        /// <param name="encoding">Encoding bytes</param>
        public SerialCommunicationManager(string portName, string baudRate, string parity
                                        , string stopbits, string databits, string encoding = "ASCII")
        {
            // Each string is parsed here, so a bad parity or stop-bit name, a non-numeric baud
            // rate or data-bit count, or an unknown encoding name throws straight from the
            // constructor, not wrapped in IXMSDKException. For example, parity "None" and stopbits
            // "One" parse to Parity.None and StopBits.One.
            _serialPortSettings = new COMPort() { PortName = portName
                                        , Parity = (Parity)Enum.Parse(typeof(Parity), parity)
                                            , StopBit = (System.IO.Ports.StopBits)Enum.Parse(typeof(System.IO.Ports.StopBits), stopbits)
                                                , BaudRate = Convert.ToInt32(baudRate)
                                                    , DataBitsPerByte = Convert.ToInt32(databits)
                                                    , Encoding = Encoding.GetEncoding(encoding) };
        }


        /// <summary>
        /// Port settings for serial communication
        /// </summary>
        internal ICOMPort SerialPortSettings
        {
            get
            {
                return _serialPortSettings;
            }
        }

        /// <summary>
        /// Connect to serial port
        /// </summary>
        /// <returns>Returns true if successfully connected to serial port, else throws as error cannot connect to port</returns>
        public bool Connect()
        {
            try
            {
                // If TryConnect throws an IXMSDKException for missing settings, the general
                // handler below catches it and wraps it again with the same message.
                TryConnect();
            }
            catch (ArgumentOutOfRangeException argEx)
            {
                throw new IXMSDKException(string.Format("{0} : {1}", "Invalid serial port settings", argEx.Message), argEx);
            }
            catch (IOException ioEx)
            {
                throw new IXMSDKException("The port is in an invalid state or An attempt to set the state of the underlying port failed", ioEx);
            }
            catch (UnauthorizedAccessException)
            {
                // When access to the port is denied, nothing is thrown: the port is closed and
                // disposed after a half-second pause, and the return below reports false because a
                // closed port is not open.
                _serialPort.DtrEnable = true;
                System.Threading.Thread.Sleep(500);
                _serialPort.Close();
                _serialPort.Dispose();
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            // True when the port opened; false is reached only through the access-denied branch.
            return _serialPort.IsOpen;
        }

        private void TryConnect()
        {
            // A port left open by an earlier call is closed before its reference is overwritten,
            // so its handle is released before the new instance opens.
            if (_serialPort != null && _serialPort.IsOpen)
            {
                _serialPort.Close();
            }
            // Checked before any SerialPort is created, so missing settings never touch the
            // hardware.
            if (_serialPortSettings == null || string.IsNullOrEmpty(_serialPortSettings.PortName))
            {
                throw new IXMSDKException("Serial Connection failed to open serial port. Invalid serial port settings.");
            }

            // DTR and RTS are raised and handshaking is off, so no flow control gates the writes.
            _serialPort = new SerialPort
            {
                PortName = _serialPortSettings.PortName,
                BaudRate = _serialPortSettings.BaudRate,
                Parity = _serialPortSettings.Parity,
                DataBits = _serialPortSettings.DataBitsPerByte,
                StopBits = _serialPortSettings.StopBit,
                DtrEnable = true,
                RtsEnable = true,
                Handshake = Handshake.None
            };
            // Waits one second before every open, so each Connect takes at least that long.
            System.Threading.Thread.Sleep(1000);
            _serialPort.Open();
        }

        /// <summary>
        /// Close serial port
        /// </summary>
        /// <returns>Returns true if the serial port is still open after closing, else false; throws an error on failure</returns>
        public bool Close()
        {
            try
            {
                if (_serialPort != null && _serialPort.IsOpen)
                {
                    // Pauses half a second before closing. The return below is false after a
                    // successful close, and also when no port was ever created.
                    System.Threading.Thread.Sleep(500);
                    _serialPort.Close();
                }
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            return _serialPort != null && _serialPort.IsOpen;
        }

        /// <summary>
        /// Send Data through serial port
        /// </summary>
        /// <param name="dataPacket">Data to send</param>
        /// <param name="sendTimeout">Send Timeout in milliseconds</param>
        /// <exception cref="IXMSDKException">Throws an error if the data could not be sent</exception>
        public void SendData(IDataPacket dataPacket, int sendTimeout)
        {
            try
            {
                // This IXMSDKException is caught by the general handler below and wrapped in
                // another one carrying the same message.
                if (_serialPort == null || !_serialPort.IsOpen)
                {
                    throw new IXMSDKException("Serial Connection : Invalid serialport settings");
                }
                _serialPort.WriteTimeout = sendTimeout;
                // The bytes written depend on the key and serial number given to the constructor.
                byte[] requestData = DataPacketSerializer.Serialize(dataPacket, _secureKey, _serialNumber);
                _serialPort.Write(requestData, 0, requestData.Length);
                _serialPort.BaseStream.Flush();
            }
            catch (TimeoutException ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            catch (InvalidOperationException ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            catch (ArgumentException ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            catch (IOException ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Receives data from serial port
        /// </summary>
        /// <param name="receiveTimeout">Receive Timeout in milliseconds</param>
        /// <returns>Returns data packet object, else throws an error</returns>
        public IDataPacket ReceiveData(int receiveTimeout)
        {
            // The per-read timeout becomes an absolute deadline shared by every Receive call for
            // this packet. For example, with TickCount 100000 and receiveTimeout 5000, the whole
            // packet must arrive before tick 105000, while each single Read may also wait up to
            // 5000 ms.
            int readTimeout = System.Environment.TickCount + receiveTimeout;
            _serialPort.ReadTimeout = receiveTimeout;
            IDataPacket dataPacket = new DataPacket();
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The header is seven 4-byte fields, 28 bytes, decoded with BitConverter in
                    // the host's byte order. Each field is also written to the stream so that the
                    // CRC check can work on the rebuilt bytes.
                    dataPacket.Sync = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, readTimeout), 0);
                    // The sync word is checked before anything else is read, so a misaligned
                    // stream fails early instead of reading a bogus length.
                    DataPacketSerializer.CheckDataPacketSyncWord(dataPacket.Sync);
                    writer.Write(dataPacket.Sync);
                    dataPacket.DeviceId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, readTimeout), 0);
                    writer.Write(dataPacket.DeviceId);
                    dataPacket.ResponseType = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, readTimeout), 0);
                    writer.Write(dataPacket.ResponseType);
                    dataPacket.PacketId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, readTimeout), 0);
                    writer.Write(dataPacket.PacketId);
                    dataPacket.ErrorCode = BitConverter.ToInt32(Receive(new byte[4], 0, 4, readTimeout), 0);
                    // The error code is checked as soon as it arrives, before the tag, length and
                    // payload are read.
                    DataPacketSerializer.CheckErrorCode(dataPacket.ErrorCode);
                    writer.Write(dataPacket.ErrorCode);
                    dataPacket.TagId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, readTimeout), 0);
                    writer.Write(dataPacket.TagId);
                    dataPacket.Length = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, readTimeout), 0);
                    writer.Write(dataPacket.Length);
                    // Length arrives unsigned but is cast to int for the payload read, and a value
                    // above int.MaxValue would turn negative, so it is rejected here.
                    if (dataPacket.Length > int.MaxValue)
                    {
                        throw new IXMSDKException("Serial Connection : Invalid data packet length");
                    }
                    int payloadLength = (int)dataPacket.Length;
                    // A zero length yields an empty array, not null.
                    dataPacket.Payload = ReceivePayload(payloadLength, readTimeout);
                    writer.Write(dataPacket.Payload);
                    dataPacket.Crc32 = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, readTimeout), 0);
                    writer.Write(dataPacket.Length);
                    // The check runs on the rebuilt stream while the writer is still open; the
                    // packet is returned only if this call completes without throwing.
                    DataPacketSerializer.VerifyDataIntegrityUsingCrc32(dataPacket, stream);
                }
            }
            return dataPacket;
        }

        #region IDisposable_Methods
        /// <summary>
        /// Dispose Serial Instance
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Close and release serial port instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Does nothing when Connect never built a port. The disposing flag is not consulted.
            if (_serialPort == null)
            {
                return;
            }
            if (_serialPort.IsOpen)
            {
                _serialPort.Close();
            }
            _serialPort.Dispose();
        }

        #endregion

        #region Private_Methods
        /// <summary>
        /// Receives a payload of the given size from serial port in chunks, so that memory grows only as data arrives
        /// </summary>
        /// <returns>buffer containing payload read if success else throws an error</returns>
        private byte[] ReceivePayload(int size, int readTimeout)
        {
            const int chunkSize = 4096;
            using (MemoryStream payload = new MemoryStream())
            {
                // The buffer is capped at 4096 bytes and reused for every chunk. For size 10000
                // the loop reads 4096, 4096 and then 1808 bytes; for size 0 the buffer is empty,
                // the loop is skipped and an empty array is returned.
                byte[] chunk = new byte[Math.Min(size, chunkSize)];
                int remaining = size;
                while (remaining > 0)
                {
                    int count = Math.Min(remaining, chunk.Length);
                    // Receive fills exactly count bytes or throws, so count bytes can be copied
                    // out without a check.
                    Receive(chunk, 0, count, readTimeout);
                    payload.Write(chunk, 0, count);
                    remaining -= count;
                }
                return payload.ToArray();
            }
        }

        /// <summary>
        /// Receives data from serial port within the given timeout
        /// </summary>
        /// <returns>buffer containing data read if success else throws an error</returns>
        private byte[] Receive(byte[] buffer, int offset, int size, int readTimeout)
        {
            int totalbytesRead = 0;
            do
            {
                try
                {
                    // readTimeout is the absolute TickCount deadline, checked before each Read.
                    // This exception is caught by the general handler below and rewrapped with the
                    // same message.
                    if (Environment.TickCount > readTimeout)
                    {
                        throw new IXMSDKException("Serial Connection receive data timeout");
                    }
                    // Read may return fewer bytes than requested, so the offset and the remaining
                    // count are recomputed from the running total on each pass.
                    totalbytesRead += _serialPort.Read(buffer, (offset + totalbytesRead), (size - totalbytesRead));
                }
                catch (TimeoutException)
                {
                    // After a per-read timeout with bytes still pending, the code waits 300 ms and
                    // loops again. With nothing pending, the TimeoutException is rethrown
                    // unchanged; the handlers below do not catch it, so it leaves ReceiveData
                    // unwrapped.
                    if (_serialPort.BytesToRead > 0)
                    {
                        System.Threading.Thread.Sleep(300); //sleep for 300mS
                    }
                    else
                    {
                        throw;
                    }
                }
                catch (InvalidOperationException exInvalid)
                {
                    throw new IXMSDKException(
                        string.Format("Ethernet Connection : Serial Port {0} is not open",
                                                        _serialPort.PortName), exInvalid);
                }
                catch (ArgumentNullException exParamNull)
                {
                    throw new IXMSDKException(exParamNull.Message, exParamNull);
                }
                catch (ArgumentOutOfRangeException exParamOutOfRange)
                {
                    throw new IXMSDKException(
                        string.Format("Ethernet Connection : The value of the variable {0} passed in Read method is not valid"
                                                    , exParamOutOfRange.ParamName), exParamOutOfRange);
                }
                catch (ArgumentException exArgument)
                {
                    // ArgumentNullException and ArgumentOutOfRangeException derive from
                    // ArgumentException, so their handlers have to come before this one.
                    throw new IXMSDKException(
                        string.Format("Ethernet Connection : Buffer length of Read method is less than {0}"
                                                    , exArgument.ParamName), exArgument);
                }
                catch (Exception ex)
                {
                    throw new IXMSDKException(ex.Message, ex);
                }
            } while (totalbytesRead < size);

            // Returns the caller's own buffer, which lets ReceiveData pass a new 4-byte array and
            // convert the result in the same expression.
            return buffer;
        }
        #endregion
    }
}
