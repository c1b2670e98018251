using IR.Integration.Util;
using IR.Integriti.DbObjects;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using IR.Logging;
using IR.ORM;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using Invixium.Integration;
using IR.Integriti.Common;

namespace InvixiumBiometricPlugin
{
    /// <summary>
    /// Interact with the Invixium Server and devices
    /// </summary>
    public partial class InvixiumIntegrationParent : IDisposable
    {
        /// <summary>
        /// Pushes the stored configuration of a device to the device over a persisted SDK connection
        /// </summary>
        private void DeviceLoggingDebug(DeviceInfo deviceInstanceInfo)
        {
            InvixiumDeviceConfigurationData deviceData = null;

            try
            {
                logger.LogMessage(LogLevel.Debug, FrameworkText.DumpingConnectionData);

                // A pairing string that does not yield usable system data leaves deviceData null,
                // and nothing is sent to the device.
                deviceData = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInstanceInfo.DevicePairingInfo)?.DeviceData;

                if (deviceData != null)
                {
                    logger.LogMessage(LogLevel.Info, $"Starting {this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}():'{RefreshChildDevicesStatus}'");

                    var deviceSdkConnection = new InvixiumDeviceSdkConnection(logger, deviceData.IpAddress, deviceData.Port.ToString(), SDKOperationNames.PushDataToDeviceViaPersistedConnection);

                    // The inner try/finally guarantees the SDK connection is disposed even when
                    // mapping or sending throws. The outer catch still logs that exception.
                    try
                    {
                        // The configuration must be mapped onto the connection before the command
                        // is sent, because the send uses that connection's state.
                        MapConfigurationToConnection(deviceData, deviceSdkConnection);
                        DeviceGroupHandlerFactory.CreateHandler(logger, deviceSdkConnection.DeviceTypeDetails.Item2).ApplyConfiguration(deviceSdkConnection, deviceData);
                    }
                    finally
                    {
                        // The null-conditional covers the factory returning no connection.
                        deviceSdkConnection?.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Log an error if an exception occurs during the data sending process
                logger.LogMessage(LogLevel.Error, $"Call failed in {this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}() '{deviceData?.IpAddress}','{deviceData?.Port}': {ex}");
            }
        }

        /// <summary>
        /// Helper function to convert invixium port check time to a parsable datetime
        /// </summary>
        /// <param name="lastStatusTime"></param>
        /// <returns>datetime</returns>
        internal DateTime ParseLastStatusTime(string lastStatusTime)
        {
            // InvariantCulture keeps parsing independent of the host's regional settings.
            // ParseExact throws FormatException on any mismatch.
            return DateTime.ParseExact(lastStatusTime, InvixiumBiometricPluginDescription.PluginLabel, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Update the listener service settings based on the configuration change
        /// The daemon starts the service by default so only do this on a configuration change event
        /// </summary>
        public void UpdateListenerSettingsByBiometricSystemChange(InvixiumDeviceCollectionSystemData masterConfigSettings)
        {
            // Ensure masterConfigSettings is not null before proceeding
            if (masterConfigSettings == null)
            {
                // A null configuration leaves the current listeners and settings untouched.
                return;
            }

            try
            {
                // Extract the connection settings from updated master configuration settings
                this.connectionSettings = masterConfigSettings.WebhooksListenerSettingsInIntegriti;

                // Restart the HTTP listeners with the new settings
                this.StartHttpListeners();

                // Extract the endpoint settings from updated master configuration settings
                this.endpointSettings = masterConfigSettings.WebhooksHeartbeatListenerSettingsInIntegriti;

                this.Initialize();

                // Retrieve employee list for user comparison on the SDK
                this.StartBiometricEventListeners(MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                // Log any exceptions that occur during the update process
                logger.LogMessage(LogLevel.Error, $"Call failed in {this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): {ex}");
            }
        }

        /// <summary>
        /// Updates the shared device information and custom fields, creates the logger and hands it to the HTTP listeners
        /// </summary>
        private void InitialiseParentClass(InvixiumDeviceCollectionSystemData masterConfigSettings)
        {
            try
            {
                // If the configuration is null, this throws and is caught below. The logger is
                // then not rebuilt.
                MasterDeviceDataHelper.UpdateMasterDeviceListInformation(masterConfigSettings.Devices);
                InvixiumCacheHelper.UpdateCustomFields(masterConfigSettings);

                // Create a logger
                logger = LoggingOracle.LoggingFactory(InvixiumBiometricPluginDescription.GUID, Guid.Empty, masterConfigSettings);

                // Hand the new logger to the existing HTTP listeners
                this.InvixiumHttpListener?.SetLogger(logger);
                this.InvixiumHttpHeartbeatListener?.SetLogger(logger);
            }
            catch (Exception ex)
            {
                // The null-conditional is needed because the failure may occur before the logger
                // was created.
                logger?.LogMessage(LogLevel.Error, $"Call failed in {this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): {ex}");
            }
        }

        /// <summary>
        /// Removes a device from the device map and the status map
        /// When no devices remain, the plugin resources are shut down
        /// </summary>
        /// <param name="deviceInstance">device you will be removing from the polling</param>
        public void RemoveOrUpdateDeviceMap(DeviceInfo deviceInstance)
        {
            try
            {
                logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): deviceInstance?.Guid != null: {deviceInstance?.Guid != null}, DeviceName set: {!string.IsNullOrEmpty(GetDeviceConfiguration(deviceInstance)?.DeviceName)}");

                // Only devices with a Guid and a non-empty configured DeviceName are removed.
                // Other calls only log and return.
                if (deviceInstance?.Guid != null && !string.IsNullOrEmpty(GetDeviceConfiguration(deviceInstance)?.DeviceName))
                {
                    // Remove the device map entry accordingly
                    var removalSuccess = deviceCache.TryRemove(deviceInstance.Guid, out var oldItem);
                    // Both maps are cleared even if the device was absent from one of them.
                    // TryRemove simply returns false, and both results are logged.
                    var removeStatusSuccess = deviceStatusMap.TryRemove(deviceInstance.Guid, out var oldStatusItem);

                    // Log that we have removed an item
                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): removalSuccess: {removalSuccess} removeStatusSuccess: {removeStatusSuccess}, DeviceData: {GetDeviceConfiguration(deviceInstance)?.ReaderMAC}, InstanceGUID = {deviceInstance.Guid}");

                    // If the number in the map is = 0 then shut everything down
                    if (deviceCache.Count == 0)
                    {
                        this.ShutdownResources();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogMessage(LogLevel.Error, $"Call failed in {this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): {ex}");
            }
        }

        /// <summary>
        /// Function to be called when the parent plugin has manager has loaded the devices
        /// </summary>
        public void StartBiometricEventListeners(string calledBy = "")
        {
            logger.LogMessage(LogLevel.Debug, FrameworkText.StartInvixiumPolling + calledBy);

            try
            {
                // Process the connection of every cached device
                foreach (var item in deviceCache)
                {
                    var deviceInfo = item.Value.Item1;

                    ProcessDeviceConnection(deviceInfo);
                }
            }
            catch (Exception ex)
            {
                // A failure in one device's connection aborts the loop, so the remaining devices
                // are not processed in this call.
                logger.LogMessage(LogLevel.Error, $"Call failed in {this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): {ex}");
            }
        }

        /// <summary>
        /// Starts or restarts the Invixium event listener and ensures the listener is subscribed to the correct URL
        /// </summary>
        /// <param name="deviceInfo">Device information</param>
        /// <param name="deviceData">Device configuration data</param>
        /// <param name="connection">Invixium device SDK connection</param>
        public void StartInvixiumEventListener(DeviceInfo deviceInfo, InvixiumDeviceConfigurationData deviceData, InvixiumDeviceSdkConnection connection)
        {
            try
            {
                var listenerUrl = $"{connectionSettings}/";

                if (string.IsNullOrEmpty(listenerUrl))
                {
                    logger.LogMessage(LogLevel.Debug, "Un-Subscribing from events");

                    var emptyNotification = new Models.BiometricsSDK.SystemNotification
                    {
                        NotifyUrl = "",
                        NotificationStatus = false,
                        EntryOrder = default(EntryOrder)
                    };
                    var unsubscribed = connection.StoreSystemNotification(emptyNotification);

                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): Un-Subscribed With Result: {unsubscribed}");

                    // Returning here skips the HTTP listener check and the closing "finished" log.
                    return;
                }

                var currentNotification = connection.RetrieveSystemNotification(false);
                // A subscription counts as current only if notifications are enabled and the URL
                // matches exactly, including the trailing slash. A null reply from the device
                // forces a resubscribe.
                bool currentNotificationMatches = currentNotification != null && currentNotification.NotificationStatus == true && currentNotification.NotifyUrl == listenerUrl;

                // Check if the subscription URL matches the system notification URL
                if (!currentNotificationMatches)
                {
                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): We need to subscribe to new url: {listenerUrl}");

                    var notification = new Models.BiometricsSDK.SystemNotification
                    {
                        NotifyUrl = listenerUrl,
                        NotificationStatus = true,
                        EntryOrder = default(EntryOrder)
                    };
                    // The result of the set call replaces the match flag, so a refused
                    // subscription leaves it false for the listener check below.
                    currentNotificationMatches = connection.StoreSystemNotification(notification);

                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): Subscribed from URL: {listenerUrl} subscribed With Result: {currentNotificationMatches}");
                }

                // If HTTP listener is null or HTTP listener subscription does not match then (re)start the listeners with new settings
                if (currentNotificationMatches && this.InvixiumHttpListener == null || (this.InvixiumHttpListener != null && this.InvixiumHttpListener.Subscription != $"http://+:{connectionSettings}/"))
                {
                    this.StartHttpListeners();

                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): Subscribed to events '{endpointSettings}'");
                    // Returning after a restart skips the "finished" log, which is only written
                    // when no restart was needed or an exception was caught.
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogMessage(LogLevel.Error, $"Call failed in {this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): {ex}");
            }

            logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}() finished");
        }

        /// <summary>
        /// Starts or restarts the Invixium heartbeat event listener and sets the heartbeat URL as needed
        /// </summary>
        /// <param name="deviceInfo">Device information</param>
        /// <param name="deviceData">Device configuration data</param>
        /// <param name="connection">Invixium device SDK connection</param>
        public void StartInvixiumHeartbeatEventListener(DeviceInfo deviceInfo, InvixiumDeviceConfigurationData deviceData, InvixiumDeviceSdkConnection connection)
        {
            try
            {
                var heartbeatUrl = $"{endpointSettings}/";

                if (string.IsNullOrEmpty(heartbeatUrl))
                {
                    logger.LogMessage(LogLevel.Debug, "Clearing the heartbeat url");

                    var cleared = connection.SetIXMWebUrl(heartbeatUrl);

                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): Heartbeat Url cleared With Result: {cleared}");
                    return;
                }

                // This compares against the URL the connection last holds locally rather than
                // querying the device, so the device is only written to when that URL differs.
                bool heartbeatUrlSet = connection.RetrieveIXMWebUrl() == heartbeatUrl;

                if (!heartbeatUrlSet)
                {
                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): We need to subscribe to new url: {heartbeatUrl}");

                    heartbeatUrlSet = connection.SetIXMWebUrl(heartbeatUrl);

                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): Subscribed from URL: {heartbeatUrl} subscribed With Result: {heartbeatUrlSet}");
                }

                // Restart the heartbeat listener unless it already listens on the expected subscription
                if (this.InvixiumHttpHeartbeatListener?.Subscription != $"http://+:{endpointSettings}/")
                {
                    this.Initialize();

                    logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): Subscribed to HeartBeatPort '{endpointSettings}'");
                    // As with the event listener, the "finished" log is only reached when no
                    // restart happened.
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.LogMessage(LogLevel.Error, $"Call failed in {this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}(): {ex}");
            }

            logger.LogMessage(LogLevel.Debug, $"{this.GetType().Name}::{MethodBase.GetCurrentMethod().Name}() finished");
        }
    }
}
