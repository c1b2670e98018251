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
        /// Sends one OutputWiegand built from the device's own output entries; any exception is
        /// logged and swallowed so the caller can continue.
        /// </summary>
        private void ApplyWiegandConfiguration(InvixiumDeviceSdkConnection sdkConnection, InvixiumDeviceConfigurationData device)
        {
            try
            {
                var wiegands = sdkConnection.GetWiegands();

                // A null result from the device yields an empty list, so every field below falls
                // back to 0 instead of throwing.
                List<WiegandValues> outputWiegands = wiegands?.Where(x => x.IsOutput)?.ToList() ?? new List<WiegandValues>();
                // Each byte field takes the ID of the first output entry carrying that flag; IDs
                // above 255 are truncated by the byte cast, e.g. 300 becomes 44.
                OutputWiegand outputWiegand = new OutputWiegand() {
                    Enabled           = device.IsOutputWiegandEnabled,
                    OutputWiegandID   = device.OutputWiegandIDEnum,
                    Format            = (byte)(outputWiegands?.Where(x => x.IsOutput)?.FirstOrDefault()?.ID ?? 0),
                    ParityPulse       = (byte)(outputWiegands?.Where(x => x.IsParity)?.FirstOrDefault()?.ID ?? 0),
                    CardPulseDuration = (byte)(outputWiegands?.Where(x => x.IsCardPulse)?.FirstOrDefault()?.ID ?? 0),
                    CardPulseInterval = (byte)(outputWiegands?.Where(x => x.IsCardPulseInterval)?.FirstOrDefault()?.ID ?? 0)
                };
                logger.LogAsync(LogLevel.DEBUG, string.Format("{0} - Sending the output wiegand data for {1} ({2}) to the device. {3}", deviceName, sdkConnection.BiometricsSDKDeviceProperties, nameof(ApplyWiegandConfiguration), outputWiegand));
                // A false result is only logged, not raised, so the other settings steps still
                // run.
                bool result = sdkConnection.SetOutputWiegand(outputWiegand);
                logger.LogAsync(LogLevel.DEBUG, string.Format("{0} - Sent the output wiegand data for {1} ({2}). Result: {3} Data: {4}", deviceName, sdkConnection.BiometricsSDKDeviceProperties, nameof(ApplyWiegandConfiguration), result, outputWiegand));
            }
            catch(Exception ex)
            {
                logger.LogAsync(LogLevel.ERROR, string.Format("{0} - ({1} ({2})) Failed to set the Wiegand outputs on the device. {3}", deviceName, sdkConnection.BiometricsSDKDeviceProperties, nameof(ApplyWiegandConfiguration), ex));
            }
        }

        private void ApplyCardFormats(InvixiumDeviceSdkConnection sdkConnection, InvixiumDeviceConfigurationData device)
        {
            try
            {
                List<WiegandValues> wiegands = sdkConnection.GetWiegands();

                // When the first flag of the VEID result is set, every format on the device is
                // removed before any configured format is written; otherwise only configured
                // formats already present are replaced and others stay untouched.
                if (VEIDGenerator.Get40BitVEIDsAndMaxFacilityCode().Item1)
                {
                    // A null list from the device throws here and is caught by the outer handler,
                    // skipping all formats for this device.
                    foreach (WiegandValues wiegandValue in wiegands)
                    {
                        // Each delete has its own try so one failing ID does not stop the others
                        // from being cleared.
                        try
                        {
                            sdkConnection.DeleteDeviceWiegandFormats(wiegandValue.ID);
                        }
                        catch (Exception ex)
                        {
                            logger.LogAsync(LogLevel.ERROR, string.Format("Failed to clear device Wiegand format Data: {0} Exception: {1}", wiegandValue.ID, ex));
                        }
                    }

                    // The VEID result is fetched again here rather than reused, so each call
                    // produces a fresh list.
                    foreach (CardFormatDetails cardFormatDetails in VEIDGenerator.Get40BitVEIDsAndMaxFacilityCode().Item2)
                    {
                        try
                        {
                            if (cardFormatDetails.WiegandParam is WiegandValues wiegandValue && wiegandValue != null)
                            {
                                // Only entries marked real are written; the others are skipped
                                // without deleting or logging.
                                if (cardFormatDetails.IsReal)
                                {
                                    // Formats are sent one per call so a failure affects only that
                                    // entry and is logged with its ID.
                                    sdkConnection.SetDeviceWiegandFormats(new List<WiegandValues>(1) { wiegandValue});
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.LogAsync(LogLevel.ERROR, string.Format("Failed to set device Wiegand format Data: {0} Exception: {1}", cardFormatDetails?.WiegandParam?.ID, ex));
                        }
                    }
                    // Returning here keeps the selective-replace loop below from running after a
                    // full clear.
                    return;
                }
                foreach (CardFormatDetails cardFormatDetails in VEIDGenerator.Get40BitVEIDsAndMaxFacilityCode().Item2)
                {
                    try
                    {
                        // The existing format is deleted first only when the device already has
                        // that ID, so the set below does not collide with it.
                        if (wiegands.FirstOrDefault(x => x.ID == cardFormatDetails.WiegandParam?.ID) != null)
                        {
                            bool deleteResult = sdkConnection.DeleteDeviceWiegandFormats(cardFormatDetails.WiegandParam.ID);
                        }
                        if (cardFormatDetails.WiegandParam is WiegandValues wiegandValue && wiegandValue != null)
                        {
                            if (cardFormatDetails.IsReal)
                            {
                                sdkConnection.SetDeviceWiegandFormats(new List<WiegandValues>(1) { wiegandValue });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.LogAsync(LogLevel.ERROR, string.Format("Failed to set device Wiegand format Data: {0} Exception: {1}", cardFormatDetails?.WiegandParam?.ID, ex));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogAsync(LogLevel.ERROR, string.Format("{0} - ({1} ({2})) Failed to set the Wiegand formats on the device. {3}", deviceName, sdkConnection.BiometricsSDKDeviceProperties, nameof(ApplyCardFormats), ex));
            }
        }

        /// <summary>
        /// Sets OSDP timing from the configuration; despite its name it only sends and logs this
        /// one value.
        /// </summary>
        private void CheckDeviceConnection(InvixiumDeviceSdkConnection sdkConnection, InvixiumDeviceConfigurationData device)
        {
            try
            {
                bool result = sdkConnection.SetOsdpTiming(device.OsdpTiming);
                logger.LogAsync(LogLevel.DEBUG, string.Format("{0} - Sending osdp timing for {1} ({2}) to the device Result=[{3}].", deviceName, sdkConnection.BiometricsSDKDeviceProperties, nameof(CheckDeviceConnection), result));
            }
            catch (Exception ex)
            {
                logger.LogAsync(LogLevel.ERROR, string.Format("{0} - ({1} ({2})) Failed to set the osdp timing on the device. {3}", deviceName, sdkConnection.BiometricsSDKDeviceProperties, nameof(CheckDeviceConnection), ex));
            }
        }

        private void CheckDeviceSettings(InvixiumDeviceSdkConnection sdkConnection, InvixiumDeviceConfigurationData device)
        {
            try
            {
                // The enum is sent by its name, so renaming a member changes the string the device
                // receives.
                bool result = sdkConnection.SetArmedSensorScanning(device.ArmedSensorScanningEnum.ToString());

                logger.LogAsync(LogLevel.DEBUG, string.Format("{0} - Sending norm armed sensor scanning for {1} ({2}) to the device Result=[{3}].", deviceName, sdkConnection.BiometricsSDKDeviceProperties, nameof(CheckDeviceSettings), result));
            }
            catch (Exception ex)
            {
                logger.LogAsync(LogLevel.ERROR, string.Format("{0} - ({1} ({2})) Failed to set the armed sensor scanning on the device. {3}", deviceName, sdkConnection.BiometricsSDKDeviceProperties, nameof(CheckDeviceSettings), ex));
            }
        }
        #endregion
    }
}
