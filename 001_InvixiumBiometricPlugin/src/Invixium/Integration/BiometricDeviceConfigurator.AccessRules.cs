/*
 * Builds a BiometricConfiguration for one device from four access-rule option tables and the
 * plugin's configuration data, then stores it on the device through the connection and logs the
 * outcome. ApplyAccessRules wraps the configuration in a ConfigurationCapture so that its
 * predicate methods can pick one entry from each rule table. Each picked entry's integer is cast
 * to the matching rule enum, and the remaining settings are copied straight from the
 * configuration. Any exception is logged as a warning and not rethrown, so callers see no failure.
 */
using IR.Integration.Util;
using IR.Logging;
using JalviTix.Business.SDK.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;

namespace Invixium.Integration
{
	internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
	{
		/// <summary>
		/// Protected and virtual, so a derived configurator can override this whole step.
		/// </summary>
		protected virtual void ApplyAccessRules(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, InvixiumBiometricPlugin.InvixiumDeviceConfigurationData deviceConfiguration)
		{
			// The capture carries the device configuration into the MatchesDeviceKey predicates
			// that the Where calls below use.
			BiometricDeviceConfigurator.ConfigurationCapture capture = new BiometricDeviceConfigurator.ConfigurationCapture();
			capture.DeviceConfiguration = deviceConfiguration;
			try
			{
				ValueTuple<string, DeviceGroupCategoryName> valueTuple = connection.DeviceTypeDetails;
				// Only Item2 of the returned tuple is read. Its values pair a string with an int,
				// and only the int becomes the rule.
				ValueTuple<XmlDictionary<object, string>, XmlDictionary<object, ValueTuple<string, int>>> biometricRules = BuildBiometricRules(connection, valueTuple.Item2, logger);
				KeyValuePair<object, ValueTuple<string, int>> biometricRule = biometricRules.Item2
					.Where(capture.MatchesDeviceKey1)
					.Select(DelegateCache.Instance.ReturnPairTwo)
					.FirstOrDefault();
				// If no entry matches, FirstOrDefault returns a default pair whose Value.Item2 is
				// 0, so the rule becomes the enum value 0 and no exception is thrown.
				BiometricAccessRule i = (BiometricAccessRule)biometricRule.Value.Item2;

				// DeviceTypeDetails is read again for each table, and its Item2 category is passed
				// to every builder.
				ValueTuple<string, DeviceGroupCategoryName> valueTuple2 = connection.DeviceTypeDetails;
				ValueTuple<XmlDictionary<object, string>, XmlDictionary<object, ValueTuple<string, int>>> cardRules = BuildCardRules(connection, valueTuple2.Item2, logger);
				KeyValuePair<object, ValueTuple<string, int>> cardRule = cardRules.Item2
					.Where(capture.MatchesDeviceKey2)
					.Select(DelegateCache.Instance.ReturnPairThree)
					.FirstOrDefault();
				CardAccessRule j = (CardAccessRule)cardRule.Value.Item2;

				ValueTuple<string, DeviceGroupCategoryName> valueTuple3 = connection.DeviceTypeDetails;
				ValueTuple<XmlDictionary<object, string>, XmlDictionary<object, ValueTuple<string, int>>> idRules = BuildDeviceData(connection, valueTuple3.Item2, logger);
				KeyValuePair<object, ValueTuple<string, int>> idRule = idRules.Item2
					.Where(capture.MatchesDeviceKey3)
					.Select(DelegateCache.Instance.ReturnPairFour)
					.FirstOrDefault();
				IdAccessRule k = (IdAccessRule)idRule.Value.Item2;

				ValueTuple<string, DeviceGroupCategoryName> valueTuple4 = connection.DeviceTypeDetails;
				// The face table is filtered in place without keeping the builder's result, but it
				// follows the same pick-and-cast pattern as the three tables above.
				KeyValuePair<object, ValueTuple<string, int>> faceRule = BuildFaceAccessRuleOptions(connection, valueTuple4.Item2, logger).Item2
					.Where(capture.MatchesDeviceKey4)
					.Select(DelegateCache.Instance.ReturnPairFive)
					.FirstOrDefault();
				FaceAccessRule l = (FaceAccessRule)faceRule.Value.Item2;

				BiometricConfiguration m = new BiometricConfiguration();
				// This flag is set to true in every case, whatever the configuration holds.
				m.AccessScheduleInDuress = true;
				m.IdAccessRule = k;
				m.BiometricAccessRule = i;
				m.CardAccessRule = j;
				m.FaceAccessRule = l;
				m.EnablePrivateAuthentication = capture.DeviceConfiguration.EnablePrivateAuthentication;
				m.FingerWaitTime = capture.DeviceConfiguration.BiometricWaitTime;
				// A plain cast, so the stored integer is taken as a DeviceMode value without any
				// range check.
				m.DeviceMode = (DeviceMode)capture.DeviceConfiguration.BiometricDeviceMode;
				m.VerifySecurityLevel = capture.DeviceConfiguration.VerifyFingerSecurityLevel;
				m.IdentifySecurityLevel = capture.DeviceConfiguration.IdentifyFingerSecurityLevel;
				m.SpoofLevel = capture.DeviceConfiguration.SpoofLevel;
				m.DisableBiometricVerification = capture.DeviceConfiguration.DisableBiometricVerification;
				m.DisablePinVerification = capture.DeviceConfiguration.DisablePinVerification;
				m.DisableIdentification = capture.DeviceConfiguration.DisableIdentification;
				m.FaceVerificationLevel = capture.DeviceConfiguration.FaceVerificationLevel;
				m.FaceIdentificationLevel = capture.DeviceConfiguration.FaceIdentificationLevel;
				m.FaceAuthenticationMode = capture.DeviceConfiguration.FaceAuthenticationMode;
				LoggingOracle loggingOracle = logger;
				LogLevel info = LogLevel.Info;
				string message = StringTable.ReadString(55579);
				object[] args = new object[4]
				{
					deviceName,
					connection.DevicePropertyIdentifiers,
					StringTable.ReadString(55648),
					m
				};
				// The configuration is logged before the store call, so the log shows what was
				// sent even if storing then throws.
				loggingOracle.Log(info, string.Format(message, args));
				// The result of the store call is only written to the log below and does not
				// change the flow.
				bool flag = connection.StoreBiometricConfiguration(m);
				LoggingOracle loggingOracle2 = logger;
				LogLevel info2 = LogLevel.Info;
				string message2 = StringTable.ReadString(55755);
				object[] args2 = new object[5]
				{
					deviceName,
					connection.DevicePropertyIdentifiers,
					StringTable.ReadString(55648),
					flag,
					m
				};
				loggingOracle2.Log(info2, string.Format(message2, args2));
			}
			catch (Exception ex)
			{
				// Any failure while building or storing, including a failed rule lookup, ends
				// here. It is logged with the exception and the method returns normally.
				LoggingOracle loggingOracle3 = logger;
				LogLevel warn = LogLevel.Warn;
				string message3 = StringTable.ReadString(55470);
				object[] args3 = new object[4]
				{
					deviceName,
					connection.DevicePropertyIdentifiers,
					StringTable.ReadString(55648),
					ex
				};
				loggingOracle3.Log(warn, string.Format(message3, args3));
			}
		}
	}
}
