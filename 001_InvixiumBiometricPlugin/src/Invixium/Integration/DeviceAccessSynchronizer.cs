/*
 * Pushes access-rule and device settings to a biometric reader over an SDK connection, and reads
 * the reader's identity properties back as a serialized snapshot. ApplyConfiguration runs a fixed
 * sequence of inherited steps. ApplyAccessRules is overridden here to turn the configured ID, card
 * and biometric rule names into rule objects and store one combined configuration on the device.
 * ReadSystemInfo copies device properties into the passed system data, runs six inherited
 * system-data steps on it in order, then serializes it. Both methods log through the instance
 * given at construction.
 */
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
			// Every method below logs through this field, and the base constructor receives the
			// same instance.
			loggingOracle = oracle;
		}

        /// <summary>
        /// Reads the same string-table entry the constructor passes to the base class, and is the
        /// first format argument of every log message here.
        /// </summary>
        private static readonly string ComponentName = StringTable.ReadString(66916);
        protected override void ApplyAccessRules(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData settings)
        {
            try
            {
                // Each Build call returns a pair whose second item is a collection of keyed
                // entries. The entry whose key, turned to text, equals the configured rule name is
                // taken, and its value's second item is cast to the rule type. So the setting must
                // hold the key's exact ToString text.
                BiometricAccessRule biometricRule = (BiometricAccessRule)BuildBiometricRules(connection, connection.DeviceTypeDetails.Item2, loggingOracle).Item2.Where(entry => entry.Key.ToString() == settings.FingerBiometricAccessRule).Select(item => item).FirstOrDefault().Value.Item2;
                CardAccessRule cardRule = (CardAccessRule)BuildCardRules(connection, connection.DeviceTypeDetails.Item2, loggingOracle ).Item2.Where(entry => entry.Key.ToString() == settings.CardAccessRule).Select(item => item).FirstOrDefault().Value.Item2;
                // ID rules are taken from BuildDeviceData and matched on the configuration's IdAccessRule. Any
                // miss ends the method in the catch block below.
                IdAccessRule idRule = (IdAccessRule)BuildDeviceData(connection, connection.DeviceTypeDetails.Item2, loggingOracle).Item2.Where(entry => entry.Key.ToString() == settings.IdAccessRule).Select(item => item).FirstOrDefault().Value.Item2;
                BiometricConfiguration configuration = new BiometricConfiguration();
                // Set to true on every call, whatever the settings passed in.
                configuration.AccessScheduleInDuress = true;
                configuration.IdAccessRule = idRule;
                configuration.BiometricAccessRule = biometricRule;
                configuration.CardAccessRule = cardRule;
                configuration.EnablePrivateAuthentication = settings.EnablePrivateAuthentication;
                configuration.FingerWaitTime = settings.BiometricWaitTime;
                configuration.DeviceMode = (DeviceMode)settings.BiometricDeviceMode;
                configuration.VerifySecurityLevel = settings.VerifyFingerSecurityLevel;
                configuration.IdentifySecurityLevel = settings.IdentifyFingerSecurityLevel;
                configuration.DisableBiometricVerification = settings.DisableBiometricVerification;
                configuration.DisablePinVerification = settings.DisablePinVerification;
                configuration.DisableIdentification = settings.DisableIdentification;
                // A second name for the same object, not a copy; both log calls and the store use
                // it.
                BiometricConfiguration appliedConfiguration = configuration;
                loggingOracle.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(66682), ComponentName, StringTable.ReadString(55648), appliedConfiguration));
                // The result is only logged, so a false return neither throws nor stops the
                // method.
                bool applied = connection.StoreBiometricConfiguration(appliedConfiguration);
                loggingOracle.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(66741), new object[] { ComponentName, StringTable.ReadString(55648), applied, appliedConfiguration}));

            }

            catch (Exception exception)
            {
                // Errors from rule lookup, building or storing are logged and swallowed here, so
                // ApplyConfiguration still goes on to the next step.
                loggingOracle.Log(IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(39833), ComponentName, StringTable.ReadString(55648), exception));
            }
        }



        /// <summary>
        /// Runs the steps in this fixed order on one connection and settings object.
        /// ApplyAccessRules catches its own errors, so its failure does not stop the later steps,
        /// while an exception escaping any other step ends the sequence at that point.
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
            // Logs the device address and both items of DeviceTypeDetails before any property is
            // read.
            loggingOracle.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(66345), new object[] { ComponentName, StringTable.ReadString(66446), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1 }));
            try
            {
                // Each line copies one value read through DevicePropertyIdentifiers from the connection into the
                // object that systemData.DeviceData returns.
                systemData.DeviceData.DeviceName = connection.DevicePropertyIdentifiers.DeviceName;
                systemData.DeviceData.ModelFamilyName = connection.DevicePropertyIdentifiers.ModelFamilyName;
                systemData.DeviceData.ReaderSerial = connection.DevicePropertyIdentifiers.ReaderSerial;
                systemData.DeviceData.ReaderFirmware = connection.DevicePropertyIdentifiers.ReaderFirmware;
                systemData.DeviceData.ReaderMAC = connection.DevicePropertyIdentifiers.ReaderMAC;
                systemData.DeviceData.ProductCode = connection.DevicePropertyIdentifiers.ProductCode;
                systemData.DeviceData.Port = connection.DevicePropertyIdentifiers.Port;
                systemData.DeviceData.ReaderCapacityInIdentificationMode = connection.DevicePropertyIdentifiers.ReaderCapacityInIdentificationMode;
                systemData.DeviceData.ModelName = connection.DevicePropertyIdentifiers.ModelName;
                systemData.DeviceData.HasFinger = connection.DevicePropertyIdentifiers.HasFinger;
                systemData.DeviceData.HasFace = connection.DevicePropertyIdentifiers.HasFace;
                systemData.DeviceData.IpAddress = connection.DeviceIpAddress;

                // These six steps run in this order on the same object, after the copy above, so
                // each one sees the copied device properties.
                ApplySystemData(systemData, connection);
                ValidateSystemData(systemData, connection);
                ResetSystemData(systemData, connection);
                SaveSystemData(systemData, connection);
                PushSystemData(systemData, connection);
                SyncSystemData(systemData, connection);

                // Serialization comes last, so the returned string includes any changes made by
                // the preceding steps.
                string serialized = SerializeHelper.SerializeItem<InvixiumSystemData>(systemData);

                return serialized;
            }
            catch (Exception exception)
            {
                loggingOracle.Log(IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(66509), new object[] { ComponentName, StringTable.ReadString(66446), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1, exception}));
                // Rethrows after logging, so callers get the exception rather than a string.
                throw exception;
            }
        }
    }
}
