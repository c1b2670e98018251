/*
 * Stores, reads and resets the device's user synchronization settings using the
 * USER_SYNCHRONIZATION command with IXM_SET, IXM_GET or IXM_RESTORE. Each method sends one packet
 * to NetworkConnection.DeviceId and reads one reply. UserSyncSettings converts between the
 * settings object and the payload. Non-SDK exceptions are wrapped in IXMSDKException.
 */
using System;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;


namespace JalviTix.Business.SDK
{
    public class UserSyncSettingsManager
    {
        public UserSyncSettingsManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }
        /// <summary>
        /// Leaves NetworkConnection null. Assign it before calling any method, or the first call
        /// fails with a wrapped IXMSDKException.
        /// </summary>
        public UserSyncSettingsManager() { }
        public NetworkConnection NetworkConnection { get; set; }

        public void StoredUserSyncSettings(IUserSyncSettings syncSettings)
        {
            try
            {
                byte[] data = UserSyncSettings.Serialize(syncSettings);
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.USER_SYNCHRONIZATION, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

                // The reply is read only so the call waits for the device; its payload is not
                // checked.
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

        public IUserSyncSettings RetrieveUserSyncSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.USER_SYNCHRONIZATION, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                // Parsing runs inside the try block, so a malformed payload also reaches the
                // caller as an IXMSDKException.
                return UserSyncSettings.Deserialize(receivedPacket.Payload);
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

        public bool RestoreUserSyncSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.USER_SYNCHRONIZATION, (uint)IXMActionEnum.IXM_RESTORE);
                this.NetworkConnection.SendData(packet);

                var receivedPacket = this.NetworkConnection.ReceiveData();

                // True only when a reply arrived with a zero-length payload; any returned bytes
                // give false.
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
