/*
 * Reads the device's Wiegand card formats and its input and output Wiegand settings over the SDK
 * connection and copies them into the plugin's device data. The code clears and refills
 * dictionaries of known input formats and of formats for identification and verification success
 * or failure. It publishes each dictionary as a set of available values and then picks the
 * selected input format, the four selected output formats and the output card option. A local
 * WiegandState holds the input and output configuration read from the device, and its predicates
 * filter the format list, so each configuration must be stored before the queries that use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IR.Integration.Util;
using IR.Logging;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Pulls Wiegand settings from the connected device into systemData.DeviceData. Any
        /// exception is caught and logged inside the method, so the caller never sees a failure,
        /// and DeviceData can be left partly updated.
        /// </summary>
        public void PushSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection deviceSdk)
        {
            try
            {
                // Holds the input and output configuration read below. Its methods are passed to
                // LINQ as predicates, so both configurations have to be assigned before those
                // queries run.
                WiegandState wiegandState = new WiegandState();
                // Card formats are applied to the device with the same DeviceData before any
                // Wiegand data is read back below.
                ApplyCardFormats(deviceSdk, systemData.DeviceData);

                logger.WriteLine(IR.Logging.LogLevel.DEBUG, String.Format(StringTable.ReadString(58204), deviceName, deviceSdk.DevicePropertyIdentifiers?.ReaderSerial, StringTable.ReadString(61705), deviceSdk.DeviceIpAddress, deviceSdk.DeviceTypeDetails.Item2, deviceSdk.DeviceTypeDetails.Item1));

                // This combined input and output list is the only source for every known-format
                // dictionary and for every selected output name below.
                List<WiegandValues> inputWiegands = deviceSdk.RetrieveAllWiegandCardFormatsInputAndOutput();
                wiegandState.InputConfiguration = deviceSdk.RetrieveOnlyInputWiegandConfiguration();

                // Each dictionary is created if it is absent and is always cleared, so repeated
                // pushes rebuild it from the device's current list instead of keeping entries from
                // an earlier push.
                if (systemData.DeviceData.KnownInputCards == null)
                {
                    systemData.DeviceData.KnownInputCards = new XmlDictionary<object, string>();
                }
                systemData.DeviceData.KnownInputCards.Clear();

                if (systemData.DeviceData.KnownOutputCards == null)
                {
                    systemData.DeviceData.KnownOutputCards = new XmlDictionary<object, string>();
                }
                systemData.DeviceData.KnownOutputCards.Clear();

                if (systemData.DeviceData.KnownIdentificationSuccessOutputFormat == null)
                {
                    systemData.DeviceData.KnownIdentificationSuccessOutputFormat = new XmlDictionary<object, string>();
                }
                systemData.DeviceData.KnownIdentificationSuccessOutputFormat.Clear();

                if (systemData.DeviceData.KnownIdentificationFailOutputFormat == null)
                {
                    systemData.DeviceData.KnownIdentificationFailOutputFormat = new XmlDictionary<object, string>();
                }
                systemData.DeviceData.KnownIdentificationFailOutputFormat.Clear();

                if (systemData.DeviceData.KnownVerificationSuccessOutputFormat == null)
                {
                    systemData.DeviceData.KnownVerificationSuccessOutputFormat = new XmlDictionary<object, string>();
                }
                systemData.DeviceData.KnownVerificationSuccessOutputFormat.Clear();

                if (systemData.DeviceData.KnownVerificationFailOutputFormat == null)
                {
                    systemData.DeviceData.KnownVerificationFailOutputFormat = new XmlDictionary<object, string>();
                }
                systemData.DeviceData.KnownVerificationFailOutputFormat.Clear();

                // When the device returned no list, the null-coalescing operator stores an empty
                // list instead.
                systemData.DeviceData.WiegandValuesList = inputWiegands?.Select(DelegateCache.Instance.ToWiegandUiStore).ToList() ?? new List<WiegandValuesUIStore>();

                // Only the two fail dictionaries get this extra fixed entry, ahead of the device
                // formats. The same string is the fallback for the two fail selections below.
                systemData.DeviceData.KnownIdentificationFailOutputFormat.Add(StringTable.ReadString(56584), StringTable.ReadString(56584));
                systemData.DeviceData.KnownVerificationFailOutputFormat.Add(StringTable.ReadString(56584), StringTable.ReadString(56584));

                // Every format becomes a known input card, with its name as both key and value. A
                // format with NoOfBits 0 appears in the input list but in none of the four output
                // dictionaries.
                foreach (WiegandValues item in inputWiegands)
                {
                    systemData.DeviceData.KnownInputCards.Add(item.Name, item.Name);
                    // Add the rest of the wiegands if they are valid
                    if (item.NoOfBits > 0)
                    {
                        systemData.DeviceData.KnownIdentificationSuccessOutputFormat.Add(item.Name, item.Name);
                        systemData.DeviceData.KnownIdentificationFailOutputFormat.Add(item.Name, item.Name);
                        systemData.DeviceData.KnownVerificationFailOutputFormat.Add(item.Name, item.Name);
                        systemData.DeviceData.KnownVerificationSuccessOutputFormat.Add(item.Name, item.Name);
                    }
                }

                // Each dictionary is published under its own key only after it has been filled, so
                // the available values hold the full set.
                systemData.DeviceData.SetAvailableValues(StringTable.ReadString(42692), systemData.DeviceData.KnownInputCards);
                systemData.DeviceData.SetAvailableValues(StringTable.ReadString(42749), systemData.DeviceData.KnownIdentificationSuccessOutputFormat);
                systemData.DeviceData.SetAvailableValues(StringTable.ReadString(42850), systemData.DeviceData.KnownIdentificationFailOutputFormat);
                systemData.DeviceData.SetAvailableValues(StringTable.ReadString(42945), systemData.DeviceData.KnownVerificationSuccessOutputFormat);
                systemData.DeviceData.SetAvailableValues(StringTable.ReadString(43042), systemData.DeviceData.KnownVerificationFailOutputFormat);

                // The output matches below use the configuration stored on the next line.
                wiegandState.OutputConfiguration = deviceSdk.RetrieveOnlyOutputWiegandCardFormats();

                // Input counts as enabled only when IsWiegandEnabled is exactly 1. Any other value
                // reads as disabled.
                systemData.DeviceData.EnableWiegandInput = wiegandState.InputConfiguration.IsWiegandEnabled == 1;
                // The facility-code flag comes from the first active input Wiegand only. When
                // there is no active entry, it is false.
                systemData.DeviceData.EnableWiegandInputVerifyFacilityCode = wiegandState.InputConfiguration.InputWiegands.Where(DelegateCache.Instance.IsWiegandInputActive).FirstOrDefault()?.VerifyFacilityCode ?? false;
                // Card pass-through wins: if both flags are set, CardPassThru is chosen. If
                // neither is set, the result is None.
                systemData.DeviceData.SelectWiegandInputPassthruStatus = wiegandState.InputConfiguration.CardPassthruStatus ? WiegandInputPassThruType.CardPassThru : wiegandState.InputConfiguration.WiegandPassthruStatus ? WiegandInputPassThruType.WiegandPassThru : WiegandInputPassThruType.None;

                // Formats accepted by HasInputWiegand are turned into text and joined with commas,
                // so two matches "A" and "B" give "A,B". With no match, the selected input format
                // keeps whatever value it had before.
                IEnumerable<string> wiegandTexts = inputWiegands?.Where(wiegandState.HasInputWiegand).Select(DelegateCache.Instance.GetWiegandValueText);
                if (wiegandTexts != null && wiegandTexts.Count() > 0)
                {
                    systemData.DeviceData.SelectWiegandInputCardFormat = string.Join(",", wiegandTexts);
                }

                // Each output selection takes the name of the first format that matches its own
                // predicate against the output configuration. With no match, the success
                // selections become null and the fail selections fall back to the fixed entry.
                systemData.DeviceData.SelectIdentificationSuccessWiegandOutputCardFormat = inputWiegands?.FirstOrDefault(wiegandState.MatchesOutputWiegandVariant1)?.Name;
                systemData.DeviceData.SelectIdentificationFailWiegandOutputCardFormat = inputWiegands?.FirstOrDefault(wiegandState.MatchesOutputWiegandVariant2)?.Name ?? StringTable.ReadString(56584);
                systemData.DeviceData.SelectVerificationSuccessWiegandOutputCardFormat = inputWiegands?.FirstOrDefault(wiegandState.MatchesOutputWiegandVariant3)?.Name;
                systemData.DeviceData.SelectVerificationFailWiegandOutputCardFormat = inputWiegands?.FirstOrDefault(wiegandState.MatchesOutputWiegandVariant4)?.Name ?? StringTable.ReadString(56584);

                // A default OutputWiegandId maps to DefaultCard. Any other value is cast through
                // int, so both enums must keep the same numeric values.
                systemData.DeviceData.SelectWiegandOutputCardFormat = wiegandState.OutputConfiguration.OutputWiegandId == default(OutputWiegandID) ? OutputWiegandIDEnumOptions.DefaultCard : (OutputWiegandIDEnumOptions)(int)wiegandState.OutputConfiguration.OutputWiegandId;

                // Only the two success selections are filled here. Each takes the value of the
                // first entry its dictionary enumerates, but only when that dictionary has at
                // least one entry; otherwise the selection stays empty.
                if (string.IsNullOrEmpty(systemData.DeviceData.SelectIdentificationFailWiegandOutputCardFormat) || string.IsNullOrEmpty(systemData.DeviceData.SelectIdentificationSuccessWiegandOutputCardFormat) || string.IsNullOrEmpty(systemData.DeviceData.SelectVerificationFailWiegandOutputCardFormat) || string.IsNullOrEmpty(systemData.DeviceData.SelectVerificationSuccessWiegandOutputCardFormat))
                {
                    if (systemData.DeviceData.KnownIdentificationSuccessOutputFormat.Count >= 1 && string.IsNullOrEmpty(systemData.DeviceData.SelectIdentificationSuccessWiegandOutputCardFormat))
                    {
                        systemData.DeviceData.SelectIdentificationSuccessWiegandOutputCardFormat = systemData.DeviceData.KnownIdentificationSuccessOutputFormat.FirstOrDefault().Value;
                    }
                    if (systemData.DeviceData.KnownVerificationSuccessOutputFormat.Count >= 1 && string.IsNullOrEmpty(systemData.DeviceData.SelectVerificationSuccessWiegandOutputCardFormat))
                    {
                        systemData.DeviceData.SelectVerificationSuccessWiegandOutputCardFormat = systemData.DeviceData.KnownVerificationSuccessOutputFormat.FirstOrDefault().Value;
                    }
                }
            }
            catch (Exception E)
            {
                // The failure is logged and not rethrown, so the method returns normally after an
                // error.
                logger.WriteLine(IR.Logging.LogLevel.ERROR, String.Format("{0} Critical error in {1} InitializeWiegandComponents {2} Details: {3}", deviceName, deviceSdk.DevicePropertyIdentifiers?.ReaderSerial, StringTable.ReadString(61705), deviceSdk.DeviceIpAddress, deviceSdk.DeviceTypeDetails.Item2, deviceSdk.DeviceTypeDetails.Item1, E));
            }
            // This line runs both after success and after a caught failure.
            logger.WriteLine(IR.Logging.LogLevel.DEBUG, String.Format("{0} Critical error in {1} InitializeWiegandComponents {2}", deviceName, deviceSdk.DevicePropertyIdentifiers?.ReaderSerial, StringTable.ReadString(61705), deviceSdk.DeviceIpAddress, deviceSdk.DeviceTypeDetails.Item2, deviceSdk.DeviceTypeDetails.Item1));
        }
    }
}
