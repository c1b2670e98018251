using System;
using System.Collections.Generic;
using System.Linq;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using JalviTix.Business.SDK.Data;

namespace Invixium.Integration
{
	internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
	{
		/// <summary>
		/// Builds the name used as the prefix of every log line and keeps the logger used by
		/// ApplyDeviceConfiguration.
		/// </summary>
		public BiometricDeviceConfigurator(IR.Integration.Util.LoggingOracle logger, string name)
		{
			// Field initializers run before this body, so deviceName already holds the
			// string-table value set below, and the two looked-up strings wrap the given name.
			deviceName = deviceName + StringTable.ReadString(66318) + name + StringTable.ReadString(45305);
			this.logger = logger;
		}

		private readonly string deviceName = StringTable.ReadString(66287);
		private IR.Integration.Util.LoggingOracle logger;
		private const string FaceCredentialName = "face";
		private const string FingerCredentialName = "finger";
		private const string PinCredentialName = "pin";
		private const string RuleNotSetMessage = "rule is not set";
		private const string EmptyValueMarker = "---";

		protected void ApplyDeviceConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configuration)
		{
			// Wraps the configuration so that the query below can match option entries against it.
			ConfigurationContext h = new ConfigurationContext();
			h.DeviceConfiguration = configuration;
			try
			{
				(IR.Integration.Util.XmlDictionary<object, string>, IR.Integration.Util.XmlDictionary<object, (string, int)>) n = BuildProximitySensorOptions(connection, connection.DeviceTypeDetails.Item2, logger);
				// Keeps only the entries in the second option dictionary that the context reports
				// as matching the configured key.
				IEnumerable<KeyValuePair<object, (string keyValue, int position)>> o = from entry in n.Item2
				where h.MatchesConfigurationKey(entry)
				select entry;
				// FirstOrDefault takes the first match; with no match, d is the default pair, so
				// position is 0 and the cast below gives action value 0.
				KeyValuePair<object, (string keyValue, int position)> d = (from match in o
				select match).FirstOrDefault();
				ProximitySensorAction i;
				SensorSetting j;
				bool k;
				// The matched entry's position is used as the numeric value of the proximity event
				// action.
				i = (ProximitySensorAction)d.Value.position;
				SensorSetting sensorSetting = new SensorSetting();
				sensorSetting.SecugenSensorStatus = h.DeviceConfiguration.SecugenSensorStatus;
				SensorSetting sensor = sensorSetting;
				sensor.ProximitySensorStatus = h.DeviceConfiguration.ProximitySensorStatus;
				SensorSetting sensor2 = sensorSetting;
				// The configured numeric option is cast directly to ProximityLevel.
				sensor2.ProximityLevel = (ProximityLevel)h.DeviceConfiguration.ProximityLevelOptions;
				SensorSetting sensor3 = sensorSetting;
				sensor3.CameraCloseTimeout = h.DeviceConfiguration.CameraCloseTimeout;
				sensorSetting.ProximitySensorEventAction = i;
				j = sensorSetting;
				logger.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(55168), new object[4]
				{
					deviceName,
					connection.DevicePropertyIdentifiers,
					StringTable.ReadString(55243),
					j
				}));
				// The boolean result from the connection is logged next with the settings that
				// were sent.
				bool ae = connection.StorePresenceSettings(j);
				k = ae;
				logger.Log(IR.Logging.LogLevel.Information, string.Format(StringTable.ReadString(55340), new object[5]
				{
					deviceName,
					connection.DevicePropertyIdentifiers,
					StringTable.ReadString(55243),
					k,
					j
				}));
			}
			catch (Exception ex)
			{
				// Any exception, including one from building the options or from storing the
				// settings, is logged at Error level and not rethrown, so the caller gets no
				// failure signal.
				logger.Log(IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(55470), new object[4]
				{
					deviceName,
					connection.DevicePropertyIdentifiers,
					StringTable.ReadString(55243),
					ex
				}));
			}
		}
	}
}
