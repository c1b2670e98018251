using System;
using System.Linq;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK
{
	/// <summary>
	/// Provides sensor configuration feature.
	/// </summary>
	public class SensorConfigurationManager
	{
		/// <summary>
		/// Default constructor of SensorConfigurationManager.
		/// </summary>
		/// <param name="networkConnection">The live network connection</param>
		public SensorConfigurationManager(NetworkConnection networkConnection)
		{
			NetworkConnection = networkConnection;
		}

		/// <summary>
		/// Gets or sets the network connection object used to access device sensor configuration feature.
		/// </summary>
		public NetworkConnection NetworkConnection { get; set; }

		/// <summary>
		/// To take a finger print capture of set secugen sensor configuration and receive the result as an image.
		/// </summary>
		/// <param name="isSmartCapture">Indicates whether smart capture enabled or not in secugen sensor configuration.</param>
		/// <returns>Returns finger print image.</returns>
		public byte[] CaptureFingerPrint(bool isSmartCapture)
		{
			try
			{
				// The flag is sent as an int, 1 for true and 0 for false, under its own TLV tag.
				byte[] payload = TLVSerializer.WriteTLV(Convert.ToInt32(isSmartCapture),
																		(byte)TLVTag.EnableImprovedConfigurationLogic);
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload,
																	(UInt32)ResponseType.CaptureFingerprint, (uint)CommandCode.CaptureFingerprint);
				NetworkConnection.SendData(dataPacket);
				// Only the value under the fingerprint image tag is returned; any other tags in
				// the reply are ignored.
				return TLVSerializer.ReadSingleTLV(NetworkConnection.ReceiveData().Payload, (byte)TLVTag.FingerprintImage);
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Restore the sensor settings to default.
		/// </summary>
		/// <returns>Returns true if restore sensor setting operation was success, else returns false.</returns>
		public bool RestoreSensorSettings()
		{
			try
			{
				bool result = false;
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.SensorSettings, (uint)CommandCode.RestoreSensorSettings);
				NetworkConnection.SendData(dataPacket);
				IDataPacket responseDataPacket = NetworkConnection.ReceiveData();
				// Success here means the device sent back no payload; an empty reply acknowledges
				// the restore.
				if (responseDataPacket.Payload == null || responseDataPacket.Payload.Length == 0)
                {
					result = true;
                }
				return result;	
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

	    /// <summary>
		/// To get secugen sensor enable status in device.
		/// </summary>
		/// <returns>Returns true if secugen sensor is set as enabled else returns false.</returns>
		public bool RetrieveSecugenSensorStatus()
        {
			try
			{ 
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.SecugenSensorStatus, (uint)CommandCode.RetrieveSecugenSensorStatus);
				NetworkConnection.SendData(dataPacket);
				// The TLV value is read as a little-endian Int32 from offset 0, so the value must
				// hold at least 4 bytes; any nonzero value means enabled.
				return Convert.ToBoolean(BitConverter.ToInt32(TLVSerializer.ReadSingleTLV
							(NetworkConnection.ReceiveData().Payload, (byte)TLVTag.EnableSecugenLiveFingerPrintScanner), 0));
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

		/// <summary>
		/// To store secugen sensor enable/disable status in device.
		/// </summary>
		/// <param name="isToEnable">Indicates whether to enable secugen sensor in device or not</param>
		public void StoreSecugenSensorStatus(bool isToEnable)
        {
			try
			{
				// This uses the same tag that RetrieveSecugenSensorStatus reads, so a stored value
				// can be read back unchanged.
				byte[] payload = TLVSerializer.WriteTLV(Convert.ToInt32(isToEnable), 
																		(byte)TLVTag.EnableSecugenLiveFingerPrintScanner);
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload,
																(UInt32)ResponseType.SecugenSensorStatus, (uint)CommandCode.StoreSecugenSensorStatus);
				NetworkConnection.SendData(dataPacket);
				NetworkConnection.ReceiveData();
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}

		}

		/// <summary>
		/// Restore the secugen sensor enable status.
		/// </summary>
		/// <returns>Returns true if restore secugen sensor setting operation was success, else returns false.</returns>
		public bool RestoreSecugenSensorStatus()
		{
			try
			{
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.SecugenSensorStatus, (uint)CommandCode.RestoreSecugenSensorStatus);
				NetworkConnection.SendData(dataPacket);
				IDataPacket dataRecSensor = NetworkConnection.ReceiveData();
				// An absent or zero-length payload is treated as a successful restore.
				return (dataRecSensor.Payload == null || dataRecSensor.Payload.Length == 0);
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

		/// <summary>
		/// To store proximity sensor setting in device.
		/// </summary>
		/// <param name="settings">Proximity sensor setting</param>
		public void StoreProximitySensorSetting(ISensorSetting settings)
		{
			try
			{
				byte[] payload = SensorSetting.SerializeProximitySensorSetting(settings);
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload,
																(UInt32)ResponseType.ProximitySensorSetting, (uint)CommandCode.StoreProximitySensorSetting);
				NetworkConnection.SendData(dataPacket);
				NetworkConnection.ReceiveData();
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

		/// <summary>
		/// To get proximity sensor setting from device.
		/// </summary>
		/// <returns>Returns the proximity sensor setting</returns>
		public ISensorSetting RetrieveProximitySensorSetting()
		{
			try
			{
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.ProximitySensorSetting, (uint)CommandCode.RetrieveProximitySensorSetting);
				NetworkConnection.SendData(dataPacket);
				return SensorSetting.DeserializeProximitySensorSetting(NetworkConnection.ReceiveData().Payload);
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

		/// <summary>
		/// To restore proximity sensor setting to default in device.
		/// </summary>
		/// <returns>Returns true if restore operation was success, else return false</returns>
		public bool RestoreProximitySensorSetting()
		{
			try
			{
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.ProximitySensorSetting, (uint)CommandCode.RestoreProximitySensorSetting);
				NetworkConnection.SendData(dataPacket);
				IDataPacket dataRecSensor = NetworkConnection.ReceiveData();
				// An absent or zero-length payload is treated as a successful restore.
				return (dataRecSensor.Payload == null || dataRecSensor.Payload.Length == 0);
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Gets the merge devices sensors configuration information from device.
		/// </summary>
		/// <returns>Returns merge devices sensors configuration information.</returns>
		public IMergeDeviceSensorSetting RetrieveMergeDeviceSensorSettings()
		{
			try
			{
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.MergeDeviceSensorSetting, (uint)CommandCode.RetrieveMergeDeviceSensorSetting);
				NetworkConnection.SendData(dataPacket);
				return MergeDeviceSensorSetting.DeserializeMergeDeviceSensorSetting(NetworkConnection.ReceiveData().Payload);
				 
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Stores the merge device sensors configuration information in device.
		/// </summary>
		/// <param name="settings">The merge device sensors configuration information to store in device</param>
		public void StoreMergeDeviceSensorSettings(IMergeDeviceSensorSetting settings)
		{
			try
			{
				byte[] payload = MergeDeviceSensorSetting.SerializeMergeDeviceSensorSetting(settings);
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload,
																(UInt32)ResponseType.MergeDeviceSensorSetting, (uint)CommandCode.StoreMergeDeviceSensorSetting);
				NetworkConnection.SendData(dataPacket);
				NetworkConnection.ReceiveData();
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}


		/// <summary>
		/// Restore the merge device sensors configuration information to default.
		/// </summary>
		/// <returns>Returns true if restore merge device sensors configuration operation was success, else returns false.</returns>
		public bool RestoreMergeDeviceSensorSettings()
		{
			try
			{
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.MergeDeviceSensorSetting, (uint)CommandCode.RestoreMergeDeviceSensorSetting);
				NetworkConnection.SendData(dataPacket);
				IDataPacket dataSerialNumber = NetworkConnection.ReceiveData();
				// An absent or zero-length payload is treated as a successful restore.
				return (dataSerialNumber.Payload == null || dataSerialNumber.Payload.Length == 0);
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}
	}
}
