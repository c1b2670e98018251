/*
 * Pulls the current state of an Invixium reader into its Integriti device record, and pushes
 * Integriti settings back to a reader. RefreshDevice deserializes the stored system data to get
 * the reader's IP address and port and opens an SDK connection. It reads the device details and
 * lets the type-specific handler from DeviceGroupHandlerFactory disconnect. If the reader is
 * online, it rewrites pins, credential type, timestamp, serialized device data, biometric flags
 * and permissions on the same DeviceInfo object, and the connection is disposed in every case.
 * UpdateNames and SetDevicePermissions read the finger and face flags from that same connection.
 * ApplySettingsFromIntegritiToDevice fills in missing credentials from stored lists, then hands
 * the configuration to the handler for the device type.
 */
using System;
using System.Linq;
using IR.Integration.Util;
using IR.Integriti.DbObjects;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using IR.Integriti.Integration.IntegritiInterface;
using IR.Logging;
using IR.Util;
using Invixium.Integration;
using InvixiumBiometricPlugin.Models;

namespace InvixiumBiometricPlugin
{
    #region Invixium Refresh Device
    /// <summary>
    /// The Invixium BiometricRefreshDevice utility encapsulates the following refresh activities in to a static context:
    /// 1. Get state from Invixium
    /// 2. Apply state to Integriti
    /// 3. Write device data (serialized) to Integriti
    /// </summary>
    public static class InvixiumBiometricRefreshDevice
    {
        #region Private Fields
        /// <summary>
        /// Prefix put in front of this class's log messages so they can be told apart from other
        /// plugin output.
        /// </summary>
        private static string LogPrefix = "Invixium_BiometricPlugin";

        #endregion Refresh_Device_Biometric_Fields

        #region Invixium_Biometric_Refresh_Device_Functions

        /// <summary>
        /// Refreshes this device from the Invixium device.
        /// </summary>
        /// <exception cref="System.Exception">Thrown when the refresh has not completed.</exception>
        /// <param name="deviceInfo">The device information.</param>
        /// <param name="integrationName">The integration. name</param>
        public static void RefreshDevice(DeviceInfo deviceInfo, string integrationName)
        {
            // Deserialization and the cast below happen before the try block, so failures there
            // reach the caller as they are, without the "Refresh has not completed" wrapping.
            InvixiumSystemData system = SerializeHelper.DeserializeItem<InvixiumSystemData>(deviceInfo.SerializeToXml());

            InvixiumDeviceConfigurationData deviceData = system.DeviceData;

            LoggingOracle loggingOracle = ExceptionHandlingUtilities.GetLoggingOracle(StringTable.ReadString(11386), integrationName, InvixiumBiometricPluginDescription.GUID);
            ExceptionHandlingUtilities.LogFunctionStart(loggingOracle, deviceInfo);

            var iExternalDeviceInfo = (ExternalReaderDeviceInfo)deviceInfo;

            try
            {
                // 1. Connect To The Invixium Device
                loggingOracle.WriteToLog(LogLevel.Information, $"{LogPrefix} {nameof(RefreshDevice)}: Update the Invixium Type ({InvixiumIntegrationParent.Instance.RefreshChildDevicesStatus}).");
                var sdkConnection = new InvixiumDeviceSdkConnection(loggingOracle, deviceData.IpAddress, deviceData.Port.ToString(), SDKOperationNames.RefreshDeviceOnActualDevice);

                try
                {
                    var fullDeviceInfo = sdkConnection.GetDeviceDetails(false);

                    DeviceGroupHandlerFactory.CreateHandler(loggingOracle, sdkConnection.DeviceTypeDetails.Item2).Disconnect(sdkConnection);

                    // Pins, credential type, device data, names and permissions are updated only
                    // when the handler above finds the reader online.
                    if (sdkConnection.IsDeviceOnline.GetValueOrDefault())
                    {
                        // The numeric value of the device type reported by the SDK is passed as
                        // the pin setting.
                        iExternalDeviceInfo.UpdatePins((int)sdkConnection.DeviceTypeDetails.Item2);

                        var hasFinger = sdkConnection.HasFinger;
                        var hasFace = sdkConnection.HasFace;

                        iExternalDeviceInfo.ExternalCredentialType = hasFinger && hasFace ? ExternalCredentialType.CardAndPIN : hasFinger ? ExternalCredentialType.PIN : ExternalCredentialType.Card;

                        // The timestamp and status are written onto the deserialized system
                        // object; they reach deviceInfo.DeviceData only through ReadSystemInfo
                        // below, which receives that object.
                        system.DeviceData.RefreshDeviceDateTimeUpdated = DateTime.UtcNow.ToLocalTime().ToString(InvixiumBiometricPluginDescription.PluginLabel);
                        system.DeviceData.ConnectionStatus = deviceInfo.ConnectionStatus;

                        // The handler is created again from the same device type and returns the
                        // new serialized device data, which replaces the stored DeviceData.
                        deviceInfo.DeviceData = DeviceGroupHandlerFactory.CreateHandler(loggingOracle, sdkConnection.DeviceTypeDetails.Item2).ReadSystemInfo(sdkConnection, system);

                        UpdateNames(sdkConnection, deviceInfo);
                        // Permissions are set last; they leave the credential type chosen above.
                        SetDevicePermissions(sdkConnection, deviceInfo);
                    }
                }
                finally
                {
                    if (sdkConnection != null)
                    {
                        sdkConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = ExceptionHandlingUtilities.GetExceptionMessage($"Refresh has not completed for device:  '{deviceInfo.Name}'.");
                ExceptionHandlingUtilities.LogException(loggingOracle, exceptionMessage, ex);
                // The caller receives only the message text; the original exception is kept in the
                // log entry written above.
                throw new Exception(exceptionMessage);
            }

            ExceptionHandlingUtilities.LogFunctionComplete(loggingOracle, deviceInfo);
        }

        /// <summary>
        /// Sets the biometric flags only where the reader reports the capability, and never clears
        /// them.
        /// </summary>
        private static void UpdateNames(InvixiumDeviceSdkConnection invixiumDeviceSdkConnection, DeviceInfo deviceInfo)
        {
            var externalDeviceInfo = (ExternalReaderDeviceInfo)deviceInfo;

            //set hasFinger flag
            if (invixiumDeviceSdkConnection.HasFinger)
            {
                // A stored value of 0 becomes 1; any nonzero value is kept, so a stored 3 stays 3.
                externalDeviceInfo.SetHasFinger(externalDeviceInfo.GetHasFinger() == 0 ? 1 : externalDeviceInfo.GetHasFinger());
            }

            //set hasFace flag
            if (invixiumDeviceSdkConnection.HasFace)
            {
                // Same rule as for finger, but a stored 0 becomes 2.
                externalDeviceInfo.SetHasFace(externalDeviceInfo.GetHasFace() == 0 ? 2 : externalDeviceInfo.GetHasFace());
            }
        }

        /// <summary>
        /// Sets device permissions based on an Invixium device info object.
        /// </summary>
        private static void SetDevicePermissions(InvixiumDeviceSdkConnection invixiumDeviceSdkConnection, DeviceInfo deviceInfo)
        {
            var iExternalDeviceInfo = (ExternalReaderDeviceInfo)deviceInfo;

            iExternalDeviceInfo.SetAlwaysRequirePin(false);

            // set canDeleteTemplate flag
            iExternalDeviceInfo.SetCanDeleteTemplate(false);

            // set canInsertTemplateOnReader flag
            iExternalDeviceInfo.SetCanInsertTemplateOnReader(true);

            // For example, a reader with a finger sensor but no face support ends with
            // CanDeleteTemplate false and AlwaysRequirePin true.
            if (!invixiumDeviceSdkConnection.m_HasFinger.GetValueOrDefault())
            {
                iExternalDeviceInfo.SetCanDeleteTemplate(true);
            }

            if (!invixiumDeviceSdkConnection.m_HasFace.GetValueOrDefault())
            {
                iExternalDeviceInfo.SetAlwaysRequirePin(true);
            }
        }

        /// <summary>
        /// Failures are logged and not rethrown, so a caller cannot tell from the return whether
        /// the settings reached the device.
        /// </summary>
        public static void ApplySettingsFromIntegritiToDevice(LoggingOracle loggingOracle, InvixiumDeviceSdkConnection deviceConnectionObj, InvixiumDeviceConfigurationData deviceData)
        {
            try
            {
                // Fallback values are looked up only when at least one of the four fields is
                // empty; even then only an empty username or password is replaced.
                if (String.IsNullOrEmpty(deviceData.ObjectName)
                    || String.IsNullOrEmpty(deviceData.DeviceUsername)
                    || String.IsNullOrEmpty(deviceData.ReaderSerial)
                    || String.IsNullOrEmpty(deviceData.ReaderPassword))
                {
                    if (deviceData.DeviceUsernamesAndPasswords.Count >= 1)
                    {
                        if (String.IsNullOrEmpty(deviceData.DeviceUsername))
                        {
                            // Takes the value of the first entry in enumeration order; other
                            // entries are ignored.
                            deviceData.DeviceUsername = deviceData.DeviceUsernamesAndPasswords.FirstOrDefault().Value;
                        }
                    }
                    if (deviceData.DevicePasswordsAndTypes.Count >= 1)
                    {
                        if (String.IsNullOrEmpty(deviceData.ReaderPassword))
                        {
                            deviceData.ReaderPassword = deviceData.DevicePasswordsAndTypes.FirstOrDefault().Value;
                        }
                    }
                }

                // Update the integriti device cache changes to the invixium device.
                DeviceGroupHandlerFactory.CreateHandler(loggingOracle, deviceConnectionObj.DeviceTypeDetails.Item2).ApplyConfiguration(deviceConnectionObj, deviceData);
            }
            catch (Exception ex)
            {
                loggingOracle.WriteToLog(LogLevel.Error, $"Apply a device from Integriti to the Invixium Device {LogPrefix} {StringTable.ReadString(39932)} failed. {ex}");
            }
        }

        #endregion Refresh_Device_Biometric_Functions_
    }
    #endregion
}
