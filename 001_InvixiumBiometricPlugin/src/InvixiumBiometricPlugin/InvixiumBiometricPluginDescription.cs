/*
 * The plug-in's single entry point for the host. It reports what the integration is (name,
 * version, license feature, logo, device types, event transitions). It converts device settings
 * between the host's serialized text and editor objects, tracks persisted connections in
 * DeviceRegistry, and routes commands to a dispatcher. Credential and sync calls follow one
 * pattern: deserialize InvixiumSystemData, take its DeviceData, open an
 * InvixiumDeviceSdkConnection to that IP and port, copy the settings onto it, then hand off to
 * CredentialSyncService or CredentialSynchroniser. State is shared through static fields, and
 * Initialize assigns the host interface that later calls rely on.
 */
namespace InvixiumBiometricPlugin
{
    using IR.ORM;
    using IR.Integration.Util;
    using IR.Integriti.Common;
    using IR.Integriti.DbObjects;
    using IR.Integriti.DbObjects.Messages;
    using IR.Integriti.Integration.Interface;
    using IR.Integriti.Integration.IntegritiInterface;
    using IR.Logging;
    using static IR.Integriti.Integration.Interface.InterfaceTypes;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using Newtonsoft.Json;
    using InvixiumBiometricPlugin.Models;
    using Invixium.Integration;
    using IR.Util;

    /// <summary>
    /// The host calls into this one class through every interface listed. Apart from LogWriter, the
    /// state it reads and writes lives in static fields, so all instances see the same host
    /// interface and integration parent.
    /// </summary>
    public class InvixiumBiometricPluginDescription :
        IIntegrationSummary,
        IPluginDescription,
        IUseDefaultConfigurationEditor,
        ISpecifyTargetProcessorType,
        IIntegritiPluginDescription,
        IRefreshDevice,
        ICommandProvider,
        ISpecifyLicenseRequirements,
        ISpecifySupportedTransitions,
        IPersistedConnectionEx,
        IExternalCredentialGenerator,
        IEntitySynchroniser,
        IPersistedConnection,
        IExternalCredentialSyncProvider,
        IHasChildDevices

    {
        /// <summary>
        /// The static GUID field builds an instance during type initialization, so this constructor
        /// must stay free of work and side effects.
        /// </summary>
        public InvixiumBiometricPluginDescription()
        {
        }

        /// <summary>
        /// The date and time format of the times the plug-in stores and reads back.
        /// </summary>
        internal static string PluginLabel = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Only Initialize assigns this. Unload and RefreshChildDevices call methods on it
        /// directly, so they throw NullReferenceException if Initialize has not run first.
        /// </summary>
        private static IHostInterface _hostInterface;

        public static IHostInterface HostInterface
        {
            get { return _hostInterface; }
            private set
            {
                _hostInterface = value;
            }
        }
        /// <summary>
        /// Filled in Initialize from InvixiumIntegrationParent.GetInstance().
        /// AssignDeviceIntegritiAPI locks on it, and Unload disposes it.
        /// </summary>
        private static InvixiumIntegrationParent _integrationParent;
        public static InvixiumIntegrationParent IntegrationParent
        {
            get
            {
                return _integrationParent;
            }

            private set
            {
                _integrationParent = value;
            }
        }

        /// <summary>
        /// A new Guid is built on each read, but the value is always the same. It identifies the
        /// plug-in to the host and is passed to the credential services so they can tag their
        /// results.
        /// </summary>
        public Guid PluginId => new Guid("4F8734D8-0136-4301-A788-821A78B081F7");

        /// <summary>
        /// PluginId for callers without an instance.
        /// </summary>
        internal static readonly Guid GUID = new InvixiumBiometricPluginDescription().PluginId;



        public string IntegrationName => INTEGRATION_NAME;
        /// <summary>
        /// Yields "InvixiumIntegration", which PluginName appends after the version.
        /// </summary>
        public string IntegrationType => $"{IntegrationName}Integration";
        /// <summary>
        /// Read from the file version resource of the assembly file currently executing, not from
        /// the assembly version attribute.
        /// </summary>
        public string IntegrationVersion => FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        /// <summary>
        /// Composed as the name, the file version, then the type, separated by single spaces, and
        /// used in log lines such as the one written by Initialize.
        /// </summary>
        public string PluginName => this.IntegrationName + " " + this.IntegrationVersion + " " + this.IntegrationType;

        /// <summary>
        /// Each read calls CreateLog again rather than caching a log.
        /// </summary>
        public LoggingOracle Logger => this.CreateLog();
        public LogWriter LogWriter { get; } = new LogWriter();

        public object CompanyLogo
        {
            get
            {
                return Properties.Resources.invixium;
            }
        }

        /// <summary>
        /// Initialize passes this number to CheckVersion together with the host's version number.
        /// </summary>
        public int RequiredVersionLicense => REQUIRED_VERSION_NUMBER;
        public const int FEATURE_NUMBER = 57;
        public const string INTEGRATION_NAME = "Invixium";
        /// <summary>
        /// A new one-item list is built on every read, so a caller that changes it does not affect
        /// later reads.
        /// </summary>
        public List<int> RequiredFeatureLicenses => new List<int> { FEATURE_NUMBER };
        public const int REQUIRED_VERSION_NUMBER = 25;

        public object GetProductLogo(DeviceInfo deviceInfo)
        {
            return Properties.Resources.invixium;
        }

        public bool IsPersistedConnectionSupported()
        {
            return true;
        }

        public ProcessorType GetTargetProcessorType()
        {
            return ProcessorType.Integration;
        }


        /// <summary>
        /// Builds transitions from every value of EventType for the Invixium device type. Distinct
        /// drops any duplicates the helper produces.
        /// </summary>
        public List<Transitions> GetSupportedTransitions()
        {
            var transitions = new List<Transitions>();
            transitions.AddRange(Transitions.Events.CreateEventTypeList(typeof(EventType), InterfaceTypes.DeviceType.Invixium));
            return transitions.Distinct().ToList();
        }

        public List<Transitions> GetEnabledTransitions(DeviceInfo device)
        {
            return null;
        }


        /// <summary>
        /// Order matters here. The host interface is stored first because CreateLog is called on it
        /// two lines later, and the version check runs before the integration parent is fetched.
        /// The log is used through ?. so a null log from the host is tolerated.
        /// </summary>
        public void Initialize(IHostInterface hostInterface)
        {
            _hostInterface = hostInterface;

            this.CheckVersion(hostInterface.GetVersionNumber(), REQUIRED_VERSION_NUMBER);
            var log = _hostInterface.CreateLog(this.IntegrationName, _hostInterface.GetSystemIdentifier());
            IntegrationParent = InvixiumIntegrationParent.GetInstance();

            log?.Write(LogLevel.Info, this.PluginName + " Initialised");
        }



        /// <summary>
        /// Disposes the shared integration parent when it exists and logs the unload. It uses the
        /// same host interface, so Initialize must have run.
        /// </summary>
        public void Unload()
        {
            var log = _hostInterface.CreateLog(this.IntegrationName, _hostInterface.GetSystemIdentifier());

            // Remove/Delete IntegrationParent if already exist
            InvixiumIntegrationParent integrationParent = IntegrationParent;
            if (null != integrationParent)
            {
                integrationParent.Dispose();
            }
            log?.Write(LogLevel.Info, "U N L O A D E - " + IntegrationName);
        }

        #region DevicesConfigs
        public List<InterfaceTypes.DeviceType> GetCreatableDeviceTypes()
        {
            // CanHavePersistedConnection tests against this list, so adding a type here also
            // allows persisted connections for it.
            return new List<InterfaceTypes.DeviceType> { InterfaceTypes.DeviceType.Integration, InterfaceTypes.DeviceType.Invixium };
        }

        public InterfaceTypes.DeviceType RetrieveNewDeviceType()
        {
            return InterfaceTypes.DeviceType.Invixium;
        }

        public List<InterfaceTypes.DeviceType> GetPossibleChildTypes(InterfaceTypes.DeviceType parentType)
        {
            return new List<InterfaceTypes.DeviceType> { InterfaceTypes.DeviceType.Invixium };
        }

        #endregion

        #region DefaultEditorAttributes
        public bool CanHavePersistedConnection(InterfaceTypes.DeviceType deviceType)
        {
            return this.GetCreatableDeviceTypes().Contains(deviceType);
        }

        /// <summary>
        /// Only Invixium devices report as refreshable, which matches RefreshDevice acting only on
        /// that type.
        /// </summary>
        public bool CanRefreshDevice(InterfaceTypes.DeviceType deviceType)
        {
            switch (deviceType)
            {
                case InterfaceTypes.DeviceType.Invixium:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// An Invixium device gets its per-device settings, while the Integration parent gets the
        /// collection settings. Any other type gets null. When the stored text does not
        /// deserialize, a new InvixiumSystemData is used, so the editor still receives an object.
        /// </summary>
        public object RetrieveAttributesForDefaultEditor(InterfaceTypes.DeviceInfo context)
        {
            if (context.DeviceType == InterfaceTypes.DeviceType.Invixium)
            {
                var config = context.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>()
                    ?? new InvixiumSystemData();

                // Each listed field is written back with Add, using its current value read through
                // Parse as the given type (string, int or bool). DeviceData is returned after all
                // eleven are set.
                config.Add("IP", config.Parse<string>("IP"));
                config.Add("Port", config.Parse<int>("Port"));
                config.Add("SlaveAddress", config.Parse<int>("SlaveAddress"));
                config.Add("DeletedIntegritiUsers", config.Parse<int>("DeletedIntegritiUsers"));
                config.Add("ConnectedTerminalUID", config.Parse<int>("ConnectedTerminalUID"));
                config.Add("OverrideSerialIP", config.Parse<bool>("OverrideSerialIP"));
                config.Add("WorkOfflineMode", config.Parse<bool>("WorkOfflineMode"));
                config.Add("ErrorMessage", config.Parse<string>("ErrorMessage"));
                config.Add("CredentialFailuresLogged", config.Parse<int>("CredentialFailuresLogged"));
                config.Add("BioUseGetValidated", config.Parse<int>("BioUseGetValidated"));
                config.Add("BioUseIdentification", config.Parse<int>("BioUseIdentification"));

                return config.DeviceData;
            }
            else if (context.DeviceType == InterfaceTypes.DeviceType.Integration)
            {
                var config = context.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>()
                             ?? new InvixiumSystemData();
                return config.InvixiumDeviceCollectionSystemData;
            }
            return null;
        }

        public object RetrieveCustomRepositoryEditorForField(InterfaceTypes.DeviceInfo context, string fieldName) => null;
        public Type RetrieveEditorType(InterfaceTypes.DeviceInfo context) => null;

        /// <summary>
        /// Only BaseCommand instances, including derived command types, are serialized. Anything
        /// else returns null.
        /// </summary>
        public string SerializePluginObject(object data)
        {
            if (data is BaseCommand)
            {
                return SerializeHelper.SerializeItem(data as BaseCommand);
            }

            return null;
        }
        #endregion

        #region WithDevices
        /// <summary>
        /// The stored configuration is loaded first so that the half not being edited survives.
        /// Device settings and collection settings share one serialized InvixiumSystemData. The
        /// Invixium test comes first, so an Invixium device always takes the first branch whatever
        /// the attributes are.
        /// </summary>
        public string SerializeDeviceAttributes(InterfaceTypes.DeviceInfo context, object attributes)
        {
            if (context.DeviceType == InterfaceTypes.DeviceType.Invixium || attributes is InvixiumDeviceConfigurationData)
            {
                var config = context.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>() ?? new InvixiumSystemData();

                // The as cast stores null in DeviceData when attributes has a different runtime
                // type.
                config.DeviceData = attributes as InvixiumDeviceConfigurationData;
                return SerializeHelper.SerializeItem(config);
            }
            else if (context.DeviceType == InterfaceTypes.DeviceType.Integration || attributes is InvixiumSystemData)
            {
                var config = context.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>() ?? new InvixiumSystemData();

                config.InvixiumDeviceCollectionSystemData = attributes as InvixiumDeviceCollectionSystemData;

                return SerializeHelper.SerializeItem(config);
            }

            return null;
        }

        #region Connections
        /// <summary>
        /// Both return null. Device traffic goes through the persisted connection methods below and
        /// through per-call SDK connections.
        /// </summary>
        public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo) => null;
        public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo) => null;

        /// <summary>
        /// Adds or refreshes this device's entry in DeviceRegistry. StopPersistedConnection removes
        /// it by device id.
        /// </summary>
        public void BeginPersistedConnection(DeviceInfo device)
        {
            DeviceRegistry.RefreshEntry(device, this.CreateLog());
        }

        public void StopPersistedConnection(Guid deviceId)
        {
            DeviceRegistry.RemoveDevice(deviceId, this.CreateLog());
        }
        #endregion

        #region Credentialing
        /// <summary>
        /// Fingerprint is the only external credential type offered.
        /// </summary>
        public ExternalCredentialType SupportedCredentialTypes => ExternalCredentialType.FingerPrint;

        /// <summary>
        /// DeviceData is read straight off the deserialized configuration with no fallback object.
        /// The device must therefore already carry saved settings, unlike the editor path. The
        /// connection is tagged with the operation name and disposed when the using block ends.
        /// </summary>
        public IEnumerable<ExternalCredentialData> GetCurrentCredentials(DeviceInfo deviceInfo, User user, string existingThirdPartyUserID)
        {
            var log = this.CreateLog();

            var invixiumDeviceConfigurationData = deviceInfo.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>().DeviceData;
            using (var connection = new InvixiumDeviceSdkConnection(log, invixiumDeviceConfigurationData.IpAddress, invixiumDeviceConfigurationData.Port.ToString(), SDKOperationNames.GetCurrentCredentials))
            {
                // The device settings are copied onto the connection before any SDK work, so the
                // service sees the same options the editor saved.
                this.CopyIntegrationConfigDetailsToSdkConnection(invixiumDeviceConfigurationData, connection);
                return CredentialSyncService.GetUserCredentials(user, log, connection, deviceInfo, this.PluginId);
            }
        }

        /// <summary>
        /// Follows the same open, copy and call sequence as GetCurrentCredentials. The single
        /// credential from CredentialSyncService is wrapped in a GenerateCredentialResult.
        /// </summary>
        public GenerateCredentialResult GenerateCredential(DeviceInfo deviceInfo, GenerateExternalCredentialParams generateParams, User user, string existingThirdPartyUserID)
        {
            var log = this.CreateLog();
            log.Write(LogLevel.Info, "Generating credential");

            var invixiumDeviceConfigurationData = deviceInfo.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>().DeviceData;
            using (var connection = new InvixiumDeviceSdkConnection(log, invixiumDeviceConfigurationData.IpAddress, invixiumDeviceConfigurationData.Port.ToString(), SDKOperationNames.GenerateCredential))
            {
                this.CopyIntegrationConfigDetailsToSdkConnection(invixiumDeviceConfigurationData, connection);
                log.Write(LogLevel.Info, "Getting Invixium SDK connection");
                
                var externalCredential = CredentialSyncService.GenerateExternalCredential(deviceInfo, generateParams, user, log, connection, this.PluginId);
                log.Write(LogLevel.Info, "After generate credentials");
                var result = new GenerateCredentialResult();
                result.AddExternalCredentialData(externalCredential);

                return result;
            }
        }

        /// <summary>
        /// PerDevice asks the host to run credential generation once for each device.
        /// </summary>
        public GenerateExternalCredentialRunMode GetGenerateExternalCredentialRunMode(DeviceInfo deviceInfo)
        {
            return GenerateExternalCredentialRunMode.PerDevice;
        }

        /// <summary>
        /// Passes the host's required scan quality through to EnrollCredentialRecord, and its
        /// boolean result is the verification answer.
        /// </summary>
        public bool VerifyCredential(DeviceInfo deviceInfo, ExternalCredentialData externalCredential, int requiredScanQuality)
        {
            var log = this.CreateLog();

            var invixiumDeviceConfigurationData = deviceInfo.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>().DeviceData;
            using (var connection = new InvixiumDeviceSdkConnection(log, invixiumDeviceConfigurationData.IpAddress, invixiumDeviceConfigurationData.Port.ToString(), SDKOperationNames.VerifyCredential))
            {
                this.CopyIntegrationConfigDetailsToSdkConnection(invixiumDeviceConfigurationData, connection);

                return CredentialSyncService.EnrollCredentialRecord(connection, log, deviceInfo, externalCredential, requiredScanQuality);
            }


        }

        #endregion Credentialing

        #region SyncEntityChanges
        /// <summary>
        /// Returns null without copying settings or touching the synchroniser when the connection
        /// does not report the device online. Otherwise a CredentialSynchroniser built with the
        /// parent's QR code card template turns the change into a DTO. The synchroniser is disposed
        /// before the connection.
        /// </summary>
        public object ConvertToDTO(DeviceInfo deviceInfo, EntityChange change, Dictionary<long, string> thirdPartyIdMap)
        {
            var log = this.CreateLog();

            var invixiumDeviceConfigurationData = deviceInfo.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>().DeviceData;
            using (var connection = new InvixiumDeviceSdkConnection(log, invixiumDeviceConfigurationData.IpAddress, invixiumDeviceConfigurationData.Port.ToString(), SDKOperationNames.ConvertToDTO))
            {
                // Comparing with true makes anything other than a true online flag count as
                // offline.
                var shouldProcessMessage = connection.IsDeviceOnline == true;
                if (!shouldProcessMessage)
                {
                    return null;
                }

                object eventDto = null;

                this.CopyIntegrationConfigDetailsToSdkConnection(invixiumDeviceConfigurationData, connection);

                using (var synchroniser = new CredentialSynchroniser(log, deviceInfo, connection, InvixiumIntegrationParent.QrCodeCardTemplate, this.PluginId))
                {
                    eventDto = synchroniser.ProcessUserChange(change);
                }

                return eventDto;
            }
        }

        /// <summary>
        /// Uses the same online gate as ConvertToDTO. When the device is offline it returns null
        /// rather than an empty sequence, so callers must handle null.
        /// </summary>
        public IEnumerable<EntitySyncResult> SyncEntityChanges(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> changes, Dictionary<long, string> thirdPartyIdMap)
        {
            var log = this.CreateLog();

            var invixiumDeviceConfigurationData = deviceInfo.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>().DeviceData;
            using (var connection = new InvixiumDeviceSdkConnection(log, invixiumDeviceConfigurationData.IpAddress, invixiumDeviceConfigurationData.Port.ToString(), SDKOperationNames.SyncEntityChanges))
            {
                var shouldProcessMessage = connection.IsDeviceOnline == true;
                if (!shouldProcessMessage)
                {
                    return null;
                }

                IEnumerable<EntitySyncResult> syncResult = null;

                this.CopyIntegrationConfigDetailsToSdkConnection(invixiumDeviceConfigurationData, connection);

                // The synchroniser is disposed when this block ends, before the result is
                // returned, and the connection closes after that.
                using (var synchroniser = new CredentialSynchroniser(log, deviceInfo, connection, InvixiumIntegrationParent.QrCodeCardTemplate, this.PluginId))
                {
                    syncResult = synchroniser.SyncEntities(changes);
                }

                return syncResult;
            }
        }
        /// <summary>
        /// No associated entities are supplied, and GetSynchronisedTypes below lists no types.
        /// </summary>
        public List<Entity> RetrieveAssociatedEntities(DeviceInfo deviceInfo, EntityChange change)
        {
            return null;
        }

        public IEnumerable<Type> GetSynchronisedTypes()
        {
            return Array.Empty<Type>();
        }
        #endregion Integriti Sync

        /// <summary>
        /// Only Invixium devices are refreshed, and other types pass through untouched. Any
        /// exception is logged as a warning and swallowed, so the host never sees a refresh failure
        /// from this method.
        /// </summary>
        public void RefreshDevice(DeviceInfo parentInfo)
        {
            try
            {
                switch (parentInfo.DeviceType)
                {
                    case InterfaceTypes.DeviceType.Invixium:
                        InvixiumBiometricRefreshDevice.RefreshDevice(parentInfo, this.IntegrationName);
                        break;
                }

            }
            catch (Exception e)
            {
                this.CreateLog().Write(LogLevel.Warning, $"{INTEGRATION_NAME}.{nameof(this.RefreshDevice)} exception. {e}");
            }
        }

        /// <summary>
        /// When the registry holds no Invixium devices, the parent's resources are shut down
        /// instead of refreshing. Otherwise a refresh starts only from the None or Completed state.
        /// An ongoing refresh raises InvalidOperationException, which is logged and rethrown to the
        /// host, while other exceptions are logged and swallowed. The path that does not throw
        /// returns an empty list.
        /// </summary>
        public List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            var log = _hostInterface.CreateLog(INTEGRATION_NAME, _hostInterface.GetSystemIdentifier(), MethodBase.GetCurrentMethod().Name);
            try
            {
                // Check already running operation, don't start new one.
                var deviceCollectioninfo = parentInfo.SerializedConfigurationData.DeserializeItem<InvixiumSystemData>().InvixiumDeviceCollectionSystemData;
                if (DeviceRegistry.devices.Values.Count(d => d.DeviceType == InterfaceTypes.DeviceType.Invixium) == 0)
                {
                    InvixiumIntegrationParent.GetInstance().ShutdownResources();
                }
                else
                {
                    log?.Write(LogLevel.Notice, $"{INTEGRATION_NAME}.{nameof(this.RefreshChildDevices)}. ParentInfo: {parentInfo}");
                    if (InvixiumIntegrationParent.GetInstance().RefreshChildDevicesStatus == RefreshChildDevicesOperationState.None ||
                        InvixiumIntegrationParent.GetInstance().RefreshChildDevicesStatus == RefreshChildDevicesOperationState.Completed)
                    {
                        // The state is set to Started before the refresh is handed to the parent.
                        // A second call arriving while it runs then falls into the else branch.
                        InvixiumIntegrationParent.GetInstance().RefreshChildDevicesStatus = RefreshChildDevicesOperationState.Started;

                        //Refresh readers as a background process
                        InvixiumIntegrationParent.GetInstance().RefreshChildDevices(parentInfo);
                        log?.Write(LogLevel.Notice, $"{INTEGRATION_NAME}.{nameof(this.RefreshChildDevices)}. RefreshChildDevicesOperationState: {InvixiumIntegrationParent.GetInstance().RefreshChildDevicesStatus}");
                    }
                    else
                    {
                        // This exception is caught by the InvalidOperationException handler below,
                        // logged, and rethrown unchanged.
                        throw new InvalidOperationException("Last issued RefreshChildDevices operation is still ongoing.");
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                log?.Write(LogLevel.Warning, $"{INTEGRATION_NAME}.{nameof(this.RefreshChildDevices)}. InvalidOperationException {ex}");
                throw;
            }
            catch (Exception e)
            {
                log?.Write(LogLevel.Warning, $"{INTEGRATION_NAME}.{nameof(this.RefreshChildDevices)}. {e}");
            }
            return new List<DeviceInfo>();
        }
        #endregion WithDevices

        #region Commands
        /// <summary>
        /// Command ids are treated as InvixiumCommandType values, and the repository maps each one
        /// to its editor type.
        /// </summary>
        public Type RetrieveCommandEditorType(long commandId)
        {
            var enumType = (InvixiumCommandType)commandId;

            return CommandTypeRepository.GetTypeByCommandTypeId(enumType);
        }

        public List<PluginCommand> GetCommands(DeviceInfo device)
        {
            // The commands name the reader type; an Invixium device is this plug-in's reader.
            return DataEditorHelper.CreateCommandList(typeof(InvixiumCommandType), device.DeviceType == InterfaceTypes.DeviceType.Invixium ? InterfaceTypes.DeviceType.BiometricReader : device.DeviceType);
        }

        /// <summary>
        /// The stored text is first read as a plain BaseCommand, and the repository then builds the
        /// command type that matches the id.
        /// </summary>
        public object GetCommand(long commandId, string serializedCommandData)
        {
            var enumType = (InvixiumCommandType)commandId;

            return CommandTypeRepository.GetBaseCommandTypeByCommandTypeId(enumType, serializedCommandData.DeserializeItem<BaseCommand>());
        }

        /// <summary>
        /// The plug-in itself is passed to the dispatcher along with the typed command id and the
        /// deserialized command.
        /// </summary>
        public bool InvokeCommand(DeviceInfo deviceInfo, long commandId, string serializedCommandData)
        {
            return InvixiumCommandDispatcher.ExecuteCommand(deviceInfo, (InvixiumCommandType)commandId, serializedCommandData.DeserializeItem<BaseCommand>(), this);
        }

        /// <summary>
        /// Returns the same text as INTEGRATION_NAME.
        /// </summary>
        public string RetrieveIntegrationKey() => "Invixium";

        #endregion Commands

        #region Helpers
        /// <summary>
        /// Records the device in DeviceRegistry under its TerminalUID, and a later call for the
        /// same terminal replaces the entry. It hands the API to the integration parent only once.
        /// A null device returns before anything is logged, and exceptions are logged and
        /// swallowed.
        /// </summary>
        public void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiAPI)
        {
            var log = this.CreateLog();

            try
            {
                if (device == null)
                {
                    return;
                }
                var deviceInfo = DeviceRegistry.devices.AddOrUpdate(device.TerminalUID, device, (a, b) => device);
                log?.Write(LogLevel.Info, $"AssignDeviceIntegritiAPI: DeviceType:{device.DeviceType}.  Terminal ID {device.TerminalUID} with type {device.DeviceType} assigned with IntegritiAPI.");

                if (IntegrationParent != null)
                {
                    // Double-checked locking: the outer check avoids taking the lock once the API
                    // is set. The inner check stops two threads that both saw null from assigning
                    // it twice, so the first API assigned is kept.
                    if (IntegrationParent.IntegritiAPI == null)
                    {
                        lock (IntegrationParent)
                        {
                            if (IntegrationParent.IntegritiAPI == null)
                            {
                                IntegrationParent.IntegritiAPI = integritiAPI;
                            }
                        }
                    }
                }
                log?.Write(LogLevel.Info, $"AssignDeviceIntegritiAPI: First time Integriti API assigned.");
            }
            catch (Exception e)
            {
                log?.Write(LogLevel.Info, $"AssignDeviceIntegritiAPI faild with Exception:{e}");
            }
        }

        /// <summary>
        /// Builds a fresh InvixiumSystemData from the eleven device settings and copies it onto the
        /// SDK connection. The keys come from nameof, so they follow the property names. Each
        /// credential and sync method calls this after creating the connection and before its first
        /// SDK operation.
        /// </summary>
        private void CopyIntegrationConfigDetailsToSdkConnection(InvixiumDeviceConfigurationData deviceConfigurationData, InvixiumDeviceSdkConnection connection)
        {
            var sdkConnection = connection;
            InvixiumSystemData collectionData = new InvixiumSystemData();
            collectionData.Add(nameof(deviceConfigurationData.IpAddress), deviceConfigurationData.IpAddress);
            collectionData.Add(nameof(deviceConfigurationData.Port), deviceConfigurationData.Port);
            collectionData.Add(nameof(deviceConfigurationData.SlaveAddress), deviceConfigurationData.SlaveAddress);
            collectionData.Add(nameof(deviceConfigurationData.DeletedIntegritiUsers), deviceConfigurationData.DeletedIntegritiUsers);
            collectionData.Add(nameof(deviceConfigurationData.ConnectedTerminalUID), deviceConfigurationData.ConnectedTerminalUID);
            collectionData.Add(nameof(deviceConfigurationData.OverrideSerialIP), deviceConfigurationData.OverrideSerialIP);
            collectionData.Add(nameof(deviceConfigurationData.WorkOfflineMode), deviceConfigurationData.WorkOfflineMode);
            collectionData.Add(nameof(deviceConfigurationData.ErrorMessage), deviceConfigurationData.ErrorMessage);
            collectionData.Add(nameof(deviceConfigurationData.CredentialFailuresLogged), deviceConfigurationData.CredentialFailuresLogged);
            collectionData.Add(nameof(deviceConfigurationData.BioUseGetValidated), deviceConfigurationData.BioUseGetValidated);
            collectionData.Add(nameof(deviceConfigurationData.BioUseIdentification), deviceConfigurationData.BioUseIdentification);
            collectionData.CopyToInvixiumDeviceSdkConnection(sdkConnection);
        }
		#endregion Helpers
	}
}
