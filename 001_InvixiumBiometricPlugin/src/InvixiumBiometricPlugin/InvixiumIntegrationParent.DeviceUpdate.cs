/*
 * Handles an update for one configured device. A device whose configuration has an IP address is
 * tracked in a concurrent cache keyed by instance id. If the device is already cached, its stored
 * entry is compared with the new configuration and collection settings to decide whether to remap
 * it, and a connection-status map is kept in step. When the device is new or remapped and settings
 * are supplied, the listener, heartbeat, verbosity and card-template settings are replaced, and
 * both listeners get a new logger. The device is then connected, event processing starts for the
 * first cached device, and users are refreshed unless a child refresh is in progress. Collection
 * devices instead check their listener addresses and go online or offline, and readers with no IP
 * go offline.
 */
using Invixium.Integration;
using IR.Integration.Util;
using IR.Integriti.DbObjects;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using IR.Integriti.Integration.IntegritiInterface;
using IR.Logging;
using InvixiumBiometricPlugin.Models;
using JalviTix.Business.SDK;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        /// <summary>
        /// Either argument may be null. With a null def, a cached device is still connected and
        /// refreshed, but no settings are replaced.
        /// </summary>
        internal void HandleDeviceUpdate(DeviceInfo deviceInfo, InvixiumDeviceCollectionSystemData
                           def)
        {
            // Every exception thrown in the body is caught and logged at error level, so a failing
            // update never reaches the caller.
            try
            {
                LoggingOracle log = this.logger;
                LogLevel level = LogLevel.Debug;
                // The last format argument is true only when the device configuration has a
                // non-empty IP address. It is the same test that picks the mapping branch below.
                string message = string.Format
                (
                  "{0} {1} MapDeviceAndDef => deviceInfo is null => {2} InvixiumDeviceConfigurationData is null => {3}",
                  StringTable.ReadString(10527),
                  StringTable.ReadString(17777),
                  deviceInfo != null,
                  !string.IsNullOrEmpty(GetDeviceConfiguration(deviceInfo)?.IpAddress)
                );

                log.Log(level, message);
                // Only devices with a non-empty configured IP address take the mapping path. Other
                // devices fall through to the collection or reader branches, which are chosen by
                // DeviceType.
                if (deviceInfo != null
                    &&
                    !String.IsNullOrEmpty(GetDeviceConfiguration(deviceInfo)?.IpAddress)
                   )
                {
                    // TryAdd stores the device with the current time only when no entry exists for
                    // its InstanceId. A repeated update for an id that is already cached returns
                    // false and goes to the comparison path instead.
                    bool isAdded = deviceCache.TryAdd
                    (
                        deviceInfo.InstanceId,
                        (
                           deviceInfo,
                           DateTime.Now
                        )
                    );

                    bool isMapped       = false,
                         isInningressKw = false;

                    // The device was already cached, so the stored entry is compared with the
                    // incoming one to decide whether the device must be remapped.
                    if (!isAdded)
                    {
                        // If the entry has been removed since the failed TryAdd, the lookup fails.
                        // mappedItem then holds defaults: a null device and DateTime.MinValue.
                        bool isFound = deviceCache.TryGetValue
                        (
                            deviceInfo.InstanceId,
                            out (DeviceInfo Item1, DateTime Item2) mappedItem
                        );

                        bool hasChanged;
                        if (isFound)
                        {
                            // The key is the same instance id, so the stored device differs only
                            // if it is null or carries another id. Both of those cases count as
                            // unchanged here.
                            if (mappedItem.Item1 != null && mappedItem.Item1.InstanceId == deviceInfo.InstanceId) // same device
                            {
                                // Any difference marks the device changed: its OSDP address, its
                                // offline-termination flag, the listener or heartbeat host or
                                // port, or the log verbosity. Only when all of these match does
                                // the card template decide.
                                if
                                (
                                    GetDeviceConfiguration(mappedItem.Item1)?.OSDPAddress == GetDeviceConfiguration(deviceInfo)?.OSDPAddress
                                    && GetDeviceConfiguration(mappedItem.Item1)?.TeminateEndpointWhenDeviceOffline == GetDeviceConfiguration(deviceInfo)?.TeminateEndpointWhenDeviceOffline
                                    && this.connectionSettings.Hostname == def?.WebhooksListenerSettingsInIntegriti.Hostname
                                    && this.connectionSettings.Port == def?.WebhooksListenerSettingsInIntegriti.Port
                                    && this.endpointSettings.Hostname == def?.WebhooksHeartbeatListenerSettingsInIntegriti.Hostname
                                    && this.endpointSettings.Port == def.WebhooksHeartbeatListenerSettingsInIntegriti.Port
                                    && LogVerbosity == def.LogVerbosity
                                )
                                {
                                    // The current card template's value is taken when a reference
                                    // is set and stays null otherwise, so it can be compared with
                                    // the one in def.
                                    SerializedIntegritiObjectRef<CardTemplate> nonNullRef = QrCodeCardTemplate;
                                    object mappedDefCardOne = null;
                                    if (nonNullRef != null)
                                    {
                                        mappedDefCardOne = nonNullRef.Value;
                                    }
                                    object defCardOne = null;
                                    if (def != null)
                                    {
                                        SerializedIntegritiObjectRef<CardTemplate> nonNullRefTwo = def.QrCodeCardTemplate;
                                        if (nonNullRefTwo != null)
                                        {
                                            defCardOne = nonNullRefTwo.Value;
                                        }
                                    }
                                    // The values are compared as objects, so this is reference
                                    // equality. Two distinct but equal template objects count as a
                                    // change, and two nulls count as unchanged.
                                    hasChanged = mappedDefCardOne != defCardOne;
                                }
                                else
                                {
                                    hasChanged = true;
                                }
                            }
                            else
                            {
                                hasChanged = false;
                            }
                        }
                        else // not found
                        {
                            hasChanged = true;
                        }

                        // The status lookup uses the stored device's id, or Guid.Empty when there
                        // is none. A miss leaves the tuple at its defaults, so IsConnected is
                        // false and the check below forces a remap.
                        _ = this.deviceStatusMap.TryGetValue
                             (
                                key: mappedItem.Item1?.InstanceId ?? Guid.Empty,
                                value: out (DateTime Item1, bool IsConnected) existingDefAsDevice
                             );

                        LoggingOracle detailLog = this.logger;
                        LogLevel detailLevel = LogLevel.Debug;
                        // Thirteen pieces of diagnostic text are joined with no separators. They
                        // hold the comparison flags, the settings and the names and serials of the
                        // new and stored devices.
                        string[] array = new string[13];
                        array[0] = string.Format(
                            StringTable.ReadString(17818),
                            StringTable.ReadString(10527),
                            StringTable.ReadString(17777),
                            deviceInfo != null,
                            GetDeviceConfiguration(deviceInfo)?.IpAddress
                            );
                        array[1] = string.Format(
                            StringTable.ReadString(17986),
                            isAdded,
                            hasChanged,
                            isInningressKw
                            );
                        array[2] = string.Format(
                            "- mapped data vs morphed data - existing: [DevNum: {0} AntiDsarm: {1} Domain: {2} HoldDuration {3} DomainName: {4}]",
                            new object[]
                            {
                                GetDeviceConfiguration(mappedItem.Item1)?.OSDPAddress != GetDeviceConfiguration(deviceInfo)?.OSDPAddress,
                                def?.WebhooksListenerSettingsInIntegriti?.Hostname,
                                def?.WebhooksListenerSettingsInIntegriti?.Port,
                                def?.WebhooksHeartbeatListenerSettingsInIntegriti?.Hostname,
                                def?.WebhooksHeartbeatListenerSettingsInIntegriti?.Port
                            });
                        array[3] = string.Format(
                            "- mapped data vs morphed data - morphedDef: [DevNum: {0} CardTemp: {1} InvixCardTemp: {2} IntegrCardTemp {3} InvixCardTemp: {4}]",
                            new object[]
                            {
                                GetDeviceConfiguration(mappedItem.Item1)?.OSDPAddress != GetDeviceConfiguration(deviceInfo)?.OSDPAddress,
                                def?.WebhooksListenerSettingsInIntegriti?.Hostname,
                                def?.WebhooksListenerSettingsInIntegriti?.Port,
                                def?.WebhooksHeartbeatListenerSettingsInIntegriti?.Hostname,
                                def?.WebhooksHeartbeatListenerSettingsInIntegriti?.Port
                            });
                        array[4] = string.Format("- mapped data vs morphed data - existingDateTime: [DateTime: {0}]", existingDefAsDevice.IsConnected);
                        array[5] = "----------------------------------------------------------";
                        array[6] = deviceInfo?.Name;
                        array[7] = StringTable.ReadString(18458);
                        array[8] = GetDeviceConfiguration(deviceInfo)?.ReaderSerial;
                        array[9] = "----------------------------------------------------------";
                        array[10] = mappedItem.Item1?.Name;
                        array[11] = StringTable.ReadString(18458);
                        array[12] = GetDeviceConfiguration(mappedItem.Item1)?.ReaderSerial;
                        detailLog.Log(detailLevel, string.Concat(array));
                        // A remap happens when settings changed, when no stored device was found,
                        // or when the status map does not show the device as connected. For
                        // example, an unchanged device last recorded as disconnected is still
                        // remapped.
                        if (hasChanged || mappedItem.Item1 == null || !existingDefAsDevice.IsConnected)
                        {
                            isMapped = true;
                        }
                    }

                    // A newly cached device is recorded as connected at the current time. A cached
                    // device that needs no remap keeps its existing status entry.
                    if (isAdded)
                    {
                        _ = this.deviceStatusMap.TryAdd
                            (
                                key: deviceInfo.InstanceId,
                                value: new ValueTuple<DateTime, bool>(DateTime.Now, true)
                            );
                    } else if (isMapped)
                    {
                        // The current status is read so TryUpdate below can compare against it.
                        // The update succeeds only if the entry still holds exactly this value.
                        _ = this.deviceStatusMap.TryGetValue
                        (
                            deviceInfo.InstanceId,
                            out var existing
                        );
                        // If another thread changed the entry between the read and the update,
                        // TryUpdate fails. The entry is then added only when the key has gone. If
                        // the key still exists with a different value, that value is left in
                        // place.
                        if (!this.deviceStatusMap.TryUpdate
                        (
                              deviceInfo.InstanceId,
                              (DateTime.Now, true),
                              existing
                          ))
                        {
                            if (!this.deviceStatusMap.ContainsKey(deviceInfo.InstanceId))
                            {
                                _ = this.deviceStatusMap.TryAdd
                                    (
                                        key: deviceInfo.InstanceId,
                                        value: new ValueTuple<DateTime, bool>(DateTime.Now, true)
                                    );
                            }
                        }
                    }

                    this.logger.Log(LogLevel.Info, string.Format
                            (
                                "{0} {1} mapping devices -> Is Mapped => {2}  || hasChanged => {3} MapOrMorphLogic => {4}",
                                StringTable.ReadString(10527),
                                StringTable.ReadString(17777),
                                isAdded,
                                isMapped,
                                def != null
                            ));

                    // Settings are replaced only for a new or remapped device with a non-null def.
                    // This also keeps the comparison above from flagging the same def as a change
                    // on its next update.
                    if ((isAdded || isMapped) && def != null)
                    {
                        this.connectionSettings = def.WebhooksListenerSettingsInIntegriti;
                        this.endpointSettings = def.WebhooksHeartbeatListenerSettingsInIntegriti;
                        LogVerbosity = def.LogVerbosity;
                        QrCodeCardTemplate = def.QrCodeCardTemplate;
                        // A new logger is built with def's verbosity cast to LogLevel. It is
                        // handed to each listener that exists, so the listeners log through the
                        // same instance as this class.
                        this.logger = new LoggingOracle(StringTable.ReadString(11386), LogFolder, (LogLevel)def.LogVerbosity);

                        InvixiumHttpListener connectionListener = this.InvixiumHttpListener;
                        if (connectionListener != null)
                        {
                            connectionListener.Logger = this.logger;
                        }
                        InvixiumHttpListener endpointListener = this.InvixiumHttpHeartbeatListener;
                        if (endpointListener != null)
                        {
                            endpointListener.Logger = this.logger;
                        }
                    }

                    // Every device that reached this branch is connected here, whether or not it
                    // was remapped.
                    ProcessDeviceConnection(deviceInfo);
                    this.logger.Log(LogLevel.Debug, StringTable.ReadString(18640));

                    // A count of one means this is the first tracked device, so event processing
                    // starts with it. A new token source is created only when none exists or the
                    // current one was cancelled (all devices stopped), so processing restarts then
                    // and a running monitor is not started twice.
                    if (deviceCache != null && deviceCache.Count == 1)
                    {
                        if (this.CancellationTokenSource == null || this.CancellationTokenSource.IsCancellationRequested)
                        {
                            this.CancellationTokenSource = new CancellationTokenSource();
                            StartEventProcessing();
                        }
                    }

                    RefreshChildDevicesOperationState refreshState;
                    // The refresh state is read under heartbeatLock and then used outside the
                    // lock, so it may change before the check below.
                    lock (this.heartbeatLock)
                    {
                        refreshState = this.RefreshChildDevicesStatus;
                    }

                    // Users and device ids are refreshed only when no child-device refresh has
                    // started or the last one finished. For any other state, this method only logs
                    // the state and does not refresh.
                    if (refreshState == RefreshChildDevicesOperationState.None || refreshState == RefreshChildDevicesOperationState.Completed)
                    {
                        CompleteUsersRefresh(deviceInfo);
                        RefreshDeviceIds();
                    } else
                    {
                        this.logger.Log(LogLevel.Info, string.Format
                                (
                                    "{0} {1} mapping devices -> NOT REFRESH USERS => try again {2}: {3} ",
                                    StringTable.ReadString(10527),
                                    StringTable.ReadString(17777),
                                    StringTable.ReadString(18923),
                                    StringTable.ReadString(15425),
                                    refreshState
                                ));
                    }
                }
                else if (deviceInfo != null && deviceInfo.DeviceType == DeviceType.DeviceCollection)
                {
                    // A collection device without a configured IP is handled only when def is
                    // present. Its connection settings are applied before they are validated.
                    if (def != null)
                    {
                        SetInvixiumConnectinonSettingsFromDef(def);
                        // All four values must parse: both hostnames as IP addresses and both
                        // ports as integers. For example, the hostname "localhost" fails
                        // IPAddress.TryParse and sends the collection offline. The parsed address
                        // and port are not used afterward.
                        if (IPAddress.TryParse(def.WebhooksListenerSettingsInIntegriti?.Hostname, out IPAddress address)
                            && int.TryParse(def.WebhooksListenerSettingsInIntegriti?.Port, out int port)
                            && IPAddress.TryParse(def.WebhooksHeartbeatListenerSettingsInIntegriti?.Hostname, out address)
                            && int.TryParse(def.WebhooksHeartbeatListenerSettingsInIntegriti?.Port, out port))
                        {
                            // The collection data is stored only when every listener address
                            // parsed, and the device is then reported online.
                            this.CollectionSystemData = def;
                            LoggingOracle.UpdateDeviceState(this.logger, deviceInfo.InstanceId, DeviceState.Online, LocalisableMessage.Create(StringTable.ReadString(19000)));
                        }
                        else
                        {
                            LoggingOracle.UpdateDeviceState(this.logger, deviceInfo.InstanceId, DeviceState.Offline, LocalisableMessage.Create(StringTable.ReadString(19053)));
                        }
                        // Card formats are reloaded whether the collection went online or offline.
                        LoadCardFormats();
                    }
                }
                else if (deviceInfo != null && deviceInfo.DeviceType == DeviceType.Reader)
                {
                    // Readers with a configured IP take the first branch, so a reader reaches this
                    // point only without one. Here it is reported offline with a message.
                    if (string.IsNullOrEmpty(GetDeviceConfiguration(deviceInfo)?.IpAddress))
                    {
                        LoggingOracle.UpdateDeviceState(this.logger, deviceInfo.InstanceId, DeviceState.Offline, LocalisableMessage.Create(StringTable.ReadString(19174)));
                    }
                }
            } catch (Exception ex)
            {
                // The whole exception object is formatted into the message, so its type, text and
                // stack trace are logged.
                this.logger.Log(LogLevel.Error, string.Format("{0} {1} MapDeviceAndDef HSNADefinesFATAL > {2}",
                        StringTable.ReadString(10527), StringTable.ReadString(17777), ex));
            }
        }
    }
}
