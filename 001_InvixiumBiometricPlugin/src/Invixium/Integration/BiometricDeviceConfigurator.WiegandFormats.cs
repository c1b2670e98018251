/*
 * Pushes Wiegand and reader settings from a configuration object to a connected device through its
 * SDK connection. Output format IDs are found by matching names against the formats read back from
 * the device, while card formats come from a cached tuple on the parent singleton. Depending on
 * that tuple's first flag, the cached formats either replace the device's whole set or only the
 * entries they match. OSDP timing and armed sensor scanning are each sent in a single call. Each
 * method wraps its whole body in a try/catch and logs failures, so one failed step does not stop
 * the caller's other steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IR.Logging;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Codes;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        #region Private Methods

        /// <summary>
        /// Reads the device's formats, builds one OutputWiegand from the configuration, and saves
        /// it in a single call. A setting whose name matches no device format yields ID 0 for that
        /// field.
        /// </summary>
        private void ApplyWiegandConfiguration(InvixiumDeviceSdkConnection sdkConnection, InvixiumDeviceConfigurationData device)
        {
            try
            {
                var wiegands = sdkConnection.RetrieveAllWiegandCardFormatsInputAndOutput();

                // A null read becomes an empty list, so every name lookup falls through to 0. For
                // example, if the verification-fail setting names a format the device lacks,
                // FirstOrDefault returns null and the field is set to (byte)0.
                List<WiegandValues> outputWiegands = wiegands ?? new List<WiegandValues>();
                // Each byte field takes the ID of the device format named by the matching setting
                // (the reverse of the read in PushSystemData); a negative ID wraps in the byte cast.
                OutputWiegand outputWiegand = new OutputWiegand() {
                    WiegandOutputStatus  = device.EnableWiegandOutput,
                    OutputWiegandId      = (JalviTix.Business.SDK.Data.OutputWiegandID)(int)device.SelectWiegandOutputCardFormat,
                    IdentificationPassId = (byte)(outputWiegands?.Where(x => x.Name == device.SelectIdentificationSuccessWiegandOutputCardFormat)?.FirstOrDefault()?.Id ?? 0),
                    IdentificationFailId = (byte)(outputWiegands?.Where(x => x.Name == device.SelectIdentificationFailWiegandOutputCardFormat)?.FirstOrDefault()?.Id ?? 0),
                    VerificationPassId   = (byte)(outputWiegands?.Where(x => x.Name == device.SelectVerificationSuccessWiegandOutputCardFormat)?.FirstOrDefault()?.Id ?? 0),
                    VerificationFailId   = (byte)(outputWiegands?.Where(x => x.Name == device.SelectVerificationFailWiegandOutputCardFormat)?.FirstOrDefault()?.Id ?? 0)
                };
                logger.LogAsync(LogLevel.DEBUG, string.Format("{0} - Sending the output wiegand data for {1} ({2}) to the device. {3}", deviceName, sdkConnection.DevicePropertyIdentifiers, nameof(ApplyWiegandConfiguration), outputWiegand));
                // A false result is only logged, not raised, so the caller cannot tell that the
                // save was rejected.
                bool result = sdkConnection.SaveOutputWiegandCardFormat(outputWiegand);
                logger.LogAsync(LogLevel.DEBUG, string.Format("{0} - Sent the output wiegand data for {1} ({2}). Result: {3} Data: {4}", deviceName, sdkConnection.DevicePropertyIdentifiers, nameof(ApplyWiegandConfiguration), result, outputWiegand));
            }
            catch(Exception ex)
            {
                // This also catches failures from the format read, so nothing is sent when that
                // read throws.
                logger.LogAsync(LogLevel.ERROR, string.Format("{0} - ({1} ({2})) Failed to set the Wiegand outputs on the device. {3}", deviceName, sdkConnection.DevicePropertyIdentifiers, nameof(ApplyWiegandConfiguration), ex));
            }
        }

        /// <summary>
        /// Writes the cached card formats to the device, one format per SDK call. The device list
        /// read here is used both for the full clear and for matching by Id in the selective pass.
        /// </summary>
        private void ApplyCardFormats(InvixiumDeviceSdkConnection sdkConnection, InvixiumDeviceConfigurationData device)
        {
            try
            {
                List<WiegandValues> wiegands = sdkConnection.RetrieveAllWiegandCardFormatsInputAndOutput();

                // When the first flag of the cached card formats is set, every format on the device is
                // removed before any configured format is written; otherwise only configured
                // formats already present are replaced and others stay untouched.
                if (InvixiumIntegrationParent.Instance.CardFormats.Item1)
                {
                    foreach (WiegandValues wiegandValue in wiegands)
                    {
                        // Each delete has its own try, so one failed delete is logged and the rest
                        // still run.
                        try
                        {
                            sdkConnection.DeleteWiegandValue(wiegandValue.Name);
                        }
                        catch (Exception ex)
                        {
                            logger.LogAsync(LogLevel.ERROR, string.Format("Failed to clear device Wiegand format Data: {0} Exception: {1}", wiegandValue.Name, ex));
                        }
                    }

                    // The cached card formats are read again here rather than reused.
                    foreach (CardFormatDetails cardFormatDetails in InvixiumIntegrationParent.Instance.CardFormats.Item2)
                    {
                        try
                        {
                            // Only details holding a WiegandValues and marked enabled are stored.
                            // Because this branch cleared the device first, disabled formats end
                            // up absent.
                            if (cardFormatDetails.CardFormatDetail is WiegandValues wiegandValue && wiegandValue != null)
                            {
                                if (cardFormatDetails.IsEnabled)
                                {
                                    // Storing one format per call limits a failure to that format,
                                    // which the per-item catch logs before moving on.
                                    sdkConnection.StoreWiegandCardFormats(new List<WiegandValues>(1) { wiegandValue});
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.LogAsync(LogLevel.ERROR, string.Format("Failed to set device Wiegand format Data: {0} Exception: {1}", cardFormatDetails?.CardFormatDetail?.Id, ex));
                        }
                    }
                    // Returning here skips the selective pass below, which would otherwise delete
                    // and store each format a second time.
                    return;
                }
                foreach (CardFormatDetails cardFormatDetails in InvixiumIntegrationParent.Instance.CardFormats.Item2)
                {
                    try
                    {
                        // A device format with the same Id is deleted whether or not the cached
                        // one is enabled. For example, a cached format with Id 5 marked disabled
                        // removes device format 5 and stores nothing in its place.
                        if (wiegands.FirstOrDefault(x => x.Id == cardFormatDetails.CardFormatDetail?.Id) is WiegandValues existing)
                        {
                            bool deleteResult = sdkConnection.DeleteWiegandValue(existing.Name);
                        }
                        if (cardFormatDetails.CardFormatDetail is WiegandValues wiegandValue && wiegandValue != null)
                        {
                            if (cardFormatDetails.IsEnabled)
                            {
                                sdkConnection.StoreWiegandCardFormats(new List<WiegandValues>(1) { wiegandValue });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.LogAsync(LogLevel.ERROR, string.Format("Failed to set device Wiegand format Data: {0} Exception: {1}", cardFormatDetails?.CardFormatDetail?.Id, ex));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogAsync(LogLevel.ERROR, string.Format("{0} - ({1} ({2})) Failed to set the Wiegand formats on the device. {3}", deviceName, sdkConnection.DevicePropertyIdentifiers, nameof(ApplyCardFormats), ex));
            }
        }

        /// <summary>
        /// Sends the configured OSDP timeout. The boolean result is only logged at debug level.
        /// </summary>
        private void CheckDeviceConnection(InvixiumDeviceSdkConnection sdkConnection, InvixiumDeviceConfigurationData device)
        {
            try
            {
                bool result = sdkConnection.SetOsdpTiming(device.OSDPTimeout);
                logger.LogAsync(LogLevel.DEBUG, string.Format("{0} - Sending osdp timing for {1} ({2}) to the device Result=[{3}].", deviceName, sdkConnection.DevicePropertyIdentifiers, nameof(CheckDeviceConnection), result));
            }
            catch (Exception ex)
            {
                logger.LogAsync(LogLevel.ERROR, string.Format("{0} - ({1} ({2})) Failed to set the osdp timing on the device. {3}", deviceName, sdkConnection.DevicePropertyIdentifiers, nameof(CheckDeviceConnection), ex));
            }
        }

        /// <summary>
        /// Turns on armed sensor scanning with no value taken from the configuration. The result is
        /// only logged, and exceptions are logged and not rethrown.
        /// </summary>
        private void CheckDeviceSettings(InvixiumDeviceSdkConnection sdkConnection, InvixiumDeviceConfigurationData device)
        {
            try
            {
                bool result = sdkConnection.SetArmedSensorScanning();

                logger.LogAsync(LogLevel.DEBUG, string.Format("{0} - Sending norm armed sensor scanning for {1} ({2}) to the device Result=[{3}].", deviceName, sdkConnection.DevicePropertyIdentifiers, nameof(CheckDeviceSettings), result));
            }
            catch (Exception ex)
            {
                logger.LogAsync(LogLevel.ERROR, string.Format("{0} - ({1} ({2})) Failed to set the armed sensor scanning on the device. {3}", deviceName, sdkConnection.DevicePropertyIdentifiers, nameof(CheckDeviceSettings), ex));
            }
        }
        #endregion
    }
}
