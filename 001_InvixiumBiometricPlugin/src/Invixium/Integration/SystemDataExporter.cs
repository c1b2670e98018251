/*
 * Copies a connected biometric device's identifiers and IP address into a system-data object, runs
 * base-class steps on it in a fixed order and returns it serialized, logging and rethrowing any
 * failure. ApplyConfiguration separately runs a fixed sequence of base-class configuration calls.
 * Three read-only properties expose readonly fields, while the methods log through the separate
 * _loggingOracle field.
 */
using IR.Integration.Util;
using IR.Logging;

using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;

using IR.Util;

using System;

namespace Invixium.Integration
{
	internal class SystemDataExporter : BiometricDeviceConfigurator, IDeviceConfigurator
	{
		/// <summary>
		/// Same logger passed to the base constructor, kept for this class's start and failure
		/// messages.
		/// </summary>
		private LoggingOracle _loggingOracle;
		/// <summary>
		/// Readonly backing field of the LoggingOracle property; only a constructor can set it, and
		/// logging in this class goes through _loggingOracle instead.
		/// </summary>
		private readonly LoggingOracle _loggingOracleInstance;
		private readonly InvixiumDeviceSdkConnection _deviceConnectionObj;
		private readonly InvixiumDeviceConfigurationData _deviceData;

		public SystemDataExporter(LoggingOracle loggingOracle) : base(loggingOracle, nameof(SystemDataExporter))
		{
			_loggingOracle = loggingOracle;
		}
		/// <summary>
		/// Log prefix: nameof yields "SystemDataExporter", so a failure line starts
		/// "SystemDataExporter failed for device model: ...".
		/// </summary>
		private static string className = nameof(SystemDataExporter);
		public LoggingOracle LoggingOracle => _loggingOracleInstance;
		public InvixiumDeviceSdkConnection DeviceConnectionObj => _deviceConnectionObj;
		public InvixiumDeviceConfigurationData DeviceData => _deviceData;

		public void ApplyConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData)
		{
			// Configuration runs device configuration with false as third argument, camera
			// settings, device configuration again with its default, access rules, barcode
			// settings, a read and a reset; a throw skips the rest.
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
			// Logged before the try, so an exception here bypasses the error log below.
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
				// The IP address comes from the connection itself, not from
				// DevicePropertyIdentifiers.
				systemData.DeviceData.IpAddress = connection.DeviceIpAddress;
				// All seven steps receive the same object after the copy, then it is serialized in
				// its final state.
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
				_loggingOracle.Log(LogLevel.ERROR, $"{className} failed for device model: {connection.DeviceIpAddress} ({connection.DeviceTypeDetails.Item2}{connection.DeviceTypeDetails.Item1})...{ex}");
				// Rethrow keeps the original stack trace; nothing is returned on failure.
				throw;
			}
		}
	}
}
