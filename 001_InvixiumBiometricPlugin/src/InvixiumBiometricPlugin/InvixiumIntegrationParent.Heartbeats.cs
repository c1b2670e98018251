/*
 * Keeps device online and offline logging in step with queued push heartbeats and with the devices
 * the database still knows. ProcessHeartBeats takes one heartbeat from heartBeatQueue per call
 * under staticLock and applies it to the devices in deviceCache, using deviceStatusMap for each
 * device's last-seen time and seenBefore flag. RefreshDeviceIds, under deviceLock, queries
 * IntegratedDevice records for the cached IDs and rebuilds activeDeviceIds from the cached IDs the
 * query did not return. ProcessHeartBeats skips every ID in activeDeviceIds, so each refresh
 * decides which devices later heartbeats may log as online.
 */
using System;
using System.Linq;
using System.Threading;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        /// <summary>
        /// Each call takes at most one heartbeat from the queue. Its data is then applied to the
        /// cached device whose serial it names, or to every cached device when it names none;
        /// devices without a device record or in activeDeviceIds are skipped.
        /// </summary>
        private void ProcessHeartBeats(object state)
        {
            logger.Log(IR.Logging.LogLevel.Debug, $"{GetType().Name}:HandleHeartBeatLogs - HeartBeat logging executing");
            lock (staticLock)
            {
                // An empty queue ends the call before any dequeue, so a backlog of heartbeats
                // drains at one per call.
                if (heartBeatQueue.IsEmpty)
                {
                    return;
                }
                // If TryDequeue fails, heartbeatData is null; no serial is then compared, every
                // device not in activeDeviceIds is visited, and each one is logged as Offline
                // below.
                var isDequeued = heartBeatQueue.TryDequeue(out PushNotificationHeartBeatData heartbeatData);
                if (logger == null)
                {
                    new LoggingOracle(nameof(InvixiumIntegrationParent)).Log(IR.Logging.LogLevel.Debug, $"_logger is null  {this.GetType().Name}:HandleHeartBeatLogs  {isDequeued}");
                    return;
                }
                try
                {
                    // ToList takes a snapshot, so the loop runs over a fixed list of entries that
                    // have a device record.
                    var incomingDevices = deviceCache
                        .Where(x => x.Value.device != null)
                        .ToList();

                    foreach (var v in incomingDevices)
                    {
                        // activeDeviceIds holds the cached IDs that RefreshDeviceIds did not find
                        // in the database, so those devices get no online logging here.
                        // A heartbeat that names its reader's serial is applied to that reader only.
                        if (activeDeviceIds.ContainsKey(v.Value.device.ID) || heartbeatData?.DeviceStatus?.SerialNumber != null && !MatchesHeartBeat(heartbeatData, v))
                        {
                            continue;
                        }

                        if (v.Value.device != null)
                        {
                            var biometricsDevice = heartbeatData;

                            bool isHandled = false;
                            // isHandled is true only when the DeviceStatus text is not empty;
                            // otherwise the device falls through to the Offline log further down.
                            if (biometricsDevice?.DeviceStatus?.ToString() != null && !string.IsNullOrEmpty(biometricsDevice?.DeviceStatus?.ToString()))
                            {
                                isHandled = true;
                            }
                            if (isHandled)
                            {
                                // With no entry in the map, existingMessage is the default tuple
                                // (DateTime.MinValue, false), which makes since a large negative
                                // number.
                                deviceStatusMap.TryGetValue(v.Value.device.ID, out (DateTime dateTime, bool seenBefore) existingMessage);
                                // A missing battery level counts as 0. Non-numeric text makes
                                // int.Parse throw, and the catch below then ends the loop for the
                                // remaining devices.
                                int batteryLevel = int.Parse(biometricsDevice?.DeviceHealth?.BatteryLevel ?? "0");
                                // since is the map time minus the cached timestamp, in minutes;
                                // for example, a map time of 10:05 and a timestamp of 10:00 give
                                // 5.
                                var since = (existingMessage.dateTime.Subtract(v.Value.timestamp)).TotalMinutes;
                                string messageStr = "";
                                if (GetDeviceConfiguration(v.Value.device).IsConnectedToServer)
                                {
                                    messageStr = $" To server: {GetDeviceConfiguration(v.Value.device).ServerAddress}";
                                }

                                logger.Log(IR.Logging.LogLevel.Debug, $" {GetType().Name}:HandleHeartBeatLogs | Device came across again since={since} | lastSeen={v.Value.timestamp} | hbCheckRecord.dateTime={existingMessage.dateTime} | seenBefore={existingMessage.seenBefore}. {messageStr}");

                                // && binds before ||, so the block runs when since < 1 whatever
                                // the battery, or when since > 1 and a battery level is reported.
                                // since = 5 with a battery level enters the block; since of
                                // exactly 1 never does.
                                if (biometricsDevice?.DeviceHealth?.BatteryLevel != null && since > 1 || since < 1)
                                {
                                    // WiFi networks report WifiLevel and other networks report
                                    // NetworkLevel; both are printed under the WiFi label.
                                    int networkLevel = GetDeviceConfiguration(v.Value.device).ActiveNetwork != NetworkType.WiFi
                                        ? GetDeviceConfiguration(v.Value.device).NetworkLevel
                                        : GetDeviceConfiguration(v.Value.device).WifiLevel;

                                    // "Came Online" needs since > 2, so it can only be reached
                                    // through the battery-reported half of the condition above.
                                    if (existingMessage.seenBefore)
                                    {
                                        logger.Log(v.Value.device.ID, DeviceState.Online, string.Format("Device Back Online {2} Battery: {0}% WiFi: {1}", batteryLevel, networkLevel, messageStr));
                                    }
                                    else if (since > 2)
                                    {
                                        logger.Log(v.Value.device.ID, DeviceState.Online, string.Format("Device Came Online {2} Battery: {0}% WiFi: {1}", batteryLevel, networkLevel, messageStr));
                                    }
                                }
                                // The thread already holds staticLock, and C# locks are reentrant,
                                // so this nested lock does not block.
                                lock (staticLock)
                                {
                                    // TryUpdate replaces the entry only while it still equals
                                    // existingMessage. With no entry it adds nothing and returns
                                    // false, so a device missing from the map stays missing.
                                    // seenBefore is written back as it was read.
                                    var updated = deviceStatusMap.TryUpdate(v.Value.device.ID, (DateTime.Now, existingMessage.seenBefore), existingMessage);
                                    logger.Log(IR.Logging.LogLevel.Debug, string.Format("{0}:HandleHeartBeatLogs dateTime updated for device({2}) updated=({1}), seenBefore={3}",
                                        this.GetType().Name, updated, GetDeviceConfiguration(v.Value.device).DeviceName, existingMessage.seenBefore));
                                }
                                continue;
                            }
                            logger.Log(v.Value.device.ID, DeviceState.Offline, $"{this.GetType().Name}:HandleHeartBeatLogs biometricsDevice?.DeviceStatus?.ToString() is Null");
                        }
                        else
                        {
                            logger.Log(IR.Logging.LogLevel.Debug, $"{this.GetType().Name}:HandleHeartBeatLogs - device info could not be retrieved from last hb checks " + heartbeatData?.DeviceStatus?.ToString());
                            logger.Log(IR.Logging.LogLevel.Debug, $"{this.GetType().Name}:HandleHeartBeatLogs Current mismatched heartbeats {string.Join(", ", deviceCache?.Keys)}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception stops the loop for every remaining device. The heartbeat has
                    // already been dequeued, so it is not processed again.
                    logger.Log(IR.Logging.LogLevel.Error, string.Format("{0}:HandleHeartBeatLogs ERROR:\r\n\r\n{1}", this.GetType().Name, ex));
                }
            }
            logger.Log(IR.Logging.LogLevel.Debug, $"HandleHeartBeatLogs - End");
        }

        private void RefreshDeviceIds()
        {
            // CanProceed is checked before taking deviceLock and again after getting it, so a
            // caller that waited for the lock checks the state once more.
            if (!CanProceed())
            {
                return;
            }

            lock (deviceLock)
            {
                if (!CanProceed())
                {
                    return;
                }

                try
                {
                    logger.Log(IR.Logging.LogLevel.Debug, $"{GetType().Name}:RefreshConfigurationData = Starting to refresh configuration data for {GetType().Name}");

                    if (IntegritiAPI == null)
                    {
                        logger.Log(IR.Logging.LogLevel.Error, $"{GetType().Name}:RefreshConfigurationData = RefreshConfigurationData parent is null");
                        // This early return leaves lastRefreshTicks unchanged, unlike both
                        // outcomes of the refresh itself.
                        return;
                    }

                    // The keys are copied once, so the query and the comparison below both work on
                    // the same set of IDs.
                    var lastHeartbeatCheckResponseItems = deviceCache.Keys.ToList();

                    List<Guid> integriDevicesLastHeartbeatsHandled = new List<Guid>();
                    using (var session = ApiSessionFactory.Create(IntegritiAPI))
                    {
                        try
                        {
                            integriDevicesLastHeartbeatsHandled = session.Query<IntegratedDevice>()
                                                                         .Where(x => lastHeartbeatCheckResponseItems.Contains(x.ID))
                                                                         .Select(x => x.ID)
                                                                         .ToList() ?? new List<Guid>();
                        }
                        catch (Exception ex)
                        {
                            logger?.Log(IR.Logging.LogLevel.Error, string.Format("{0}:RefreshConfigurationData = RefreshConfigurationData GetIntegration + DevicesList encountered an error ({1})",
                                this.GetType().Name, ex));

                            // The rethrow reaches the outer catch, which logs the error and stamps
                            // lastRefreshTicks; activeDeviceIds keeps its previous contents.
                            throw;
                        }
                    }

                    var s_heartBeatRefreshIDs = new ConcurrentDictionary<Guid, byte>();

                    // Cached keys {A, B, C} with database IDs {A, C} leave {B} as the only ID
                    // collected here.
                    foreach (var v in lastHeartbeatCheckResponseItems)
                    {
                        if (!integriDevicesLastHeartbeatsHandled.Contains(v))
                        {
                            s_heartBeatRefreshIDs.TryAdd(v, 0);
                        }
                    }
                    // The set is cleared and then refilled with the new IDs; when activeDeviceIds
                    // is null, nothing is stored.
                    activeDeviceIds?.Clear();
                    if (activeDeviceIds != null)
                    {
                        foreach (var v in s_heartBeatRefreshIDs)
                        {
                            var tryAdd = activeDeviceIds.TryAdd(v.Key, v.Value);
                        }
                    }

                    var heartbeatMismatchCount = s_heartBeatRefreshIDs.Count;
                    var integriDevicesLastHeartbeatsHandledCount = integriDevicesLastHeartbeatsHandled.Count;

                    logger?.Log(IR.Logging.LogLevel.Debug, string.Format("{0}:RefreshConfigurationData = RefreshConfigurationData completed checks integriDevicesLastHeartbeatsHandledCount=({1}), heartBeatMismatch=({2}), lastHeartbeatCheckResponseItems=({3}) ",
                        this.GetType().Name, integriDevicesLastHeartbeatsHandledCount, heartbeatMismatchCount, lastHeartbeatCheckResponseItems.Count));

                    if (heartbeatMismatchCount > 0)
                    {
                        logger?.Log(IR.Logging.LogLevel.Debug, $"{ this.GetType().Name}{":RefreshConfigurationData = Found " + string.Join(",", s_heartBeatRefreshIDs.Keys)}");
                    }

                    // The stamp is written with Interlocked, and the catch writes it too, so a
                    // failed refresh also counts as the latest refresh time.
                    Interlocked.Exchange(ref lastRefreshTicks, DateTime.Now.Ticks);
                }
                catch (Exception ex)
                {
                    logger.Log(IR.Logging.LogLevel.Error, string.Format("{0}:RefreshConfigurationData = RefreshConfigurationData encountered an error ({1})",
                        this.GetType().Name, ex));
                    Interlocked.Exchange(ref lastRefreshTicks, DateTime.Now.Ticks);
                }
            }
        }
    }
}
