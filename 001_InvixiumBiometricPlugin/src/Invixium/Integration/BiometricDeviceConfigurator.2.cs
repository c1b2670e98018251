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
		/// Reads the current access rules for each credential type, copies the matching one into a
		/// new configuration, sends it to the terminal and logs it before and after. Any exception
		/// is caught and logged as a warning, so a failed push never reaches the caller.
		/// </summary>
		protected virtual void ApplyAccessRules(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, InvixiumBiometricPlugin.InvixiumDeviceConfigurationData deviceConfiguration)
		{
			BiometricDeviceConfigurator.ConfigurationCapture capture = new BiometricDeviceConfigurator.ConfigurationCapture();
			capture.DeviceConfiguration = deviceConfiguration;
			try
			{
				ValueTuple<string, DeviceGroupCategoryName> valueTuple = InstanceHolder1262.Invoke(connection);
				ValueTuple<XmlDictionary<object, string>, XmlDictionary<object, ValueTuple<string, int>>> biometricRules = BuildBiometricRules(connection, valueTuple.Item2, logger);
				KeyValuePair<object, ValueTuple<string, int>> biometricRule = biometricRules.Item2
					.Where(capture.MatchesDeviceKey1)
					.Select(DelegateCache.Instance.ReturnPairTwo)
					.FirstOrDefault();
				// If no rule matches, FirstOrDefault returns a default pair whose Value is null,
				// so reading Item2 here throws and the whole push is logged as a warning instead.
				BiometricAccessRule i = (BiometricAccessRule)biometricRule.Value.Item2;

				// The connection is read again for each rule type; each lookup uses its own
				// result.
				ValueTuple<string, DeviceGroupCategoryName> valueTuple2 = InstanceHolder1262.Invoke(connection);
				ValueTuple<XmlDictionary<object, string>, XmlDictionary<object, ValueTuple<string, int>>> cardRules = BuildCardRules(connection, valueTuple2.Item2, logger);
				KeyValuePair<object, ValueTuple<string, int>> cardRule = cardRules.Item2
					.Where(capture.MatchesDeviceKey2)
					.Select(DelegateCache.Instance.ReturnPairThree)
					.FirstOrDefault();
				CardAccessRule j = (CardAccessRule)cardRule.Value.Item2;

				ValueTuple<string, DeviceGroupCategoryName> valueTuple3 = InstanceHolder1262.Invoke(connection);
				ValueTuple<XmlDictionary<object, string>, XmlDictionary<object, ValueTuple<string, int>>> idRules = BuildDeviceData(connection, valueTuple3.Item2, logger);
				KeyValuePair<object, ValueTuple<string, int>> idRule = idRules.Item2
					.Where(capture.MatchesDeviceKey3)
					.Select(DelegateCache.Instance.ReturnPairFour)
					.FirstOrDefault();
				IdAccessRule k = (IdAccessRule)idRule.Value.Item2;

				ValueTuple<string, DeviceGroupCategoryName> valueTuple4 = InstanceHolder1262.Invoke(connection);
				KeyValuePair<object, ValueTuple<string, int>> faceRule = BuildFaceAccessRuleOptions(connection, valueTuple4.Item2, logger).Item2
					.Where(capture.MatchesDeviceKey4)
					.Select(DelegateCache.Instance.ReturnPairFive)
					.FirstOrDefault();
				FaceAccessRule l = (FaceAccessRule)faceRule.Value.Item2;

				// Every setter below writes into the same configuration object, so all four rules
				// and the device settings are in place before it is logged or sent.
				BiometricConfiguration m = Sentinel101.Create();
				Holder14.Invoke(m, true);
				SingletonHolder074.Invoke(m, k);
				BorateSpool.Invoke(m, i);
				InstanceHolder1022.Invoke(m, j);
				InstanceHolder1132.Invoke(m, l);
				// The remaining settings come from the stored device configuration, not from the
				// terminal's rule lists.
				PalmToken.Invoke(m, SingletonHolder052.Invoke(capture.DeviceConfiguration));
				InstanceHolder0682.Invoke(m, SelfInstanceHolder094.Invoke(capture.DeviceConfiguration));
				Sentinel131.Invoke(m, Holder102.Invoke(capture.DeviceConfiguration));
				SelfInstanceHolder132.Invoke(m, Sentinel52.Invoke(capture.DeviceConfiguration));
				InstanceHolder113.Invoke(m, Sentinel202.Invoke(capture.DeviceConfiguration));
				LindenPort.Invoke(m, Holder06.Invoke(capture.DeviceConfiguration));
				AnnealerDock.Invoke(m, InstanceHolder0332.Invoke(capture.DeviceConfiguration));
				SelfInstanceHolder060.Invoke(m, InstanceHolder023.Invoke(capture.DeviceConfiguration));
				Sentinel042.Invoke(m, SelfInstanceHolder123.Invoke(capture.DeviceConfiguration));
				ShadowToken.Invoke(m, InstanceHolder0822.Invoke(capture.DeviceConfiguration));
				SharedInstanceHolder19.Invoke(m, Sentinel36.Invoke(capture.DeviceConfiguration));
				SelfInstanceHolder003.Invoke(m, IconBuffer.Invoke(capture.DeviceConfiguration));
				LoggingOracle loggingOracle = logger;
				LogLevel info = LogLevel.Info;
				string message = StringTable.ReadString(55579);
				object[] args = new object[4]
				{
					deviceName,
					Sentinel21.Invoke(connection),
					StringTable.ReadString(55648),
					m
				};
				// The configuration is logged before sending, so the log shows what was attempted
				// even if the send throws.
				InstanceHolder0402.Write(loggingOracle, info, string.Format(message, args));
				// The send's result is only logged; a false result does not raise an error or
				// change what the method does.
				bool flag = InstanceHolder1182.Invoke(connection, m);
				LoggingOracle loggingOracle2 = logger;
				LogLevel info2 = LogLevel.Info;
				string message2 = StringTable.ReadString(55755);
				object[] args2 = new object[5]
				{
					deviceName,
					Sentinel21.Invoke(connection),
					StringTable.ReadString(55648),
					flag,
					m
				};
				InstanceHolder0402.Write(loggingOracle2, info2, string.Format(message2, args2));
			}
			catch (Exception ex)
			{
				LoggingOracle loggingOracle3 = logger;
				LogLevel warn = LogLevel.Warn;
				string message3 = StringTable.ReadString(55470);
				object[] args3 = new object[4]
				{
					deviceName,
					Sentinel21.Invoke(connection),
					StringTable.ReadString(55648),
					ex
				};
				InstanceHolder0402.Write(loggingOracle3, warn, string.Format(message3, args3));
			}
		}
	}
}
