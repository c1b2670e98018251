/*
 * Stores, reads and resets the device's external reader settings through single request and reply
 * exchanges on the shared NetworkConnection. All three methods send a packet built from the
 * connection's DeviceId and the number 705, told apart only by the last argument. Every failure is
 * converted into IXMException.IXMSDKException.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;

namespace JalviTix.Business.SDK
{
    public class ExternalReaderManager
    {
        /// <summary>
        /// The connection is stored as given; every method reads its DeviceId, so it must be
        /// non-null by the time a method runs.
        /// </summary>
        public ExternalReaderManager(NetworkConnection networkConnection) => NetworkConnection = networkConnection;
        public NetworkConnection NetworkConnection { get; set; }


        /// <summary>
		/// This method helps to store and modified existing configuration of the External Reader in the device
		/// </summary>
		/// <param name="readerObj">ExternalReader object</param>
        public void StoreExternalReaderSettings(IExternalReader readerObj)
        {
            try
            {
                var requestByte = ExternalReader.Serialize(readerObj);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 705, 0x00010000);
                NetworkConnection.SendData(packet);
                // Returns nothing; the reply is awaited, but its content is not checked.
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
        /// This method helps to read existing configuration of External Reder in the device.
        /// </summary>
        public IExternalReader RetrieveExternalReaderSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 705, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // ExternalReader.Deserialize turns the reply payload into the IExternalReader
                // returned to the caller.
                var readerObject = ExternalReader.Deserialize(dataPacketObj.Payload);
                return readerObject;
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
        /// This method helps to restore current configuration of External Reader settings in the device.
        /// </summary>
        public bool RestoreExternalReaderSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 705, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // A non-null reply with an empty payload counts as success; for example, a reply
                // whose payload holds 2 bytes returns false.
                return dataPacketObj != null && dataPacketObj.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Exceptions that are not IXMSDKException keep their message and are attached as
                // the inner exception, so the original cause stays available.
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
    }
}
