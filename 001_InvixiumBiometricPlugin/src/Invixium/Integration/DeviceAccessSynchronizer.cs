using System;
using System.Linq;
using IR.Integration.Util;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using JalviTix.Business.SDK.Data;
using IR.Util;

namespace Invixium.Integration
{
    class DeviceAccessSynchronizer : BiometricDeviceConfigurator , IDeviceConfigurator
    {

		// oracle instance
		LoggingOracle loggingOracle;
		// constructor
		public DeviceAccessSynchronizer(LoggingOracle oracle) : base(oracle, StringTable.ReadString(66916))
		{
			loggingOracle = oracle;
		}

        private static readonly string ComponentName = StringTable.ReadString(66916);
        protected override void ApplyAccessRules(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData settings)
        {
            try
            {
                // Each rule is taken from the first group whose key text equals the token from
                // settings. When nothing matches, FirstOrDefault yields a default pair, and
                // reading .Value.Item2 from it throws, so no configuration is pushed for this
                // reader.
                BiometricAccessRule biometricRule = (BiometricAccessRule)BuildBiometricRules(connection, InstanceHolder1262.Invoke(connection).Item2, loggingOracle).Item2.Where(entry => entry.Key.ToString() == GroupToken.Invoke(settings)).Select(item => item).FirstOrDefault().Value.Item2;
                // Card rules are matched the same way as biometric rules. Here the key is compared
                // with the check token from settings rather than the group token.
                CardAccessRule cardRule = (CardAccessRule)BuildCardRules(connection, InstanceHolder1262.Invoke(connection).Item2, loggingOracle ).Item2.Where(entry => entry.Key.ToString() == CheckToken.Invoke(settings)).Select(item => item).FirstOrDefault().Value.Item2;
                // ID rules are taken from BuildDeviceData and matched on the CableSpool token. Any
                // miss ends the method in the catch block below.
                IdAccessRule idRule = (IdAccessRule)BuildDeviceData(connection, InstanceHolder1262.Invoke(connection).Item2, loggingOracle).Item2.Where(entry => entry.Key.ToString() == CableSpool.Invoke(settings)).Select(item => item).FirstOrDefault().Value.Item2;
                // The configuration starts empty. The three rules are attached first, then each
                // value from settings is copied onto it one by one.
                BiometricConfiguration configuration = Sentinel101.Create();
                Holder14.Invoke(configuration, true);
                SingletonHolder074.Invoke(configuration, idRule);
                BorateSpool.Invoke(configuration, biometricRule);
                InstanceHolder1022.Invoke(configuration, cardRule);
                PalmToken.Invoke(configuration, SingletonHolder052.Invoke(settings));
                InstanceHolder0682.Invoke(configuration, SelfInstanceHolder094.Invoke(settings));
                Sentinel131.Invoke(configuration, Holder102.Invoke(settings));
                SelfInstanceHolder132.Invoke(configuration, Sentinel52.Invoke(settings));
                InstanceHolder113.Invoke(configuration, Sentinel202.Invoke(settings));
                AnnealerDock.Invoke(configuration, InstanceHolder0332.Invoke(settings));
                SelfInstanceHolder060.Invoke(configuration, InstanceHolder023.Invoke(settings));
                Sentinel042.Invoke(configuration, SelfInstanceHolder123.Invoke(settings));
                // This is the same instance as configuration, so both log lines show every value
                // set above.
                BiometricConfiguration appliedConfiguration = configuration;
                InstanceHolder0402.Write(loggingOracle, IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(66682), (object)ComponentName, (object)StringTable.ReadString(55648), (object)appliedConfiguration));
                // The result of the push is only logged. The caller is never told, and a false
                // result does not raise an exception.
                bool applied = InstanceHolder1182.Invoke(connection, appliedConfiguration);
                InstanceHolder0402.Write(loggingOracle, IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(66741), new object[] { ComponentName, StringTable.ReadString(55648), applied, appliedConfiguration}));

            }

            catch (Exception exception)
            {
                // Every failure in this method, from the rule lookups to the push, is logged as an
                // error and swallowed. The caller therefore carries on with the remaining
                // configuration steps.
                InstanceHolder0402.Write(loggingOracle, IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(39833), (object)ComponentName, (object)StringTable.ReadString(55648), (object)exception));
            }
        }



        /// <summary>
        /// The steps run in this fixed order. ApplyAccessRules swallows its own errors, so a failed
        /// rule push does not stop the barcode, read and reset steps.
        /// </summary>
        public void ApplyConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData settings)
        {
            ApplyDeviceConfiguration(connection, settings, false);
            ApplyCameraSettings(connection, settings);
            ApplyAccessRules(connection, settings);
            ApplyBarcodeSettings(connection, settings);
            ReadDeviceConfiguration(connection, settings);
            ResetDeviceConfiguration(connection, settings);
        }


        public string ReadSystemInfo(InvixiumDeviceSdkConnection connection,InvixiumSystemData systemData)
        {
            // The log entry is written before the try block. The attempt is therefore recorded
            // even if reading fails.
            InstanceHolder0402.Write(loggingOracle, IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(66345), new object[] { ComponentName, StringTable.ReadString(66446), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1 }));
            try
            {
                // Each line copies one value read through Sentinel21 from the connection into the
                // object that Holder94 returns from systemData.
                SharedInstanceHolder36.Invoke(Holder94.Invoke(systemData), InstanceHolder1112.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder1192.Invoke(Holder94.Invoke(systemData), Sanbornite.Invoke(Sentinel21.Invoke(connection)));
                Holder50.Invoke(Holder94.Invoke(systemData), Sentinel130.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder086.Invoke(Holder94.Invoke(systemData), SelfInstanceHolder087.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder0792.Invoke(Holder94.Invoke(systemData), Holder40.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder0272.Invoke(Holder94.Invoke(systemData), InstanceHolder117.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder0262.Invoke(Holder94.Invoke(systemData), SingletonHolder092.Invoke(Sentinel21.Invoke(connection)));
                BasaltTrough.Invoke(Holder94.Invoke(systemData), SingletonHolder046.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder082.Invoke(Holder94.Invoke(systemData), SelfInstanceHolder043.GetDeviceType(Sentinel21.Invoke(connection)));
                Sentinel73.Invoke(Holder94.Invoke(systemData), XanthiteSpar.Invoke(Sentinel21.Invoke(connection)));
                LeucositeStud.Invoke(Holder94.Invoke(systemData), InstanceHolder019.Invoke(Sentinel21.Invoke(connection)));
                SharedInstanceHolder15.Invoke(Holder94.Invoke(systemData), SelfInstanceHolder007.Invoke(connection));

                // These steps run in order on the filled systemData before it is serialized. A
                // failure in any step skips the steps after it.
                ApplySystemData(systemData, connection);
                ValidateSystemData(systemData, connection);
                ResetSystemData(systemData, connection);
                SaveSystemData(systemData, connection);
                PushSystemData(systemData, connection);
                SyncSystemData(systemData, connection);

                // The return value is systemData serialized after every step above has run on it.
                string serialized = SerializeHelper.SerializeItem<InvixiumSystemData>(systemData);

                return serialized;
            }
            catch (Exception exception)
            {
                InstanceHolder0402.Write(loggingOracle, IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(66509), new object[] { ComponentName, StringTable.ReadString(66446), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1, exception}));
                // "throw exception" resets the stack trace to this line. The error is logged with
                // the device address first, then passed on to the caller.
                throw exception;
            }
        }
    }
}
