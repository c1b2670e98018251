/*
 * Keeps a process-wide, thread-safe cache of device records keyed by GUID and passes changes on to
 * the InvixiumIntegrationParent singleton. RefreshEntry acts only on a GUID already in the cache.
 * It swaps in the new record and looks for Invixium collection data, first on the device itself
 * and then on its parent when that parent is a credential system. It logs that data and passes it
 * with the record to HandleDeviceUpdate. RemoveDevice drops the entry and asks the same singleton
 * to remove or update its device map. Both methods log exceptions rather than throw them.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using IR.Integration.Util;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using IR.Logging;
using IR.Util;
using InvixiumBiometricPlugin;

namespace Invixium.Integration
{
    internal class DeviceRegistry
    {
        #region Fields
        /// <summary>
        /// Devices list containing device data.
        /// </summary>
        public static ConcurrentDictionary<Guid, DeviceInfo> devices = new ConcurrentDictionary<Guid, DeviceInfo>();
        #endregion

        #region Invixium Device Connectivity
        /// <summary>
        /// Checks whether the device is in the device info cache.
        /// </summary>
        /// <param name="deviceInfo">The device identifier.</param>
        public static bool IsRegistered(Guid deviceInfo)
        {
            return devices.ContainsKey(deviceInfo);
        }

        /// <summary>
        /// Refreshes the cached entry of a registered device and hands its system data to the integration.
        /// </summary>
        /// <param name="deviceInfo">The device information.</param>
        /// <param name="loggingOracle">The LoggingOracle to assist with logging at an object and moduular level.</param>
        public static void RefreshEntry(DeviceInfo deviceInfo, LoggingOracle loggingOracle)
        {
            // An unknown GUID is logged and ignored, so this method never adds a device to the
            // cache.
            if (!IsRegistered(deviceInfo.Guid))
            {
                ExceptionHandlingUtilities.LogException(loggingOracle, deviceInfo, new ArgumentNullException("deviceInfo does not exist, cannot proceed with connection"));
                return;
            }

            try
            {
                // Looks up the currently stored record so it can be passed as the comparison value
                // to TryUpdate below.
                var connectedDevice = devices
                    .Where(c => c.Key == deviceInfo.Guid)
                    ?.FirstOrDefault().Value;

                if (connectedDevice != null)
                {
                    // TryUpdate replaces the entry only if the stored value still equals
                    // connectedDevice; if another thread changed or removed it in between, nothing
                    // is replaced, and the logging and update handling below still run.
                    devices.TryUpdate(deviceInfo.Guid, deviceInfo, connectedDevice);
                    ExceptionHandlingUtilities.LogDeviceRefresh(loggingOracle, deviceInfo);

                    DeviceInfo serializedDevice = deviceInfo.ParentDevice;
                    InvixiumDeviceCollectionSystemData deviceCollection = null;

                    // The device's own XML is tried first, then its parent's; for any other device
                    // deviceCollection stays null, and HandleDeviceUpdate is still called with
                    // null.
                    if (deviceInfo.DeviceType == DeviceType.CredentialSystem)
                    {
                        InvixiumSystemData invixiumSystemData = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SerializeToXml());
                        deviceCollection = invixiumSystemData?.InvixiumDeviceCollectionSystemData;
                    }
                    else if (serializedDevice != null && serializedDevice.DeviceType == DeviceType.CredentialSystem)
                    {
                        InvixiumSystemData invixiumSystemData = SerializeHelper.DeserializeItem<InvixiumSystemData>(serializedDevice.SerializeToXml());
                        deviceCollection = invixiumSystemData?.InvixiumDeviceCollectionSystemData;
                    }

                    if (deviceCollection != null)
                    {
                        loggingOracle.WriteToLog(LogLevel.Information, string.Format(StringTable.ReadString(40127), deviceCollection.Name, deviceCollection.Site, deviceCollection.QrCodeCardTemplate?.Value?.Name, deviceCollection.CardReader));
                    }

                    // Runs even when no collection data was found, so the integration parent must
                    // accept a null collection.
                    InvixiumIntegrationParent.Instance.HandleDeviceUpdate(deviceInfo, deviceCollection);
                }
            }
            catch (Exception ex)
            {
                loggingOracle.WriteToLog(LogLevel.Error, string.Format(StringTable.ReadString(40447), StringTable.ReadString(40530), deviceInfo?.Id, "Cannot connect to device.", ex));
            }
        }

        /// <summary>
        /// Removes the device and disconnects it.
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <param name="loggingOracle">The logging oracle.</param>
        public static void RemoveDevice(Guid guid, LoggingOracle loggingOracle)
        {
            try
            {
                // TryRemove returns false for an unknown GUID, in which case nothing is logged and
                // the device map is left untouched.
                if (devices.TryRemove(guid, out DeviceInfo deviceInfo))
                {
                    ExceptionHandlingUtilities.LogDeviceDisconnect(loggingOracle, deviceInfo);
                    InvixiumIntegrationParent.Instance.RemoveOrUpdateDeviceMap(deviceInfo);
                }
            }
            catch (Exception ex)
            {
                loggingOracle.WriteToLog(LogLevel.Error, string.Format(StringTable.ReadString(40447), StringTable.ReadString(40530), guid, "Couldn't disconnect device from Integriti...", ex));
            }
        }
        #endregion
    }
}
