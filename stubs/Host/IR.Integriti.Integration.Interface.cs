// Stand-in for the host program: the plug-in interfaces the host drives, its device description and its event types.
using System;
using System.Collections.Generic;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.DbObjects.Messages;
using IR.Integriti.Integration.IntegritiInterface;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

namespace IR.Integriti.Integration.Interface
{
    public static class InterfaceTypes
    {
        public enum DeviceType { Integration, Invixium, BiometricReader, DeviceCollection, Reader, CredentialSystem }

        public enum DeviceState { Online, Offline, OfflineOrInactive, Processing, Error, No_Data }

        public class DeviceInfo
        {
            public Guid ID { get; set; }
            public Guid Id { get; set; }
            public Guid Guid { get; set; }
            public Guid InstanceId { get; set; }
            public Guid TerminalUID { get; set; }
            public Guid? ParentId { get; set; }
            public DeviceInfo ParentDevice { get; set; }
            public string UniqueId { get; set; }
            public string externalId { get; set; }
            public string Name { get; set; }
            public DeviceType DeviceType { get; set; }
            public string SerializedConfigurationData { get; set; }
            public string SystemData { get; set; }
            public string SettingsData { get; set; }
            public string DevicePairingInfo { get; set; }
            public object DeviceData { get; set; }
            public DeviceState ConnectionStatus { get; set; }
            public long CardTemplateId { get; set; }

            public string SerializeToXml() => SerializedConfigurationData;
        }

        public class ExternalReaderDeviceInfo : DeviceInfo
        {
            private int hasFinger, hasFace;
            public ExternalCredentialType ExternalCredentialType { get; set; }
            public int Pins { get; private set; }
            public bool AlwaysRequirePin { get; private set; }
            public bool CanDeleteTemplate { get; private set; }
            public bool CanInsertTemplateOnReader { get; private set; }

            public void UpdatePins(int pins) => Pins = pins;
            public int GetHasFinger() => hasFinger;
            public void SetHasFinger(int value) => hasFinger = value;
            public int GetHasFace() => hasFace;
            public void SetHasFace(int value) => hasFace = value;
            public void SetAlwaysRequirePin(bool value) => AlwaysRequirePin = value;
            public void SetCanDeleteTemplate(bool value) => CanDeleteTemplate = value;
            public void SetCanInsertTemplateOnReader(bool value) => CanInsertTemplateOnReader = value;
            public void SetExternalCredentialType(ExternalCredentialType type) => ExternalCredentialType = type;
        }
    }

    public enum Transitions
    {
        Events, GenericEvent, PluginLinkOutputChange, PluginConditionOutputTrue, PluginConditionOutputFalse,
        PluginLinkChannelOutputOn, PluginLinkChannelOutputOff, PluginLinkChannelOutputFault, PluginLinkAlarmOutputFault,
        AccessDenied, AccessGranted, InputActivated, DoorForced, DoorUnlocked, CardEnrolled, BiometricScanningSelected,
        CardScanningSelected, AreaArmed, UserDeleted, UserUploaded, FaceGenerationFailed,
    }

    public enum Levels { Information }
    public enum ProcessorType { Integration }
    public enum GenerateExternalCredentialRunMode { PerDevice }

    public class PluginCommand
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public Type DataType { get; set; }
    }

    public class BaseCommand { }

    public class GenerateCredentialResult
    {
        public List<ExternalCredentialData> ExternalCredentials { get; } = new List<ExternalCredentialData>();
        public void AddExternalCredentialData(ExternalCredentialData data) => ExternalCredentials.Add(data);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class AssociatedTransitionAttribute : Attribute
    {
        public AssociatedTransitionAttribute(Transitions transition) { Transition = transition; }
        public Transitions Transition { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class CommandSupportedDeviceTypesAttribute : Attribute
    {
        public CommandSupportedDeviceTypesAttribute(params DeviceType[] deviceTypes) { DeviceTypes = deviceTypes; }
        public DeviceType[] DeviceTypes { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class CommandDataTypeAttribute : Attribute
    {
        public CommandDataTypeAttribute(Type dataType) { DataType = dataType; }
        public Type DataType { get; }
    }

    public interface IDeviceConnection { }

    public interface IHostInterface
    {
        int GetVersionNumber();
        string GetSystemIdentifier();
        LoggingOracle CreateLog(string name, string systemId);
        LoggingOracle CreateLog(string name, string systemId, string method);
    }

    public interface IPluginHost
    {
        List<IPluginDescription> GetPluginDescriptors();
    }

    public interface IPluginDescription
    {
        Guid PluginId { get; }
        string PluginName { get; }
        void Initialize(IHostInterface host);
        void Unload();
    }

    public interface IIntegrationSummary
    {
        string IntegrationName { get; }
        string IntegrationType { get; }
        string IntegrationVersion { get; }
        object CompanyLogo { get; }
        LoggingOracle Logger { get; }
        LogWriter LogWriter { get; }
    }

    public interface IUseDefaultConfigurationEditor
    {
        object RetrieveAttributesForDefaultEditor(DeviceInfo device);
        object RetrieveCustomRepositoryEditorForField(DeviceInfo device, string field);
        Type RetrieveEditorType(DeviceInfo device);
        string SerializeDeviceAttributes(DeviceInfo device, object attributes);
        string SerializePluginObject(object item);
    }

    public interface ISpecifyTargetProcessorType
    {
        ProcessorType GetTargetProcessorType();
    }

    public interface IIntegritiPluginDescription
    {
        List<DeviceType> GetCreatableDeviceTypes();
        DeviceType RetrieveNewDeviceType();
        List<DeviceType> GetPossibleChildTypes(DeviceType parent);
        object GetProductLogo(DeviceInfo device);
        IDeviceConnection CreateDeviceConnection(DeviceInfo device);
        Type RetrieveDeviceConnectionType(DeviceInfo device);
        void AssignDeviceIntegritiAPI(DeviceInfo device, IApi api);
    }

    public interface IRefreshDevice
    {
        bool CanRefreshDevice(DeviceType type);
        void RefreshDevice(DeviceInfo device);
    }

    public interface ICommandProvider
    {
        List<PluginCommand> GetCommands(DeviceInfo device);
        Type RetrieveCommandEditorType(long commandId);
        object GetCommand(long commandId, string serializedCommandData);
        bool InvokeCommand(DeviceInfo device, long commandId, string serializedCommandData);
        string RetrieveIntegrationKey();
    }

    // Declares the licences the plug-in needs. Enforcing them is the host's job; this stand-in neither checks nor grants any licence.
    public interface ISpecifyLicenseRequirements
    {
        int RequiredVersionLicense { get; }
        List<int> RequiredFeatureLicenses { get; }
    }

    public interface ISpecifySupportedTransitions
    {
        List<Transitions> GetSupportedTransitions();
        List<Transitions> GetEnabledTransitions(DeviceInfo device);
    }

    public interface IPersistedConnection
    {
        bool IsPersistedConnectionSupported();
        void BeginPersistedConnection(DeviceInfo device);
        void StopPersistedConnection(Guid deviceId);
    }

    public interface IPersistedConnectionEx
    {
        bool CanHavePersistedConnection(DeviceType type);
    }

    public interface IExternalCredentialGenerator
    {
        ExternalCredentialType SupportedCredentialTypes { get; }
        GenerateCredentialResult GenerateCredential(DeviceInfo device, GenerateExternalCredentialParams parameters, User user, string thirdPartyUserId);
        GenerateExternalCredentialRunMode GetGenerateExternalCredentialRunMode(DeviceInfo device);
        bool VerifyCredential(DeviceInfo device, ExternalCredentialData credential, int requiredScanQuality);
    }

    public interface IExternalCredentialSyncProvider
    {
        IEnumerable<ExternalCredentialData> GetCurrentCredentials(DeviceInfo device, User user, string thirdPartyUserId);
    }

    public interface IEntitySynchroniser
    {
        object ConvertToDTO(DeviceInfo device, EntityChange change, Dictionary<long, string> thirdPartyIds);
        IEnumerable<EntitySyncResult> SyncEntityChanges(DeviceInfo device, IEnumerable<PendingEntitySync> pending, Dictionary<long, string> thirdPartyIds);
        List<Entity> RetrieveAssociatedEntities(DeviceInfo device, EntityChange change);
        IEnumerable<Type> GetSynchronisedTypes();
    }

    public interface IHasChildDevices
    {
        List<DeviceInfo> RefreshChildDevices(DeviceInfo parent);
    }
}

namespace IR.Integriti.Integration.IntegritiInterface
{
    public class Entity { }
    public class EntityChange
    {
        public object Entity { get; set; }
        public bool IsDeleted { get; set; }
        public string ThirdPartyId { get; set; }
        public long EntityId { get; set; }
        public string EntityName { get; set; }
        public string ChangeType { get; set; }
        public Type EntityType { get; set; }
        public DateTime TimeStamp { get; set; }
    }

    public class UserChange : EntityChange
    {
        public List<IR.ORM.DBObject> Entities { get; set; } = new List<IR.ORM.DBObject>();
    }

    public class PendingEntitySync
    {
        public bool IsDeleted { get; set; }
        public string ThirdPartyId { get; set; }
        public long EntityId { get; set; }
        public object DTO { get; set; }
    }

    public class EntitySyncResult
    {
        public long EntityId { get; set; }
        public string ThirdPartyId { get; set; }
        public bool Success { get; set; }
        public PendingEntitySync PendingEntitySync { get; set; }
        public EntitySyncWarning Warning { get; set; }
    }

    public class EntitySyncWarning
    {
        public LocalisableMessage Message { get; set; }
        public LocalisableMessage Details { get; set; }
        public ErrorType ErrorType { get; set; }
    }
}
