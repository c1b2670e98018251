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
        /// Reads the reader's card formats and writes them into the device configuration: it
        /// rebuilds the selectable lists, records input and output settings, and picks defaults.
        /// Any exception is logged and not rethrown.
        /// </summary>
        public void PushSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection deviceSdk)
        {
            try
            {
                // Holds the input and output configurations that the HasInputWiegand and
                // MatchesOutputWiegand predicates below read.
                WiegandState wiegandState = new WiegandState();
                ApplyCardFormats(deviceSdk, systemData.ConfigurationData);

                logger.WriteLine(IR.Logging.LogLevel.DEBUG, String.Format(StringTable.ReadString(58204), deviceName, deviceSdk.SerialNumber, StringTable.ReadString(61705), deviceSdk.DeviceIpAddress, deviceSdk.DeviceGroup.Item2, deviceSdk.DeviceGroup.Item1));

                List<WiegandValues> inputWiegands = deviceSdk.InputWiegands;
                wiegandState.InputConfiguration = deviceSdk.InputWiegandConfiguration;

                if (systemData.ConfigurationData.AvailableWiegandInputs == null)
                {
                    systemData.ConfigurationData.AvailableWiegandInputs = new XmlDictionary<object, string>();
                }
                // Each selectable list is rebuilt from the reader's current formats on every call,
                // so entries from an earlier push do not remain.
                systemData.ConfigurationData.AvailableWiegandInputs.Clear();

                if (systemData.ConfigurationData.AvailableWiegandOutputs == null)
                {
                    systemData.ConfigurationData.AvailableWiegandOutputs = new XmlDictionary<object, string>();
                }
                systemData.ConfigurationData.AvailableWiegandOutputs.Clear();

                if (systemData.ConfigurationData.AvailableDuressWiegands == null)
                {
                    systemData.ConfigurationData.AvailableDuressWiegands = new XmlDictionary<object, string>();
                }
                systemData.ConfigurationData.AvailableDuressWiegands.Clear();

                if (systemData.ConfigurationData.AvailableBypassWiegands == null)
                {
                    systemData.ConfigurationData.AvailableBypassWiegands = new XmlDictionary<object, string>();
                }
                systemData.ConfigurationData.AvailableBypassWiegands.Clear();

                if (systemData.ConfigurationData.AvailableOverrideWiegands == null)
                {
                    systemData.ConfigurationData.AvailableOverrideWiegands = new XmlDictionary<object, string>();
                }
                systemData.ConfigurationData.AvailableOverrideWiegands.Clear();

                if (systemData.ConfigurationData.AvailableLockdownWiegands == null)
                {
                    systemData.ConfigurationData.AvailableLockdownWiegands = new XmlDictionary<object, string>();
                }
                systemData.ConfigurationData.AvailableLockdownWiegands.Clear();

                // A null format list from the reader gives an empty list here, not null.
                systemData.ConfigurationData.InputWiegands = inputWiegands?.Select(DelegateCache.Instance.ToWiegandUiStore).ToList() ?? new List<WiegandValuesUIStore>();

                // This entry goes in before the reader's formats, so it is always first in the
                // bypass and lockdown lists. It is the same value used as their fallback at lines
                // 108 and 110. The duress and override lists do not get it and are given defaults
                // at lines 116 to 122 instead.
                systemData.ConfigurationData.AvailableBypassWiegands.Add(StringTable.ReadString(56584), StringTable.ReadString(56584));
                systemData.ConfigurationData.AvailableLockdownWiegands.Add(StringTable.ReadString(56584), StringTable.ReadString(56584));

                foreach (WiegandValues item in inputWiegands)
                {
                    // Every format can be chosen as an input, including those with zero bit
                    // length.
                    systemData.ConfigurationData.AvailableWiegandInputs.Add(item.Name, item.Name);
                    // Add the rest of the wiegands if they are valid
                    if (item.BitLength > 0)
                    {
                        systemData.ConfigurationData.AvailableDuressWiegands.Add(item.Name, item.Name);
                        systemData.ConfigurationData.AvailableBypassWiegands.Add(item.Name, item.Name);
                        systemData.ConfigurationData.AvailableLockdownWiegands.Add(item.Name, item.Name);
                        systemData.ConfigurationData.AvailableOverrideWiegands.Add(item.Name, item.Name);
                    }
                }

                systemData.ConfigurationData.SetAvailableValues(StringTable.ReadString(42692), systemData.ConfigurationData.AvailableWiegandInputs);
                systemData.ConfigurationData.SetAvailableValues(StringTable.ReadString(42749), systemData.ConfigurationData.AvailableDuressWiegands);
                systemData.ConfigurationData.SetAvailableValues(StringTable.ReadString(42850), systemData.ConfigurationData.AvailableBypassWiegands);
                systemData.ConfigurationData.SetAvailableValues(StringTable.ReadString(42945), systemData.ConfigurationData.AvailableOverrideWiegands);
                systemData.ConfigurationData.SetAvailableValues(StringTable.ReadString(43042), systemData.ConfigurationData.AvailableLockdownWiegands);

                // The output format must be loaded before its configuration is read. The output
                // matches at lines 107 to 110 use the configuration stored on the next line, so
                // this order must stay.
                deviceSdk.LoadOutputWiegand();
                wiegandState.OutputConfiguration = deviceSdk.OutputWiegandConfiguration;

                // Input is enabled only when the mode is exactly 1.
                systemData.ConfigurationData.EnableWiegandInput = wiegandState.InputConfiguration.WiegandInputMode == 1;
                // Takes the facility code setting from the first active input format, or false if
                // none is active.
                systemData.ConfigurationData.VerifyFacilityCode = wiegandState.InputConfiguration.InputWiegands.Where(DelegateCache.Instance.IsWiegandInputActive).FirstOrDefault()?.VerifyFacilityCode ?? false;
                // Custom pass-through wins over plain pass-through when both flags are set.
                systemData.ConfigurationData.WiegandInputPassThru = wiegandState.InputConfiguration.EnableCustomPassThru ? WiegandInputPassThruType.Custom : wiegandState.InputConfiguration.EnablePassThru ? WiegandInputPassThruType.PassThru : WiegandInputPassThruType.None;

                IEnumerable<string> wiegandTexts = inputWiegands?.Where(wiegandState.HasInputWiegand).Select(DelegateCache.Instance.GetWiegandValueText);
                // If no format matches, AvailableWiegand keeps its earlier value.
                if (wiegandTexts != null && wiegandTexts.Count() > 0)
                {
                    systemData.ConfigurationData.AvailableWiegand = string.Join(",", wiegandTexts);
                }

                systemData.ConfigurationData.SupportsPinAndCardMask = true;

                // Duress and override get no fallback here, so they may be null until lines 116 to
                // 122.
                systemData.ConfigurationData.DuressInputWiegand = inputWiegands?.FirstOrDefault(wiegandState.MatchesOutputWiegandVariant1)?.Name;
                systemData.ConfigurationData.BypassInputWiegand = inputWiegands?.FirstOrDefault(wiegandState.MatchesOutputWiegandVariant2)?.Name ?? StringTable.ReadString(56584);
                systemData.ConfigurationData.OverrideInputWiegand = inputWiegands?.FirstOrDefault(wiegandState.MatchesOutputWiegandVariant3)?.Name;
                systemData.ConfigurationData.LockdownInputWiegand = inputWiegands?.FirstOrDefault(wiegandState.MatchesOutputWiegandVariant4)?.Name ?? StringTable.ReadString(56584);

                // The zero value of OutputWiegandID maps to the Default option. Other values are
                // cast by number, so both enums must keep matching numeric values.
                systemData.ConfigurationData.OutputWiegand = wiegandState.OutputConfiguration.OutputWiegandID == default(OutputWiegandID) ? OutputWiegandIDEnumOptions.Default : (OutputWiegandIDEnumOptions)(int)wiegandState.OutputConfiguration.OutputWiegandID;

                if (string.IsNullOrEmpty(systemData.ConfigurationData.BypassInputWiegand) || string.IsNullOrEmpty(systemData.ConfigurationData.DuressInputWiegand) || string.IsNullOrEmpty(systemData.ConfigurationData.LockdownInputWiegand) || string.IsNullOrEmpty(systemData.ConfigurationData.OverrideInputWiegand))
                {
                    if (systemData.ConfigurationData.AvailableDuressWiegands.Count >= 1 && string.IsNullOrEmpty(systemData.ConfigurationData.DuressInputWiegand))
                    {
                        // Keys and values are the same format name, so Value is the name of the
                        // first valid format. The Count check makes sure there is such an entry.
                        systemData.ConfigurationData.DuressInputWiegand = systemData.ConfigurationData.AvailableDuressWiegands.FirstOrDefault().Value;
                    }
                    if (systemData.ConfigurationData.AvailableOverrideWiegands.Count >= 1 && string.IsNullOrEmpty(systemData.ConfigurationData.OverrideInputWiegand))
                    {
                        systemData.ConfigurationData.OverrideInputWiegand = systemData.ConfigurationData.AvailableOverrideWiegands.FirstOrDefault().Value;
                    }
                }
            }
            catch (Exception E)
            {
                logger.WriteLine(IR.Logging.LogLevel.ERROR, String.Format("{0} Critical error in {1} InitializeWiegandComponents {2} Details: {3}", deviceName, deviceSdk.SerialNumber, StringTable.ReadString(61705), deviceSdk.DeviceIpAddress, deviceSdk.DeviceGroup.Item2, deviceSdk.DeviceGroup.Item1, E));
            }
            logger.WriteLine(IR.Logging.LogLevel.DEBUG, String.Format("{0} Critical error in {1} InitializeWiegandComponents {2}", deviceName, deviceSdk.SerialNumber, StringTable.ReadString(61705), deviceSdk.DeviceIpAddress, deviceSdk.DeviceGroup.Item2, deviceSdk.DeviceGroup.Item1));
        }
    }
}
