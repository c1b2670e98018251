using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;

namespace JalviTix.Business.SDK
{
    //Class to manager all the mask authentication configuration methods.
    public class MaskAuthenticationManager
    {
        public MaskAuthenticationManager(NetworkConnection networkConnection) => NetworkConnection = networkConnection;
        public NetworkConnection NetworkConnection { get; set; }


        /// <summary>
		/// This method helps to store and modified the current configuration of mask authentication in the device.
		/// </summary>
		/// <param name="maskAuthentication">the object that contains mask authentication settings.</param>
        public void StoreMaskAuthenticationSettings(IMaskAuthenticationSettings maskAuthentication)
        {
            try
            {
                var requestByte = MaskAuthenticationSettings.Serialize(maskAuthentication);
                // Command 222 covers mask authentication for store, read and restore.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 222, 0x00010000);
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
        /// This method helps to restore current configuration of mask authentication in the device to Factory default settings.
        /// </summary>
        public bool RestoreMaskAuthenticationSettings()
        {
            try
            {
                var payLoad = new byte[0];

                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 222, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // A null reply or a non-empty payload both return false.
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
        /// This method helps to read current configuration of mask authentication in the device.
        /// </summary>
        public IMaskAuthenticationSettings RetrieveMaskAuthenticationSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 222, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // Any failure while parsing the reply is wrapped in the SDK exception.
                var maskAuthentication = MaskAuthenticationSettings.Deserialize(dataPacketObj.Payload);
                return maskAuthentication;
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
