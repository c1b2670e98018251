using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;


namespace JalviTix.Business.SDK
{
    // Class to manager all the OSDP configuration methods.
    public class OSDPManager
    {
        public OSDPManager(NetworkConnection networkConnection) =>
            NetworkConnection = networkConnection;

        #region Properties

        public NetworkConnection NetworkConnection { get; set; }
        #endregion

        #region public methods

        /// <summary>
		/// This method helps to store and modified existing configuration of the OSDP in the device
		/// </summary>
		/// <param name="osdp">OSDP object</param>
        public void StoredOSDPSettings(IOSDP osdp)
        {
            try
            {
                var requestByte = OSDP.Serialize(osdp);
                // Command 195 covers OSDP settings for store, read and restore.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 195, 0x00010000);
                NetworkConnection.SendData(packet);
                // The acknowledgement is taken off the connection but not checked, so a rejected
                // write is not reported here.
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
        /// This method helps to read existing configuration of OSDP in the device.
        /// </summary>
        public IOSDP RetrieveOSDPSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 195, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // The result is the parsed OSDP settings object, whatever the local variable is
                // called.
                var ipaddress = OSDP.Deserialize(dataPacketObj.Payload);
                return ipaddress;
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
        /// This method helps to restore current configuration of OSDP in the device.
        /// </summary>
        public bool RestoreOSDPSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 195, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // Success requires a non-null reply with an empty payload.
                return dataPacketObj != null && dataPacketObj.Payload.Length == 0;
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

        #endregion

    }


    
}
