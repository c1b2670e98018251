/*
 * Reads device identity and reads, changes or restores a device's Ethernet and serial settings
 * through SDK manager objects that share the class's m_connection. The managers are created lazily
 * on first use and cached in fields, so later calls reuse them. Every method except
 * GetDeviceDetails first checks IsDeviceOnline and bails out if it is not true. Each method logs
 * the call and turns any exception into a logged error and a null or false result, so callers
 * never see an exception. Update methods read the current settings, overlay only the values
 * supplied, and write the merged object back.
 */
using Invixium.Integration;
using IR.Integration.Util;
using IR.Logging;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
        /// <summary>
        /// Fetches device info by IP, fills DevicePropertyIdentifiers from it and returns it; on
        /// any failure returns null and may try to reconnect. The logBuilder suffix and
        /// cachedIsLegacyDevice are set only on the first call that gets non-null info, so later
        /// calls do not append to the log text again.
        /// </summary>
        public IDeviceInfo GetDeviceDetails(bool isCallToCheckDeviceOnline = false)
        {
            logger.Log(LogLevel.MESSAGE, $"Calling SDK method GetDeviceDetails for device {logBuilder}. VID:{DeviceIpAddress} PID:{DeviceNumberText}");
            try
            {
                // Creates the info manager on first use; UpdateDeviceId depends on this field
                // already being set here.
                deviceInfoManager ??= new DeviceInfoManager(m_connection);
                m_DeviceInfo = deviceInfoManager.GetDeviceInfoByIP();

                if (!cachedIsLegacyDevice.HasValue)
                {
                    if (m_DeviceInfo != null)
                    {
                        // Cached once and not recomputed on later calls, even if the device info
                        // changes.
                        cachedIsLegacyDevice = CommandCodes.IsDisplayCode(m_DeviceInfo.ProductEnggCode);
                        logBuilder.Append(string.Format(" / {0} / {1} / {2}", m_DeviceInfo.SerialNo, m_DeviceInfo.Name, m_DeviceInfo.Id, InvixiumSupportedDeviceName.GetDeviceTypeName(m_DeviceInfo.ProductEnggCode).Item1));
                    }
                }

                var additionalInfo = new BasicDeviceProperties();
                additionalInfo.ReaderFirmware = m_DeviceInfo.FwVersion;
                additionalInfo.ReaderSerial = m_DeviceInfo.SerialNo;
                additionalInfo.ReaderMAC = m_DeviceInfo.Mac;
                additionalInfo.ProductCode = m_DeviceInfo.ProductEnggCode;
                additionalInfo.ReaderCapacityInIdentificationMode = m_DeviceInfo.UserSupportInIdentification;
                additionalInfo.ReaderCapacityInVerficationMode = m_DeviceInfo.UserSupportInVerification;
                additionalInfo.DeviceName = m_DeviceInfo.Name;
                additionalInfo.IpAddress = DeviceIpAddress;
                // DeviceNumberText must parse as an int; otherwise the exception lands in the
                // catch below and the method returns null. A null m_DeviceInfo from the SDK also
                // ends in that catch.
                additionalInfo.Port = int.Parse(DeviceNumberText);
                additionalInfo.DeviceId = m_DeviceInfo.Id;

                DevicePropertyIdentifiers = additionalInfo;

                IBasicDevicePropertyIdentifiers deviceIdentifier = DevicePropertyIdentifiers;
                // The identifiers get the model family and the model name. A null model name is
                // stored as an empty string.
                deviceIdentifier.ModelFamilyName = DeviceTypeDetails.Item2.ToString();
                IBasicDevicePropertyIdentifiers powerStatusIdentifier = DevicePropertyIdentifiers;
                powerStatusIdentifier.ModelName = DeviceTypeDetails.Item1 ?? "";
                return m_DeviceInfo;
            }
            catch (Exception ex)
            {
                // The first failure only records a timestamp and does not reconnect.
                if (lastFailureTime == DateTime.MinValue)
                {
                    lastFailureTime = DateTime.Now;
                }
                // The reconnect runs only when more than 10 seconds have passed since
                // lastFailureTime. Example: a failure at 0 s sets the time, a failure at 5 s does
                // nothing, and a failure at 12 s disconnects, reconnects and resets the time to 12
                // s.
                if (DateTime.Now.Subtract(lastFailureTime).TotalSeconds > 10)
                {
                    try
                    {
                        // Errors from the disconnect or connect are logged together with the
                        // original exception and swallowed, so the method still returns null.
                        var disconnectSuccessful = DisconnectFromDevice();
                        var connectSuccessful = ConnectToDevice(null, null, false, null);
                    } catch (System.Exception connectEx) { logger.Log(LogLevel.ERROR, $"Error in GetDeviceDetails for device {logBuilder} last time log on {lastFailureTime}: {connectEx}, from {ex}");}
                   
                    // Reset even when reconnecting failed, so the next attempt waits another 10
                    // seconds.
                    lastFailureTime = DateTime.Now;
                }

                return null;
            }
        }

        public IEthernetNetworkSetting GetEthernetNetworkSettings()
        {
            logger.Log(LogLevel.MESSAGE, $"Calling SDK method GetEthernetNetworkSettings for device {logBuilder}.");
            try
            {
                // A null IsDeviceOnline counts as offline.
                if (!IsDeviceOnline.GetValueOrDefault())
                {
                    return null;
                }
                networkConfigurationManager ??= new NetworkConfigurationManager(m_connection);
                // Also creates networkConfigurationManager, which UpdateEthernetNetworkSettings
                // uses directly after calling this method.
                return networkConfigurationManager.RetrieveEthernetNetworkSettings();
            }
            catch (IXMSDKException ex)
            {
                // SDK exceptions are caught before general ones; both paths only log and fall
                // through to the null return.
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{logBuilder} => {nameof(GetEthernetNetworkSettings)} => {ex}");
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{nameof(GetEthernetNetworkSettings)} => {ex}");
            }
            return null;
        }

        /// <summary>
        /// Writes the id, name and mode in one SDK call and returns the SDK's result. It uses
        /// deviceInfoManager without creating it, so GetDeviceDetails must have run first;
        /// otherwise the call throws, is logged, and false is returned.
        /// </summary>
        public bool UpdateDeviceId(uint deviceId, string deviceName, int deviceMode)
        {
            logger.Log(LogLevel.MESSAGE, $"Calling SDK method UpdateDeviceId for device {logBuilder}.");
            try
            {
                if (!IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }
                // Returns the SDK's own success flag rather than a fixed true.
                return deviceInfoManager.StoreDeviceName(deviceId, deviceName, deviceMode);
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{logBuilder} => {nameof(UpdateDeviceId)} => {ex}");
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{nameof(UpdateDeviceId)} => {ex}");
            }
            return false;
        }

        public bool UpdateEthernetNetworkSettings(string deviceIpAddress, string subnetMaskIp, string gatewayIp, string dns1Ip, string dns2Ip, uint? port, bool? isStaticIpMode)
        {
            logger.Log(LogLevel.MESSAGE, $"Calling SDK method UpdateEthernetNetworkSettings for device {logBuilder}.");
            try
            {
                if (!IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                // Reading first also creates networkConfigurationManager for the store call below.
                // If the read returns null, the next line throws and the method returns false
                // without storing anything.
                var ethernetNetworkSetting = GetEthernetNetworkSettings();
                // Null keeps the current IP mode; true selects Static and false selects DHCP.
                ethernetNetworkSetting.IPMode = isStaticIpMode == null ? ethernetNetworkSetting.IPMode : ((bool)isStaticIpMode ? IPMode.Static : IPMode.DHCP);
                // IPAddress.Parse throws on malformed text. Because all fields are parsed before
                // the store, one bad address means nothing is written and false is returned.
                ethernetNetworkSetting.IPAddress = !string.IsNullOrEmpty(deviceIpAddress) ? IPAddress.Parse(deviceIpAddress) : ethernetNetworkSetting.IPAddress;
                // Null keeps the current port; any value replaces it.
                ethernetNetworkSetting.Port = port != null ? (uint)port : ethernetNetworkSetting.Port;
                ethernetNetworkSetting.Netmask = !string.IsNullOrEmpty(subnetMaskIp) ? IPAddress.Parse(subnetMaskIp) : ethernetNetworkSetting.Netmask;
                ethernetNetworkSetting.Gateway = !string.IsNullOrEmpty(gatewayIp) ? IPAddress.Parse(gatewayIp) : ethernetNetworkSetting.Gateway;
                ethernetNetworkSetting.Dns1 = !string.IsNullOrEmpty(dns1Ip) ? IPAddress.Parse(dns1Ip) : ethernetNetworkSetting.Dns1;
                ethernetNetworkSetting.Dns2 = !string.IsNullOrEmpty(dns2Ip) ? IPAddress.Parse(dns2Ip) : ethernetNetworkSetting.Dns2;

                // Returns true once the store call completes without an exception; the store call
                // has no result to check.
                networkConfigurationManager.StoreEthernetNetworkSettings(ethernetNetworkSetting);

                return true;
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{logBuilder} => {nameof(UpdateEthernetNetworkSettings)} => {ex}");
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{nameof(UpdateEthernetNetworkSettings)} => {ex}");
            }
            return false;
        }

        /// <summary>
        /// Asks the SDK to restore Ethernet settings and passes its boolean result through.
        /// </summary>
        public bool RestoreEthernetNetworkSettings()
        {
            logger.Log(LogLevel.MESSAGE, $"Calling SDK method RestoreEthernetNetworkSettings for device {logBuilder}.");
            try
            {
                if (!IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }
                networkConfigurationManager ??= new NetworkConfigurationManager(m_connection);
                return networkConfigurationManager.RestoreEthernetNetworkSettings();
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{logBuilder} => {nameof(RestoreEthernetNetworkSettings)} => {ex}");
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{nameof(RestoreEthernetNetworkSettings)} => {ex}");
            }
            return false;
        }

        /// <summary>
        /// Reads the serial settings and logs the returned object before handing it back.
        /// </summary>
        public ISerialNetworkSetting GetSerialNetworkSettings()
        {
            logger.Log(LogLevel.MESSAGE, $"Calling SDK method GetSerialNetworkSettings for device {logBuilder}.");
            try
            {
                if (!IsDeviceOnline.GetValueOrDefault())
                {
                    return null;
                }

                networkConfigurationManager ??= new NetworkConfigurationManager(m_connection);
                var serialNetworkSetting = networkConfigurationManager.RetrieveSerialNetworkSettings();

                LogObject(serialNetworkSetting, nameof(GetSerialNetworkSettings));
                return serialNetworkSetting;
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{logBuilder} => {nameof(GetSerialNetworkSettings)} => {ex}");
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{nameof(GetSerialNetworkSettings)} => {ex}");
            }
            return null;
        }

        /// <summary>
        /// Same read, overlay and store pattern as the Ethernet update: null arguments keep the
        /// current values.
        /// </summary>
        public bool UpdateSerialNetworkSettings(BaudRate? baudRate, ParityBit? parityBit, StopBits? stopBits, bool? isSerialModeRS232)
        {
            logger.Log(LogLevel.MESSAGE, $"Calling SDK method UpdateSerialNetworkSettings for device {logBuilder}.");
            try
            {
                if (!IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }

                // Also ensures networkConfigurationManager exists for the store at the end; a null
                // result makes the next line throw, so the method returns false.
                var setting = GetSerialNetworkSettings();
                // Null keeps the current mode; true selects RS232 and false selects RS485.
                setting.SerialMode = isSerialModeRS232 == null ? setting.SerialMode : ((bool)isSerialModeRS232 ? SerialMode.RS232 : SerialMode.RS485);
                setting.BaudRate = baudRate != null ? (BaudRate)baudRate : setting.BaudRate;
                setting.Parity = parityBit != null ? (ParityBit)parityBit : setting.Parity;
                setting.StopBit = stopBits != null ? (StopBits)stopBits : setting.StopBit;

                // Logs the merged settings before they are sent to the device.
                LogObject(setting, nameof(UpdateSerialNetworkSettings));

                networkConfigurationManager.StoreSerialNetworkSettings(setting);
                return true;
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{logBuilder} => {nameof(UpdateSerialNetworkSettings)} => {ex}");
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{nameof(UpdateSerialNetworkSettings)} => {ex}");
            }
            return false;
        }

        /// <summary>
        /// Asks the SDK to restore serial settings and returns its result, or false if the device
        /// is offline or the call throws.
        /// </summary>
        public bool RestoreSerialNetworkSettings()
        {
            logger.Log(LogLevel.MESSAGE, $"Calling SDK method RestoreSerialNetworkSettings for device {logBuilder}.");
            try
            {
                if (!IsDeviceOnline.GetValueOrDefault())
                {
                    return false;
                }
                networkConfigurationManager ??= new NetworkConfigurationManager(m_connection);
                return networkConfigurationManager.RestoreSerialNetworkSettings();
            }
            catch (IXMSDKException ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{logBuilder} => {nameof(RestoreSerialNetworkSettings)} => {ex}");
            }
            catch (System.Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{logBuilder}.{nameof(RestoreSerialNetworkSettings)} => {ex}");
            }
            return false;
        }
    }
}
