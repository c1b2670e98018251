/*
 * Configures a biometric reader for OSDP over RS485 and logs any failure through the shared logger
 * and deviceName fields instead of throwing. One path resets serial options on the stored device
 * data to fixed values. Another pushes the OSDP address, name and mode to the device when OSDP is
 * on. A third finds a door's control module through an API session. The main path picks a
 * secure-channel key from one of two text sources, turns it into bytes, builds an OSDP settings
 * object with four LED and message events, and hands it to the connection.
 */
namespace Invixium.Integration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IR.Integration.Util;
    using InvixiumBiometricPlugin;
    using IR.Integriti.DbObjects;
    using IR.Logging;
    using InvixiumBiometricPlugin.Models;
    using InvixiumBiometricPlugin.Models.BiometricsSDK;
    using IR.Integriti.Common;
    using JalviTix.Business.SDK.Data;
    using Newtonsoft.Json;
    using System.Collections.Concurrent;
    using JalviTix.Business.SDK.Commands;

    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Puts the reader's serial line on fixed defaults: RS485, 115200 baud, no parity and the
        /// one stop bit, each mapped through InvixiumIntegrationParent into the form the
        /// control system stores. The four false values are written first, on the same object that
        /// systemData.DeviceData returns. Nothing comes back to the caller, so a failure shows
        /// up only in the log.
        /// </summary>
        private void ConfigureSerialSettings(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection)
        {
            // An exception from the DeviceData getter or a mapping helper lands in the catch, and
            // any values assigned before it stay assigned.
            try
            {
                systemData.DeviceData.OSDPEnableLog = false;
                systemData.DeviceData.OSDPEnableSmartCardPassThru = false;
                systemData.DeviceData.OSDPEnableBiometrics = false;
                systemData.DeviceData.OSDPEnablePanelLogs = false;
                systemData.DeviceData.OSDPSerialMode = InvixiumIntegrationParent.ToOsdpSerialMode(SerialMode.RS485);
                systemData.DeviceData.OSDPBaudRate = InvixiumIntegrationParent.ToIntegritiBaudRate(JalviTix.Business.SDK.Data.BaudRate.BR115200);
                systemData.DeviceData.OSDPSerialParity = InvixiumIntegrationParent.ToIntegritiParity(ParityBit.None);
                systemData.DeviceData.OSDPStopbits = InvixiumIntegrationParent.ToIntegritiStopBits(StopBits.OneBit);

            }
            catch (Exception ex)
            {
                // The connection is used here only to label the log entry.
                logger.Log(LogLevel.ERROR, string.Format("RS485 NAME: {0} - IP: {1} - {2} - Device Name: {3} - Type Name: {4} - {5}", deviceName, connection.DevicePropertyIdentifiers, "Error in SetSerialModes", connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1, ex));
            }
        }


        /// <summary>
        /// Returns UpdateDeviceId's result only when OSDPStatus is true, with the
        /// BiometricDeviceMode passed as its int value. A false result therefore means OSDP is off,
        /// the device refused the update, or an exception was logged.
        /// </summary>
        private bool TryApplyDeviceConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData deviceConfiguration)
        {
            try
            {
                if (deviceConfiguration.OSDPStatus)
                    return connection.UpdateDeviceId(deviceConfiguration.OSDPAddress, deviceConfiguration.DeviceName, (int)deviceConfiguration.BiometricDeviceMode);
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("RS485 Name :{0} - IP:{1} - ({2}) - Exception: {3}",
                    deviceName, connection.DevicePropertyIdentifiers,
                    "Error In SetOsdpMode", ex));
            }

            // Reached when OSDP is disabled or after a caught exception.
            return false;
        }

        /// <summary>
        /// Only the first id in doorIds is used. An empty list makes First throw, which is caught
        /// and logged. Any failure returns null, so callers must check the result.
        /// </summary>
        private ControlModule FindControlModuleForDoor(List<long> doorIds)
        {
            try
            {
                // The session is disposed when the using block ends, including on an exception.
                // The control module is fetched before that happens.
                using (var session = ApiSessionFactory.Create(InvixiumIntegrationParent.GetInstance().IntegritiAPI))
                {
                    // The door's ModuleAddress is narrowed to ushort and combined with the
                    // CONTROLMODULE entity type and 1u to form the object id of its control
                    // module.
                    var controlModuleId =
                        Transform.BuildObjectId((ushort)session.GetObject<Door>(doorIds.First()).ModuleAddress, EntityType.CONTROLMODULE, 1u);

                    return session.GetObject<ControlModule>(controlModuleId);
                }
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.ERROR, string.Format("RS485 Name: {0} - {1} - {2}", deviceName, "Error In GetControlModuleByDoorId", ex));
            }

            return null;
        }

        /// <summary>
        /// Reads the secure-channel base key from its hex text; characters that are not hex
        /// digits (quotes, braces) are skipped.
        /// </summary>
        internal static byte[] HexKeyToBytes(string key)
        {
            // Uri.IsHexDigit keeps only 0-9, a-f and A-F. For example, "0A1b\"}" becomes "0A1b".
            string hex = new string(key.Where(Uri.IsHexDigit).ToArray());
            // Digits are read in pairs as base-16 bytes, and an odd trailing digit is dropped:
            // "ABC" gives one byte, 0xAB. Text with no hex digits gives an empty array, and a null
            // key throws from Where.
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        private void ConfigureOsdpDevice(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData deviceConfiguration, string secureChannelBaseKey)
        {
            try
            {
                // Stays empty when neither key source has text, so the settings then carry an
                // empty key.
                byte[] scbKeyInByteArray = Array.Empty<byte>();

                //first try and get the SCBK from the updated value of InvixiumDevice.SecureChannelBaseKey
                if (!string.IsNullOrEmpty(secureChannelBaseKey))
                {
                    logger.Log(LogLevel.DEBUG, string.Format("RS485 Name: {0} - IP:{1} - Secure Channel Base Key is not Invixium default: SCBK ({2})", deviceName, connection.DevicePropertyIdentifiers, "ConfigurePDWithCustomPropertyValues"));

                    // A non-empty key from the caller always wins, and the SmartConnect string is
                    // then ignored.
                    scbKeyInByteArray = Invixium.Integration.BiometricDeviceConfigurator.HexKeyToBytes(secureChannelBaseKey);
                }

                //so if the InvixiumDevice.SecureChannelBaseKey is NOT populated try again with the SmartConnect value
                if (string.IsNullOrEmpty(secureChannelBaseKey))
                {
                    // Used only when the caller's key is null or empty.
                    if (!string.IsNullOrEmpty(deviceConfiguration.OSDPSecureKeyString))
                    {
                        logger.Log(LogLevel.DEBUG, string.Format("RS485 Name: {0} - IP:{1} - Secure Channel Base Key is Invixium Default: SCBK ({2})", this.deviceName, connection.DevicePropertyIdentifiers, "ConfigurePDWithCustomPropertyValues"));

                        var smartConnectData = deviceConfiguration.OSDPSecureKeyString;
                        // Only the leading {"SCBK":" text is removed. Any closing quote and brace
                        // stay in the string handed to HexKeyToBytes, so that parser has to accept or
                        // ignore them.
                        var smartConnectDataToReplace = "{\"SCBK\":\"";
                        // Replace removes every case-sensitive match of the prefix. This matters
                        // because C and B in "SCBK" are hex digits. "{\"SCBK\":\"0A1B\"}" becomes
                        // "0A1B\"}" and parses to 0x0A, 0x1B. Without the stripping, the key would
                        // start with an extra 0xCB.
                        var subscStr = smartConnectData.Replace(smartConnectDataToReplace, "");
                        scbKeyInByteArray = Invixium.Integration.BiometricDeviceConfigurator.HexKeyToBytes(subscStr);
                    }
                }

                //create a new RS485 hareware configutation
                var rs485 = new OSDP();

                rs485.Status = deviceConfiguration.OSDPStatus;
                rs485.SecureChannelEnabled = deviceConfiguration.OSDPSecureChannelEnabled;
                // These integer-to-enum casts, like the LED colour casts below, do no range check,
                // so an out-of-range number passes through unchanged.
                rs485.SecureKeyType = (SecureChannelKeyType)deviceConfiguration.OSDPSecureKeyType;
                //populate the SCBK
                rs485.SecureKey = scbKeyInByteArray;

                rs485.EnableLog = deviceConfiguration.OSDPEnableLog;

                rs485.SmartcardPassthru = deviceConfiguration.OSDPEnableSmartCardPassThru;

                rs485.EnableBiometrics = deviceConfiguration.OSDPEnableBiometrics;

                rs485.EnablePanelLogs = deviceConfiguration.OSDPEnablePanelLogs;

                // Holds the four events in a fixed order: AccessDenied, AccessGranted, EnterPin,
                // DualAuthentication. The capacity of 4 matches that count.
                var osdpEvents = new List<JalviTix.Business.SDK.Commands.IOSDPEvents>(4);

                var unauthorizedCardEvent = new OSDPEvent();
                unauthorizedCardEvent.Event = OSDPEvents.AccessDenied;
                unauthorizedCardEvent.ONColor = (OSDPLEDColor)deviceConfiguration.OSDPEventAccessDeniedOnColor;
                unauthorizedCardEvent.OFFColor = (OSDPLEDColor)deviceConfiguration.OSDPEventAccessDeniedOffColor;
                unauthorizedCardEvent.ONTime = deviceConfiguration.OSDPEventAccessDeniedOnTime;
                unauthorizedCardEvent.OFFTime = deviceConfiguration.OSDPEventAccessDeniedOffTime;
                unauthorizedCardEvent.EnableInvixiumMessage = deviceConfiguration.OSDPEventAccessDeniedDisplayMessage;
                osdpEvents.Add(unauthorizedCardEvent);

                var authorizedCardEvent = new OSDPEvent();
                authorizedCardEvent.Event = OSDPEvents.AccessGranted;
                authorizedCardEvent.ONColor = (OSDPLEDColor)deviceConfiguration.OSDPEventAccessGrantedOnColor;
                authorizedCardEvent.OFFColor = (OSDPLEDColor)deviceConfiguration.OSDPEventAccessGrantedOffColor;
                authorizedCardEvent.ONTime = deviceConfiguration.OSDPEventAccessGrantedOnTime;
                authorizedCardEvent.OFFTime = deviceConfiguration.OSDPEventAccessGrantedOffTime;
                authorizedCardEvent.EnableInvixiumMessage = deviceConfiguration.OSDPEventAccessGrantedDisplayMessage;
                osdpEvents.Add(authorizedCardEvent);

                var deviceSuccessEvent = new OSDPEvent();
                // Despite its variable name, this event carries the EnterPin settings.
                deviceSuccessEvent.Event = OSDPEvents.EnterPin;
                deviceSuccessEvent.ONColor = (OSDPLEDColor)deviceConfiguration.OSDPEventEnterPinOnColor;
                deviceSuccessEvent.OFFColor = (OSDPLEDColor)deviceConfiguration.OSDPEventEnterPinOffColor;
                deviceSuccessEvent.ONTime = deviceConfiguration.OSDPEventEnterPinOnTime;
                deviceSuccessEvent.OFFTime = deviceConfiguration.OSDPEventEnterPinOffTime;
                deviceSuccessEvent.EnableInvixiumMessage = deviceConfiguration.OSDPEventEnterPinDisplayMessage;
                osdpEvents.Add(deviceSuccessEvent);

                var deviceFailureEvent = new OSDPEvent();
                // Despite its variable name, this event carries the DualAuthentication settings.
                deviceFailureEvent.Event = OSDPEvents.DualAuthentication;
                deviceFailureEvent.ONColor = (OSDPLEDColor)deviceConfiguration.OSDPEventDualAuthenticationOnColor;
                deviceFailureEvent.OFFColor = (OSDPLEDColor)deviceConfiguration.OSDPEventDualAuthenticationOffColor;
                deviceFailureEvent.ONTime = deviceConfiguration.OSDPEventDualAuthenticationOnTime;
                deviceFailureEvent.OFFTime = deviceConfiguration.OSDPEventDualAuthenticationOffTime;
                deviceFailureEvent.EnableInvixiumMessage = deviceConfiguration.OSDPEventDualAuthenticationDisplayMessage;
                osdpEvents.Add(deviceFailureEvent);

                rs485.Events = osdpEvents;

                rs485.Timeout = deviceConfiguration.OSDPTimeout;

                rs485.VisitorMode = deviceConfiguration.OSDPVisitorMode;

                // The whole settings object goes to the device in one call, and nothing is
                // reported back to this method's caller.
                var value = connection.StoredOSDPSettings(rs485);
            }
            catch (Exception ex)
            {
                // An exception at any earlier step, key parsing included, lands here before
                // anything is sent, so the device keeps its previous OSDP settings.
                logger.Log(LogLevel.ERROR, string.Format("RS485 Name :{0} - IP:{1} - ({2}) - Exception: {3}", deviceName, connection.DevicePropertyIdentifiers, "ConfigurePDWithCustomPropertyValues", ex));
            }
        }
    }
}
