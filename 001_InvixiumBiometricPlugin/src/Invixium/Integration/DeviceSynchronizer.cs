/*
 * Pushes access rules and biometric settings to an Invixium device, and reads the device's
 * identity data back. ApplyConfiguration runs three steps in a fixed order on one connection. The
 * first step finds the configured finger and card rule names in the rule tables built for the
 * device type, packs them with the other settings into one BiometricConfiguration and stores it on
 * the device. ReadSystemInfo copies the connection's device properties into the caller's system
 * data, passes that object through three more steps and returns it serialized. Both methods share
 * one logger and a static component name that appears in every log line.
 */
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
        /// <summary>
        /// The same string-table entry is passed to the base constructor and also held in
        /// componentName, so base and derived log lines use one label.
        /// </summary>
        public DeviceSynchronizer(LoggingOracle logger) : base(logger, StringTable.ReadString(66883))
        {
            this.logger = logger;
        }
        private static string componentName = StringTable.ReadString(66883);
        public void ApplyConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData)
        {
            // ApplyAccessRules logs its errors and does not rethrow them, so the two later steps
            // still run after a failed lookup or store.
            ApplyAccessRules(connection, configurationData);
            ReadDeviceConfiguration(connection, configurationData);
            ResetDeviceConfiguration(connection, configurationData);
        }
        protected override void ApplyAccessRules(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData)
        {
            try
            {
                // The rule table is built for connection.DeviceTypeDetails.Item2, so the names
                // that can match depend on the connected device type.
                XmlDictionary<object, ValueTuple<string, int>> biometricRules = BuildBiometricRules(connection, connection.DeviceTypeDetails.Item2, this.logger).Item2;
                // Each key's ToString() is compared with the configured name by exact,
                // case-sensitive string equality. If no key matches, FirstOrDefault returns a
                // default pair whose Value.Item2 is 0, so the cast below gives the
                // BiometricAccessRule member with value 0 instead of throwing.
                KeyValuePair<object, ValueTuple<string, int>> biometricRule = biometricRules.Where<KeyValuePair<object, ValueTuple<string, int>>>(delegate (KeyValuePair<object, ValueTuple<string, int>> rule)
                {
                    return rule.Key.ToString() == configurationData.FingerBiometricAccessRule;
                }).Select(delegate (KeyValuePair<object, ValueTuple<string, int>> rule)
                {
                    return rule;
                }).FirstOrDefault();
                BiometricAccessRule biometricAccessRule = (BiometricAccessRule)biometricRule.Value.Item2;
                // The card rule is resolved the same way as the biometric rule. If no name
                // matches, the cast gives the CardAccessRule member with value 0.
                XmlDictionary<object, ValueTuple<string, int>> cardRules = BuildCardRules(connection, connection.DeviceTypeDetails.Item2, this.logger).Item2;
                KeyValuePair<object, ValueTuple<string, int>> cardRule = cardRules.Where<KeyValuePair<object, ValueTuple<string, int>>>(delegate (KeyValuePair<object, ValueTuple<string, int>> rule)
                {
                    return rule.Key.ToString() == configurationData.CardAccessRule;
                }).Select(delegate (KeyValuePair<object, ValueTuple<string, int>> rule)
                {
                    return rule;
                }).FirstOrDefault();
                CardAccessRule cardAccessRule = (CardAccessRule)cardRule.Value.Item2;
                BiometricConfiguration biometricConfiguration = new BiometricConfiguration();
                // This flag is set to true on every call and is not taken from configurationData.
                biometricConfiguration.AccessScheduleInDuress = true;
                biometricConfiguration.BiometricAccessRule = biometricAccessRule;
                biometricConfiguration.CardAccessRule = cardAccessRule;
                biometricConfiguration.EnablePrivateAuthentication = configurationData.EnablePrivateAuthentication;
                biometricConfiguration.FingerWaitTime = configurationData.BiometricWaitTime;
                // BiometricDeviceMode is cast straight to DeviceMode, so its numeric value must
                // match a DeviceMode member.
                biometricConfiguration.DeviceMode = (DeviceMode)configurationData.BiometricDeviceMode;
                biometricConfiguration.VerifySecurityLevel = configurationData.VerifyFingerSecurityLevel;
                biometricConfiguration.IdentifySecurityLevel = configurationData.IdentifyFingerSecurityLevel;
                biometricConfiguration.DisableBiometricVerification = configurationData.DisableBiometricVerification;
                biometricConfiguration.DisablePinVerification = configurationData.DisablePinVerification;
                this.logger.Log(LogLevel.Info, string.Format(StringTable.ReadString(66682), componentName, StringTable.ReadString(55648), biometricConfiguration));
                // The boolean result is only written to the log. A false value does not raise an
                // error or stop ApplyConfiguration.
                bool sent = connection.StoreBiometricConfiguration(biometricConfiguration);
                this.logger.Log(LogLevel.Info, string.Format(StringTable.ReadString(66741), componentName, StringTable.ReadString(55648), sent, biometricConfiguration));
            }
            catch (Exception ex)
            {
                this.logger.Log(LogLevel.Error, string.Format(StringTable.ReadString(39833), componentName, StringTable.ReadString(55648), ex));
            }
        }
        /// <summary>
        /// Writes into systemData.DeviceData in place, so the caller's object is changed even when
        /// an exception is thrown partway through.
        /// </summary>
        public string ReadSystemInfo(InvixiumDeviceSdkConnection connection, InvixiumSystemData systemData)
        {
            this.logger.Log(LogLevel.Info, string.Format(StringTable.ReadString(66345), componentName, StringTable.ReadString(66446), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
            try
            {
                systemData.DeviceData.DeviceName = connection.DevicePropertyIdentifiers.DeviceName;
                systemData.DeviceData.ModelFamilyName = connection.DevicePropertyIdentifiers.ModelFamilyName;
                systemData.DeviceData.ReaderSerial = connection.DevicePropertyIdentifiers.ReaderSerial;
                systemData.DeviceData.ReaderFirmware = connection.DevicePropertyIdentifiers.ReaderFirmware;
                systemData.DeviceData.ReaderMAC = connection.DevicePropertyIdentifiers.ReaderMAC;
                systemData.DeviceData.ProductCode = connection.DevicePropertyIdentifiers.ProductCode;
                systemData.DeviceData.Port = connection.DevicePropertyIdentifiers.Port;
                systemData.DeviceData.ReaderCapacityInIdentificationMode = connection.DevicePropertyIdentifiers.ReaderCapacityInIdentificationMode;
                // The source property name is spelled "Verfication", unlike the target property
                // name.
                systemData.DeviceData.ReaderCapacityInVerificationMode = connection.DevicePropertyIdentifiers.ReaderCapacityInVerficationMode;
                systemData.DeviceData.ModelName = connection.DevicePropertyIdentifiers.ModelName;
                systemData.DeviceData.HasFinger = connection.DevicePropertyIdentifiers.HasFinger;
                systemData.DeviceData.HasFace = connection.DevicePropertyIdentifiers.HasFace;
                systemData.DeviceData.IpAddress = connection.DeviceIpAddress;
                // The device fields above are filled before these three calls, which receive the
                // same systemData object in this order: reset, push, sync.
                ResetSystemData(systemData, connection);
                PushSystemData(systemData, connection);
                SyncSystemData(systemData, connection);
                // The same systemData reference is serialized after the three calls, so any
                // changes those calls make to it appear in the returned string.
                return SerializeHelper.SerializeItem<InvixiumSystemData>(systemData);
            }
            catch (Exception ex)
            {
                // Unlike ApplyAccessRules, this method logs the failure and then rethrows it, so
                // the caller gets the exception and no serialized result.
                this.logger.Log(LogLevel.Error, string.Format(StringTable.ReadString(66509), componentName, StringTable.ReadString(66446), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1, ex));
                throw ex;
            }
        }
    }
}
