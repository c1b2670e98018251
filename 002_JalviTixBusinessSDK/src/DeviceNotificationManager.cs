/*
 * Saves, reads and resets the device notification configuration with command code 507 over the
 * shared NetworkConnection. Each call sends one packet to NetworkConnection.DeviceId and then
 * reads one reply. Store serializes the caller's object into the payload. Retrieve sends an empty
 * payload and deserializes the reply. Restore sends an empty payload and reports whether the reply
 * payload is empty. Non-SDK exceptions are rewrapped as IXMSDKException, with the original as the
 * inner exception.
 */
using System;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;


namespace JalviTix.Business.SDK
{
   public class DeviceNotificationManager
    {
        public NetworkConnection NetworkConnection { get; set; }

        public DeviceNotificationManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        public void StoreDeviceNotificationConfiguration(IDeviceNotification deviceNotification)
        {
            try
            {
                byte[] data = DeviceNotification.Serialize(deviceNotification);
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, 507u, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

                // The reply is read and discarded, so the call returns only after the device
                // answers and the reply is not left for a later ReceiveData.
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {

                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public IDeviceNotification RetrieveDeviceNotificationConfiguration()
        {
            try
            {
                byte[] data = new byte[] { };
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, 507u, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);
                return DeviceNotification.Deserialize(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {

                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public bool RestoreDeviceNotificationConfiguration()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, 507u, (uint)IXMActionEnum.IXM_RESTORE);
                this.NetworkConnection.SendData(packet);

                var receivedPacket = this.NetworkConnection.ReceiveData();

                // True only for a non-null reply whose payload is empty; a reply carrying any data
                // gives false.
                if (receivedPacket != null && receivedPacket.Payload.Length == 0)
                    return true;
                else
                    return false;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {

                throw new IXMSDKException(ex.Message, ex);
            }
        }        
    }
}
