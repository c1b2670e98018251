/*
 * Wraps one network session to a biometric reader: constructing it opens the session at once,
 * reads the device details and records whether the reader answered. ConnectToDevice builds an
 * Ethernet Device from the given or stored address and port, opens a NetworkConnection on it and,
 * once it is open, creates the SDK managers that all share that connection. DisconnectFromDevice
 * drops those managers, then closes and disposes the connection. A reader timeout becomes a
 * TimeoutException, the only exception type the constructor lets out of its connect-and-read step;
 * other failures are logged and show up as a false return or a null online state.
 */
using IR.Logging;
using Invixium.Integration;
using InvixiumBiometricPlugin.Globalization;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using JalviTix.Business.SDK.Commands;
using System;
using System.Collections.Generic;
using System.Text;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
        #region Private Members

        /// <summary>
        /// Fixed log prefix of address and port, built once in the constructor and put into every
        /// log line, so entries from one reader can be grouped.
        /// </summary>
        private StringBuilder logBuilder;
        private bool disposed = false;
        /// <summary>
        /// Per-instance tag of creation time, sequence number and operation, added to every log
        /// line so that two sessions to the same reader can be told apart.
        /// </summary>
        private string connectionLabel;
        /// <summary>
        /// Static, so the numbering runs across all instances: the third connection created in the
        /// process is labelled "Op No : 3".
        /// </summary>
        private static int instanceCounter = 0;

        private JalviTix.Business.SDK.Commands.IDeviceInfo deviceInfo;

        internal string DeviceIpAddress;
        internal string DeviceNumberText;
        private int productEnggCode = 0;
        public bool m_isDisposed;
        /// <summary>
        /// Null until the constructor's device read finishes; stays null when that read throws, and
        /// is false when it returns nothing.
        /// </summary>
        private bool? deviceOnline;
        private IBasicDevicePropertyIdentifiers propertyIdentifiers;
        private IR.Integration.Util.LoggingOracle logger;
        #endregion

        #region Construstor

        public InvixiumDeviceSdkConnection(IR.Integration.Util.LoggingOracle loggingOracle, string ipAddress, string port, SDKOperationNames operationName)
        {
            logger = loggingOracle;
            DeviceIpAddress = ipAddress;
            DeviceNumberText = port;
            SDKOperationName = operationName;
            // The counter is incremented before it is formatted, so numbering starts at 1.
            connectionLabel = $"OpDateTime : {DateTime.Now}, Op No : {++instanceCounter}, operation name : {operationName}";
            logBuilder = new StringBuilder("DevicNameH - " + DeviceIpAddress + "-DevPort -" + port);
            logger.LogMessage(LogLevel.DEBUG, $"Start -  {logBuilder}  {connectionLabel}");

            try
            {
                // Opens the session with the address and port stored above, since no arguments are
                // passed.
                this.ConnectToDevice();
                // The online flag depends on this read, not on ConnectToDevice's return value,
                // because that method returns true even when the connection did not open.
                var deviceinfo = this.GetDeviceDetails(true);
                IsDeviceOnline = deviceinfo != null;
            }
            catch (Exception ex)
            {
                logger.LogMessage(LogLevel.ERROR, $"Exception - post processing -  {logBuilder}  {connectionLabel}, additional Info : {ex}");
                // Only timeouts are rethrown, so the caller can tell an unreachable reader from
                // other errors, which are logged and leave the object built.
                if (ex is TimeoutException)
                    throw ex;
            }

            logger.LogMessage(LogLevel.DEBUG, $"End post processing -  {logBuilder}  {connectionLabel}");
        }

        #endregion

        #region Properties

        private JalviTix.Business.SDK.Commands.IDeviceInfo m_DeviceInfo
        {
            get
            {
                return deviceInfo;
            }

            set
            {
                deviceInfo = value;
            }
        }
        internal int ProductEnggCode { get => productEnggCode; set => productEnggCode = value; }
        public bool? IsDeviceOnline { get => deviceOnline; set => deviceOnline = value; }
        public IBasicDevicePropertyIdentifiers DevicePropertyIdentifiers { get => propertyIdentifiers; set => propertyIdentifiers = value; }
        internal JalviTix.Business.SDK.NetworkConnection m_connection { get => networkConnection; set => networkConnection = value; }
        private Device m_ethernetDevice { get => ethernetDevice; set => ethernetDevice = value; }
        /// <summary>The operation this connection was opened for.</summary>
        public SDKOperationNames SDKOperationName { get; private set; }
        /// <summary>How the terminal is reached; null before the first connect.</summary>
        public JalviTix.Business.SDK.Data.DeviceConnectionType? ConnectionTypes => m_ethernetDevice?.ConnectionType;
        /// <summary>Operation names of another reader family; nothing here fills the list.</summary>
        public List<string> SdkOperationNameListClientFriendly { get; set; }
        /// <summary>The stored settings a command runs with, beside the identity read from the reader.</summary>
        internal BasicDeviceProperties DeviceProperties { get; set; }
        /// <summary>The integration's settings by key, as the description copies them in.</summary>
        public Dictionary<string, object> IntegrationConfigDetails { get; set; }
        #endregion

        #region Internal Implmentation
        private JalviTix.Business.SDK.NetworkConnection networkConnection;
        private Device ethernetDevice;
        private readonly object syncLock = new object();
        /// <summary>
        /// Backs IsThisRostoDevice; while it is null that property reads false.
        /// </summary>
        bool? cachedIsLegacyDevice;
        DateTime lastFailureTime = DateTime.MinValue;
        /// <summary>
        /// Start as false rather than null, so HasFinger and HasFace read false until something
        /// sets them.
        /// </summary>
        public bool? m_HasFinger = false;
        public bool? m_HasFace = false;

        const int RetryLimit = 10;
        #endregion

        #region Sub Managers
        private JalviTix.Business.SDK.DeviceInfoManager deviceInfoManager;
        private JalviTix.Business.SDK.UserRecordManager userRecordManager;
        private JalviTix.Business.SDK.EnrollmentManager enrollmentManager;
        private JalviTix.Business.SDK.BiometricConfigurationManager biometricConfigurationManager;
        private JalviTix.Business.SDK.NetworkConfigurationManager networkConfigurationManager;
        private JalviTix.Business.SDK.WiegandConfigurationManager wiegandConfigurationManager;
        private JalviTix.Business.SDK.DoorAccessConfigurationManager doorAccessConfigurationManager;
        private JalviTix.Business.SDK.TransactionLogManager transactionLogManager;
        private JalviTix.Business.SDK.OSDPManager osdpManager;
        private JalviTix.Business.SDK.ClockManager clockManager;
        private JalviTix.Business.SDK.DisplayManager displayManager;
        private JalviTix.Business.SDK.IxmFileManager ixmFileManager;
        private JalviTix.Business.SDK.CameraManager cameraManager;
        private JalviTix.Business.SDK.SensorConfigurationManager sensorConfigurationManager;
        private JalviTix.Business.SDK.BarcodeAuthenticationManager barcodeAuthenticationManager;
        private JalviTix.Business.SDK.WebURLManager webUrlManager;
        private JalviTix.Business.SDK.SmartCardManager smartCardManager;
        private JalviTix.Business.SDK.HolidayScheduleManager holidayScheduleManager;
        private JalviTix.Business.SDK.AccessScheduleManager accessScheduleManager;
        /// <summary>
        /// GetValueOrDefault turns a null or unset cache into false.
        /// </summary>
        public bool IsThisRostoDevice => cachedIsLegacyDevice.GetValueOrDefault();
        public bool HasFace => m_HasFace.GetValueOrDefault();
        public bool HasFinger => m_HasFinger.GetValueOrDefault();

        #endregion

        #region Device Related

        /// <summary>
        /// With isHttps false, a new Ethernet Device is built, and a null ipAddress or port falls
        /// back to the values from the constructor. With isHttps true no Device is built here, so
        /// the one from an earlier call is reused as it is.
        /// </summary>
        public bool ConnectToDevice(string ipAddress = null, string port = null, bool isHttps = false, string sslCertiSubjectName = null)
        {
            logger.LogMessage(LogLevel.TRACE, $"Start -  {logBuilder}  {connectionLabel}");
            try
            {
                if (!isHttps)
                {
                    this.m_ethernetDevice = new Device();
                    this.m_ethernetDevice.IPaddress = ipAddress ?? DeviceIpAddress;
                    this.m_ethernetDevice.Port = port ?? DeviceNumberText;
                    this.m_ethernetDevice.ConnectionType = JalviTix.Business.SDK.Data.DeviceConnectionType.Ethernet;
                }
                logger.LogMessage(LogLevel.TRACE, $"During -  {logBuilder}  {connectionLabel}");
               
                // Each call replaces m_connection with a new connection without closing the
                // previous one, so a second call on a live session should follow
                // DisconnectFromDevice.
                m_connection = new JalviTix.Business.SDK.NetworkConnection(this.m_ethernetDevice);
                logger.LogMessage(LogLevel.TRACE, $"During -  {logBuilder}  {connectionLabel}, m_connection is null : {m_connection != null}");

                if (m_connection != null)
                {
                    // OpenConnection's result is not used; IsOpen is read again afterwards and
                    // decides whether the managers are built.
                    if (!m_connection.IsOpen)
                    {
                        var result = m_connection.OpenConnection();
                    }
                }

                logger.LogMessage(LogLevel.TRACE, $"During -  {logBuilder}  {connectionLabel}, m_connection isOpen : {m_connection?.IsOpen}");

                // The managers are created only once the connection is open, so after a failed
                // open they keep whatever values they had before, null on first use.
                if (m_connection.IsOpen)
                {
                    // Fifteen managers are built on the same connection; webUrlManager,
                    // smartCardManager, holidayScheduleManager and accessScheduleManager are not
                    // set here or cleared in DisconnectFromDevice.
                    this.deviceInfoManager = new JalviTix.Business.SDK.DeviceInfoManager(m_connection);
                    this.userRecordManager = new JalviTix.Business.SDK.UserRecordManager(m_connection);
                    this.enrollmentManager = new JalviTix.Business.SDK.EnrollmentManager(m_connection);
                    this.biometricConfigurationManager = new JalviTix.Business.SDK.BiometricConfigurationManager(m_connection);
                    this.networkConfigurationManager = new JalviTix.Business.SDK.NetworkConfigurationManager(m_connection);
                    this.wiegandConfigurationManager = new JalviTix.Business.SDK.WiegandConfigurationManager(m_connection);
                    this.doorAccessConfigurationManager = new JalviTix.Business.SDK.DoorAccessConfigurationManager(m_connection);
                    this.transactionLogManager = new JalviTix.Business.SDK.TransactionLogManager(m_connection);
                    this.osdpManager = new JalviTix.Business.SDK.OSDPManager(m_connection);
                    this.clockManager = new JalviTix.Business.SDK.ClockManager(m_connection);
                    this.displayManager = new JalviTix.Business.SDK.DisplayManager(m_connection);
                    this.ixmFileManager = new JalviTix.Business.SDK.IxmFileManager(m_connection);
                    this.cameraManager = new JalviTix.Business.SDK.CameraManager(m_connection);
                    this.sensorConfigurationManager = new JalviTix.Business.SDK.SensorConfigurationManager(m_connection);
                    this.barcodeAuthenticationManager = new JalviTix.Business.SDK.BarcodeAuthenticationManager(m_connection);
                }
                // Returns true whenever nothing threw, even if IsOpen is still false; callers that
                // need an open session must check IsOpen or read from the reader.
                return true;
            }
            catch (JalviTix.Business.SDK.IXMException.IXMSDKException ixmEx)
            {
                logger.LogMessage(LogLevel.ERROR, $"Excepiton - post processing -  {logBuilder}  {connectionLabel}, additional Info : {ixmEx }");
                // The SDK message is matched in lower case, so "Timed Out" and "timed out" both
                // become a TimeoutException carrying the localized Device010 text; other SDK
                // errors fall through and the method returns false.
                if (ixmEx.Message.ToLower().Contains("timed out"))
                {
                    throw new TimeoutException(GlobalizationHelper.Device010);
                }
            }
            catch (Exception ex)
            {
                logger.LogMessage(LogLevel.ERROR, $"Excepiton - post processing -  {logBuilder}  {connectionLabel}, additional Info : {ex }");
            }
            return false;
        }

        /// <summary>
        /// Managers are set to null before the connection is closed, so none of them still points
        /// at the connection once it is disposed. m_isDisposed becomes true only after the close
        /// and dispose succeed; if either throws, the error is logged, false is returned and the
        /// flag keeps its old value.
        /// </summary>
        public bool DisconnectFromDevice()
        {
            logger.LogMessage(LogLevel.TRACE, $"Start -  {logBuilder}  {connectionLabel}");
            try
            {
                logger.LogMessage(LogLevel.TRACE, $"Disposing deivce connection - Start -  {logBuilder}  {connectionLabel}");
                logger.LogMessage(LogLevel.DEBUG, $"Start post processing -  {logBuilder}  {connectionLabel}");

                deviceInfoManager = null;
                userRecordManager = null;
                enrollmentManager = null;
                biometricConfigurationManager = null;
                networkConfigurationManager = null;
                wiegandConfigurationManager = null;
                doorAccessConfigurationManager = null;
                transactionLogManager = null;
                osdpManager = null;
                clockManager = null;
                displayManager = null;
                ixmFileManager = null;
                cameraManager = null;
                sensorConfigurationManager = null;
                barcodeAuthenticationManager = null;

                // The null-conditional calls make a second disconnect, or a disconnect after a
                // failed connect, a no-op that still returns true.
                this.m_connection?.CloseConnection();
                this.m_connection?.Dispose();
                this.m_connection = null;
                logger.LogMessage(LogLevel.TRACE, $"Disposing deivce connection - End -  {logBuilder}  {connectionLabel}");
                m_isDisposed = true;
                logger.LogMessage(LogLevel.TRACE, $"End -  {logBuilder}  {connectionLabel}");
                logger.LogMessage(LogLevel.DEBUG, $"End post processing -  {logBuilder}  {connectionLabel}");
                return true;
            }
            catch (Exception ex)
            {
                logger.LogMessage(LogLevel.ERROR, $"Exception -  {logBuilder}  {connectionLabel}, additional Info : {ex }");
            }
            return false;
        }

        // Set-up steps of another reader family (OSDP timing, armed-sensor scanning, TCP set-up):
        // the SDK has no command for them, so nothing is sent and false is returned.
        public bool SetOsdpTiming(int osdpTiming) => LogNotSupported($"{nameof(SetOsdpTiming)} {osdpTiming}");
        public bool SetArmedSensorScanning() => LogNotSupported(nameof(SetArmedSensorScanning));
        public bool ConfigureTcpDeviceSDK(string ipAddress, ushort port) => LogNotSupported($"{nameof(ConfigureTcpDeviceSDK)} {ipAddress}:{port}");
        public bool StopCurrentConnectionConfigureDeviceAs(string ipAddress) => LogNotSupported($"{nameof(StopCurrentConnectionConfigureDeviceAs)} {ipAddress}");

        /// <summary>
        /// Logs the step text at DEBUG and reports failure: SetOsdpTiming(200) logs "SetOsdpTiming
        /// 200 not sent, the SDK has no command for it" and returns false.
        /// </summary>
        private bool LogNotSupported(string step)
        {
            logger.LogMessage(LogLevel.DEBUG, $"{step} not sent, the SDK has no command for it -  {logBuilder}  {connectionLabel}");
            return false;
        }

        #endregion
    }
}
