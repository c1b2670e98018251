/*
 * Fills a system-data object with a connected biometric device's identifiers and IP address, runs
 * base-class steps on it in a fixed order and returns it serialized. ApplyConfiguration separately
 * runs a fixed sequence of base-class configuration calls on one connection and configuration
 * object.
 */
using IR.Integration.Util;
using IR.Logging;

using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;

using IR.Util;

using System;


namespace Invixium.Integration
{
	internal class BasicSystemDataExporter : BiometricDeviceConfigurator, IDeviceConfigurator
	{
		/// <summary>
		/// The same logger handed to the base constructor, kept here so ReadSystemInfo can write
		/// its own start and failure messages.
		/// </summary>
		private LoggingOracle _loggingOracle;

		public BasicSystemDataExporter(LoggingOracle loggingOracle) : base(loggingOracle, nameof(BasicSystemDataExporter))
		{
			_loggingOracle = loggingOracle;
		}
		/// <summary>
		/// Log prefix: nameof yields "BasicSystemDataExporter", so a start line reads
		/// "BasicSystemDataExporter started for device model: ...".
		/// </summary>
		private static string className = nameof(BasicSystemDataExporter);

		public void ApplyConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData)
		{
			// Order of base-class steps: device configuration with false as third argument, camera
			// settings, device configuration again with its default third argument, access rules,
			// barcode settings, a read, then a reset. With no catch here, a throw skips the
			// remaining steps.
			ApplyDeviceConfiguration(connection, configurationData, false);
			ApplyCameraSettings(connection, configurationData);
			ApplyDeviceConfiguration(connection, configurationData);
			ApplyAccessRules(connection, configurationData);
			ApplyBarcodeSettings(connection, configurationData);
			ReadDeviceConfiguration(connection, configurationData);
			ResetDeviceConfiguration(connection, configurationData);
		}

		public string ReadSystemInfo(InvixiumDeviceSdkConnection connection, InvixiumSystemData systemData)
		{
			// Written before the try, so an exception while building this message skips the catch
			// and its error log.
			_loggingOracle.Log(LogLevel.INFORMATION, $"{className} started for device model: {connection.DeviceIpAddress} ({connection.DeviceTypeDetails.Item2}{connection.DeviceTypeDetails.Item1})...");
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
				systemData.DeviceData.ModelName = connection.DevicePropertyIdentifiers.ModelName;
				systemData.DeviceData.HasFinger = connection.DevicePropertyIdentifiers.HasFinger;
				systemData.DeviceData.HasFace = connection.DevicePropertyIdentifiers.HasFace;
				systemData.DeviceData.IpAddress = connection.DeviceIpAddress;
				// Identifiers are copied first so every following step works on the filled-in
				// DeviceData.
				ApplySystemData(systemData, connection);
				ValidateSystemData(systemData, connection);
				ReadSystemData(systemData, connection);
				ResetSystemData(systemData, connection);
				SaveSystemData(systemData, connection);
				PushSystemData(systemData, connection);
				SyncSystemData(systemData, connection);
				return SerializeHelper.SerializeItem(systemData);
			}
			catch (Exception ex)
			{
				_loggingOracle.Log(LogLevel.ERROR, $"{className} failed for device model: {connection.DeviceIpAddress} ({connection.DeviceTypeDetails.Item2}/{connection.DeviceTypeDetails.Item1})...{ex}");
				// Rethrows with the original stack trace after logging, so the caller sees the
				// failure and gets no string.
				throw;
			}
		}
	}
}
