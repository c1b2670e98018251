namespace InvixiumBiometricPlugin.Models
{
	using global::InvixiumBiometricPlugin.Models.BiometricsSDK;
	using global::IR.Integration.Util;
	using global::JalviTix.Business.SDK;
	using global::JalviTix.Business.SDK.Commands;
	using global::JalviTix.Business.SDK.Data;
	using global::JalviTix.Business.SDK.IXMException;
	using global::Newtonsoft.Json;
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Collections.ObjectModel;
	using global::System.IO;
	using global::System.Linq;
	using global::System.Text;

	/// <summary>
	/// Will handle the connection to the Invixium device.
	/// </summary>
	public partial class InvixiumDeviceSdkConnection : IDisposable
	{
		#region Public Methods
		/// <summary>
		/// Returns false rather than throwing: a failed connect, an SDK error or any other
		/// exception is logged and reported as false.
		/// </summary>
		public bool UpgradeDeviceFirmware(string filePath)
		{
			try
			{
				// IsDeviceOnline being anything but true stops the upgrade before any file is sent.
				if (IsDeviceOnline != true)
					return false;
				if (ixmFileManager == null)
					ixmFileManager = new IxmFileManager(m_connection);
				IxmFile ixmFile = new IxmFile();
				var file = new FileInfo(filePath);

				ixmFile.FileName = file.Name;
				ixmFile.FileType = IxmFileType.Firmware;
				// The length is narrowed to uint, so a file over 4 GB would wrap around and no
				// longer match the byte count in FileData.
				ixmFile.FileSize = (uint)file.Length;
				ixmFile.FileData = File.ReadAllBytes(filePath);
				// The firmware must be stored on the reader before StartFirmwareUpgrade is called,
				// since the upgrade works from the stored file.
				ixmFileManager.StoreFile(ixmFile);

				if (deviceInfoManager == null)
					deviceInfoManager = new DeviceInfoManager(m_connection);
				// The result is only whether the reader accepted the start request, not whether
				// the upgrade finished.
				bool result = deviceInfoManager.StartFirmwareUpgrade();
				logger?.LogEntry(global::IR.Logging.LogLevel.Info, $"{logBuilder} - {nameof(UpgradeDeviceFirmware)} result ({result})");
				return result;
			}
			catch (IXMSDKException ex)
			{
				logger?.LogEntry(global::IR.Logging.LogLevel.Error, $"{logBuilder} - {nameof(UpgradeDeviceFirmware)} IXMSDKException : {ex} ");
				return false;
			}
			catch (Exception ex)
			{
				logger?.LogEntry(global::IR.Logging.LogLevel.Error, $"{logBuilder} - {nameof(UpgradeDeviceFirmware)} : {ex}");
				return false;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Logs a list of records in a JSON format
		/// </summary>
		/// <param name="list"></param>
		private void LogObject<T>(T list, string methodName)
		{
			try
			{
				// A null record list writes no log entry.
				if (list == null)
					return;
				var json = JsonConvert.SerializeObject(list);
				this.logger?.LogEntry(IR.Logging.LogLevel.Info, $"{this.logBuilder} - {methodName}\r\nType: ({list?.GetType()})\r\nValues: {json}");
			}
			catch (Exception ex)
			{
				this.logger?.LogEntry(IR.Logging.LogLevel.Error, $"{this.logBuilder} - {methodName}\r\nType: ({list?.GetType()})\r\nError Getting Values: {ex}");
			}
		}
		#endregion

		#region Dispose
		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag makes repeat calls do nothing, so DisconnectFromDevice runs at most once.
			if (!disposed)
			{
				if (disposing)
				{
					// for safety we will always disconnect from the device
					var result = this.DisconnectFromDevice();
				}

				disposed = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
