/*
 * Opens, uses and closes a link to a device over TCP (plain or SSL, for Ethernet, WiFi, VPN and
 * cellular addresses) or over a serial port. The byte work goes to an EthernetCommunicationManager
 * or SerialCommunicationManager, chosen by the device's ConnectionType. OpenConnection validates
 * the address and reuses a socket from the static DeviceConnectionPool, keyed by serial number,
 * when one is there; otherwise it connects afresh, then settles the timeouts. SendData and
 * ReceiveData need an open connection, pass those timeouts on, mark outgoing packets with the
 * secure sync word when the device asks for it, and decrypt incoming secure payloads.
 * DeviceConnection holds a pooled socket and its InUse flag, and DataPacket builds outgoing
 * packets.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.Collections.Concurrent;
using System.Collections.Generic;
using JalviTix.Business.SDK.IXMException;
using System.Threading;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Manages communication with the device
    /// </summary>
    public class NetworkConnection : IDisposable
    {
        #region Constants

        /// <summary>
        /// 60000 ms, applied by SetTimeouts to every TCP-based type when the configured value is
        /// zero or negative.
        /// </summary>
        private const int DefaultEthernetSendReceiveTimeout = 60000;
        /// <summary>
        /// 120000 ms, applied by both SetTimeouts and SetSerialPortSettings when the configured
        /// value is zero or negative.
        /// </summary>
        private const int DefaultSerialSendReceiveTimeout = 120000;
        /// <summary>
        /// Written into the device settings by SetDefaultPortNumber when the configured port is not
        /// a number or is zero.
        /// </summary>
        private const string DefaultPortNo = "9734";
        /// <summary>
        /// Set by the TryOpen methods and cleared by CloseConnection and Dispose(bool); SendData
        /// and ReceiveData refuse to work while it is false.
        /// </summary>
        private bool _isOpen;
        /// <summary>
        /// Read by every operation; the constructors and the DeviceSettings setter re-derive the
        /// port and serial settings from it whenever it is assigned.
        /// </summary>
        private IDevice _deviceSettings;

        /// <summary>
        /// -1 means no timeout chosen yet; SetTimeouts replaces any value of zero or less on open,
        /// while SetSerialPortSettings reads whatever value it holds when it runs.
        /// </summary>
        private int _receiveTimeout = -1;
        private int _sendTimeout = -1;

        /// <summary>
        /// Snapshot of the serial settings, rebuilt on each settings assignment;
        /// TryOpenSerialConnection refuses to open without a port name in it.
        /// </summary>
        private ICOMPort _serialPortSettings;
        /// <summary>
        /// Created by the TCP-based TryOpen methods, used for send, receive and close, then
        /// disposed and set to null by Dispose(bool).
        /// </summary>
        private EthernetCommunicationManager _ethernetCommunicationManager;
        private SerialCommunicationManager _serialCommunicationManager;

        /// <summary>
        /// Tag ids whose packets keep their own sync word even when the device's IsSecureFlag is
        /// set; SendData checks each packet's TagId against this list.
        /// </summary>
        private List<UInt32> ExamptedCommandsFromSecure = new List<uint>() { 201u, 131u, 121u, 122u, 211u, 202u };
        /// <summary>
        /// Same value as the secure sync word in DataPacket, so a packet stamped here reports
        /// IsSecure as true.
        /// </summary>
        private const UInt32 DataPacketSecureSyncWord = 0xAABBCCEE;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the NetworkConnection class
        /// </summary>
        public NetworkConnection()
        {
            // A new instance has no settings yet, so a default Device supplies them before the
            // port and serial settings are derived.
            if (_deviceSettings == null)
                _deviceSettings = new Device();

            SetDefaultPortNumber(_deviceSettings);
            SetSerialPortSettings(_deviceSettings);
        }

        /// <summary>
        /// Initializes an instance of the NetworkConnection class with the specified network device.
        /// </summary>
        /// <param name="networkDevice">An IDevice instance that contains device settings.</param>
        public NetworkConnection(IDevice networkDevice)
        {
            // Null settings are rejected at once because every later step reads them.
            if (networkDevice == null)
                throw new IXMSDKException("Unable to instantiate network connection object. Invalid device settings");

            _deviceSettings = networkDevice;

            SetDefaultPortNumber(_deviceSettings);
            SetSerialPortSettings(_deviceSettings);
        }

        /// <summary>
        /// Initializes an instance of the NetworkConnection class with the specified network device.
        /// </summary>
        /// <param name="networkDevice">An IDevice instance that contains device settings.</param>
        /// <param name="sendTimeout">Gets or sets the time, in milliseconds, to wait while sending synchronous data transmission before timing out.</param>
        /// <param name="receiveTimeout">Gets or sets the time, in milliseconds, to wait while receiving synchronous data transmission before timing out.</param>
        public NetworkConnection(IDevice networkDevice, int sendTimeout, int receiveTimeout)
        {
            if (networkDevice == null)
                throw new IXMSDKException("Unable to instantiate network connection object. Invalid device settings");

            _deviceSettings = networkDevice;
            // The timeouts are stored before SetSerialPortSettings runs so the serial settings
            // pick them up; zero or less still falls back to the serial default there.
            _sendTimeout = sendTimeout;
            _receiveTimeout = receiveTimeout;

            SetDefaultPortNumber(_deviceSettings);
            SetSerialPortSettings(_deviceSettings);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the connection type
        /// </summary>
        public DeviceConnectionType ConnectionType
        {
            // Reports None instead of throwing when no settings exist; every send, receive, close
            // and dispose path switches on this value.
            get
            {
                if (_deviceSettings == null) return DeviceConnectionType.None;
                return _deviceSettings.ConnectionType;
            }
        }

        /// <summary>
        /// Gets the Device Id
        /// </summary>
        internal uint DeviceId
        {
            // Returns 0 when no settings are present.
            get { return _deviceSettings == null ? 0 : _deviceSettings.DeviceId; }
        }

        /// <summary>
        /// Checks whether the device connection is open
        /// </summary>
        public bool IsOpen
        {
            get { return _isOpen; }
        }

        /// <summary>
        /// Gets and sets the time, in milliseconds, to wait while receiving synchronous data transmission before timing out.
        /// </summary>
        public int ReceiveTimeout
        {
            get { return _receiveTimeout; }
            // A change after opening takes effect on the next ReceiveData call, because the value
            // is passed per call, but it bypasses the 5000 ms floor that SetTimeouts applies.
            set { _receiveTimeout = value; }
        }
        /// <summary>
        /// Gets and sets the time, in milliseconds, to wait while sending synchronous data transmission before timing out.
        /// </summary>
        public int SendTimeout
        {
            get { return _sendTimeout; }
            // As with ReceiveTimeout, a later change reaches the next SendData call without the
            // floor from SetTimeouts.
            set { _sendTimeout = value; }
        }
        /// <summary>
        /// Gets and sets the property of the Device connection.
        /// </summary>
        public IDevice DeviceSettings
        {
            get { return _deviceSettings; }
            set
            {
                // The value must not be null, since both helpers below read it; the port default
                // is written into the field just assigned.
                _deviceSettings = value;

                SetDefaultPortNumber(value);
                SetSerialPortSettings(value);
            }
        }

        /// <summary>
        /// Pool of open device connections, keyed by device serial number.
        /// </summary>
        public static ConcurrentDictionary<string, DeviceConnection> DeviceConnectionPool = new ConcurrentDictionary<string, DeviceConnection>();
        /// <summary>
        /// Creates a connection to a remote device.
        /// If ethernet connection is requested,the connection establishes a new TCP connection to the device.
        /// If serial connection is requested,the method creates new serial a communication port to the device connection.
        /// </summary>
        /// <returns>true if successfully connected to the device;otherwise,false.</returns>
        public bool OpenConnection()
        {
            // Settings are checked before dispatch; address validation and the pool lookup happen
            // inside the chosen TryOpen method, and an unlisted type throws.
            if (_deviceSettings == null)
                throw new IXMSDKException("Unable to establish connection with Device. Invalid device settings.");

            // Each plain type shares one opener with its Secure twin, and that opener picks plain
            // or SSL by looking at the exact type.
            switch (_deviceSettings.ConnectionType)
            {
                case DeviceConnectionType.Ethernet:
                case DeviceConnectionType.EthernetSecure:
                    TryOpenEthernetConnection();
                    break;
                case DeviceConnectionType.WiFi:
                case DeviceConnectionType.WiFiSecure:
                    TryOpenWiFiConnection();
                    break;
                case DeviceConnectionType.Serial:
                    TryOpenSerialConnection();
                    break;
                case DeviceConnectionType.VPN:
                case DeviceConnectionType.VPNSecure:
                    TryOpenVPNConnection();
                    break;
                case DeviceConnectionType.Cellular:
                case DeviceConnectionType.CellularSecure:
                    TryOpenCellularConnection();
                    break;
                default:
                    throw new IXMSDKException(string.Format("Invalid connection type : {0}", _deviceSettings.ConnectionType), new ArgumentOutOfRangeException());
            }
            // Runs even when the open failed, and reads ConnectionType after a pooled open may
            // have replaced it with the pooled entry's type.
            SetTimeouts();
            // False means the pooled device stayed busy, the pooled socket was dead and has been
            // dropped, or a fresh connect failed; after a drop, the next call connects afresh.
            return _isOpen;
        }

        /// <summary>
        /// Closes the connection to the device
        /// </summary>
        public void CloseConnection()
        {
            // Closing an unopened connection does nothing, so the switch below only throws for an
            // open connection with an unlisted type.
            if (!_isOpen) return;
            // The close path follows ConnectionType, which a pooled open may have overwritten with
            // the pooled entry's type.
            switch (ConnectionType)
            {
                case DeviceConnectionType.Ethernet:
                case DeviceConnectionType.WiFi:
                case DeviceConnectionType.VPN:
                case DeviceConnectionType.Cellular:
                    // Plain types close the connection; the secure types close the SSL stream
                    // instead.
                    _ethernetCommunicationManager.Close();
                    break;
                case DeviceConnectionType.EthernetSecure:
                case DeviceConnectionType.WiFiSecure:
                case DeviceConnectionType.VPNSecure:
                case DeviceConnectionType.CellularSecure:
                    _ethernetCommunicationManager.CloseSslStream();
                    break;
                case DeviceConnectionType.Serial:
                    _serialCommunicationManager.Close();
                    break;
                default:
                    throw new IXMSDKException("Unable to close the existing device connection. Invalid connection type.", new ArgumentOutOfRangeException());
            }
            // Cleared only after the manager's close returned, so an exception from it leaves
            // _isOpen true.
            _isOpen = false;
        }

        /// <summary>
        /// Frees, releases or resets the unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Closing first means the manager is shut before Dispose(true) disposes it and drops
            // it; for a listed type, a second Dispose finds _isOpen false and null managers and
            // does nothing more.
            CloseConnection();
            Dispose(true);
        }

        #endregion



        #region Internal Methods

        /// <summary>
        /// Reads the data coming from the device. The method waits for the default time period if no data is received.
        /// If data is available, it reads the data & returns it to the caller.
        /// </summary>
        /// <returns>An IDataPacket instance that contains the data received from the device.</returns>
        internal IDataPacket ReceiveData()
        {
            // No reconnect is attempted here; the caller must open first.
            if (!_isOpen)
                throw new IXMSDKException("Unable to receive data from the device. Connection is not open");


            IDataPacket receivedDataPacket = null;
            // Each path waits up to _receiveTimeout, as fixed by SetTimeouts on open unless the
            // property has changed since.
            switch (ConnectionType)
            {

                case DeviceConnectionType.Ethernet:
                case DeviceConnectionType.WiFi:
                case DeviceConnectionType.VPN:
                case DeviceConnectionType.Cellular:
                    receivedDataPacket = _ethernetCommunicationManager.ReceiveData(_receiveTimeout);
                    break;
                case DeviceConnectionType.EthernetSecure:
                case DeviceConnectionType.WiFiSecure:
                case DeviceConnectionType.VPNSecure:
                case DeviceConnectionType.CellularSecure:
                    receivedDataPacket = _ethernetCommunicationManager.ReceiveDataFromSslStream(_receiveTimeout);
                    break;
                case DeviceConnectionType.Serial:
                    receivedDataPacket = _serialCommunicationManager.ReceiveData(_receiveTimeout);
                    break;
                default:
                    throw new IXMSDKException(string.Format("Unable to receive data from the device. Invalid ConnectionType {0}.", ConnectionType));
            }

            // Decryption is decided by each received packet's own sync word (IsSecure), not by the
            // device settings, and uses the device's SecureKey; the decrypted bytes replace
            // Payload on the same packet object.
            if (receivedDataPacket.IsSecure)
                receivedDataPacket.Payload = DataPacketSerializer.DecryptPayload(receivedDataPacket.Payload, DeviceSettings.SecureKey);

            return receivedDataPacket;
        }

        /// <summary>
        /// Writes data to the connection. The DataPacket instance is converted to a byte array before writing the data.
        /// </summary>
        /// <param name="dataPacket">An IDataPacket instance that contains the data to write to the connection.</param>
        internal void SendData(IDataPacket dataPacket)
        {
            // When closed, the pool is checked only to single out a busy device: a pooled entry
            // with InUse set raises DEVICE_BUSY with code -4001, and every other case raises the
            // generic not-open error carrying the IP address.
            if (!_isOpen)
            {
                DeviceConnection poolObject;
                if (_deviceSettings.SerialNumber != null && DeviceConnectionPool.TryGetValue(_deviceSettings.SerialNumber, out poolObject))
                {
                    if (poolObject.InUse)
                        throw new IXMSDKException("DEVICE_BUSY", -4001);
                }
                throw new IXMSDKException("Unable to send data to the device. Connection is not open - " + _deviceSettings.IPaddress);
            }

            // With IsSecureFlag set, the caller's packet is changed in place: its Sync becomes the
            // secure word unless its TagId is in ExamptedCommandsFromSecure. For example, a packet
            // with TagId 201 keeps its sync word, while a tag not in the list is marked secure.
            if (_deviceSettings.IsSecureFlag && !ExamptedCommandsFromSecure.Contains(dataPacket.TagId))
            {
                dataPacket.Sync = DataPacketSecureSyncWord;

            }
            // The transport is chosen by ConnectionType in the same grouping as ReceiveData, and
            // each call is bounded by _sendTimeout.
            switch (ConnectionType)
            {
                case DeviceConnectionType.Ethernet:
                case DeviceConnectionType.WiFi:
                case DeviceConnectionType.VPN:
                case DeviceConnectionType.Cellular:
                    _ethernetCommunicationManager.SendData(dataPacket, _sendTimeout);
                    break;
                case DeviceConnectionType.EthernetSecure:
                case DeviceConnectionType.WiFiSecure:
                case DeviceConnectionType.VPNSecure:
                case DeviceConnectionType.CellularSecure:
                    _ethernetCommunicationManager.SendDataOnSslStream(dataPacket, _sendTimeout);
                    break;
                case DeviceConnectionType.Serial:
                    _serialCommunicationManager.SendData(dataPacket, _sendTimeout);
                    break;
                default:
                    throw new IXMSDKException(string.Format("Invalid ConnectionType{0}. Unable to send data to the device.", ConnectionType));
            }

        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Closes the opened connection and releases the associated managed and unmanaged resources
        /// </summary>
        /// <param name="disposing">Flag to check whether the connection is opened or not</param>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false, nothing is released and _isOpen is left as it was.
            if (!disposing) return;
            // Only the manager that matches the current type is disposed and set to null; an
            // unlisted type throws.
            switch (ConnectionType)
            {
                case DeviceConnectionType.Ethernet:
                case DeviceConnectionType.EthernetSecure:
                case DeviceConnectionType.WiFi:
                case DeviceConnectionType.WiFiSecure:
                case DeviceConnectionType.VPN:
                case DeviceConnectionType.VPNSecure:
                case DeviceConnectionType.Cellular:
                case DeviceConnectionType.CellularSecure:
                    if (_ethernetCommunicationManager != null)
                    {
                        _ethernetCommunicationManager.Dispose();
                        _ethernetCommunicationManager = null;
                    }
                    break;
                case DeviceConnectionType.Serial:
                    if (_serialCommunicationManager != null)
                    {
                        _serialCommunicationManager.Dispose();
                        _serialCommunicationManager = null;
                    }
                    break;
                default:
                    throw new IXMSDKException(
                        string.Format(
                            "Invalid connection type {0}. Unable to dispose the existing NetworkConnection object.",
                            ConnectionType), new ArgumentOutOfRangeException());
            }

            // Cleared even when CloseConnection had nothing to do, so later SendData and
            // ReceiveData calls refuse.
            _isOpen = false;
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Poll waits up to 1000 microseconds for readability; a socket that is readable yet has
        /// zero bytes available is taken as closed by the peer and gives false. Readable with data
        /// pending, or not readable at all, both give true.
        /// </summary>
        public static bool SocketConnected(Socket s)
        {
            bool part1 = s.Poll(1000, SelectMode.SelectRead);
            bool part2 = (s.Available == 0);
            if (part1 && part2)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Reads and discards the bytes buffered on the socket until Available reaches zero; soc
        /// defaults to poolObject.TCPSocket, so poolObject must be non-null when soc is omitted.
        /// Bytes arriving after the loop sees zero stay buffered, and any receive error is rethrown
        /// as IXMSDKException with the original message.
        /// </summary>
        public static void FlushSocket(DeviceConnection poolObject, Socket soc = null)
        {
            if (soc == null)
                soc = poolObject.TCPSocket;
            if (soc.Available > 0)
            {
                try
                {
                    while (soc.Available > 0)
                    {
                        // The buffer is sized to the bytes already waiting, so each Receive finds
                        // data ready and the loop advances until none remain.
                        var size = soc.Available;
                        var dummy = new byte[size];
                        soc.Receive(dummy);
                    }
                }
                catch (Exception ex)
                {
                    throw new IXMSDKException("Exception during flushing data of socket: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Connects to the device using TCP connection.
        /// </summary>
        private void TryOpenEthernetConnection()
        {
            IPAddress result;
            // The address is validated before the pool is consulted, so a bad IPaddress throws
            // even when a pooled socket would have been reused.
            if (string.IsNullOrEmpty(_deviceSettings.IPaddress) || !IPAddress.TryParse(_deviceSettings.IPaddress, out result))
                throw new IXMSDKException(
                    string.Format("An invalid IP address {0} was specified.", _deviceSettings.IPaddress));
            var deviceSerialNumber = _deviceSettings.SerialNumber;
            DeviceConnection poolObject;

            // A pooled entry for this serial number takes precedence over a new connection. If
            // CheckDeviceInUse reports it busy, the method returns with _isOpen unchanged;
            // otherwise the entry is now marked InUse and wrapped in a manager.
            if (deviceSerialNumber != null && DeviceConnectionPool.TryGetValue(deviceSerialNumber, out poolObject))
            {
                if (CheckDeviceInUse(poolObject))
                    return;
                // For a pooled SSL socket, the device's ConnectionType is overwritten with the
                // pooled one, so later send, receive and close follow the pooled socket's path;
                // the existing sslStream and socket go to the manager.
                if (poolObject.SSLEnabled)
                {
                    _deviceSettings.ConnectionType = poolObject.ConnectionType;
                    _ethernetCommunicationManager = new EthernetCommunicationManager(poolObject.sslStream, poolObject, _deviceSettings.SerialNumber, _deviceSettings.SecureKey, _deviceSettings.ConnectionType);
                    _isOpen = _ethernetCommunicationManager.ConnectViaSslSocket(poolObject.TCPSocket, _deviceSettings.SslCertificateSubjectName);
                }
                else
                {
                    // A plain pooled socket gets no handshake; it counts as open while
                    // SocketConnected sees the peer still there.
                    _ethernetCommunicationManager = new EthernetCommunicationManager(poolObject, _deviceSettings.SerialNumber, _deviceSettings.SecureKey);
                    _isOpen = SocketConnected(poolObject.TCPSocket);
                }
                // A dead pooled socket is closed, with errors ignored, and removed from the pool;
                // this call still ends with _isOpen false, and the next OpenConnection for that
                // serial number connects afresh.
                if (!_isOpen)
                {
                    try
                    {
                        poolObject.TCPSocket.Close();
                    }
                    catch { }
                    DeviceConnectionPool.TryRemove(deviceSerialNumber, out poolObject);
                }
                return;
            }

            // No pooled entry: a new TCP connection is made to IPaddress and Port, using SSL only
            // for EthernetSecure.
            _ethernetCommunicationManager = new EthernetCommunicationManager(_deviceSettings.IPaddress, _deviceSettings.Port, _deviceSettings.SerialNumber, _deviceSettings.SecureKey, _deviceSettings.ConnectionType);
            if (_deviceSettings.ConnectionType == DeviceConnectionType.EthernetSecure)
                _isOpen = _ethernetCommunicationManager.ConnectViaSsl(_deviceSettings.SslCertificateSubjectName);
            else
                _isOpen = _ethernetCommunicationManager.Connect();
        }


        /// <summary>
        /// Connects to the device using Serial port.
        /// </summary>
        private void TryOpenSerialConnection()
        {
            // A port name is required; the other serial values are used as SetSerialPortSettings
            // captured them, and this path never consults the pool.
            if (_serialPortSettings == null || string.IsNullOrEmpty(_serialPortSettings.PortName))
            {
                throw new IXMSDKException("Invalid serial port settings");
            }

            _serialCommunicationManager = new SerialCommunicationManager(_serialPortSettings, DeviceSettings.SecureKey, DeviceSettings.SerialNumber);
            // A failed Connect leaves _isOpen false, so OpenConnection returns false without
            // throwing.
            if (!_serialCommunicationManager.Connect()) return;

            _isOpen = true;
        }

        /// <summary>
        /// Connects to the device using TCP connection.
        /// </summary>
        private void TryOpenVPNConnection()
        {
            IPAddress result;
            // For this type the VPN address is the one validated.
            if (string.IsNullOrEmpty(_deviceSettings.VPNIPAddress) || !IPAddress.TryParse(_deviceSettings.VPNIPAddress, out result))
            {
                throw new IXMSDKException(string.Format("An invalid VPN IP Address {0} was specified.", _deviceSettings.VPNIPAddress));
            }

            var deviceSerialNumber = _deviceSettings.SerialNumber;
            DeviceConnection poolObject;

            // A pooled VPN socket gets no handshake and the device's ConnectionType is not
            // changed; for both SSL and plain pooled sockets, openness comes from SocketConnected
            // alone.
            if (deviceSerialNumber != null && DeviceConnectionPool.TryGetValue(deviceSerialNumber, out poolObject))
            {
                if (CheckDeviceInUse(poolObject))
                    return;

                if (poolObject.SSLEnabled)
                {
                    _ethernetCommunicationManager = new EthernetCommunicationManager(poolObject.sslStream, poolObject, _deviceSettings.SerialNumber, _deviceSettings.SecureKey, _deviceSettings.ConnectionType);
                }
                else
                {
                    _ethernetCommunicationManager = new EthernetCommunicationManager(poolObject, _deviceSettings.SerialNumber, _deviceSettings.SecureKey);
                }

                _isOpen = SocketConnected(poolObject.TCPSocket);
                if (!_isOpen)
                {
                    try
                    {
                        poolObject.TCPSocket.Close();
                    }
                    catch { }
                    DeviceConnectionPool.TryRemove(deviceSerialNumber, out poolObject);
                }
                return;
            }

            // Without a pooled entry the manager is built from IPaddress and Port, with SSL only
            // for VPNSecure.
            _ethernetCommunicationManager = new EthernetCommunicationManager(_deviceSettings.IPaddress, _deviceSettings.Port, _deviceSettings.SerialNumber, _deviceSettings.SecureKey, _deviceSettings.ConnectionType);
            if (_deviceSettings.ConnectionType == DeviceConnectionType.VPNSecure)
                _isOpen = _ethernetCommunicationManager.ConnectViaSsl(_deviceSettings.SslCertificateSubjectName);
            else
                _isOpen = _ethernetCommunicationManager.Connect();
        }

        /// <summary>
        /// Checks only the key; ConcurrentDictionary.ContainsKey throws ArgumentNullException for a
        /// null serial number.
        /// </summary>
        public static bool IsDeviceInPool(string SerialNumber)
        {
            return DeviceConnectionPool.ContainsKey(SerialNumber);
        }

        /// <summary>  
        /// Connects to the device using TCP connection.
        /// </summary>
        private void TryOpenWiFiConnection()
        {
            IPAddress result;
            // The WiFi address is validated here and is also the address used for a fresh
            // connection.
            if (string.IsNullOrEmpty(_deviceSettings.WiFiIPAddress) || !IPAddress.TryParse(_deviceSettings.WiFiIPAddress, out result))
            {
                throw new IXMSDKException(string.Format("An invalid WiFi IPaddress {0} was specified.", _deviceSettings.WiFiIPAddress));
            }

            var deviceSerialNumber = _deviceSettings.SerialNumber;
            DeviceConnection poolObject;

            if (deviceSerialNumber != null && DeviceConnectionPool.TryGetValue(deviceSerialNumber, out poolObject))
            {
                if (CheckDeviceInUse(poolObject))
                    return;
                // Follows the Ethernet pooled path, except that a pooled SSL socket goes through
                // ConnectViaSslSocketWifi.
                if (poolObject.SSLEnabled)
                {
                    _deviceSettings.ConnectionType = poolObject.ConnectionType;
                    _ethernetCommunicationManager = new EthernetCommunicationManager(poolObject.sslStream, poolObject, _deviceSettings.SerialNumber, _deviceSettings.SecureKey, _deviceSettings.ConnectionType);
                    _isOpen = _ethernetCommunicationManager.ConnectViaSslSocketWifi(poolObject.TCPSocket, _deviceSettings.SslCertificateSubjectName);
                }
                else
                {
                    _ethernetCommunicationManager = new EthernetCommunicationManager(poolObject, _deviceSettings.SerialNumber, _deviceSettings.SecureKey);
                    _isOpen = SocketConnected(poolObject.TCPSocket);
                }
                if (!_isOpen)
                {
                    try
                    {
                        poolObject.TCPSocket.Close();
                    }
                    catch { }
                    DeviceConnectionPool.TryRemove(deviceSerialNumber, out poolObject);
                }
                return;
            }

            _ethernetCommunicationManager = new EthernetCommunicationManager(_deviceSettings.WiFiIPAddress, _deviceSettings.Port, _deviceSettings.SerialNumber, _deviceSettings.SecureKey, _deviceSettings.ConnectionType);

            // SSL is used only when the type is WiFiSecure.
            if (_deviceSettings.ConnectionType == DeviceConnectionType.WiFiSecure)
                _isOpen = _ethernetCommunicationManager.ConnectViaSsl(_deviceSettings.SslCertificateSubjectName);
            else
                _isOpen = _ethernetCommunicationManager.Connect();
        }

        /// <summary>  
        /// Connects to the device using TCP connection.
        /// </summary>
        private void TryOpenCellularConnection()
        {
            IPAddress result;
            // Cellular devices are validated against GsmIPAddress.
            if (string.IsNullOrEmpty(_deviceSettings.GsmIPAddress) || !IPAddress.TryParse(_deviceSettings.GsmIPAddress, out result))
            {
                throw new IXMSDKException(string.Format("An invalid GSM IPaddress {0} was specified.", _deviceSettings.GsmIPAddress));
            }

            var deviceSerialNumber = _deviceSettings.SerialNumber;
            DeviceConnection poolObject;

            if (deviceSerialNumber != null && DeviceConnectionPool.TryGetValue(deviceSerialNumber, out poolObject))
            {
                if (CheckDeviceInUse(poolObject))
                    return;
                // Here the device's ConnectionType is copied from the pooled entry for both plain
                // and SSL sockets, so later calls follow the pooled type.
                _deviceSettings.ConnectionType = poolObject.ConnectionType;
                if (poolObject.SSLEnabled)
                {
                    _ethernetCommunicationManager = new EthernetCommunicationManager(poolObject.sslStream, poolObject, _deviceSettings.SerialNumber, _deviceSettings.SecureKey, _deviceSettings.ConnectionType);
                    _isOpen = _ethernetCommunicationManager.ConnectViaSslSocketCellular(poolObject.TCPSocket, _deviceSettings.SslCertificateSubjectName);
                }
                else
                {
                    _ethernetCommunicationManager = new EthernetCommunicationManager(poolObject, _deviceSettings.SerialNumber, _deviceSettings.SecureKey);
                    _isOpen = SocketConnected(poolObject.TCPSocket);
                }
                if (!_isOpen)
                {
                    try
                    {
                        poolObject.TCPSocket.Close();
                    }
                    catch { }
                    DeviceConnectionPool.TryRemove(deviceSerialNumber, out poolObject);
                }
                return;
            }

            // Without a pooled entry, a new connection to IPaddress and Port is made only for the
            // two cellular types, with SSL for CellularSecure; any other type throws, saying the
            // device is not pooled.
            if (_deviceSettings.ConnectionType == DeviceConnectionType.Cellular || _deviceSettings.ConnectionType == DeviceConnectionType.CellularSecure)
            {
                _ethernetCommunicationManager = new EthernetCommunicationManager(_deviceSettings.IPaddress, _deviceSettings.Port, _deviceSettings.SerialNumber, _deviceSettings.SecureKey, _deviceSettings.ConnectionType);
                if (_deviceSettings.ConnectionType == DeviceConnectionType.CellularSecure)
                    _isOpen = _ethernetCommunicationManager.ConnectViaSsl(_deviceSettings.SslCertificateSubjectName);
                else
                    _isOpen = _ethernetCommunicationManager.Connect();
            }
            else
                throw new IXMSDKException(string.Format("GSM Device {0} is not in Device Pool.", deviceSerialNumber));
        }

        /// <summary>
        /// Sets Send and Receive Timeout
        /// </summary>
        private void SetTimeouts()
        {
            // For a TCP type, -1 becomes 60000; 3000 is positive but is raised to the 5000 floor;
            // 8000 is kept. For Serial, -1 becomes 120000 and 3000 is kept, as no floor applies. A
            // type outside both groups leaves the values untouched.
            switch (ConnectionType)
            {
                case DeviceConnectionType.Ethernet:
                case DeviceConnectionType.EthernetSecure:
                case DeviceConnectionType.WiFi:
                case DeviceConnectionType.WiFiSecure:
                case DeviceConnectionType.VPN:
                case DeviceConnectionType.VPNSecure:
                case DeviceConnectionType.Cellular:
                case DeviceConnectionType.CellularSecure:

                    _sendTimeout = _sendTimeout <= 0 ? DefaultEthernetSendReceiveTimeout : _sendTimeout;
                    _receiveTimeout = _receiveTimeout <= 0 ? DefaultEthernetSendReceiveTimeout : _receiveTimeout;

                    _sendTimeout = _sendTimeout <= 5000 ? 5000 : _sendTimeout;
                    _receiveTimeout = _receiveTimeout <= 5000 ? 5000 : _receiveTimeout;

                    break;
                case DeviceConnectionType.Serial:

                    _sendTimeout = _sendTimeout <= 0 ? DefaultSerialSendReceiveTimeout : _sendTimeout;
                    _receiveTimeout = _receiveTimeout <= 0 ? DefaultSerialSendReceiveTimeout : _receiveTimeout;
                    break;
            }
        }

        /// <summary>
        /// Sets the serial port settings
        /// </summary>
        /// <param name="networkDevice">Instance of the IDevice that contains the settings</param>
        private void SetSerialPortSettings(IDevice networkDevice)
        {
            // Rebuilt on every settings assignment, so a later change to the device's serial
            // fields only takes effect after DeviceSettings is assigned again; timeouts of zero or
            // less become the serial default here as well.
            _serialPortSettings = new COMPort()
            {
                PortName = networkDevice.ComPort,
                BaudRate = networkDevice.BaudRate,
                DataBitsPerByte = networkDevice.DataBitsPerByte,
                StopBit = networkDevice.StopBit,
                Parity = networkDevice.Parity,
                Encoding = networkDevice.Encoding,
                SendDataTimeout = _sendTimeout <= 0 ? DefaultSerialSendReceiveTimeout : _sendTimeout,
                ReceiveDataTimeout = _receiveTimeout <= 0 ? DefaultSerialSendReceiveTimeout : _receiveTimeout
            };
        }

        /// <summary>
        /// Reads the port from the argument but writes the default into _deviceSettings, so
        /// _deviceSettings must be assigned first, as every caller here does. A Port of "0" or
        /// "abc" becomes DefaultPortNo; "5000" and even "-1" are kept.
        /// </summary>
        private void SetDefaultPortNumber(IDevice networkDevice)
        {
            int portno;
            if (!Int32.TryParse(networkDevice.Port, out portno) || portno == 0)
            {
                _deviceSettings.Port = DefaultPortNo;
            }
        }

        /// <summary>
        /// While InUse is set and the socket is still connected, it sleeps 100 ms and checks again,
        /// giving up after two sleeps. Trace: InUse stays true, the first sleep drops the counter
        /// to 1, the second to 0, and it returns true without claiming the device. If InUse clears
        /// or the socket turns out dead, it claims the device through OwnDevice and returns false.
        /// </summary>
        private bool CheckDeviceInUse(DeviceConnection poolObject)
        {
            bool isDeviceInUse = false;
            bool deviceInUse = poolObject.InUse;
            int loopTimeout = 2;
            while (deviceInUse && SocketConnected(poolObject.TCPSocket))
            {
                Thread.Sleep(100);
                loopTimeout--;
                if (loopTimeout <= 0)
                {
                    isDeviceInUse = true;
                    break;
                }
                deviceInUse = poolObject.InUse;
            }
            if (!isDeviceInUse)
                OwnDevice(poolObject);
            return isDeviceInUse;
        }

        /// <summary>
        /// Marks the pooled entry as taken and ignores null; nothing in this class clears InUse
        /// again.
        /// </summary>
        public static void OwnDevice(DeviceConnection poolObject)
        {
            if (poolObject == null)
                return;
            poolObject.InUse = true;
        }

        #endregion

    }


    /// <summary>
    /// One pooled link to a device; the open paths in NetworkConnection read TCPSocket, sslStream,
    /// SSLEnabled, ConnectionType and InUse from it.
    /// </summary>
    public class DeviceConnection
    {
        public string SerialNo { get; set; }
        public Socket TCPSocket { get; set; }
        public bool SSLEnabled { get; set; }
        public SslStream sslStream { get; set; }
        public bool IsDeleted { get; set; }
        public string DeviceDiscoveryText { get; set; }
        public string Name { get; set; }
        public string IPAddress { get; set; }
        public string WiFiIPAddress { get; set; }
        public DeviceConnectionType ConnectionType { get; set; }
        /// <summary>
        /// Numeric form of ConnectionType, worked out afresh on each read.
        /// </summary>
        public int Type { get { return (int)ConnectionType; } }
        public int PortNo { get; set; }
        public string MacAddress { get; set; }
        public bool IsAlreadyRegister { get; set; }
        public string VPNIPAddress { get; set; }
        /// <summary>
        /// Shows Name, which may be null, wherever the object is displayed as text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Set by OwnDevice when a NetworkConnection claims the entry; SendData and
        /// CheckDeviceInUse read it to detect a busy device.
        /// </summary>
        public bool InUse { get; set; }
    }

    #region Data Packet

    /// <summary>
    /// Structure of the Data Packet that is sent to the device
    /// </summary>
    internal partial class DataPacket : IDataPacket
    {
        /// <summary>
        /// Sync word stamped by PrepareDataPacket.
        /// </summary>
        private const UInt32 DataPacketSyncWord = 0xAABBCCDD;
        /// <summary>
        /// Stamped by PrepareSecureDataPacket and compared by IsSecure; NetworkConnection.SendData
        /// writes the same value.
        /// </summary>
        private const UInt32 DataPacketSecureSyncWord = 0xAABBCCEE;

        /// <summary>
        /// Sync word that indicates the start of the packet
        /// </summary>
        public UInt32 Sync { get; set; }
        /// <summary>
        /// Device Id associated with the command
        /// </summary>
        public UInt32 DeviceId { get; set; }
        /// <summary>
        /// Response type of the command (Immediate or Deferred)
        /// </summary>
        public UInt32 ResponseType { get; set; }
        /// <summary>
        /// Defines if the command is data or voice command
        /// </summary>
        public UInt32 PacketId { get; set; }
        /// <summary>
        /// Integer error code returned if error occurs in executing the command
        /// </summary>
        public Int32 ErrorCode { get; set; }
        /// <summary>
        /// Id defining the command being sent
        /// </summary>
        public UInt32 TagId { get; set; }
        /// <summary>
        /// Length of bytes of the data sent along with the command
        /// </summary>
        public UInt32 Length { get; set; }
        /// <summary>
        /// Data in bytes
        /// </summary>
        public byte[] Payload { get; set; }
        /// <summary>
        /// Checksum or crc of the entire command string
        /// </summary>
        public UInt32 Crc32 { get; set; }

        /// <summary>
        /// Security is judged by the sync word alone, so ReceiveData decrypts exactly the packets
        /// whose Sync equals the secure word.
        /// </summary>
        public bool IsSecure => Sync == DataPacketSecureSyncWord;

        /// <summary>
        /// Gets the Data Packet
        /// </summary>
        /// <param name="deviceId">Id of the device</param>
        /// <param name="payload">Data associated with the command</param>
        /// <param name="tagId">Command id</param>
        /// <param name="responseType">Device response type</param>
        /// <returns>Instance of the IDataPacket containing the data packet</returns>
        public static IDataPacket PrepareDataPacket(uint deviceId, byte[] payload, uint tagId, uint responseType)
        {
            // A null payload becomes an empty array, giving Length 0; a 12-byte payload gives
            // Length 12. ErrorCode and Crc32 stay at 0 here.
            if (payload == null) payload = new byte[0];
            return new DataPacket()
            {
                Sync = DataPacketSyncWord,
                DeviceId = deviceId,
                ResponseType = responseType,
                PacketId = (uint)DataPacketType.Data,
                TagId = tagId,
                Length = (uint)payload.Length,
                Payload = payload
            };
        }

        /// <summary>
        /// Matches PrepareDataPacket except for the secure sync word; the payload is stored as
        /// given, with no encryption in this method.
        /// </summary>
        public static IDataPacket PrepareSecureDataPacket(uint deviceId, byte[] payload, uint tagId, uint responseType)
        {
            if (payload == null) payload = new byte[0];
            return new DataPacket()
            {
                Sync = DataPacketSecureSyncWord,
                DeviceId = deviceId,
                ResponseType = responseType,
                PacketId = (uint)DataPacketType.Data,
                TagId = tagId,
                Length = (uint)payload.Length,
                Payload = payload
            };
        }
    }
    #endregion
}
