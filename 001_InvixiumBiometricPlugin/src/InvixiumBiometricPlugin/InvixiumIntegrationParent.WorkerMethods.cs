/*
 * Uploads firmware to an Invixium device, refreshes groups of child reader devices over SDK
 * connections, and supplies predicates for matching device entries. DoCopyFirmwareFiles opens a
 * connection, maps configuration onto it and uploads the file if it exists. It then disposes the
 * connection, finds the managed device in DeviceRegistry and hands its deserialized system data to
 * HandleDeviceUpdate. RefreshChildDevices runs a parallel loop over a group with one connection
 * per entry, and stores each loop result in a shared dictionary. The matching helpers compare
 * serials, MACs, IP addresses or instance IDs.
 */
using IR.Integration.Util;
using IR.Integriti.DbObjects;
using IR.Integriti.Integration.Interface;
using IR.Integriti.Integration.IntegritiInterface;
using IR.Logging;
using IR.ORM;
using IR.Util;
using Invixium.Integration;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

using DeviceInfo = IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        #region Worker Methods
        /// <summary>
        /// Every exception is caught and logged here, and the upgrade result is only logged, so the
        /// caller gets no success or failure value back.
        /// </summary>
        internal void DoCopyFirmwareFiles(InvixiumDeviceConfigurationData devCfg, string filePathApplicationFirmwareFile)
        {
            try
            {
                var connection = new InvixiumDeviceSdkConnection(logger,
                    devCfg.IpAddress, devCfg.Port.ToString(), InvixiumBiometricPlugin.Models.SDKOperationNames.UpgradeFirmware);

                // The inner try/finally disposes the connection whether or not the upload throws,
                // and it does so before the registry lookup below runs.
                try
                {
                    // Setup device operations
                    MapConfigurationToConnection(devCfg, connection);

                    // When the file is missing, only an error is logged and nothing is uploaded,
                    // but the registry lookup and device update below still run.
                    if (File.Exists(filePathApplicationFirmwareFile))
                    {
                        // Push to device.
                        bool result = connection.UpgradeDeviceFirmware(filePathApplicationFirmwareFile);

                        logger?.Log(LogLevel.INFO, $"Firmware File Upgrade Result: {result}");
                    }
                    else
                    {
                        logger?.Log(LogLevel.ERROR, "Error Firmware File Not Found to Upload");
                    }
                }
                finally
                {
                    connection?.Dispose();
                }

                // Entries are matched by comparing externalId with the managed device's InstanceID
                // as a string. When nothing matches, FirstOrDefault returns a default KeyValuePair
                // whose Value is null, and the null check below catches that.
                var deviceData = DeviceRegistry.devices
                    .Where(x => x.Value.externalId == ManagedDevice.InstanceID.ToString())
                    ?.FirstOrDefault().Value;

                if (deviceData != null)
                {
                    // If deserialization yields null, sysData is null and is still passed to
                    // HandleDeviceUpdate.
                    var sysSett = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceData.SystemData);
                    var sysData = sysSett?.InvixiumDeviceCollectionSystemData;

                    HandleDeviceUpdate(deviceData, sysData);
                }
            }
            catch (Exception exc)
            {
                logger?.LogError("Error DoCopyFirmwareFiles", exc);
            }
        }
        #endregion Worker Methods

        #region Static Worker Methods
        /// <summary>
        /// Every entry in group x gets its own connection. Parallel.ForEach blocks until all
        /// iterations end, so each result stored in devRefrPLR belongs to a finished loop.
        /// </summary>
        private void RefreshChildDevices(IGrouping<string, KeyValuePair<Guid, InvixiumSystemData>> x,
            ConcurrentDictionary<string, string> deviceChangesDic,
            ConcurrentDictionary<string, ParallelLoopResult> devRefrPLR)
        {
            try
            {
                // If no entry passes HasValidSystemData, the default pair has a null Value and the
                // else branch runs.
                var firstOrDefaultDevice = x.Where(HasValidSystemData).FirstOrDefault();

                if (firstOrDefaultDevice.Value != null)
                {
                    // Each iteration catches its own exceptions, so one failing device is logged
                    // and the others keep going instead of the loop ending in an
                    // AggregateException.
                    var plr = Parallel.ForEach(x, (y) =>
                    {
                        try
                        {
                            var connectionChild = new InvixiumDeviceSdkConnection(logger,
                                y.Value.DeviceData.IpAddress,
                                y.Value.DeviceData.Port.ToString(), SDKOperationNames.RefreshChildDevices);

                            try
                            {
                                this.MapConfigurationToConnection(y.Value.DeviceData, connectionChild);

                                // Connection state is set from the reference device's data, not
                                // from this entry's own data.
                                IntegrationConnections.ModifyConnectionState(logger, connectionChild, firstOrDefaultDevice.Value.DeviceData);

                                // Devices are registered, and deviceChangesDic is filled, only in
                                // this branch, when a reference device exists.
                                this.RegisterDevice(y.Key, connectionChild, y.Value, deviceChangesDic, logger);
                            }
                            finally
                            {
                                connectionChild?.Dispose();
                            }
                        }
                        catch (Exception exc)
                        {
                            logger.Log(LogLevel.ERROR, string.Format("{0}.{1}: Error RefreshChildDevice.Parallel.ForEach, Device :: {2}, Name: {3}, MAC: {4}, IP: {5}, {6}",
                                nameof(InvixiumIntegrationParent), nameof(RefreshChildDevices), x.Key,
                                y.Value.DeviceData.DeviceName,
                                y.Value.DeviceData.ReaderMAC,
                                y.Value.DeviceData.IpAddress, exc));
                        }
                    });

                    // TryAdd keeps the first result stored under a reader serial. A later group
                    // with the same serial is dropped without notice.
                    devRefrPLR.TryAdd(firstOrDefaultDevice.Value.DeviceData.ReaderSerial, plr);
                }
                else
                {
                    logger.Log(LogLevel.INFO, "Error RefreshChildDevice, Parent Reader Device NOT found, Device :: " + x.Key);

                    // With no reference device, each entry's connection state comes from its own
                    // data and no device is registered.
                    var plr = Parallel.ForEach(x, (y) =>
                    {
                        try
                        {
                            var connectionChild = new InvixiumDeviceSdkConnection(logger,
                                y.Value.DeviceData.IpAddress,
                                y.Value.DeviceData.Port.ToString(), SDKOperationNames.RefreshChildDevices);

                            try
                            {
                                this.MapConfigurationToConnection(y.Value.DeviceData, connectionChild);

                                IntegrationConnections.ModifyConnectionState(logger, connectionChild, y.Value.DeviceData);
                            }
                            finally
                            {
                                connectionChild?.Dispose();
                            }
                        }
                        catch (Exception exc)
                        {
                            logger.Log(LogLevel.ERROR, string.Format("{0}.{1}: Error RefreshChildDevice.Parallel.ForEach, Device :: {2}, Name: {3}, MAC: {4}, IP: {5}, {6}",
                                nameof(InvixiumIntegrationParent), nameof(RefreshChildDevices), x.Key,
                                y.Value.DeviceData.DeviceName,
                                y.Value.DeviceData.ReaderMAC,
                                y.Value.DeviceData.IpAddress, exc));
                        }
                    });

                    // The ".else" suffix keeps these keys apart from the serial keys above. For
                    // example, group key "A" is stored as "A.else".
                    devRefrPLR.TryAdd(x.Key + ".else", plr);
                }
            }
            catch (Exception exc)
            {
                logger.Log(LogLevel.ERROR, string.Format("{0}.{1}: Error RefreshChildDevice, Device :: {2}, {3}",
                    nameof(InvixiumIntegrationParent), nameof(RefreshChildDevices), x.Key, exc));
            }
        }
        #endregion Static Worker Methods

        #region Matching
        /// <summary>
        /// Both IP address and reader serial must be equal. A null x.Value gives false, and
        /// targetEntry.Value is dereferenced without a check. Example: same IP with serials "S1"
        /// and "S2" gives false.
        /// </summary>
        private static bool MatchesSystem(KeyValuePair<Guid, InvixiumSystemData> targetEntry, KeyValuePair<Guid, InvixiumSystemData> x)
        {
            if (x.Value != null &&
                x.Value.DeviceData.IpAddress == targetEntry.Value.DeviceData.IpAddress)
            {
                return x.Value.DeviceData.ReaderSerial == targetEntry.Value.DeviceData.ReaderSerial;
            }

            return false;
        }

        /// <summary>
        /// Only the Guid is compared with InstanceID. The string in the tuple is ignored.
        /// </summary>
        private static bool MatchesDeviceId(IntegratedDevice integratedDevice, (Guid, string) x)
        {
            return x.Item1 == integratedDevice.InstanceID;
        }

        private bool MatchesIxm(BiometricMessage ixm, (DeviceInfo, DateTime) x)
        {
            // The comparison ignores case and surrounding spaces, so " ABC" matches "abc". If both
            // serials are null, the two nulls are equal and the result is true.
            return GetDeviceConfiguration(x.Item1).ReaderSerial?.ToLower().Trim() == ixm.TransLogData?.DeviceSerialNumber?.ToLower().Trim();
        }

        private bool MatchesHeartBeat(PushNotificationHeartBeatData heartBeat, KeyValuePair<Guid, (DeviceInfo, DateTime)> x)
        {
            // Unlike MatchesIxm, this is an exact comparison with no trimming or lowering. A null
            // serial on both sides also counts as a match.
            return GetDeviceConfiguration(x.Value.Item1).ReaderSerial == heartBeat.DeviceStatus?.SerialNumber;
        }

        private bool MatchesDeviceInfo(DeviceInfo deviceInfo, (DeviceInfo, DateTime) x)
        {
            // Only the reader MACs are compared, exactly. The DateTime in the tuple plays no part.
            return GetDeviceConfiguration(x.Item1).ReaderMAC == GetDeviceConfiguration(deviceInfo).ReaderMAC;
        }
        #endregion Matching
    }
}
