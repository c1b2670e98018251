/*
 * Nested helpers of BiometricDeviceConfigurator for building access-rule lookups, filtering rule
 * options and handling Wiegand settings. The registry classes fill lookups keyed by each enum
 * value's description; name lookups map the description to itself, and detail lookups map it to
 * the enum member name and its integer value. DelegateCache holds filters that reject rule options
 * whose lowercased description contains certain string-table entries, plus identity selectors and
 * Wiegand conversions. The Wiegand helper classes read configuration, connection or an expected
 * value from public fields, which must be assigned before their methods run, and use them to build
 * input settings, write debug logs or match WiegandValues by name.
 */
using InvixiumBiometricPlugin;
using IR.Integration.Util;
using System;
using System.Collections.Generic;
using InvixiumBiometricPlugin.Models;
using JalviTix.Business.SDK.Commands;
using InvixiumBiometricPlugin.Models.BiometricsSDK;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        private sealed partial class BiometricAccessRuleRegistrar
        {
            /// <summary>
            /// Must be assigned before RegisterBiometricRuleName runs; each key and its value are
            /// the same description string.
            /// </summary>
            public IR.Integration.Util.XmlDictionary<object, string> BiometricRuleNameLookup;

            /// <summary>
            /// Keyed by description and holding pairs of enum member name and integer value, the
            /// same shape the other registries' detail lookups use.
            /// </summary>
            public IR.Integration.Util.XmlDictionary<object, ValueTuple<string, int>> BiometricRuleDetailLookup;

            /// <summary>
            /// Dictionary.Add throws ArgumentException on a key that is already present, so two
            /// options with the same description cannot both be registered.
            /// </summary>
            internal void RegisterBiometricRuleName(BiometricAccessRuleOptions value)
            {
                ((Dictionary<object, string>)BiometricRuleNameLookup).Add(value.GetDescription(), value.GetDescription());
            }
        }

        private sealed class FaceAccessRuleRegistry
        {
            public IR.Integration.Util.XmlDictionary<object, string> FaceRuleNameLookup;

            public IR.Integration.Util.XmlDictionary<object, ValueTuple<string, int>> FaceRuleDetailLookup;

            /// <summary>
            /// Same pattern as the biometric registrar: the description is both key and value, and
            /// a repeated description throws.
            /// </summary>
            internal void RegisterFaceRuleName(FaceAccessRuleOptions value)
            {
                ((Dictionary<object, string>)FaceRuleNameLookup).Add(value.GetDescription(), value.GetDescription());
            }

            /// <summary>
            /// The tuple holds ToString's member name and the numeric value, so a member declared
            /// as 3 is stored as (its name, 3) under its description.
            /// </summary>
            internal void RegisterFaceRuleDetail(FaceAccessRuleOptions value)
            {
                ((Dictionary<object, ValueTuple<string, int>>)FaceRuleDetailLookup).Add(value.GetDescription(), new ValueTuple<string, int>(value.ToString(), (int)value));
            }
        }

        private sealed class ProximitySensorActionRegistry
        {
            public IR.Integration.Util.XmlDictionary<object, string> ActionNameLookup;

            public IR.Integration.Util.XmlDictionary<object, ValueTuple<string, int>> ActionDetailLookup;

            /// <summary>
            /// A description already present makes Dictionary.Add throw, so each action option must
            /// have a distinct description.
            /// </summary>
            internal void RegisterActionName(ProximitySensorActionOptions value)
            {
                ((Dictionary<object, string>)ActionNameLookup).Add(value.GetDescription(), value.GetDescription());
            }

            /// <summary>
            /// Stores the member name and its integer value under the description, matching the
            /// face detail registration.
            /// </summary>
            internal void RegisterActionDetail(ProximitySensorActionOptions value)
            {
                ((Dictionary<object, ValueTuple<string, int>>)ActionDetailLookup).Add(value.GetDescription(), new ValueTuple<string, int>(value.ToString(), (int)value));
            }
        }

        internal sealed partial class DelegateCache
        {
            internal bool IsFaceRuleAllowed(FaceAccessRuleOptions value)
            {
                // Only the description is lowercased before the search, so matching depends on the
                // casing of table entries 94362 and 94393; the option passes only when neither
                // entry is found.
                if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94362)))
                {
                    return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94393));
                }
                return false;
            }

            /// <summary>
            /// Identity projection that returns the option unchanged.
            /// </summary>
            internal FaceAccessRuleOptions SelectFaceRule(FaceAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsFaceRuleNotExcluded(FaceAccessRuleOptions value)
            {
                // Passes every option whose lowercased description lacks entry 94362. Unlike
                // IsFaceRuleAllowed, it does not test entry 94393.
                return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94362));
            }

            internal FaceAccessRuleOptions SelectFaceRuleAlternate(FaceAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsBiometricRuleAllowed(BiometricAccessRuleOptions value)
            {
                // Three exclusions are chained: a description containing 94346, 94355 or 94362
                // returns false, and only one containing none of them returns true.
                if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94346)))
                {
                    if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94355)))
                    {
                        return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94362));
                    }
                }
                return false;
            }

            internal BiometricAccessRuleOptions SelectBiometricRule(BiometricAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsBiometricRuleEnabled(BiometricAccessRuleOptions value)
            {
                // Like IsBiometricRuleAllowed but without the 94355 test, so options whose
                // description contains only that entry pass here.
                if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94346)))
                {
                    return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94362));
                }
                return false;
            }

            internal BiometricAccessRuleOptions SelectBiometricRuleAlternate(BiometricAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsBiometricRuleNotDisabled(BiometricAccessRuleOptions value)
            {
                // Tests only entry 94393, a string that none of the other biometric filters check.
                return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94393));
            }

            internal BiometricAccessRuleOptions SelectBiometricRuleSecond(BiometricAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsBiometricRuleNotExcluded(BiometricAccessRuleOptions value)
            {
                // The narrowest biometric filter: it checks entry 94362 alone.
                return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94362));
            }

            internal BiometricAccessRuleOptions SelectBiometricRuleThird(BiometricAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsCardRuleAllowed(CardAccessRuleOptions value)
            {
                // Same three-entry exclusion as IsBiometricRuleAllowed, applied to card options.
                if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94346)))
                {
                    if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94355)))
                    {
                        return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94362));
                    }
                }
                return false;
            }

            internal CardAccessRuleOptions SelectCardRule(CardAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsCardRuleEnabled(CardAccessRuleOptions value)
            {
                // Drops descriptions containing 94346 or 94362; entry 94355 is not checked.
                if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94346)))
                {
                    return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94362));
                }
                return false;
            }

            internal CardAccessRuleOptions SelectCardRuleAlternate(CardAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsCardRuleNotDisabled(CardAccessRuleOptions value)
            {
                // Drops descriptions containing 94393 or 94362; entry 94346 is not checked here.
                if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94393)))
                {
                    return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94362));
                }
                return false;
            }

            internal CardAccessRuleOptions SelectCardRuleSecond(CardAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsCardRuleNotExcluded(CardAccessRuleOptions value)
            {
                return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94362));
            }

            internal CardAccessRuleOptions SelectCardRuleThird(CardAccessRuleOptions value)
            {
                return value;
            }

            /// <summary>
            /// ID options are tested against 94346 and 94355 only, not against 94362 as the
            /// biometric and card filters are.
            /// </summary>
            internal bool IsIdRuleAllowed(IdAccessRuleOptions value)
            {
                if (!value.GetDescription().ToLower().Contains(StringTable.ReadString(94346)))
                {
                    return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94355));
                }
                return false;
            }

            internal IdAccessRuleOptions SelectIdRule(IdAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsIdRuleNotExcluded(IdAccessRuleOptions value)
            {
                // Tests only entry 94346, unlike the card and biometric NotExcluded filters, which
                // test 94362.
                return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94346));
            }

            internal IdAccessRuleOptions SelectIdRuleAlternate(IdAccessRuleOptions value)
            {
                return value;
            }

            internal bool IsIdRuleNotDisabled(IdAccessRuleOptions value)
            {
                // Passes ID options whose lowercased description lacks entry 94393.
                return !value.GetDescription().ToLower().Contains(StringTable.ReadString(94393));
            }

            internal IdAccessRuleOptions SelectIdRuleSecond(IdAccessRuleOptions value)
            {
                return value;
            }

            internal IdAccessRuleOptions SelectIdRuleThird(IdAccessRuleOptions value)
            {
                return value;
            }

            internal WiegandValuesUIStore ToWiegandUiStore(WiegandValues value)
            {
                // Wraps the values in a new UI store through its constructor.
                return new WiegandValuesUIStore(value);
            }

            internal WiegandValues ToWiegandValues(WiegandValuesUIStore value)
            {
                // Builds a new WiegandValues from the UI store through its constructor.
                return new WiegandValues(value);
            }

            internal bool IsWiegandInputActive(IInputWiegand value)
            {
                // Returns the input's status flag directly.
                return value.WiegandInputStatus;
            }

            internal string GetWiegandValueText(WiegandValues value)
            {
                return value.Name;
            }
        }

        private sealed class WiegandContext
        {
            /// <summary>
            /// Source of the Wiegand input flags read by CreateInputWiegand; it must be assigned
            /// before that call.
            /// </summary>
            public InvixiumDeviceConfigurationData DeviceConfiguration;

            /// <summary>
            /// Supplies the logger and device name used by WiegandLogContext.
            /// </summary>
            public BiometricDeviceConfigurator Mapper;

            /// <summary>
            /// Supplies DevicePropertyIdentifiers for the debug log line.
            /// </summary>
            public InvixiumDeviceSdkConnection Connection;

            internal IInputWiegand CreateInputWiegand(sbyte value)
            {
                // Only facility-code verification, the ID and the input status are set here;
                // ProxCardMode and any other members keep their defaults.
                InputWiegand inputWiegand = new InputWiegand();
                inputWiegand.VerifyFacilityCode = DeviceConfiguration.EnableWiegandInputVerifyFacilityCode;
                inputWiegand.WiegandId = value;
                inputWiegand.WiegandInputStatus = DeviceConfiguration.EnableWiegandInput;
                return inputWiegand;
            }
        }

        private sealed class ConfigurationHolder
        {
            public InvixiumDeviceConfigurationData DeviceConfiguration;

            internal bool MatchesReaderModelKey(WiegandValues value)
            {
                // Ordinal, case-sensitive equality against the identification-success output
                // format, whatever the method name suggests; a null Name equals only a null
                // setting.
                return value.Name == DeviceConfiguration.SelectIdentificationSuccessWiegandOutputCardFormat;
            }

            internal bool MatchesReaderTypeKey(WiegandValues value)
            {
                // Compares against the identification-fail output format.
                return value.Name == DeviceConfiguration.SelectIdentificationFailWiegandOutputCardFormat;
            }

            internal bool MatchesReaderFamilyKey(WiegandValues value)
            {
                // Compares against the verification-success output format.
                return value.Name == DeviceConfiguration.SelectVerificationSuccessWiegandOutputCardFormat;
            }

            internal bool MatchesReaderVariantKey(WiegandValues value)
            {
                // Compares against the verification-fail output format.
                return value.Name == DeviceConfiguration.SelectVerificationFailWiegandOutputCardFormat;
            }
        }

        private sealed class WiegandLogContext
        {
            /// <summary>
            /// Joined with table entry 12881 as the separator for the log message, so an empty list
            /// logs an empty segment.
            /// </summary>
            public List<sbyte> WiegandIds;

            public WiegandContext Context;

            internal void LogWiegandValues(IInputWiegand value)
            {
                // The null-conditional reads let a null input be logged; string.Format renders
                // null arguments as empty text. WiegandId fills two format slots.
                Context.Mapper.logger.Log(global::IR.Logging.LogLevel.Debug, string.Format(StringTable.ReadString(94406), Context.Mapper.deviceName, Context.Connection.DevicePropertyIdentifiers, StringTable.ReadString(56489), string.Join(StringTable.ReadString(12881), (IEnumerable<sbyte>)WiegandIds), value?.WiegandId, value?.WiegandInputStatus, value?.WiegandId, value?.VerifyFacilityCode, value?.ProxCardMode));
            }
        }

        private sealed class WiegandMatcher
        {
            public string ExpectedValue;

            internal bool MatchesExpectedValue(WiegandValues value)
            {
                // Name is trimmed and lowercased with no null check, so value.Name must be
                // non-null.
                string text = value.Name.ToLower().Trim();
                string text2 = ExpectedValue;
                // A null ExpectedValue becomes null, and the non-null text never equals null, so
                // the match fails. For example, " ABC" matches "abc ".
                return text == ((text2 == null) ? null : text2.Trim().ToLower());
            }
        }

        private sealed class CardFormatHolder
        {
            public CardFormatDetails CardFormat;

            internal bool MatchesCardFormat(WiegandValues values)
            {
                string text = values.Name.Trim();
                // A null CardFormat or a null CardFormatDetail yields null, so the comparison
                // below returns false.
                WiegandValues formatValues = (CardFormat == null) ? null : CardFormat.CardFormatDetail;
                // Both sides are trimmed but their case is kept, so "Abc " matches "Abc" but not
                // "abc". A null Name on values throws before this point.
                return text == ((formatValues == null) ? null : formatValues.Name?.Trim());
            }
        }
    }
}
