/*
 * Keeps one Invixium reader's state in step with the plugin through its SDK connection. Disconnect
 * refreshes the connection's cached online flag and, only while the reader is online, queries its
 * capabilities, SSL status and telnet settings. ApplySystemData reads the display, clock and
 * security settings into the system data's DeviceData. Both methods tag their log lines with
 * deviceName and catch any exception, logging it instead of passing it to the caller.
 */
using System;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using IR.Logging;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        public void Disconnect(InvixiumDeviceSdkConnection invixiumDevice)
        {
            try
            {
                var hasConnection = HasConnection(invixiumDevice, true);
                var connectionState = invixiumDevice.IsDeviceOnline;
                // The flag has three cases. If it is still null, it is set for the first time. If
                // it differs from the live check, it is overwritten. If it matches, for example
                // true and true, it is left alone and nothing is logged.
                if (!connectionState.HasValue)
                {
                    invixiumDevice.IsDeviceOnline = hasConnection;
                    logger.Log(LogLevel.Debug, $"({deviceName}) Device({invixiumDevice.DevicePropertyIdentifiers?.ReaderSerial}) Pin Code Config set to {hasConnection}");
                }
                else if (invixiumDevice.IsDeviceOnline != hasConnection)
                {
                    invixiumDevice.IsDeviceOnline = hasConnection;
                    logger.Log(LogLevel.Debug, $"({deviceName}) Device({invixiumDevice.DevicePropertyIdentifiers?.ReaderSerial}) Pin Code Config changed to {hasConnection}");
                }
                // After the step above the flag is never null, so GetValueOrDefault simply reads
                // it, and the three queries run only for a reader that answers.
                if (invixiumDevice.IsDeviceOnline.GetValueOrDefault())
                {
                    var capabilities = invixiumDevice.GetDeviceCapabilities();
                    var isSupported = invixiumDevice.RetrieveSslAuthenticationStatus();
                    invixiumDevice.RetrieveTelnetSettings();
                }
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.Error, $"({deviceName}) Updating Device({invixiumDevice.DevicePropertyIdentifiers?.ReaderSerial} IP: {invixiumDevice.DeviceIpAddress} Type: {invixiumDevice.DeviceTypeDetails.Item2} {invixiumDevice.DeviceTypeDetails.Item1}) with Pin Code Config failed. Exception: {ex}");
            }
        }

        /// <summary>
        /// The SDK has no command for the reader's 12/24-hour display, so no value is read.
        /// </summary>
        private bool GetIs24Hr(InvixiumDeviceSdkConnection invixiumDevice)
        {
            return false;
        }

        public void ApplySystemData(InvixiumSystemData invSysData, InvixiumDeviceSdkConnection invixiumDevice)
        {
            try
            {
                logger.Log(LogLevel.Debug, $"({deviceName}) Updating Device({invixiumDevice.DevicePropertyIdentifiers?.ReaderSerial}) IP: {invixiumDevice.DeviceIpAddress} Device Type:({invixiumDevice.DeviceTypeDetails.Item2} {invixiumDevice.DeviceTypeDetails.Item1}) with Time and Display Settings ");
                // All three reads happen before any field is written, so a read that throws leaves
                // DeviceData unchanged.
                var displaySettings = invixiumDevice.RetrieveDisplayMenuSettings();
                // GetIs24Hr always returns false, so the 12-hour setting is what is written below.
                var is24Hr = GetIs24Hr(invixiumDevice);
                var deviceSecurity = invixiumDevice.RetrieveDeviceSecurityMode();

                TwentyFourHourClock.Write(invSysData.DeviceData, is24Hr);
                invSysData.DeviceData.LockMenu = displaySettings.LockMenuSetting;
                invSysData.DeviceData.DisplayTimeout = displaySettings.DisplayTimeOut;
                // The cast maps the SDK's number to the enum by value, so a number with no
                // matching member still passes through.
                invSysData.DeviceData.DeviceSecurityMode = (DeviceSecurityModeOptions)deviceSecurity.DeviceSecurityMode;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.Error, $"({deviceName}) Updating Device({invixiumDevice.DevicePropertyIdentifiers?.ReaderSerial} IP: {invixiumDevice.DeviceIpAddress} Type: {invixiumDevice.DeviceTypeDetails.Item2} {invixiumDevice.DeviceTypeDetails.Item1}) with Time and Display Settings failed. Exception: {ex}");
            }
            // This line runs both after success and after a caught failure, so it appears even
            // when the update was not applied.
            logger.Log(LogLevel.Debug, $"({deviceName}) Updated Device({invixiumDevice.DevicePropertyIdentifiers?.ReaderSerial}) IP: {invixiumDevice?.DeviceIpAddress} Device Type:({(invixiumDevice == null ? (DeviceGroupCategoryName?)null : invixiumDevice.DeviceTypeDetails.Item2)} {invixiumDevice.DeviceTypeDetails.Item1}) with Time and Display Settings");
        }
    }
}
