/*
 * Builds two lookups for one device category, one for biometric access rules and one for card
 * access rules: option labels, and (string, int) details keyed by option. Each builder lists every
 * value of its option enum and keeps and projects values through a delegate pair from
 * DelegateCache.Instance, chosen by category. It then runs the resulting list through a registrar
 * twice, first for names and then for details. An exception is logged with the connection's
 * address and device type details, and two new empty lookups are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IR.Integration.Util;
using IR.Logging;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Builds the biometric access rule labels and values that apply to the given device category.
        /// </summary>
        protected (XmlDictionary<object, string>, XmlDictionary<object, (string, int)>) BuildBiometricRules(InvixiumDeviceSdkConnection connection, DeviceGroupCategoryName category, LoggingOracle logger)
        {
            try
            {
                // The registrar's two lookups are set to new dictionaries before any registration,
                // so every call fills its own lookups, and these are the ones returned on success.
                var registrar = new BiometricAccessRuleRegistrar();
                registrar.BiometricRuleNameLookup = new XmlDictionary<object, string>();
                registrar.BiometricRuleDetailLookup = new XmlDictionary<object, (string, int)>();

                List<BiometricAccessRuleOptions> options;
                // The category picks the filter and projection pair. Titan and TFace share one
                // branch, so they get identical results.
                if (category == DeviceGroupCategoryName.Mycro)
                {
                    // AllOptions yields the nine values None (0) through Inhibited (8). The Where
                    // delegate keeps only the options it accepts for Mycro, and Select maps each
                    // kept value to the option placed in the list.
                    options = AllOptions<BiometricAccessRuleOptions>()
                        .Where(DelegateCache.Instance.IsBiometricRuleAllowed)
                        .Select(DelegateCache.Instance.SelectBiometricRule)
                        .ToList();
                }
                else if (category == DeviceGroupCategoryName.Touch3)
                {
                    options = AllOptions<BiometricAccessRuleOptions>()
                        .Where(DelegateCache.Instance.IsBiometricRuleEnabled)
                        .Select(DelegateCache.Instance.SelectBiometricRuleAlternate)
                        .ToList();
                }
                else if (category == DeviceGroupCategoryName.Rosto)
                {
                    options = AllOptions<BiometricAccessRuleOptions>()
                        .Where(DelegateCache.Instance.IsBiometricRuleNotDisabled)
                        .Select(DelegateCache.Instance.SelectBiometricRuleSecond)
                        .ToList();
                }
                else if (category == DeviceGroupCategoryName.Titan || category == DeviceGroupCategoryName.TFace)
                {
                    options = AllOptions<BiometricAccessRuleOptions>()
                        .Where(DelegateCache.Instance.IsBiometricRuleNotExcluded)
                        .Select(DelegateCache.Instance.SelectBiometricRuleThird)
                        .ToList();
                }
                else
                {
                    // Categories other than Mycro, Touch3, Rosto, Titan and TFace get no
                    // options, so both returned lookups stay empty rather than the call failing.
                    options = new List<BiometricAccessRuleOptions>();
                }

                // Names are registered for the whole list before any details are added, and both
                // passes read the same filtered list.
                options?.ForEach(registrar.RegisterBiometricRuleName);
                options?.ForEach(registrar.AddBiometricRule);
                return (registrar.BiometricRuleNameLookup, registrar.BiometricRuleDetailLookup);
            }
            catch (Exception ex)
            {
                // Besides the exception, the message carries the device name, property
                // identifiers, address and both parts of DeviceTypeDetails. The fourth argument is
                // the only one that differs from the card builder's message.
                logger.Log(LogLevel.Error, string.Format(
                    StringTable.ReadString(58539),
                    deviceName,
                    connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(59771),
                    connection.DeviceIpAddress,
                    connection.DeviceTypeDetails.Item2,
                    connection.DeviceTypeDetails.Item1,
                    ex));
            }
            // Reached only after a caught exception, so a failed build gives the caller empty
            // lookups instead of an exception.
            return (new XmlDictionary<object, string>(), new XmlDictionary<object, (string, int)>());
        }

        /// <summary>
        /// Builds the card access rule labels and values that apply to the given device category.
        /// </summary>
        protected (XmlDictionary<object, string>, XmlDictionary<object, (string, int)>) BuildCardRules(InvixiumDeviceSdkConnection connection, DeviceGroupCategoryName category, LoggingOracle logger)
        {
            try
            {
                var registrar = new CardAccessRuleRegistrar();
                registrar.OptionNames = new XmlDictionary<object, string>();
                registrar.OptionValues = new XmlDictionary<object, (string, int)>();

                // Starting from an empty list means a category that matches no branch below leaves
                // both lookups empty. This has the same effect as the explicit else branch in the
                // biometric builder.
                List<CardAccessRuleOptions> options = new List<CardAccessRuleOptions>();
                if (category == DeviceGroupCategoryName.Mycro)
                {
                    options = AllOptions<CardAccessRuleOptions>()
                        .Where(DelegateCache.Instance.IsCardRuleAllowed)
                        .Select(DelegateCache.Instance.SelectCardRule)
                        .ToList();
                }
                else if (category == DeviceGroupCategoryName.Touch3)
                {
                    // Touch3 uses its own card filter and projection pair, which is separate from
                    // the Touch3 pair used for biometric rules.
                    options = AllOptions<CardAccessRuleOptions>()
                        .Where(DelegateCache.Instance.IsCardRuleEnabled)
                        .Select(DelegateCache.Instance.SelectCardRuleAlternate)
                        .ToList();
                }
                else if (category == DeviceGroupCategoryName.Rosto)
                {
                    options = AllOptions<CardAccessRuleOptions>()
                        .Where(DelegateCache.Instance.IsCardRuleNotDisabled)
                        .Select(DelegateCache.Instance.SelectCardRuleSecond)
                        .ToList();
                }
                else if (category == DeviceGroupCategoryName.Titan || category == DeviceGroupCategoryName.TFace)
                {
                    options = AllOptions<CardAccessRuleOptions>()
                        .Where(DelegateCache.Instance.IsCardRuleNotExcluded)
                        .Select(DelegateCache.Instance.SelectCardRuleThird)
                        .ToList();
                }

                // As with the biometric rules, every name is added before any value, and both
                // passes use the same list.
                options?.ForEach(registrar.AddCardRuleName);
                options?.ForEach(registrar.AddCardRuleValue);
                return (registrar.OptionNames, registrar.OptionValues);
            }
            catch (Exception ex)
            {
                // The message has the same layout as the biometric builder's failure message, with
                // a different string table entry in the fourth position.
                logger.Log(LogLevel.Error, string.Format(
                    StringTable.ReadString(58539),
                    deviceName,
                    connection.DevicePropertyIdentifiers,
                    StringTable.ReadString(59884),
                    connection.DeviceIpAddress,
                    connection.DeviceTypeDetails.Item2,
                    connection.DeviceTypeDetails.Item1,
                    ex));
            }
            return (new XmlDictionary<object, string>(), new XmlDictionary<object, (string, int)>());
        }

        /// <summary>
        /// Enum.GetValues returns the declared values sorted by underlying value, so the builders
        /// see options in ascending numeric order. A non-enum TOption makes GetValues throw
        /// ArgumentException, which the callers' catch blocks turn into empty lookups.
        /// </summary>
        private static List<TOption> AllOptions<TOption>()
        {
            return Enum.GetValues(typeof(TOption)).Cast<TOption>().ToList();
        }
    }
}
