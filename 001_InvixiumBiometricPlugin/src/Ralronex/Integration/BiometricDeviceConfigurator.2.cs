namespace Invixium.Integration
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using global::InvixiumBiometricPlugin;
	using global::InvixiumBiometricPlugin.Models;
	using global::InvixiumBiometricPlugin.Models.BiometricsSDK;

	internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
	{
		public void ValidateSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection)
		{
			// Failures are only logged, never rethrown, so the caller cannot tell that a step
			// stopped part-way.
			try
			{
				// The start, error and end entries share these format arguments; the error entry
				// adds the exception as one more.
				InstanceHolder0402.Write(this.logger, global::IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(0xE35C), this.deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(0x1009C), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1));
				CameraSettings cameraSettings = SharedInstanceHolder24.Invoke(connection);
				// Value throws when the flash setting is absent, so the catch logs it and every
				// later camera setting is skipped.
				AntiPassbackToken.Invoke(Holder94.Invoke(systemData), (CameraFlashOptions)SharedInstanceHolder52.Invoke(cameraSettings).Value);
				SingletonHolder050.Invoke(Holder94.Invoke(systemData), InstanceHolder015.Invoke(cameraSettings).GetValueOrDefault());
				InstanceHolder124.Invoke(Holder94.Invoke(systemData), Holder57.Invoke(cameraSettings).GetValueOrDefault());
				InstanceHolder1122.Invoke(Holder94.Invoke(systemData), InstanceHolder094.Invoke(cameraSettings).GetValueOrDefault());
				TimeToken.Invoke(Holder94.Invoke(systemData), MapleHinge.Invoke(cameraSettings).GetValueOrDefault());
				SelfInstanceHolder116.Invoke(Holder94.Invoke(systemData), Sentinel152.Invoke(cameraSettings).GetValueOrDefault());
				Holder107.Invoke(Holder94.Invoke(systemData), LampToken.Invoke(cameraSettings).GetValueOrDefault());
				Holder116.Invoke(Holder94.Invoke(systemData), AlarmToken.Invoke(cameraSettings).GetValueOrDefault());
				InstanceHolder029.Invoke(Holder94.Invoke(systemData), Sentinel312.Invoke(cameraSettings));
				InstanceHolder0972.Invoke(Holder94.Invoke(systemData), Holder48.Invoke(cameraSettings));
				// A missing value here falls back to 1, while the other nullable settings fall
				// back to their type default (zero or false).
				SelfInstanceHolder045.Invoke(Holder94.Invoke(systemData), Sentinel62.Invoke(cameraSettings).GetValueOrDefault(1));
			}
			catch (Exception ex)
			{
				InstanceHolder0402.Write(this.logger, global::IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(0x100E7), this.deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(0x1009C), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1, ex));
			}
			// This runs after the catch, so the end entry is logged even when the step failed.
			InstanceHolder0402.Write(this.logger, global::IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(0xE43E), this.deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(0x1009C), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1));
		}

		public void ReadSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection)
		{
			try
			{
				// The holder keeps the sensor so that MatchesSensorName can compare each proximity
				// option against it.
				SensorSettingHolder sensorSettingHolder = new SensorSettingHolder();
				InstanceHolder0402.Write(this.logger, global::IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(0xE35C), this.deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(0x10189), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1));
				// This sensor is read once and reused for every setting below.
				sensorSettingHolder.Sensor = Holder23.Invoke(connection);
				Holder124.Invoke(Holder94.Invoke(systemData), SelfInstanceHolder013.Invoke(sensorSettingHolder.Sensor));
				SharedInstanceHolder57.Invoke(Holder94.Invoke(systemData), EpidoteCradle.Invoke(sensorSettingHolder.Sensor));
				(global::IR.Integration.Util.XmlDictionary<object, string>, global::IR.Integration.Util.XmlDictionary<object, (string Desc, int Code)>) proximitySensorOptions = BuildProximitySensorOptions(connection, InstanceHolder1262.Invoke(connection).Item2, this.logger);
				SingletonHolder099.Invoke(Holder94.Invoke(systemData), proximitySensorOptions.Item1);
				// With no matching option, FirstOrDefault yields a default pair whose Key is null,
				// so the next line throws; the catch logs it and the remaining settings are not
				// loaded.
				KeyValuePair<object, (string Desc, int Code)> selectedSensor = proximitySensorOptions.Item2.Where<KeyValuePair<object, (string Desc, int Code)>>(new Func<KeyValuePair<object, (string Desc, int Code)>, bool>(sensorSettingHolder.MatchesSensorName)).FirstOrDefault<KeyValuePair<object, (string Desc, int Code)>>();
				Sentinel103.Invoke(Holder94.Invoke(systemData), selectedSensor.Key.ToString());
				SelfInstanceHolder114.Invoke(Holder94.Invoke(systemData), Sentinel83.Invoke(sensorSettingHolder.Sensor));
				InstanceHolder120.Invoke(Holder94.Invoke(systemData), InstanceHolder0732.Invoke(sensorSettingHolder.Sensor));
			}
			catch (Exception ex)
			{
				InstanceHolder0402.Write(this.logger, global::IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(0xE4AB), this.deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(0x10189), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1, ex));
			}
			// This runs after the catch, so the end entry is logged even when the read failed.
			InstanceHolder0402.Write(this.logger, global::IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(0xE43E), this.deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(0x10189), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1));
		}
	}
}
