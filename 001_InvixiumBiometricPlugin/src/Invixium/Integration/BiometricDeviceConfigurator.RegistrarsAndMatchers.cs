/*
 * Provides helpers that translate access rule settings and Wiegand ids for a device configurator,
 * and a factory that picks a device handler by category. Registrar classes fill lookups keyed by
 * each option's description, storing the option's name and number as a tuple. Each matcher class
 * carries one settings object in a public field and exposes predicates over those tuples or keys,
 * shaped for LINQ filters. Name predicates compare a tuple's name with a device value, ignoring
 * case, while key predicates compare the description key exactly with a stored configuration
 * string. A helper's field must be assigned before its methods run.
 */
using IR.Integration.Util;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using JalviTix.Business.SDK.Commands;
using BiometricsSDK = InvixiumBiometricPlugin.Models.BiometricsSDK;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Invixium.Integration
{
  internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
  {
    private sealed partial class BiometricAccessRuleRegistrar
    {
      /// <summary>
      /// Adds one entry keyed by the option's description. Dictionary.Add throws ArgumentException
      /// if the same option is registered twice, so each option can be added only once per lookup.
      /// </summary>
      internal void AddBiometricRule(BiometricAccessRuleOptions option)
      {
        ((Dictionary<object, (string, int)>)BiometricRuleDetailLookup).Add(key: option.GetDescription(), value: (option.ToString(), (int)option));
      }
    }

    private sealed class CardAccessRuleRegistrar
    {
      /// <summary>
      /// Maps each description to itself. AddCardRuleName fills it, so it must be assigned before
      /// that method is called.
      /// </summary>
      public XmlDictionary<object, string> OptionNames;
      /// <summary>
      /// Maps each description to a (name, number) tuple. For example, CardAccessRuleOptions.PIN is
      /// stored as ("PIN", 6) under its description.
      /// </summary>
      public XmlDictionary<object, (string key, int value)> OptionValues;

      internal void AddCardRuleName(CardAccessRuleOptions option)
      {
        ((Dictionary<object, string>)OptionNames).Add(key: option.GetDescription(), value: option.GetDescription());
      }

      internal void AddCardRuleValue(CardAccessRuleOptions option)
      {
        ((Dictionary<object, (string, int)>)OptionValues).Add(key: option.GetDescription(), value: (option.ToString(), (int)option));
      }
    }

    /// <summary>
    /// Holds the same pair of maps and add methods as the card registrar, but for ID rules. Adding
    /// one option twice to either map throws.
    /// </summary>
    private sealed class DeviceDataSet
    {
      public XmlDictionary<object, string> OptionNames;
      public XmlDictionary<object, (string key, int value)> OptionValues;

      internal void AddIdRuleName(IdAccessRuleOptions option)
      {
        ((Dictionary<object, string>)OptionNames).Add(key: option.GetDescription(), value: option.GetDescription());
      }

      internal void AddIdRuleValue(IdAccessRuleOptions option)
      {
        ((Dictionary<object, (string, int)>)OptionValues).Add(key: option.GetDescription(), value: (option.ToString(), (int)option));
      }
    }

    /// <summary>
    /// Holds one device's input and output Wiegand settings, so that incoming WiegandValues can be
    /// tested against them.
    /// </summary>
    private sealed class WiegandState
    {
      public BiometricsSDK.InputWiegandConfiguration InputConfiguration;
      public BiometricsSDK.OutputWiegand OutputConfiguration;

      /// <summary>
      /// Returns true when any enabled input Wiegand has the given Id. Count walks every element
      /// and does not stop at the first match.
      /// </summary>
      internal bool HasInputWiegand(BiometricsSDK.WiegandValues wiegandValues)
      {
        // The matcher carries the Id to compare, because the predicate passed to Where receives
        // only the Wiegand being tested.
        BiometricDeviceConfigurator.WiegandInputMatcher matcher = new BiometricDeviceConfigurator.WiegandInputMatcher();
        matcher.WiegandValue = wiegandValues;
        
        IEnumerable<IInputWiegand> matches = System.Linq.Enumerable.Where<IInputWiegand>((IEnumerable<IInputWiegand>)InputConfiguration.InputWiegands, predicate: new Func<IInputWiegand, bool>(matcher.IsMatchingWiegandInput));
        if (matches != null)
        {
          bool hasMatch = System.Linq.Enumerable.Count<IInputWiegand>(matches) > 0;
          return hasMatch;
        }

        return false;
      }

      /// <summary>
      /// Each of the four variants compares the Id with one output slot, in this order:
      /// identification pass, identification fail, verification pass and verification fail.
      /// </summary>
      internal bool MatchesOutputWiegandVariant1(BiometricsSDK.WiegandValues wiegandValues)
      {
        return wiegandValues.Id == OutputConfiguration.IdentificationPassId;
      }

      internal bool MatchesOutputWiegandVariant2(BiometricsSDK.WiegandValues wiegandValues)
      {
        return wiegandValues.Id == OutputConfiguration.IdentificationFailId;
      }

      internal bool MatchesOutputWiegandVariant3(BiometricsSDK.WiegandValues wiegandValues)
      {
        return wiegandValues.Id == OutputConfiguration.VerificationPassId;
      }

      internal bool MatchesOutputWiegandVariant4(BiometricsSDK.WiegandValues wiegandValues)
      {
        return wiegandValues.Id == OutputConfiguration.VerificationFailId;
      }
    }

    private sealed class WiegandInputMatcher
    {
      public BiometricsSDK.WiegandValues WiegandValue;

      /// <summary>
      /// A Wiegand whose WiegandInputStatus is false never matches, even when its WiegandId equals
      /// the Id.
      /// </summary>
      internal bool IsMatchingWiegandInput(IInputWiegand wiegand)
      {
        if (wiegand.WiegandInputStatus)
        {
          return wiegand.WiegandId == WiegandValue.Id;
        }

        return false;
      }
    }

    private sealed class SensorSettingHolder
    {
      public BiometricsSDK.SensorSetting Sensor;

      /// <summary>
      /// Matches on the stored name (Item1), not on the dictionary key. Lowercasing both sides lets
      /// "BIO_BYPASS" match a value whose ToString gives "bio_bypass".
      /// </summary>
      internal bool MatchesSensorName(KeyValuePair<object, (string name, int value)> entry)
      {
        (string, int) value = entry.Value;
        return value.Item1.ToString().ToLower() == Sensor.ProximitySensorEventAction.ToString().ToLower();
      }
    }

    /// <summary>
    /// Provides four predicates, one for each rule on the configuration: biometric, card, ID and
    /// face. Each one compares an entry's name with the text of that rule, ignoring case.
    /// </summary>
    private sealed class BiometricConfigurationMatcher
    {
      public BiometricsSDK.BiometricConfiguration Configuration;

      internal bool MatchesConfigurationName1(KeyValuePair<object, (string name, int value)> entry)
      {
        return entry.Value.Item1.ToString().ToLower() == Configuration.BiometricAccessRule.ToString().ToLower();
      }

      internal bool MatchesConfigurationName2(KeyValuePair<object, (string name, int value)> entry)
      {
        return entry.Value.Item1.ToString().ToLower() == Configuration.CardAccessRule.ToString().ToLower();
      }

      internal bool MatchesConfigurationName3(KeyValuePair<object, (string name, int value)> entry)
      {
        (string, int) value = entry.Value;
        return value.Item1.ToString().ToLower() == Configuration.IdAccessRule.ToString().ToLower();
      }

      internal bool MatchesConfigurationName4(KeyValuePair<object, (string name, int value)> entry)
      {
        return entry.Value.Item1.ToString().ToLower() == Configuration.FaceAccessRule.ToString().ToLower();
      }
    }

    private sealed class ConfigurationContext
    {
      public InvixiumDeviceConfigurationData DeviceConfiguration;

      /// <summary>
      /// Unlike the name predicates, this compares the dictionary key (the option description) with
      /// the stored string, exactly and case-sensitively.
      /// </summary>
      internal bool MatchesConfigurationKey(KeyValuePair<object, (string name, int value)> entry)
      {
        return entry.Key.ToString() == DeviceConfiguration.ProximitySensorEventAction;
      }
    }

    private sealed class ConfigurationCapture
    {
      public InvixiumDeviceConfigurationData DeviceConfiguration;

      /// <summary>
      /// These four key predicates mirror the four name predicates above: finger biometric, card,
      /// ID and face rules, each looked up by its description key.
      /// </summary>
      internal bool MatchesDeviceKey1(KeyValuePair<object, (string name, int value)> entry)
      {
        return entry.Key.ToString() == DeviceConfiguration.FingerBiometricAccessRule;
      }

      internal bool MatchesDeviceKey2(KeyValuePair<object, (string name, int value)> entry)
      {
        return entry.Key.ToString() == DeviceConfiguration.CardAccessRule;
      }

      internal bool MatchesDeviceKey3(KeyValuePair<object, (string name, int value)> entry)
      {
        return entry.Key.ToString() == DeviceConfiguration.IdAccessRule;
      }

      internal bool MatchesDeviceKey4(KeyValuePair<object, (string name, int value)> entry)
      {
        return entry.Key.ToString() == DeviceConfiguration.FaceAccessRule;
      }
    }
  }

  internal class DeviceGroupHandlerFactory
  {
    public DeviceGroupHandlerFactory()
    {
    }

    /// <summary>
    /// Returns a new handler on each call, each built with the logger. Any category not listed
    /// returns null, so callers must check the result.
    /// </summary>
    public static IDeviceConfigurator CreateHandler(LoggingOracle logger, DeviceGroupCategoryName category)
    {
      IDeviceConfigurator handler;
      switch (category)
      {
        case DeviceGroupCategoryName.Mycro:
          handler = new DeviceSynchronizer(logger);
          break;
        case DeviceGroupCategoryName.Touch3:
          handler = new DeviceAccessSynchronizer(logger);
          break;
        case DeviceGroupCategoryName.Rosto:
          handler = new DeviceSystemSync(logger);
          break;
        case DeviceGroupCategoryName.TFace:
          handler = new BasicSystemDataExporter(logger);
          break;
        // Titan and TitanV share one handler type.
        case DeviceGroupCategoryName.Titan:
        case DeviceGroupCategoryName.TitanV:
          handler = new SystemDataExporter(logger);
          break;
        default:
          handler = null;
          break;
      }
      return handler;
    }
  }
}
