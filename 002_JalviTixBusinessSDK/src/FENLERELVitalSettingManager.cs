using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;


namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Manages vital sign settings through command 225, and the vital sign license through command
    /// 226.
    /// </summary>
    public class FENLERELVitalSettingManager
    {
        public NetworkConnection NetworkConnection { get; set; }
        public FENLERELVitalSettingManager(NetworkConnection connection) => NetworkConnection = connection;

        /// <summary>
		/// This method helps to store and modified the current fenleRelVital settings in the device.
		/// </summary>
		/// <param name="fenlerelVitalSetting">The object that contains a information of fenlerelVitalSetting</param>
        public void StoreFENLERELVitalSettings(IIXMVital fenlerelVitalSetting)
        {
            try
            {
                var requestByte = FENLERELVital.Serialize(fenlerelVitalSetting);
                // Command 225 with the write flag stores the vital settings; the acknowledgement
                // is read and not checked.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 225, 0x00010000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
        /// This method helps to restore current configuration of fenleRelVital settings in the device to Factory default settings.
        /// </summary>
        public bool RestoreFENLERELVitalSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 225, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                return dataPacketObj != null && dataPacketObj.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
        /// This method helps to read current configuration of fenleRelVital settings in the device.
        /// </summary>
        public IIXMVital RetrieveFENLERELVitalSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 225, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                var fenleRelVitalSettings = FENLERELVital.Deserialize(dataPacketObj.Payload);
                return fenleRelVitalSettings;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
		/// This method helps to read vital status of device.
		/// </summary>
		public bool RetrieveVitalStatus()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 226, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // The status comes from the license reply of command 226, not from the vital
                // settings of command 225.
                var obj = VitalSignLicense.Deserialize(dataPacketObj.Payload);
                return obj.Status;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
		/// This method helps to Set vital license key in the device.
		/// </summary>
		/// <param name="licenseObj">vital license key object</param>
        public int SetVitalLicenseKey(IVitalSignLicense licenseObj)
        {
            try
            {
                var requestByte = VitalSignLicense.Serialize(licenseObj);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 226, 0x00010000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // The device error code is returned as is, so the caller decides what counts as
                // success; zero is the success value used elsewhere in this SDK.
                return dataPacketObj.ErrorCode;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
        /// This method helps to restore current configuration of Vital License in the device to Factory default settings.
        /// </summary>
        public bool RestoreVitalLicense()
        {
            try
            {
                var payLoad = new byte[0];
                // Restoring the license uses command 226 with the restore flag and the
                // empty-payload success test.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 226, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                return dataPacketObj != null && dataPacketObj.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }
    }
}
