/*
 * Runs one shared Invixium integration parent per process, which connects readers, starts webhook
 * listeners and records reader state for the host. Construction takes a logger from the host and
 * loads card formats before any reader is handled. A reader's configuration is deserialized from
 * its SystemData, validated, and copied onto a short-lived SDK connection. That connection then
 * starts the event and heartbeat listeners and is disposed afterwards. Incoming notifications go
 * to a queue that a timer drains, and a per-reader status map is updated when a reader times out.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Invixium.Integration;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integriti.DbObjects;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Util;
using IR.Logging;
using IR.Integriti.Integration.Interface;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        public const int QR_CODE_CARD_TYPE_ID = 256;
        private const int DefaultTimeoutSeconds = 35;
        private const int DefaultRetrySeconds = 60;
        private const int InitialRetryCount = 1;
        private const int MaxRetryCount = 2;
        private const int MessageTimeoutMs = 1000;
        private const int HeartbeatPeriodMs = 100;
        private readonly Guid cryptoKey = new Guid("B85C5D1F-C7C6-45F3-B1FF-9356DAB89E9D");
        private const string LogPrefix = "InvixiumIntegrationParent::";
        private static readonly object staticLock = new object();

        /// <summary>
        /// Maps a card type number to a pair of a field name and a display key; only ids 1 and 2
        /// are present at construction.
        /// </summary>
        private Dictionary<int, (string name, string displayName)> cardTypeNames =
            new Dictionary<int, (string name, string displayName)>()
            {
                {1, ("First Name", "be.firstname")},
                {2, ("Last Name", "be.lastname")}
            };

        private Dictionary<string, string> configValues = new Dictionary<string, string>();
        /// <summary>
        /// Static, so every instance of the class shares one cache of devices keyed by id, each
        /// with the time it was stored.
        /// </summary>
        private static ConcurrentDictionary<Guid, (DeviceInfo device, DateTime timestamp)> deviceCache =
            new ConcurrentDictionary<Guid, (DeviceInfo device, DateTime timestamp)>();
        /// <summary>
        /// Used as a concurrent set of device ids; the byte value carries nothing.
        /// </summary>
        private ConcurrentDictionary<Guid, byte> activeDeviceIds = new ConcurrentDictionary<Guid, byte>();
        private ConcurrentQueue<BiometricMessage> biometricMessages = new ConcurrentQueue<BiometricMessage>();
        private ConcurrentQueue<PushNotificationHeartBeatData> heartBeatQueue =
            new ConcurrentQueue<PushNotificationHeartBeatData>();
        
        /// <summary>
        /// Per device, the time of its last status change and whether it is being processed;
        /// ProcessDeviceConnection resets it to (now, false) after a timeout.
        /// </summary>
        private ConcurrentDictionary<Guid, (DateTime timestamp, bool isProcessing)>
            deviceStatusMap =
                new ConcurrentDictionary<Guid, (DateTime timestamp, bool isProcessing)>();

        private InvixiumConnectionSettings connectionSettings;
        private InvixiumConnectionSettings endpointSettings;
        private LoggingOracle logger;
        private InvixiumHttpListener httpListener;
        private InvixiumHttpListener heartbeatHttpListener;
        private NonReEntrantTimer eventQueueProcessTimer;
        private NonReEntrantTimer eventHeartbeatQueueProcessTimer;
        /// <summary>
        /// Static and starts at Verbose, so every instance reports the same verbosity until the
        /// private setter changes it.
        /// </summary>
        private static LogVerbosity logVerbosity = LogVerbosity.Verbose;
        private static SerializedIntegritiObjectRef<CardTemplate> qrCodeCardTemplate;
        private IApi integritiApi;
        private CancellationTokenSource cancellationTokenSource;

        private InvixiumHttpListener InvixiumHttpListener { get { return httpListener; } set { httpListener = value; } }
        private InvixiumHttpListener InvixiumHttpHeartbeatListener { get { return heartbeatHttpListener; } set { heartbeatHttpListener = value; } }
        private NonReEntrantTimer EventQueueProcessTimer { get { return eventQueueProcessTimer; } set { eventQueueProcessTimer = value; } }
        private NonReEntrantTimer EventHeartbeatQueueProcessTimer { get { return eventHeartbeatQueueProcessTimer; } set { eventHeartbeatQueueProcessTimer = value; } }
        public static LogVerbosity LogVerbosity { get { return logVerbosity; } private set { logVerbosity = value; } }
        

        public static SerializedIntegritiObjectRef<CardTemplate> QrCodeCardTemplate { get { return qrCodeCardTemplate; } private set { qrCodeCardTemplate = value; } }

        public IApi IntegritiAPI { get { return integritiApi; } set { integritiApi = value; } }

        private CancellationTokenSource CancellationTokenSource { get { return cancellationTokenSource; } set { cancellationTokenSource = value; } }
        /// <summary>
        /// Starts as valid with an empty list, so code that reads it before card formats load sees
        /// no formats instead of a null.
        /// </summary>
        internal (bool isValid, List<CardFormatDetails> cardFormatDetails) CardFormats =
            (true, new List<CardFormatDetails>());
        public bool m_Disposed;

        /// <summary>
        /// Holds the four category names as strings, built from the enum members in this order.
        /// </summary>
        internal readonly List<string> deviceGroupCategoryNames = new List<string>(4)
        {
            DeviceGroupCategoryName.Rosto.ToString(),
            DeviceGroupCategoryName.TFace.ToString(),
            DeviceGroupCategoryName.Titan.ToString(),
            DeviceGroupCategoryName.TitanV.ToString()
        };
        private const string PluginFolderName = "IRPlugins";
        private const string SdkFolderName = "IR_x64";
        private const string BiometricFolderName = "InvixiumBiometric";
        private const string CardFormatsFileName = "ConfigurableCardFormats.json";
        private const string PrerequisitesFolderName = "Prerequisites";

        private EventHandler<EventArgs<BiometricMessage>> ixmReceived;
        private EventHandler<EventArgs<PushNotificationHeartBeatData>> heartBeatHandler;
        private SDKOperationNames sdkOperationName;
        internal RefreshChildDevicesOperationState RefreshChildDevicesStatus;
        private const int DefaultPollSeconds = 60;
        private long lastRefreshTicks;

        private IDisposable _uhfDeviceSdkSubscription;
        private IDisposable _biometricDeviceSdkSubscription;
        private InvixiumDeviceCollectionSystemData CollectionSystemData { get; set; }
        private string LogFolder => logger?.LogFolder;

        private void CompleteUsersRefresh(DeviceInfo deviceInfo)
        {
        }

        /// <summary>
        /// connectionSettings must be set here before StartHttpListeners runs, since that method
        /// formats the listener URI from it and reads its UseHttp flag.
        /// </summary>
        private void SetInvixiumConnectinonSettingsFromDef(InvixiumDeviceCollectionSystemData def)
        {
            connectionSettings = def.WebhooksListenerSettingsInIntegriti;
            endpointSettings = def.WebhooksHeartbeatListenerSettingsInIntegriti;
        }

        /// <summary>
        /// Raises the host event for a reader's transition.
        /// </summary>
        private static void SetValueForProperty(LoggingOracle logger, DeviceInfo device, Guid deviceId, string source, string message, Transitions transition, DateTimeOffset time)
        {
            logger.RaiseTransition(message, device, source, transition, Levels.Information, time);
        }

        private Timer _timeSynch_timer;
        private static readonly string assemblyName = typeof(InvixiumIntegrationParent).Assembly.GetName().Name;
        private IntegratedDevice ManagedDevice { get; set; }
        private Dictionary<Guid, string> InvixiumSystem2IntegritiUserIDPairTable { get; } = new Dictionary<Guid, string>();

        private static bool HasValidSystemData(KeyValuePair<Guid, InvixiumSystemData> entry) => entry.Value?.DeviceData != null;
        private void GenericSdkConnection_LogMessage(object sender, EventArgs e)
        {
        }

        private void GenericSdkConnection_EventMessage(object sender, EventArgs e)
        {
        }

        private readonly object deviceLock = new object();
        private readonly object heartbeatLock = new object();
        private bool isDisposed;

        private static InvixiumIntegrationParent instance;

        /// <summary>
        /// The one parent of the process, created on first use with a logger from the host.
        /// </summary>
        public static InvixiumIntegrationParent Instance => GetInstance();

        /// <summary>
        /// The lock makes concurrent first calls share one instance; later calls return it without
        /// creating another.
        /// </summary>
        public static InvixiumIntegrationParent GetInstance()
        {
            lock (staticLock)
            {
                return instance ?? (instance = new InvixiumIntegrationParent());
            }
        }

        /// <summary>
        /// If HostInterface is null, the null-conditional skips CreateLog and its arguments, so
        /// GetSystemIdentifier is not called and the parent is built with a null logger.
        /// </summary>
        public InvixiumIntegrationParent() : this(InvixiumBiometricPluginDescription.HostInterface?.CreateLog(InvixiumBiometricPluginDescription.INTEGRATION_NAME, InvixiumBiometricPluginDescription.HostInterface.GetSystemIdentifier()))
        {
        }

        public InvixiumIntegrationParent(LoggingOracle loggingOracle)
        {
            logger = loggingOracle;
            LoggingOracle.WriteLine(logger, LogLevel.Info, StringTable.ReadString(39369));
            // Card formats are loaded during construction, so they are in place before any reader
            // connects.
            LoadCardFormats();
        }

        internal SDKOperationNames SDKOperationName { get { return sdkOperationName; } set { sdkOperationName = value; } }

        private InvixiumSystemData DeserializeSystemData(DeviceInfo deviceInfo) => SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData);

        /// <summary>
        /// Deserializes the reader's SystemData on every call and keeps no copy, so changes to
        /// SystemData show up on the next call.
        /// </summary>
        internal InvixiumDeviceConfigurationData GetDeviceConfiguration(DeviceInfo deviceInfo)
        {
            return DeserializeSystemData(deviceInfo).DeviceData;
        }

        private void StartEventProcessing()
        {
            // CancellationTokenSource must be set before this runs. The token only stops the task
            // from starting if it is already cancelled; once MonitorHeartbeats is running, it has
            // to check the token itself.
            Task.Run(MonitorHeartbeats, CancellationTokenSource.Token);
        }
        private void ProcessDeviceConnection(DeviceInfo deviceInfo)
        {
            InvixiumDeviceConfigurationData deviceData = null;

            try
            {
                // If deserialization or DeviceData yields null, the error is caught below with
                // deviceData still null, so that log line prints empty address and port.
                deviceData = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SystemData).DeviceData;

                LoggingOracle.WriteLine(logger, LogLevel.Debug, 
                    String.Format(StringTable.ReadString(10369),
                    new object[]{LogPrefix, 
                        StringTable.ReadString(10582),
                        deviceData.IpAddress, 
                        deviceData.Port}));

                // Validation runs before any SDK connection is built, so a bad address ends in the
                // catch without a connection to dispose.
                ValidateDeviceAddress(deviceInfo.Id, deviceData);

                InvixiumDeviceSdkConnection connection = new InvixiumDeviceSdkConnection(logger,
                                                                          deviceData.IpAddress,
                                                                          deviceData.Port.ToString(), SDKOperationNames.StartInvixiumEventListener);

                try
                {
                    // Configuration is copied onto the connection before either listener starts,
                    // so both listeners see the same settings.
                    MapConfigurationToConnection(deviceData, connection);

                    // The event listener starts before the heartbeat listener; an exception from
                    // either skips the rest, but the finally still disposes the connection.
                    StartInvixiumEventListener(deviceInfo, deviceData, connection);
                    
                    StartInvixiumHeartbeatEventListener(deviceInfo, deviceData, connection);

                    // A reader that answered is reported Online while its cache entry is fresh.
                    ReportStaleDevices(deviceInfo);
                }
                finally
                {
                    connection?.Dispose();
                }
            }
            catch (Exception ex)
            {
                LoggingOracle.WriteLine(logger, LogLevel.Error, 
                    String.Format(StringTable.ReadString(10627), LogPrefix, StringTable.ReadString(10582), deviceData?.IpAddress, deviceData?.Port, ex));

                // Only a TimeoutException marks the reader Offline and resets its status; other
                // failures are just logged.
                if (ex is TimeoutException)
                {
                    Guid deviceId = deviceInfo?.ParentId ?? deviceInfo.Id;
                    LoggingOracle.UpdateDeviceState(logger, deviceId,
                        DeviceState.Offline, LocalisableMessage.Create(StringTable.ReadString(10765) + deviceInfo.Name + StringTable.ReadString(10915) + deviceData.IpAddress + StringTable.ReadString(10950)));

                    (DateTime timestamp, bool isProcessing) status;
                    // If the reader has no entry, status stays at its default and TryUpdate finds
                    // no matching entry, so no entry is added or changed.
                    deviceStatusMap.TryGetValue(deviceInfo.Id, out status);
                    // TryUpdate succeeds only if the entry still equals the value just read; if
                    // another thread changed it in between, that change stands.
                    deviceStatusMap.TryUpdate(deviceInfo.Id, (DateTime.Now, false), status);
                }
            }
        }
        private void StartHttpListeners()
        {
            try
            {
                // The listener is rebuilt only when none exists or its BaseUri differs from the
                // URI formatted from the current connectionSettings; the same settings leave the
                // running listener and timer untouched.
                if (InvixiumHttpListener == null || InvixiumHttpListener.BaseUri != string.Format(StringTable.ReadString(10953), connectionSettings))
                {
                    // Runs while the old listener is still in the field, before the assignment
                    // below replaces it.
                    UnsubscribeIxmEvents();

                    // Start Listener
                    var securityType = !connectionSettings.UseHttp ? HttpListenerManager.SecurityTypes.Https : HttpListenerManager.SecurityTypes.Http;
                    // HTTP is used only when UseHttp is true; otherwise the listener is set up for
                    // HTTPS.
                    this.InvixiumHttpListener = new InvixiumHttpListener(string.Empty, new[] { string.Format(StringTable.ReadString(10953), connectionSettings) }, securityType, logger, false);

                    // The handler is kept in a field so unsubscribing can use the same delegate
                    // later.
                    ixmReceived = HandleIxmNotification;
                    InvixiumHttpListener.OnRalronexEventReceived += ixmReceived;
                    InvixiumHttpListener?.Start();
                    // Keeps the listener as the subscription to dispose, so it can be released
                    // apart from the listener field.
                    _uhfDeviceSdkSubscription = InvixiumHttpListener;

                    // ProcessPendingTransactions drains queued notifications on this timer; as a
                    // NonReEntrantTimer, a tick is not expected to overlap one still running.
                    EventQueueProcessTimer = new NonReEntrantTimer(ProcessPendingTransactions, string.Empty, HeartbeatPeriodMs, -1);
                    // Armed with MessageTimeoutMs (1000) and HeartbeatPeriodMs (100).
                    EventQueueProcessTimer.Change(MessageTimeoutMs, HeartbeatPeriodMs);
                }
            }
            catch (Exception ex)
            {
                // Start-up errors are logged and swallowed, so callers get no exception and the
                // listener may stay null.
                LoggingOracle.WriteLine(logger, LogLevel.Error,
                    string.Format(StringTable.ReadString(10962), LogPrefix, StringTable.ReadString(11029), ex));
            }
            // Logged after the try whether start-up succeeded, failed or was skipped because the
            // URI was unchanged.
            LoggingOracle.WriteLine(logger, LogLevel.Debug, String.Format(StringTable.ReadString(11088), LogPrefix, StringTable.ReadString(11029), connectionSettings));
        }
    }
}
