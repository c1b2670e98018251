/*
 * Copies a device's camera settings and presence-sensor settings, read over an SDK connection,
 * into the DeviceData of a system-data object. Each method logs a start entry, reads one settings
 * group from the connection, writes fields one at a time and logs an end entry. Any exception is
 * logged rather than thrown, so fields written before the failure stay set and later ones keep
 * their earlier values. Both methods use the configurator's logger and device name and build every
 * log line from the same connection details, with the second string-table argument telling the two
 * settings groups apart.
 */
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
			// Errors are caught and logged with the exception so the caller goes on, and the
			// closing log after this block runs either way.
			try
			{
				this.logger.Log(global::IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(0xE35C), this.deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(0x1009C), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
				CameraSettings cameraSettings = connection.RetrieveCameraSettings();
				// FlashStatus is read with Value, so a missing flash status throws here and none
				// of the camera fields below are written.
				systemData.DeviceData.CameraSettingsFlash = (CameraFlashOptions)cameraSettings.FlashStatus.Value;
				// Each nullable flag falls back to its type's default when the device leaves it
				// unset.
				systemData.DeviceData.CameraSettingsEnableFaceDetection = cameraSettings.FaceDetection.GetValueOrDefault();
				systemData.DeviceData.CameraSettingsEnableFaceIdentification = cameraSettings.FaceIdentification.GetValueOrDefault();
				systemData.DeviceData.CameraSettingsEnabledLiveFaceDetection = cameraSettings.LiveFace.GetValueOrDefault();
				systemData.DeviceData.CameraSettingsEnabledMultipleFaceDetection = cameraSettings.MultipleFaceDetection.GetValueOrDefault();
				systemData.DeviceData.CameraSettingsAutoExposure = cameraSettings.AutoExposure.GetValueOrDefault();
				systemData.DeviceData.CameraSettingsCaptureOnTouch = cameraSettings.CaptureOnTouch.GetValueOrDefault();
				systemData.DeviceData.CameraSettingsAutoFocusWithPresenceDetect = cameraSettings.AutoFocusWithPresenceDetect.GetValueOrDefault();
				// The two timing values are copied as returned, with no fallback.
				systemData.DeviceData.CameraSettingsPreviewResumeTime = cameraSettings.CameraReopenTime;
				systemData.DeviceData.CameraSettingsCaptureRequestWaitTime = cameraSettings.CameraContinuousAuthDelay;
				// Shutter volume falls back to 1 rather than to the type default when unset.
				systemData.DeviceData.CameraSettingsShutterVolume = cameraSettings.ShutterVolume.GetValueOrDefault(1);
			}
			catch (Exception ex)
			{
				this.logger.Log(global::IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(0x100E7), this.deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(0x1009C), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1, ex));
			}
			this.logger.Log(global::IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(0xE43E), this.deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(0x1009C), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
		}

		public void ReadSystemData(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection)
		{
			try
			{
				// The holder keeps the retrieved sensor settings so that its MatchesSensorName
				// method can serve as the filter predicate below.
				SensorSettingHolder sensorSettingHolder = new SensorSettingHolder();
				this.logger.Log(global::IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(0xE35C), this.deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(0x10189), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
				sensorSettingHolder.Sensor = connection.RetrievePresenceSettings();
				systemData.DeviceData.SecugenSensorStatus = sensorSettingHolder.Sensor.SecugenSensorStatus;
				systemData.DeviceData.ProximitySensorStatus = sensorSettingHolder.Sensor.ProximitySensorStatus;
				(global::IR.Integration.Util.XmlDictionary<object, string>, global::IR.Integration.Util.XmlDictionary<object, (string Desc, int Code)>) proximitySensorOptions = BuildProximitySensorOptions(connection, connection.DeviceTypeDetails.Item2, this.logger);
				systemData.DeviceData.MappedProximitySensorOptions = proximitySensorOptions.Item1;
				// FirstOrDefault yields a default pair when nothing matches, and its null Key
				// makes the next line throw, which the catch logs, leaving the level and timeout
				// unwritten.
				KeyValuePair<object, (string Desc, int Code)> selectedSensor = proximitySensorOptions.Item2.Where<KeyValuePair<object, (string Desc, int Code)>>(new Func<KeyValuePair<object, (string Desc, int Code)>, bool>(sensorSettingHolder.MatchesSensorName)).FirstOrDefault<KeyValuePair<object, (string Desc, int Code)>>();
				systemData.DeviceData.ProximitySensorEventAction = selectedSensor.Key.ToString();
				// The numeric proximity level is cast straight to the enum with no range check.
				systemData.DeviceData.ProximityLevelOptions = (ProximityLevelOptions)sensorSettingHolder.Sensor.ProximityLevel;
				systemData.DeviceData.CameraCloseTimeout = sensorSettingHolder.Sensor.CameraCloseTimeout;
			}
			catch (Exception ex)
			{
				this.logger.Log(global::IR.Logging.LogLevel.Error, string.Format(StringTable.ReadString(0xE4AB), this.deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(0x10189), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1, ex));
			}
			this.logger.Log(global::IR.Logging.LogLevel.Info, string.Format(StringTable.ReadString(0xE43E), this.deviceName, connection.DevicePropertyIdentifiers, StringTable.ReadString(0x10189), connection.DeviceIpAddress, connection.DeviceTypeDetails.Item2, connection.DeviceTypeDetails.Item1));
		}
	}
}
