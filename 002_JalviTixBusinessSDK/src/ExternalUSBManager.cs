using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;


namespace JalviTix.Business.SDK
{
    // Class to manager all the External USB configuration methods.
    public class ExternalUSBManager
    {
        public ExternalUSBManager(NetworkConnection networkConnection) => NetworkConnection = networkConnection;

        #region Properties

        public NetworkConnection NetworkConnection { get; set; }

        #endregion


        /// <summary>
        /// This method helps to store and modified existing configuration of External USB in the device
        /// </summary>
        /// <param name="usbObj">External USB Setting object</param>
        public void StoreExternalUSBSettings(IExternalUSB usbObj)
        {
            try
            {
                var requestByte = ExternalUSB.Serialize(usbObj);
                // Command 314 covers external USB settings for store, read and restore.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 314, 0x00010000);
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
        /// This method helps to restore current configuration of External USB in the device.
        /// </summary>
        public bool RestoreExternalUSBSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 314, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // Success means a non-null reply with an empty payload.
                return null != dataPacketObj && dataPacketObj.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
		/// This method helps to read the existing configuration of External USB in the device.
		/// </summary>
        public IExternalUSB RetrieveExternalUSBSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 314, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                var  _usbObject = ExternalUSB.Deserialize(dataPacketObj.Payload);
                return _usbObject;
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
