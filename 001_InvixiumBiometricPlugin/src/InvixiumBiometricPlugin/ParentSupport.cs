// Missing pieces the integration parent reads: its resource text, log tags, flow names and the
// helpers that take the listener settings from the collection data.
using System;
using System.Collections.Generic;
using System.Linq;
using Invixium.Integration;
using IR.Util;
using InvixiumBiometricPlugin.Models;
using IR.Integration.Util;
using Newtonsoft.Json;

namespace InvixiumBiometricPlugin
{
    internal static class StringResources
    {
        /// <summary>
        /// A composite format with one placeholder: string.Format with the value "x" gives "x/",
        /// and a null argument gives just "/".
        /// </summary>
        internal const string InvixiumIntigrationParent__OpenPanelPort_To__0__ = "{0}/";
    }

    internal static class ErrorTags
    {
        /// <summary>
        /// Through nameof, each tag's text is its own identifier, so renaming a member changes the
        /// tag that appears in logs.
        /// </summary>
        internal const string WARN = nameof(WARN);
        internal const string CONFIGURATIONERROR = nameof(CONFIGURATIONERROR);
    }

    /// <summary>Indexes into the parent's cardTypeNames.</summary>
    internal enum ErrorStatus
    {
        /// <summary>
        /// Numbering starts at 1, so slot 0 of the array is never selected through these members; a
        /// new member needs a matching entry there, or its index lookup runs past the array's end.
        /// </summary>
        Invalid_IP = 1,
        Invalid_Port = 2,
    }

    internal static class FlowName
    {
        /// <summary>
        /// Like the framework texts below, each flow name is its own identifier through nameof.
        /// </summary>
        internal const string BIND_BasNeedsToConfigValues = nameof(BIND_BasNeedsToConfigValues);
        internal const string SDK_SendWiegandConfiguration = nameof(SDK_SendWiegandConfiguration);
    }

    internal static class FrameworkText
    {
        internal const string DumpingConnectionData = nameof(DumpingConnectionData);
        internal const string StartInvixiumPolling = nameof(StartInvixiumPolling);
    }

    /// <summary>
    /// An extension on string: calling "id".EventIdWithReason() passes the id unchanged to
    /// PairResolver.ResolvePair and returns that pair as it is, with nothing cached here.
    /// </summary>
    internal static class EventIdExtensions
    {
        /// <summary>The id's name and reason.</summary>
        internal static (string, string) EventIdWithReason(this string eventId) => PairResolver.ResolvePair(eventId);
    }

    /// <summary>
    /// ModifyConnectionState calls GetDeviceDetails(true) on the connection, so a null connection
    /// throws NullReferenceException.
    /// </summary>
    internal static class IntegrationConnections
    {
        /// <summary>Refreshes the connection's online state from the reader.</summary>
        internal static void ModifyConnectionState(LoggingOracle logger, InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configuration) => connection.GetDeviceDetails(true);
    }

    internal static class EnrollmentNotificationBuilder
    {
        /// <summary>
        /// With no target type, Json.NET returns a JObject for a JSON object, a JArray for an array
        /// and a primitive for a scalar. Malformed text throws JsonReaderException.
        /// </summary>
        internal static object ParseNotification(string notification) => JsonConvert.DeserializeObject(notification);
    }

    /// <summary>
    /// By implicit numbering Ethernet is 0 and WiFi is 1, so a default field reads as Ethernet, and
    /// inserting a member before WiFi shifts its stored number.
    /// </summary>
    public enum NetworkType
    {
        Ethernet,
        WiFi,
    }

    internal static class MasterDeviceDataHelper
    {
        internal static void UpdateMasterDeviceListInformation(object devices)
        {
        }
    }

    internal static class InvixiumCacheHelper
    {
        internal static void UpdateCustomFields(object systemSettings)
        {
        }
    }

    /// <summary>
    /// Scans every registered reader and keeps those whose ParentId equals the integration's ID and
    /// whose SystemData is non-empty. It deserialises that text per reader. ToDictionary throws
    /// ArgumentException if two kept readers share an ID.
    /// </summary>
    internal static class Invixium2SdikConverter
    {
        /// <summary>The registered readers under the given integration, with their system data.</summary>
        internal static Dictionary<Guid, InvixiumSystemData> Invixium2Sdik(IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo integration) =>
            DeviceRegistry.devices.Values
                .Where(d => d.ParentId == integration.ID && !string.IsNullOrEmpty(d.SystemData))
                .ToDictionary(d => d.ID, d => SerializeHelper.DeserializeItem<InvixiumSystemData>(d.SystemData));
    }

    /// <summary>
    /// The grouping key is the address text itself, not a number; a null systemData or DeviceData
    /// yields null.
    /// </summary>
    internal static class UtilityExtensions
    {
        /// <summary>The key that groups readers: their address.</summary>
        internal static string Hash(InvixiumSystemData systemData) => systemData?.DeviceData?.IpAddress;
    }

    internal sealed class PersonIntegrator : IDisposable
    {
        /// <summary>
        /// CreatePerson returns the object it is given, unchanged and uncopied.
        /// </summary>
        internal object CreatePerson(InvixiumSystemData systemData) => systemData;

        public void Dispose()
        {
        }
    }
}
