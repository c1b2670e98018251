using IR.Integration.Util;
using IR.Logging;

using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;

using IR.Util;

using System;

namespace Invixium.Integration
{
	/// <summary>
	/// Reads a reader's capabilities and settings into a system-data record and returns it
	/// serialized, and pushes camera, access-rule and barcode configuration to the reader.
	/// </summary>
	internal class SystemDataExporter : BiometricDeviceConfigurator, IDeviceConfigurator
	{
		private LoggingOracle _loggingOracle;
		private readonly LoggingOracle _loggingOracleInstance;
		private readonly InvixiumDeviceSdkConnection _deviceConnectionObj;
		private readonly InvixiumDeviceConfigurationData _deviceData;

		/// <summary>
		/// The logger is kept in _loggingOracle for this class's own log lines as well as passed to
		/// the base configurator under this class's name.
		/// </summary>
		public SystemDataExporter(LoggingOracle loggingOracle) : base(loggingOracle, nameof(SystemDataExporter))
		{
			_loggingOracle = loggingOracle;
		}
		private static string className = nameof(SystemDataExporter);
		public LoggingOracle LoggingOracle => _loggingOracleInstance;
		public InvixiumDeviceSdkConnection DeviceConnectionObj => _deviceConnectionObj;
		public InvixiumDeviceConfigurationData DeviceData => _deviceData;

		/// <summary>
		/// Steps run in the order shown and nothing is caught here, so an exception from one step
		/// skips every step after it and reaches the caller.
		/// </summary>
		public void ApplyConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData)
		{
			// This first pass passes false; the second pass below uses the overload without that
			// argument, after the camera settings are applied.
			ApplyDeviceConfiguration(connection, configurationData, false);
			ApplyCameraSettings(connection, configurationData);
			ApplyDeviceConfiguration(connection, configurationData);
			ApplyAccessRules(connection, configurationData);
			ApplyBarcodeSettings(connection, configurationData);
			ReadDeviceConfiguration(connection, configurationData);
			ResetDeviceConfiguration(connection, configurationData);
		}

		/// <summary>
		/// Fills systemData in place from the connection, then returns its serialized form; the
		/// same record object is both input and output.
		/// </summary>
		public string ReadSystemInfo(InvixiumDeviceSdkConnection connection, InvixiumSystemData systemData)
		{
			// The model part of the start message is the connection value's Item2 followed
			// directly by Item1, with no separator.
			InstanceHolder0402.Write(_loggingOracle, LogLevel.INFORMATION, $"{className} started for device model: {connection.DeviceIpAddress} ({InstanceHolder1262.Invoke(connection).Item2}{InstanceHolder1262.Invoke(connection).Item1})...");
			try
			{
				// Each line copies one value read from the connection into the record, so a
				// failure on any read leaves the record partly filled.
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
				// These steps run after all fields are copied, so they see the complete record;
				// serialization happens only if all of them succeed.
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
				// The failure is logged with the full exception text, then rethrown with its
				// original stack trace so the caller still sees it.
				InstanceHolder0402.Write(_loggingOracle, LogLevel.ERROR, $"{className} failed for device model: {connection.DeviceIpAddress} ({InstanceHolder1262.Invoke(connection).Item2}{InstanceHolder1262.Invoke(connection).Item1})...{ex}");
				throw;
			}
		}
	}
}
