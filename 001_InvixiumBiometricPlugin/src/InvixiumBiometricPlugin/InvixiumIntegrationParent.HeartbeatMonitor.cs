/*
 * Registers discovered readers and watches their heartbeats. RegisterDevice stamps the device data
 * with the current time, reads its system information through a handler chosen by the device type,
 * and records the result in the shared log dictionary. MonitorHeartbeats loops until the
 * instance's cancellation token fires, scanning deviceStatusMap once a minute and publishing a
 * No_Data state for readers whose last heartbeat is too old. The two event handlers forward
 * incoming biometric messages and heartbeats to the enqueue methods, passing this instance in
 * place of the event's sender.
 */
namespace InvixiumBiometricPlugin
{
    using Invixium.Integration;
    using IR.Integration.Util;
    using static IR.Integriti.Integration.Interface.InterfaceTypes;
    using IR.Logging;
    using IR.Util;
    using InvixiumBiometricPlugin.Models;
    using InvixiumBiometricPlugin.Models.BiometricsSDK;
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    public partial class InvixiumIntegrationParent : IDisposable
    {
        private void RegisterDevice(Guid deviceName, InvixiumDeviceSdkConnection device, InvixiumSystemData systemData, ConcurrentDictionary<string, string> log, LoggingOracle logger)
        {

            try
            {
                if (logger != null)
                    logger.Log(LogLevel.LOG_LEVEL_TRACE, $"{assemblyName} - AddConnectedDevice - publishing devices found {systemData.DeviceData.DeviceName}:{systemData.DeviceData.IpAddress}:{systemData.DeviceData.Port}:{deviceName}");

                systemData.DeviceData.LastDeviceActiveCheckTime = DateTime.Now.ToString(InvixiumBiometricPluginDescription.PluginLabel);
                systemData.DeviceData.LastDeviceListUpdate = DateTime.Now.ToString(InvixiumBiometricPluginDescription.PluginLabel);

                var group = device.DeviceTypeDetails;
                // Item2 of the device type details picks the handler, and the value ReadSystemInfo
                // returns becomes the entry stored in the log.
                var groupName = DeviceGroupHandlerFactory.CreateHandler(logger, group.Item2).ReadSystemInfo(device, systemData);
                var deviceKey = string.Concat(device?.DevicePropertyIdentifiers.IpAddress, ":", device?.DevicePropertyIdentifiers.Port, ":", device?.DevicePropertyIdentifiers.ReaderSerial);
                // The key is the device Guid followed by IP, port and reader serial, such as
                // "{guid}-{ip}:{port}:{serial}". TryAdd keeps an existing entry, so a second
                // registration under the same key returns false, changes nothing, and only shows
                // up in the log line below.
                var add = log.TryAdd($"{deviceName}-{deviceKey}", groupName);
                if (logger != null)
                    logger.Log(LogLevel.LOG_LEVEL_INFO, $"{assemblyName} - AddConnectedDevice - device added? {systemData.DeviceData.DeviceName}:{systemData.DeviceData.IpAddress}:{systemData.DeviceData.Port}:{deviceName}:{add}");
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the caller carries on and nothing is
                // added to the log dictionary for this device.
                if (logger != null)
                    logger.Log(LogLevel.LOG_LEVEL_ERROR, $"{assemblyName} - AddConnectedDevice - Exception: {systemData.DeviceData.DeviceName}:{systemData.DeviceData.IpAddress}:{systemData.DeviceData.Port}:{deviceName}:{ex}");
            }

        }

        private void MonitorHeartbeats()
        {
            try
            {
                // The loop follows the token source it was started under, so a monitor started
                // again after a shutdown does not leave the earlier one running.
                var cancellation = this.CancellationTokenSource.Token;

                while (!cancellation.IsCancellationRequested)
                {

                    foreach (var last in deviceStatusMap)
                    {
                        var lastHeartbeatElapsed = (DateTime.Now - last.Value.Item1).TotalSeconds;
                        
                        // More than 35s will mean we haven't seen a heartbeat
                        if (lastHeartbeatElapsed > 35)
                        {

                            // Only entries flagged true in Item2 are published. This loop never
                            // changes the map, so a reader that stays silent is reported again on
                            // every pass.
                            if (last.Value.Item2)
                            {
                                Handlers.PublishDeviceHeartBeat(
                                    logger,
                                    last.Key,
                                    DeviceState.No_Data,
                                    $"Elapsed {lastHeartbeatElapsed}"
                                    );

                                if (logger != null)
                                    logger.Log(LogLevel.LOG_LEVEL_TRACE, $"{assemblyName} - BackgroundWorker - set device (reader) not active: {last.Key}");
                            }
                        }

                    }

                    if (logger != null)
                        logger.Log(LogLevel.LOG_LEVEL_TRACE, $"{assemblyName} - BackgroundWorker connected:{string.Join(",", deviceCache?.Keys)}:{string.Join(",", deviceCache?.Values)}:{deviceCache?.Count} activeMonitor:{deviceStatusMap.Count}");

                    // Only one pass runs per minute, so a reader that falls silent is reported
                    // between 35 and about 95 seconds after its last heartbeat. The wait ends
                    // early when monitoring is cancelled.
                    cancellation.WaitHandle.WaitOne(TimeSpan.FromSeconds(60));
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop for good, and nothing shown here restarts monitoring.
                logger.Log(LogLevel.LOG_LEVEL_ERROR, $"{assemblyName} - BackgroundWorker - Exception: {ex}");
            }
        }
        private void HandleIxmNotification(object sender, EventArgs<BiometricMessage> e)
        {
            EnqueueBiometricMessage(this, e.Data);
        }

        private void HandleHeartBeat(object sender, EventArgs<PushNotificationHeartBeatData> e)
        {
            EnqueueHeartBeat(this, e.Data);
        }
    }
}
