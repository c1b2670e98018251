using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;
using IR.Logging;
using IR.Util;
using JalviTix.Business.SDK.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Invixium.Integration
{
    internal class DeviceSynchronizer : BiometricDeviceConfigurator, IDeviceConfigurator
    {
        private LoggingOracle logger;
        public DeviceSynchronizer(LoggingOracle logger) : base(logger, StringTable.ReadString(66883))
        {
            this.logger = logger;
        }
        private static string componentName = StringTable.ReadString(66883);
        public void ApplyConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData)
        {
            // Order matters: rules are pushed first, then the device configuration is read back,
            // then reset.
            ApplyAccessRules(connection, configurationData);
            ReadDeviceConfiguration(connection, configurationData);
            ResetDeviceConfiguration(connection, configurationData);
        }
        protected override void ApplyAccessRules(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData)
        {
            // Any failure while building or sending the configuration is logged at error level and
            // swallowed, so callers of ApplyConfiguration continue to the read and reset steps.
            try
            {
                // Rule tables are rebuilt from the connection on every call; only the dictionary
                // in Item2 of the result is used.
                XmlDictionary<object, ValueTuple<string, int>> biometricRules = BuildBiometricRules(connection, InstanceHolder1262.Get(connection).Item2, this.logger).Item2;
                // Rules are matched by comparing the key's string form with the configured token,
                // so the comparison is exact and case-sensitive; the first match wins if keys
                // repeat.
                KeyValuePair<object, ValueTuple<string, int>> biometricRule = biometricRules.Where<KeyValuePair<object, ValueTuple<string, int>>>(delegate (KeyValuePair<object, ValueTuple<string, int>> rule)
                {
                    return rule.Key.ToString() == GroupToken.Get(configurationData);
                }).Select(delegate (KeyValuePair<object, ValueTuple<string, int>> rule)
                {
                    return rule;
                }).FirstOrDefault();
                // If no biometric rule's key matches the group token, FirstOrDefault yields a
                // default pair whose tuple Item2 is 0, so the cast produces rule value 0 rather
                // than failing.
                BiometricAccessRule biometricAccessRule = (BiometricAccessRule)biometricRule.Value.Item2;
                XmlDictionary<object, ValueTuple<string, int>> cardRules = BuildCardRules(connection, InstanceHolder1262.Get(connection).Item2, this.logger).Item2;
                KeyValuePair<object, ValueTuple<string, int>> cardRule = cardRules.Where<KeyValuePair<object, ValueTuple<string, int>>>(delegate (KeyValuePair<object, ValueTuple<string, int>> rule)
                {
                    return rule.Key.ToString() == CheckToken.Get(configurationData);
                }).Select(delegate (KeyValuePair<object, ValueTuple<string, int>> rule)
                {
                    return rule;
                }).FirstOrDefault();
                // Same default rule: an unmatched check token gives card rule value 0 instead of
                // an exception.
                CardAccessRule cardAccessRule = (CardAccessRule)cardRule.Value.Item2;
                BiometricConfiguration biometricConfiguration = Sentinel101.Create();
                Holder14.Set(biometricConfiguration, true);
                BorateSpool.Set(biometricConfiguration, biometricAccessRule);
                InstanceHolder1022.Set(biometricConfiguration, cardAccessRule);
                PalmToken.Set(biometricConfiguration, SingletonHolder052.Get(configurationData));
                InstanceHolder0682.Set(biometricConfiguration, SelfInstanceHolder094.Get(configurationData));
                Sentinel131.Set(biometricConfiguration, Holder102.Get(configurationData));
                SelfInstanceHolder132.Set(biometricConfiguration, Sentinel52.Get(configurationData));
                InstanceHolder113.Set(biometricConfiguration, Sentinel202.Get(configurationData));
                AnnealerDock.Set(biometricConfiguration, InstanceHolder0332.Get(configurationData));
                SelfInstanceHolder060.Set(biometricConfiguration, InstanceHolder023.Get(configurationData));
                InstanceHolder0402.Write(this.logger, LogLevel.Info, string.Format(StringTable.ReadString(66682), componentName, StringTable.ReadString(55648), biometricConfiguration));
                // The send result is only logged, not returned, so a rejected configuration does
                // not stop the following steps.
                bool sent = InstanceHolder1182.Send(connection, biometricConfiguration);
                InstanceHolder0402.Write(this.logger, LogLevel.Info, string.Format(StringTable.ReadString(66741), componentName, StringTable.ReadString(55648), sent, biometricConfiguration));
            }
            catch (Exception ex)
            {
                InstanceHolder0402.Write(this.logger, LogLevel.Error, string.Format(StringTable.ReadString(39833), componentName, StringTable.ReadString(55648), ex));
            }
        }
        public string ReadSystemInfo(InvixiumDeviceSdkConnection connection, InvixiumSystemData systemData)
        {
            // Logs the device address and both connection identifiers before any device access, so
            // a failed read can be traced to its reader.
            InstanceHolder0402.Write(this.logger, LogLevel.Info, string.Format(StringTable.ReadString(66345), componentName, StringTable.ReadString(66446), connection.DeviceIpAddress, InstanceHolder1262.Get(connection).Item2, InstanceHolder1262.Get(connection).Item1));
            try
            {
                // Each field is copied from the same device info object on the connection into the
                // system section of systemData; a null there makes the whole read fail.
                SharedInstanceHolder36.Set(Holder94.Get(systemData), InstanceHolder1112.Get(Sentinel21.Get(connection)));
                InstanceHolder1192.Set(Holder94.Get(systemData), Sanbornite.Get(Sentinel21.Get(connection)));
                Holder50.Set(Holder94.Get(systemData), Sentinel130.Get(Sentinel21.Get(connection)));
                InstanceHolder086.Set(Holder94.Get(systemData), SelfInstanceHolder087.Get(Sentinel21.Get(connection)));
                InstanceHolder0792.Set(Holder94.Get(systemData), Holder40.Get(Sentinel21.Get(connection)));
                InstanceHolder0272.Set(Holder94.Get(systemData), InstanceHolder117.Get(Sentinel21.Get(connection)));
                InstanceHolder0262.Set(Holder94.Get(systemData), SingletonHolder092.Get(Sentinel21.Get(connection)));
                BasaltTrough.Set(Holder94.Get(systemData), SingletonHolder046.Get(Sentinel21.Get(connection)));
                Sentinel93.Set(Holder94.Get(systemData), PectolitePin.Get(Sentinel21.Get(connection)));
                InstanceHolder082.Set(Holder94.Get(systemData), SelfInstanceHolder043.GetDeviceType(Sentinel21.Get(connection)));
                Sentinel73.Set(Holder94.Get(systemData), XanthiteSpar.Get(Sentinel21.Get(connection)));
                LeucositeStud.Set(Holder94.Get(systemData), InstanceHolder019.Get(Sentinel21.Get(connection)));
                SharedInstanceHolder15.Set(Holder94.Get(systemData), SelfInstanceHolder007.Get(connection));
                // Reset, push and sync run after all fields are filled, so they see the freshly
                // read values.
                ResetSystemData(systemData, connection);
                PushSystemData(systemData, connection);
                SyncSystemData(systemData, connection);
                // Returns the updated systemData serialized, so the caller gets both the mutated
                // object and its text form.
                return SerializeHelper.SerializeItem<InvixiumSystemData>(systemData);
            }
            catch (Exception ex)
            {
                InstanceHolder0402.Write(this.logger, LogLevel.Error, string.Format(StringTable.ReadString(66509), componentName, StringTable.ReadString(66446), connection.DeviceIpAddress, InstanceHolder1262.Get(connection).Item2, InstanceHolder1262.Get(connection).Item1, ex));
                // Rethrowing with "throw ex" resets the stack trace to this method; the logged
                // message keeps the original exception text.
                throw ex;
            }
        }
    }
}
