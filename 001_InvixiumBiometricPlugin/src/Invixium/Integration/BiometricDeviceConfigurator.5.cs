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
        /// Sets up the reader's TCP link: a first start configures address and port, a restart
        /// stops the current communication and reconfigures by address only. Any failure is logged
        /// and swallowed, so callers get no signal and should check the link with HasConnection.
        /// </summary>
        private void LogDeviceConnection(InvixiumDeviceSdkConnection deviceSdkConnection, InvixiumDeviceConfigurationData deviceConfiguration, bool isRestart)
        {
            try
            {
                if (!isRestart)
                {
                    // UInt16.Parse throws for a port that is empty, non-numeric or outside
                    // 0-65535; that lands in the catch below and no TCP setup is attempted.
                    var setToTCP = deviceSdkConnection.ConfigureTcpDeviceSDK(deviceConfiguration.DeviceIPAddress, UInt16.Parse(deviceConfiguration.DevicePort));
                    logger.Log(LogLevel.TRACE, $"{deviceName}: Configured device {deviceSdkConnection.DeviceGroupName} to TCP connection, result {setToTCP}, address ({deviceConfiguration.DeviceIPAddress}) with port ({deviceConfiguration.DevicePort}).");
                }
                else
                {
                    // The restart path ignores DevicePort and passes only the address.
                    var setToTCP = deviceSdkConnection.StopCurrentConnectionConfigureDeviceAs(deviceConfiguration.DeviceIPAddress);
                    logger.Log(LogLevel.TRACE, $"{deviceName}: Stopping current communication then restarting device {deviceSdkConnection.DeviceGroupName} to TCP connection, result {setToTCP}.");
                }
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{deviceName}: Device {deviceSdkConnection.DeviceGroupName} failed to configure device to TCP connection, Exception {ex}");
                return;
            }
        }

        /// <summary>
        /// Reports whether the SDK returned a connection object; a null result and any exception
        /// both read as no connection. isRestart is not used here.
        /// </summary>
        private bool HasConnection(InvixiumDeviceSdkConnection deviceSdkConnection, bool isRestart)
        {
            try
            {
                // configureDeviceOnly:false asks for the connection as well as the device setup.
                return deviceSdkConnection.ConfigureConnectionTcpDevice(configureDeviceOnly:false) != null;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, $"{deviceName}: Device {deviceSdkConnection.DeviceGroupName} failed to connect as the device reference references in SDK connection is null, Exception: {ex}");
                return false;
            }
        }

		#endregion

		/// <summary>
		/// Copies the reader's serial settings into the export data, converting each to the
		/// system's own values. A failure part-way leaves the fields set before it already changed.
		/// </summary>
		private void LogSerialSettings(InvixiumSystemData systemData, InvixiumDeviceSdkConnection deviceSdkConnection)
        {
            try 
            {
                logger.Log(LogLevel.TRACE, $"{deviceName}: Device {deviceSdkConnection.DeviceGroupName} ({deviceSdkConnection.DeviceIpAddress}) setting export file serial port configuration and device name {deviceSdkConnection.DeviceGroup.Item2}.{deviceSdkConnection.DeviceGroup.Item1}");
                ISerialNetworkSetting serialCommSetting = deviceSdkConnection.SerialCommSetting; 
                systemData.SystemData.SerialMode = InvixiumIntegrationParent.ToOsdpSerialMode(serialCommSetting.SerialMode);
                systemData.SystemData.BaudRate = InvixiumIntegrationParent.ToIntegritiBaudRate(serialCommSetting.BaudRate);
                systemData.SystemData.Parity = InvixiumIntegrationParent.ToIntegritiParity(serialCommSetting.Parity);
                systemData.SystemData.StopBits = InvixiumIntegrationParent.ToIntegritiStopBits(serialCommSetting.StopBit);
                logger.Log(LogLevel.TRACE, $"{deviceName}: Device {deviceSdkConnection.DeviceGroupName} ({deviceSdkConnection.DeviceIpAddress}) successfully set export file serial port configuration and device name {deviceSdkConnection.DeviceGroup.Item2}.{deviceSdkConnection.DeviceGroup.Item1}.");
            }
            catch (Exception ex)
            {
                // This message reads DeviceGroup again, so if DeviceGroup was the cause, the
                // logging call itself throws out of the method.
                logger.Log(LogLevel.ERROR, $"{deviceName}: Device {deviceSdkConnection.DeviceGroupName} ({deviceSdkConnection.DeviceIpAddress}) failed to set export file serial port configuration and device name {deviceSdkConnection.DeviceGroup.Item2}.{deviceSdkConnection.DeviceGroup.Item1}, Exception {ex}");
            }
        }
    }
}
