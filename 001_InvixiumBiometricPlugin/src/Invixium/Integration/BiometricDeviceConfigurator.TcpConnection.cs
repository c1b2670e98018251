/*
 * Switches a biometric device's SDK connection to TCP, checks that the connection holds a live
 * reference, and copies the device's serial settings into the exported system data.
 * LogDeviceConnection either sets up TCP from the configured address and port or, on restart,
 * stops the current communication and reconfigures by address. HasConnection reports whether the
 * SDK connection object holds a connection reference. LogSerialSettings reads the serial settings
 * once and converts each field into DeviceData. All three write to the class's logger, prefixed
 * with deviceName.
 */
using System;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using IR.Integration.Util;
using IR.Logging;
using JalviTix.Business.SDK.Commands;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator
    {
        #region Configure Device and TcpConnection

        /// <summary>
        /// Exceptions from the SDK call or the port conversion are logged at error level and not
        /// rethrown, and the SDK result only reaches the trace log, so the caller gets nothing back
        /// either way.
        /// </summary>
        private void LogDeviceConnection(InvixiumDeviceSdkConnection deviceSdkConnection, InvixiumDeviceConfigurationData deviceConfiguration, bool isRestart)
        {
            try
            {
                // isRestart picks between first-time setup, which uses both address and port, and
                // stopping the live communication before reconfiguring.
                if (!isRestart)
                {
                    // Convert.ToUInt16 throws for a port outside 0-65535; that lands in the catch
                    // below and no TCP setup is attempted.
                    var setToTCP = deviceSdkConnection.ConfigureTcpDeviceSDK(deviceConfiguration.IpAddress, Convert.ToUInt16(deviceConfiguration.Port));
                    logger.Log(LogLevel.TRACE, $"{deviceName}: Configured device {deviceSdkConnection.DeviceTypeName} to TCP connection, result {setToTCP}, address ({deviceConfiguration.IpAddress}) with port ({deviceConfiguration.Port}).");
                }
                else
                {
                    // The restart path ignores Port and passes only the address.
                    var setToTCP = deviceSdkConnection.StopCurrentConnectionConfigureDeviceAs(deviceConfiguration.IpAddress);
                    logger.Log(LogLevel.TRACE, $"{deviceName}: Stopping current communication then restarting device {deviceSdkConnection.DeviceTypeName} to TCP connection, result {setToTCP}.");
                }
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{deviceName}: Device {deviceSdkConnection.DeviceTypeName} failed to configure device to TCP connection, Exception {ex}");
                return;
            }
        }

        private bool HasConnection(InvixiumDeviceSdkConnection deviceSdkConnection, bool isRestart)
        {
            try
            {
                // True exactly when m_connection is non-null; isRestart plays no part in the
                // result.
                return deviceSdkConnection.m_connection != null;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{deviceName}: Device {deviceSdkConnection.DeviceTypeName} failed to connect as the device reference references in SDK connection is null, Exception: {ex}");
                return false;
            }
        }

		#endregion

		private void LogSerialSettings(InvixiumSystemData systemData, InvixiumDeviceSdkConnection deviceSdkConnection)
        {
            try 
            {
                // DeviceTypeDetails is a pair that is printed as Item2 then Item1, joined by a
                // dot.
                logger.Log(LogLevel.TRACE, $"{deviceName}: Device {deviceSdkConnection.DeviceTypeName} ({deviceSdkConnection.DeviceIpAddress}) setting export file serial port configuration and device name {deviceSdkConnection.DeviceTypeDetails.Item2}.{deviceSdkConnection.DeviceTypeDetails.Item1}");
                // Each DeviceData field is set in order by its own converter, so a throw partway
                // leaves earlier fields updated: if ToIntegritiParity throws, OSDPSerialMode and
                // OSDPBaudRate already hold new values while OSDPSerialParity and OSDPStopbits
                // keep their old ones.
                ISerialNetworkSetting serialCommSetting = deviceSdkConnection.GetSerialNetworkSettings(); 
                systemData.DeviceData.OSDPSerialMode = InvixiumIntegrationParent.ToOsdpSerialMode(serialCommSetting.SerialMode);
                systemData.DeviceData.OSDPBaudRate = InvixiumIntegrationParent.ToIntegritiBaudRate(serialCommSetting.BaudRate);
                systemData.DeviceData.OSDPSerialParity = InvixiumIntegrationParent.ToIntegritiParity(serialCommSetting.Parity);
                systemData.DeviceData.OSDPStopbits = InvixiumIntegrationParent.ToIntegritiStopBits(serialCommSetting.StopBit);
                logger.Log(LogLevel.TRACE, $"{deviceName}: Device {deviceSdkConnection.DeviceTypeName} ({deviceSdkConnection.DeviceIpAddress}) successfully set export file serial port configuration and device name {deviceSdkConnection.DeviceTypeDetails.Item2}.{deviceSdkConnection.DeviceTypeDetails.Item1}.");
            }
            catch (Exception ex)
            {
                // This message reads DeviceTypeDetails again, so if it was the cause, the
                // logging call itself throws out of the method.
                logger.Log(LogLevel.ERROR, $"{deviceName}: Device {deviceSdkConnection.DeviceTypeName} ({deviceSdkConnection.DeviceIpAddress}) failed to set export file serial port configuration and device name {deviceSdkConnection.DeviceTypeDetails.Item2}.{deviceSdkConnection.DeviceTypeDetails.Item1}, Exception {ex}");
            }
        }
    }
}
