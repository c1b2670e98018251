using IR.Integration.Util;
using IR.Logging;

using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;

using IR.Util;

using System;


namespace Invixium.Integration
{
	/// <summary>
	/// Same read and push sequence as SystemDataExporter, logged under this class's own name.
	/// </summary>
	internal class BasicSystemDataExporter : BiometricDeviceConfigurator, IDeviceConfigurator
	{
		private LoggingOracle _loggingOracle;

		public BasicSystemDataExporter(LoggingOracle loggingOracle) : base(loggingOracle, nameof(BasicSystemDataExporter))
		{
			_loggingOracle = loggingOracle;
		}
		private static string className = nameof(BasicSystemDataExporter);

		/// <summary>
		/// Steps run in the order shown with no error handling, so a failing step stops the rest
		/// and its exception reaches the caller.
		/// </summary>
		public void ApplyConfiguration(InvixiumDeviceSdkConnection connection, InvixiumDeviceConfigurationData configurationData)
		{
			ApplyDeviceConfiguration(connection, configurationData, false);
			ApplyCameraSettings(connection, configurationData);
			ApplyDeviceConfiguration(connection, configurationData);
			ApplyAccessRules(connection, configurationData);
			ApplyBarcodeSettings(connection, configurationData);
			ReadDeviceConfiguration(connection, configurationData);
			ResetDeviceConfiguration(connection, configurationData);
		}

		/// <summary>
		/// Fills systemData in place from the connection and returns it serialized; a partly filled
		/// record is left behind if any step throws.
		/// </summary>
		public string ReadSystemInfo(InvixiumDeviceSdkConnection connection, InvixiumSystemData systemData)
		{
			InstanceHolder0402.Write(_loggingOracle, LogLevel.INFORMATION, $"{className} started for device model: {connection.DeviceIpAddress} ({InstanceHolder1262.Invoke(connection).Item2}{InstanceHolder1262.Invoke(connection).Item1})...");
			try
			{
				// One value per line is read from the connection and copied into the record before
				// the whole-record steps below run.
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
				// Serialization happens only after every one of these steps completes without an
				// exception.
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
				// Unlike the start message, this joins Item2 and Item1 with a slash; the exception
				// is logged, then rethrown unchanged.
				InstanceHolder0402.Write(_loggingOracle, LogLevel.ERROR, $"{className} failed for device model: {connection.DeviceIpAddress} ({InstanceHolder1262.Invoke(connection).Item2}/{InstanceHolder1262.Invoke(connection).Item1})...{ex}");
				throw;
			}
		}
	}
}
