/*
 * Keeps one TCP or TLS link to a device and moves framed data packets over it, turning every
 * low-level failure into an IXMSDKException. An instance either reuses the socket of a pooled
 * DeviceConnection or opens its own IPv4 socket from an address and port. The plain path runs
 * Connect, then SendData and ReceiveData. The secure path runs ConnectViaSsl, then
 * SendDataOnSslStream and ReceiveDataFromSslStream. Close or CloseSslStream ends either path.
 * Callers that share a pooled connection wrap their work in CheckDeviceInUse, OwnDevice and
 * ReleaseDevice, which share the pool entry's InUse flag.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System.Diagnostics;
using System.Net;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Holds the socket, the optional SslStream and the pool entry. The send and receive methods
    /// require the matching connect step first, because they fail at once when the socket or stream
    /// is not ready.
    /// </summary>
    internal class EthernetCommunicationManager : IDisposable
    {
        /// <summary>
        /// Set only by the constructors that take an address string. It stays null for instances
        /// built from a pooled connection, and Connect and ConnectViaSsl both need it.
        /// </summary>
        private readonly IPAddress _ipaddress;
        private readonly int _portNo;
        private Socket _clientSocket;
        private string _serialNumber;
        private byte[] _secureKey;
        private SslStream _sslStream;
        /// <summary>
        /// A null value means there is no pool coordination, and CheckDeviceInUse, OwnDevice and
        /// ReleaseDevice then return at once.
        /// </summary>
        private DeviceConnection _poolObject;
        /// <summary>
        /// Chooses the connect wait in _ConnectionWaitTimeout. ConnectViaSsl replaces it with
        /// EthernetSecure after a successful handshake.
        /// </summary>
        private DeviceConnectionType _connectionType = DeviceConnectionType.Ethernet;

        /// <summary>
        /// Reuses the pool entry's socket and connection type. The serial number is the key Close
        /// uses to find that entry again.
        /// </summary>
        public EthernetCommunicationManager(DeviceConnection runningPoolObject, string serialNumber, byte[] secureKey)
        {
            _poolObject = runningPoolObject;
            _clientSocket = runningPoolObject.TCPSocket;
            _serialNumber = serialNumber;
            _secureKey = secureKey;
            _connectionType = runningPoolObject.ConnectionType;
        }

        /// <summary>
        /// The same as the pooled constructor, but it also takes an existing SslStream, so the
        /// secure send and receive methods work without calling ConnectViaSsl.
        /// </summary>
        public EthernetCommunicationManager(SslStream sslStream, DeviceConnection runningPoolObject, string serialNumber, byte[] secureKey, DeviceConnectionType connectionType)
        {
            _sslStream = sslStream;
            _poolObject = runningPoolObject;
            _clientSocket = runningPoolObject.TCPSocket;
            _serialNumber = serialNumber;
            _secureKey = secureKey;
            _connectionType = connectionType;
        }

        /// <summary>
        /// Creates a new, unconnected IPv4 TCP socket. The serial number is the empty string and
        /// _secureKey stays null, and both are passed unchanged to DataPacketSerializer.Serialize.
        /// IPAddress.Parse and Convert.ToInt32 throw here on malformed text, outside any wrapping.
        /// </summary>
        public EthernetCommunicationManager(string ipAddress, string portNo, DeviceConnectionType connectionType)
        {
            _ipaddress = IPAddress.Parse(ipAddress);
            _portNo = Convert.ToInt32(portNo);
            _poolObject = null;
            _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _serialNumber = "";
            _connectionType = connectionType;
        }

        /// <summary>
        /// Like the address-only constructor, but it stores the serial number and key, which go to
        /// the serializer and to Close's pool lookup.
        /// </summary>
        public EthernetCommunicationManager(string ipAddress, string portNo, string serialNumber, byte[] secureKey, DeviceConnectionType connectionType)
        {
            _ipaddress = IPAddress.Parse(ipAddress);
            _portNo = Convert.ToInt32(portNo);
            _poolObject = null;
            _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _serialNumber = serialNumber;
            _secureKey = secureKey;
            _connectionType = connectionType;
        }

        /// <summary>
        /// Replacing the socket through this setter changes which socket every later send, receive
        /// and close uses.
        /// </summary>
        internal Socket ClientSocket
        {
            get
            {
                return _clientSocket;
            }
            set
            {
                _clientSocket = value;
            }
        }

        internal DeviceConnectionType ConnectionType => _connectionType;

        /// <summary>
        /// Milliseconds that Connect waits for the TCP handshake. For example, VPN or Cellular
        /// gives 4000, Ethernet gives 1000, and any type without a case gives 2000.
        /// </summary>
        private int _ConnectionWaitTimeout
        {
            get
            {
                int waitTimeout = 0;
                switch (_connectionType)
                {
                    case DeviceConnectionType.Ethernet:
                    case DeviceConnectionType.EthernetSecure:
                        waitTimeout = 1000;
                        break;
                    case DeviceConnectionType.Serial:
                        waitTimeout = 2000;
                        break;
                    case DeviceConnectionType.WiFi:
                    case DeviceConnectionType.WiFiSecure:
                        waitTimeout = 2000;
                        break;
                    case DeviceConnectionType.VPN:
                    case DeviceConnectionType.VPNSecure:
                        waitTimeout = 4000;
                        break;
                    case DeviceConnectionType.Cellular:
                    case DeviceConnectionType.CellularSecure:
                        waitTimeout = 4000;
                        break;
                    default:
                        waitTimeout = 2000;
                        break;
                }
                return waitTimeout;
            }
        }

        /// <summary>
        /// Returns the socket's Connected state after a connect bounded by _ConnectionWaitTimeout.
        /// Every exception leaves as IXMSDKException.
        /// </summary>
        public bool Connect()
        {
            try
            {
                // Buffer and linger settings are applied before connecting, so they hold for the
                // whole connection.
                ConfigureTcpSocket();
                
                var connectResult = _clientSocket.BeginConnect(_ipaddress, _portNo, null, null);
                // The wait ends when the attempt completes or the timeout passes. With Ethernet,
                // no answer within 1000 ms takes the timeout branch.
                if (!connectResult.AsyncWaitHandle.WaitOne(_ConnectionWaitTimeout, true))
                {
                    // Closes the socket before throwing, so a timed-out attempt does not leave a
                    // half-open socket behind. The TimeoutException is caught below and rethrown
                    // with its message only.
                    Close();
                    throw new TimeoutException("Ethernet open connection timeout - " + _ipaddress?.ToString());
                }
                connectResult.AsyncWaitHandle.Close();
                // EndConnect raises the failure of an attempt that completed without succeeding,
                // such as a refused connection, as a SocketException. The catch below wraps it.
                _clientSocket.EndConnect(connectResult);

                return _clientSocket.Connected;
            }
            catch (TimeoutException tex)
            {
                throw new IXMSDKException(tex.Message);
            }
            catch (ObjectDisposedException ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            catch (ArgumentNullException arex)
            {
                throw new IXMSDKException(arex.Message, arex);
            }
            catch (ArgumentException arx)
            {
                throw new IXMSDKException(arx.Message, arx);
            }
            catch (SocketException soex)
            {
                throw new IXMSDKException(soex.Message, soex);
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Poll with a 1-microsecond wait reports readable either when data is waiting or when the
        /// peer has closed. Readable with zero bytes available is read as closed. A SocketException
        /// also counts as not connected.
        /// </summary>
        public bool IsConnected()
        {
            try
            {
                return !(_clientSocket.Poll(1, SelectMode.SelectRead) && _clientSocket.Available == 0);
            }
            catch (SocketException) { return false; }
        }

        /// <summary>
        /// Opens its own TcpClient rather than _clientSocket and makes up to two handshake
        /// attempts: the first lets the OS choose the protocol, the second forces Ssl3. Errors
        /// inside the attempts are only traced, so the caller learns the outcome from the return
        /// value. The outer handlers see only failures raised outside the two attempts, such as
        /// setting SecurityProtocol.
        /// </summary>
        public bool ConnectViaSsl(String certificateSubjectName)
        {
            Trace.WriteLine(certificateSubjectName);

            bool connectedTCP = false;
            bool connectedSSL = false;


            try
            {

                // ServicePointManager.SecurityProtocol is process-wide, so this assignment affects
                // every connection in the process that depends on it.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

                try
                {

                    int timeoutInSecs = 3;

                    TcpClient client = new TcpClient();
                    var result = client.BeginConnect(_ipaddress.ToString(), _portNo, null, null);

                    // Waits up to 3 seconds for the connect attempt to complete. The handle also
                    // signals when the attempt completes with a failure, and GetStream then throws
                    // into the catch below.
                    connectedTCP = result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeoutInSecs));

                    if (connectedTCP)
                    {
                        // Passing false disposes the network stream together with the SslStream.
                        // The 60-second timeouts apply until a send or receive method overwrites
                        // them with its own timeout.
                        _sslStream = new SslStream(client.GetStream(), false, ValidateServerCertificate);
                        _sslStream.ReadTimeout = 60000;
                        _sslStream.WriteTimeout = 60000;

                        // Client certificates found by subject name. The collection is empty when
                        // none match, and the handshake then runs without a client certificate.
                        var x509CertificateCollection = GetCertificateBySubjectName(certificateSubjectName);
                        Trace.WriteLine(x509CertificateCollection.ToString());

                        // The target host is the IP address text. SslProtocols.None leaves the
                        // protocol choice to the OS, and false skips the revocation check.
                        _sslStream.AuthenticateAsClient(_ipaddress.ToString(),
                            x509CertificateCollection, 
                            SslProtocols.None, 
                            false);

                        connectedSSL = true;
                        _connectionType = DeviceConnectionType.EthernetSecure;
                    }
                    else
                    {
                        // Thrown inside the try, so the catch below only traces it. The method
                        // then returns false unless an authenticated stream was already set.
                        throw new IXMSDKException("Failed to connect on specified host. Operation timed out in " + timeoutInSecs + " seconds");
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }


                // The second attempt runs only when TCP came up but the first handshake did not
                // finish, for example when the server rejected the protocol the OS chose.
                if (connectedTCP && !connectedSSL)
                {
                    try
                    {
                        int timeoutInSecs = 3;

                        TcpClient client = new TcpClient();
                        var result = client.BeginConnect(_ipaddress.ToString(), _portNo, null, null);

                        connectedTCP = result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeoutInSecs));

                        if (connectedTCP)
                        {
                            _sslStream = new SslStream(client.GetStream(), false, ValidateServerCertificate);
                            _sslStream.ReadTimeout = 60000;
                            _sslStream.WriteTimeout = 60000;

                            var x509CertificateCollection = GetCertificateBySubjectName(certificateSubjectName);
                            Trace.WriteLine(x509CertificateCollection.ToString());

                            // This attempt is pinned to Ssl3, unlike the first.
                            _sslStream.AuthenticateAsClient(_ipaddress.ToString(),
                                x509CertificateCollection, 
                                SslProtocols.Ssl3, 
                                false);

                            connectedSSL = true;
                            _connectionType = DeviceConnectionType.EthernetSecure;
                        }
                        else
                        {
                            throw new IXMSDKException("Failed to connect on specified host. Operation timed out in " + timeoutInSecs + " seconds");
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message);
                    }
                }
            }
            catch (AuthenticationException e)
            {
                CloseSslStream();
                Trace.WriteLine(e.Message);
                throw;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                throw;
            }

            // True only when an authenticated SslStream exists, whether from this call or from the
            // constructor.
            return ((_sslStream != null)) && _sslStream.IsAuthenticated;
        }

        public bool ConnectViaSslSocket(Socket socket, String certificateSubjectName)
        {
            _connectionType = DeviceConnectionType.EthernetSecure;
            return true;
        }
        public bool ConnectViaSslSocketWifi(Socket socket, String certificateSubjectName)
        {
            _connectionType = DeviceConnectionType.WiFiSecure;
            return true;
        }
        public bool ConnectViaSslSocketCellular(Socket socket, String certificateSubjectName)
        {
            _connectionType = DeviceConnectionType.CellularSecure;
            return true;
        }

        /// <summary>
        /// Reads one packet in wire order: seven 4-byte header fields, Length bytes of payload,
        /// then a 4-byte CRC. Each read shares one deadline. For example, TickCount 100000 with
        /// receiveTimeout 5000 gives a deadline of 105000, and any read loop that starts after that
        /// throws.
        /// </summary>
        public IDataPacket ReceiveData(int receiveTimeout)
        {
            if (_clientSocket == null || !NetworkConnection.SocketConnected(_clientSocket))
            {
                throw new IXMSDKException("Unable to receive data from the device. Socket connection error");
            }

            IDataPacket dataPacket;
            var timeout = Environment.TickCount + receiveTimeout;

            // Bounds each blocking Receive call on its own, in addition to the shared deadline.
            _clientSocket.ReceiveTimeout = receiveTimeout;
            using (var stream = new MemoryStream())
            {
                using (var binWriter = new BinaryWriter(stream))
                {
                    dataPacket = new JalviTix.Business.SDK.DataPacket
                    {
                        Sync = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout), 0)
                    };
                    // The sync word goes to the serializer's check before any further field is
                    // read.
                    DataPacketSerializer.CheckDataPacketSyncWord(dataPacket.Sync);
                    // Each field read is written back into the memory stream, so the integrity
                    // check at the end gets the packet bytes to verify against Crc32.
                    binWriter.Write(dataPacket.Sync);

                    dataPacket.DeviceId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.DeviceId);

                    dataPacket.ResponseType = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.ResponseType);

                    dataPacket.PacketId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.PacketId);

                    dataPacket.ErrorCode = BitConverter.ToInt32(Receive(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.ErrorCode);

                    dataPacket.TagId = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.TagId);

                    dataPacket.Length = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.Length);

                    // Length is cast to int. A value of 0 yields an empty payload, because Receive
                    // calls the socket once with a count of 0 and its loop ends. A value above
                    // int.MaxValue becomes negative, and the array creation then throws
                    // OverflowException.
                    var size = (int)dataPacket.Length;
                    dataPacket.Payload = Receive(new byte[size], 0, size, timeout);
                    binWriter.Write(dataPacket.Payload);

                    dataPacket.Crc32 = BitConverter.ToUInt32(Receive(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.Length);

                    // Integrity is checked before the device error code, so a corrupted packet is
                    // reported as such and not taken as a device error.
                    DataPacketSerializer.VerifyDataIntegrityUsingCrc32(dataPacket, stream);
                    DataPacketSerializer.CheckErrorCode(dataPacket.ErrorCode);
                }
            }
            
            return dataPacket;
        }

        /// <summary>
        /// The SslStream counterpart of ReceiveData, with the same field order, shared deadline and
        /// checks. It requires an authenticated stream.
        /// </summary>
        public IDataPacket ReceiveDataFromSslStream(int receiveTimeout)
        {
            if (_sslStream == null || !_sslStream.IsAuthenticated)
            {
                throw new IXMSDKException("Unable to receive data from the device. Socket connection error or SSL authentication error");
            }

            IDataPacket dataPacket;
            var timeout = Environment.TickCount + receiveTimeout;

            // Bounds each Read call on the stream. The shared deadline bounds the whole packet.
            _sslStream.ReadTimeout = receiveTimeout;
            using (var stream = new MemoryStream())
            {
                using (var binWriter = new BinaryWriter(stream))
                {
                    dataPacket = new JalviTix.Business.SDK.DataPacket
                    {
                        Sync = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout), 0)
                    };
                    DataPacketSerializer.CheckDataPacketSyncWord(dataPacket.Sync);
                    binWriter.Write(dataPacket.Sync);

                    dataPacket.DeviceId = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.DeviceId);

                    dataPacket.ResponseType = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.ResponseType);

                    dataPacket.PacketId = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.PacketId);

                    dataPacket.ErrorCode = BitConverter.ToInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.ErrorCode);

                    dataPacket.TagId = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.TagId);

                    dataPacket.Length = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.Length);

                    var size = (int)dataPacket.Length;
                    dataPacket.Payload = ReceiveFromSslStream(new byte[size], 0, size, timeout);
                    binWriter.Write(dataPacket.Payload);

                    dataPacket.Crc32 = BitConverter.ToUInt32(ReceiveFromSslStream(new byte[4], 0, 4, timeout), 0);
                    binWriter.Write(dataPacket.Length);

                    DataPacketSerializer.VerifyDataIntegrityUsingCrc32(dataPacket, stream);
                    DataPacketSerializer.CheckErrorCode(dataPacket.ErrorCode);
                }
            }
            return dataPacket;
        }

        /// <summary>
        /// Blocks, polling once per second, for as long as another holder keeps the pool entry's
        /// InUse flag set. There is no upper limit on the wait.
        /// </summary>
        public void CheckDeviceInUse()
        {
            //if pool object is null the operation is performed on same connection and does not require any validation
            if (_poolObject == null)
            {
                return;
            }
            var inUse = _poolObject.InUse;
            while (inUse)
            {
                Thread.Sleep(1000);
                inUse = _poolObject.InUse;
            }
        }

        /// <summary>
        /// Sets the flag that CheckDeviceInUse waits on in other callers. It is expected to run
        /// after CheckDeviceInUse and to be paired with ReleaseDevice or Close.
        /// </summary>
        public void OwnDevice()
        {
            //if pool object is null the operation is performed on same connection and does not require any validation
            if (_poolObject == null)
            {
                return;
            }
            _poolObject.InUse = true;
        }

        /// <summary>
        /// Clears InUse so that callers waiting in CheckDeviceInUse continue within a second. Close
        /// and CloseSslStream call it for pooled connections.
        /// </summary>
        public void ReleaseDevice()
        {
            //if pool object is null the operation is performed on same connection and does not require any validation
            if (_poolObject == null)
            {
                return;
            }
            _poolObject.InUse = false;
        }

        /// <summary>
        /// Serializes the packet with the key and serial number, then loops until every byte is
        /// accepted. For example, with a 1000-byte buffer where the first Send returns 600, the
        /// next call sends 400 bytes from offset 600.
        /// </summary>
        public void SendData(IDataPacket dataPacket, int sendTimeout)
        {
            if (_clientSocket == null || !NetworkConnection.SocketConnected(_clientSocket))
            {
                throw new IXMSDKException("Ethernet connection error");
            }
            try
            {
                var dataSent = 0;
                var timeout = Environment.TickCount + sendTimeout;
                _clientSocket.SendTimeout = sendTimeout;
                var payload = DataPacketSerializer.Serialize(dataPacket, _secureKey, _serialNumber);

                do
                {
                    try
                    {
                        // Checked before each Send, so a run of retries ends within one loop pass
                        // of the deadline. The exception thrown here reaches the final catch and
                        // is wrapped again.
                        if (Environment.TickCount > timeout)
                        {
                            throw new IXMSDKException("Ethernet connection data send timeout");
                        }

                        dataSent += _clientSocket.Send(payload, dataSent, payload.Length - dataSent, SocketFlags.None);
                    }
                    catch (SocketException se)
                    {
                        switch (se.SocketErrorCode)
                        {
                            // These errors are transient: the loop sleeps 30 ms and tries again
                            // with the same offset.
                            case SocketError.IOPending:
                            case SocketError.WouldBlock:
                            case SocketError.NoBufferSpaceAvailable:
                                {
                                    Thread.Sleep(30);
                                    break;
                                }
                            case SocketError.TimedOut:
                                {
                                    throw new IXMSDKException("Send data time out error", se.InnerException);
                                }
                            default:
                                {
                                    throw new IXMSDKException(se.Message, se.InnerException);
                                }
                        }
                    }
                }
                while (dataSent < payload.Length);
            }
            catch (IOException ioex)
            {
                throw new IXMSDKException(ioex.Message, ioex);
            }
            catch (ObjectDisposedException odex)
            {
                throw new IXMSDKException(odex.Message, odex);
            }
            catch (TimeoutException tex)
            {
                throw new IXMSDKException(tex.Message, tex);
            }
            catch (ArgumentOutOfRangeException argex)
            {
                throw new IXMSDKException(argex.Message, argex);
            }
            catch (ArgumentNullException argnull)
            {
                throw new IXMSDKException(argnull.Message, argnull);
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// SslStream.Write takes the whole buffer in one call, so the loop repeats only when one of
        /// the transient socket errors listed below interrupts it.
        /// </summary>
        public void SendDataOnSslStream(IDataPacket dataPacket, int sendTimeout)
        {
            try
            {
                if (_sslStream == null || !_sslStream.IsAuthenticated)
                {
                    throw new IXMSDKException("Socket connection error or SSL Authentication Error.");
                }

                var timeout = Environment.TickCount + sendTimeout;
                _sslStream.WriteTimeout = sendTimeout;
                var payload = DataPacketSerializer.Serialize(dataPacket, _secureKey, _serialNumber);

                // Not a byte count. Any nonzero value means the payload has not been written yet,
                // and it is set to 0 once Write and Flush succeed.
                var dataSent = payload.Length;

                do
                {
                    try
                    {
                        if (Environment.TickCount > timeout)
                        {
                            throw new IXMSDKException("Ethernet connection data send timeout");
                        }

                        _sslStream.Write(payload, 0, payload.Length);
                        _sslStream.Flush();

                        dataSent = 0;
                    }
                    catch (SocketException se)
                    {
                        switch (se.SocketErrorCode)
                        {
                            case SocketError.IOPending:
                            case SocketError.WouldBlock:
                            case SocketError.InProgress:
                            case SocketError.AlreadyInProgress:
                            case SocketError.NoBufferSpaceAvailable:
                                {
                                    Thread.Sleep(30);
                                    break;
                                }
                            case SocketError.TimedOut:
                                {
                                    throw new IXMSDKException("Send data time out error", se.InnerException);
                                }
                            default:
                                {
                                    throw new IXMSDKException(se.Message, se.InnerException);
                                }
                        }
                    }
                }
                while (dataSent != 0);
            }
            catch (SocketException se)
            {
                throw new IXMSDKException(se.Message, se.InnerException);
            }
            catch (IOException ioex)
            {
                throw new IXMSDKException(ioex.Message, ioex);
            }
            catch (ObjectDisposedException odex)
            {
                throw new IXMSDKException(odex.Message, odex);
            }
            catch (TimeoutException tex)
            {
                throw new IXMSDKException(tex.Message, tex);
            }
            catch (ArgumentOutOfRangeException argex)
            {
                throw new IXMSDKException(argex.Message, argex);
            }
            catch (ArgumentNullException argnull)
            {
                throw new IXMSDKException(argnull.Message, argnull);
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// For a serial number found in NetworkConnection.DeviceConnectionPool, it clears InUse and
        /// hands the entry to FlushSocket without closing anything here. Otherwise it disconnects
        /// and closes its own socket at once. The empty serial number set by the address-only
        /// constructor is looked up like any other.
        /// </summary>
        public void Close()
        {
            try
            {
                if (_serialNumber != null && NetworkConnection.DeviceConnectionPool.TryGetValue(_serialNumber, out var poolObject))
                {
                    ReleaseDevice();
                    NetworkConnection.FlushSocket(poolObject, null);
                }
                else if (_clientSocket != null && _clientSocket.Connected)
                {
                    _clientSocket.Disconnect(false);
                    _clientSocket.Close(0);
                }
            }
            catch (SocketException soex)
            {
                // A connection reset means the peer is already gone, which is the state Close aims
                // for, so it is not treated as an error.
                if (soex.ErrorCode == 10054 && soex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    //ignoring exception
                }
                else
                {
                    throw new IXMSDKException(soex.Message, soex);
                }
            }
            catch (ObjectDisposedException ode)
            {
                throw new IXMSDKException(ode.Message, ode);
            }
            catch (PlatformNotSupportedException ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Goes through Dispose(bool), which calls Close only while the socket reports Connected.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Pooled connections are released and flushed as in Close. Otherwise it closes the
        /// SslStream, clears the field so that a repeated call returns early, and then calls
        /// Dispose, which closes _clientSocket if it is connected.
        /// </summary>
        public void CloseSslStream()
        {
            try
            {
                if (_serialNumber != null && NetworkConnection.DeviceConnectionPool.TryGetValue(_serialNumber, out var poolObject))
                {
                    ReleaseDevice();
                    NetworkConnection.FlushSocket(poolObject, null);
                }
                else
                {
                    if (_sslStream == null) { return; }

                    _sslStream.Close();
                    _sslStream.Dispose();
                    _sslStream = null;

                    this.Dispose();
                }
            }
            catch (SocketException soex)
            {
                if (soex.ErrorCode == 10054 && soex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    //ignoring exception
                }
                else
                {
                    throw new IXMSDKException(soex.Message, soex);
                }
            }
            catch (ObjectDisposedException ode)
            {
                throw new IXMSDKException(ode.Message, ode);
            }
            catch (PlatformNotSupportedException ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_clientSocket != null)
            {
                if (_clientSocket.Connected)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Linger is disabled, so closing returns at once. The 8192-byte buffers are set before
        /// connecting.
        /// </summary>
        private void ConfigureTcpSocket()
        {
            _clientSocket.LingerState = new LingerOption(false, 0);
            _clientSocket.ReceiveBufferSize = 8192;
            _clientSocket.SendBufferSize = 8192;
        }

        /// <summary>
        /// Accepts a server certificate with no policy errors or with only a name mismatch. Because
        /// AuthenticateAsClient receives the IP text as host, a certificate issued to a DNS name
        /// reports that mismatch. A mismatch combined with any other flag compares unequal, so the
        /// callback rejects it and the handshake throws AuthenticationException.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None || sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Searches the LocalMachine personal store for certificates whose subject contains the
        /// given text. validOnly excludes certificates that fail chain validation, so only those
        /// that pass are offered to the server.
        /// </summary>
        private static X509Certificate2Collection GetCertificateBySubjectName(string sslCertificateSubjectName)
        {
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.MaxAllowed);
            
            var certificateCollection = store.Certificates.Find(X509FindType.FindBySubjectName,
                sslCertificateSubjectName,
                validOnly: true);

            store.Close();
            return certificateCollection;
        }

        /// <summary>
        /// Fills buffer until size bytes have arrived, checking the deadline before each socket
        /// call. A peer that has closed makes Receive return 0 repeatedly, so the loop then runs
        /// until the deadline throws.
        /// </summary>
        private byte[] Receive(byte[] buffer, int offset, int size, int timeout)

        {
            int dataWritten = 0;
            do
            {
                try
                {
                    if (Environment.TickCount > timeout)
                    {
                        throw new IXMSDKException("Ethernet connection Receive data timeout");
                    }
                    dataWritten += _clientSocket.Receive(buffer, offset + dataWritten, size - dataWritten, SocketFlags.None);
                }
                catch (SocketException se)
                {
                    switch (se.SocketErrorCode)
                    {
                        // Transient conditions: the loop sleeps 30 ms and retries without
                        // advancing.
                        case SocketError.IOPending:
                        case SocketError.WouldBlock:
                        case SocketError.NoBufferSpaceAvailable:
                            {
                                Thread.Sleep(30);
                                break;
                            }
                        case SocketError.TimedOut:
                            {
                                throw new IXMSDKException("Ethernet connection Receive data timeout", se);
                            }
                        default:
                            {
                                throw new IXMSDKException(se.Message, se);
                            }
                    }
                }
                catch (ArgumentOutOfRangeException argex)
                {
                    throw new IXMSDKException(argex.Message, argex);
                }
                catch (ArgumentNullException argnull)
                {
                    throw new IXMSDKException(argnull.Message, argnull);
                }
                catch (ObjectDisposedException obdex)
                {
                    throw new IXMSDKException(obdex.Message, obdex);
                }

                catch (IXMSDKException dex)
                {
                    throw new IXMSDKException(dex.Message, dex);
                }
                catch (Exception ex)
                {
                    throw new IXMSDKException(ex.Message, ex);
                }
            }
            while (dataWritten < size);
            
            return buffer;
        }

        /// <summary>
        /// The same fill loop over SslStream.Read. It also wraps IOException, which is how the
        /// stream reports read failures and timeouts that are not raised as SocketException.
        /// </summary>
        private byte[] ReceiveFromSslStream(byte[] buffer, int offset, int size, int timeout)
        {
            int dataWritten = 0;
            do
            {
                try
                {
                    if (Environment.TickCount > timeout)
                    {
                        throw new IXMSDKException("Ethernet secure connection Receive data timeout");
                    }
                    dataWritten += _sslStream.Read(buffer, offset + dataWritten, size - dataWritten);
                }
                catch (SocketException se)
                {
                    switch (se.SocketErrorCode)
                    {
                        case SocketError.IOPending:
                        case SocketError.WouldBlock:
                        case SocketError.NoBufferSpaceAvailable:
                            {
                                Thread.Sleep(30);
                                break;
                            }
                        case SocketError.TimedOut:
                            {
                                throw new IXMSDKException("Ethernet secure connection Receive data timeout", se);
                            }
                        default:
                            {
                                throw new IXMSDKException(se.Message, se);
                            }
                    }
                }
                catch (ArgumentOutOfRangeException argex)
                {
                    throw new IXMSDKException(argex.Message, argex);
                }
                catch (ArgumentNullException argnull)
                {
                    throw new IXMSDKException(argnull.Message, argnull);
                }
                catch (ObjectDisposedException obdex)
                {
                    throw new IXMSDKException(obdex.Message, obdex);
                }
                catch (IXMSDKException dex)
                {
                    throw new IXMSDKException(dex.Message, dex);
                }
                catch (IOException ioex)
                {
                    throw new IXMSDKException(ioex.Message, ioex);
                }
                catch (Exception ex)
                {
                    throw new IXMSDKException(ex.Message, ex);
                }
            }
            while (dataWritten < size);

            return buffer;
        }
    }
}
