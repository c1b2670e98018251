/*
 * Saves, reads and restores a device's web server URL. Each method sends one packet in the
 * WebServer group, as SET, GET or RESTORE, on the connection given to the constructor, and then
 * reads one reply. Unlike the other managers, exceptions here are rethrown as they are, so errors
 * that are not SDK errors reach callers unwrapped.
 */
namespace JalviTix.Business.SDK
{
    using System;
    using JalviTix.Business.SDK.Commands.Implementation;
    using JalviTix.Business.SDK.IXMException;

    public class WebURLManager
    {      
        private NetworkConnection connection;
          
      public WebURLManager(NetworkConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// WebURL.Serialize builds the payload; the reply is read but not checked, so success means
        /// only that no exception occurred.
        /// </summary>
        public void SaveWebUrl(string serverURL)
        {
            try
            {
                //Prepare data to send
                byte[] payload = WebURL.Serialize(serverURL);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.connection.DeviceId, payload, (uint)CommandGroup.WebServer, (uint)DataPacketOperationType.SET);
                this.connection.SendData(dataPacket);

                this.connection.ReceiveData();
            }
            catch (IXMSDKException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public string RetrieveWEBUrl()
		{
            string serverUrl;

            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.connection.DeviceId, new byte[0], (uint)CommandGroup.WebServer, (uint)DataPacketOperationType.GET);
                this.connection.SendData(dataPacket);
                WebURL webUrl;
                // The returned URL is the WebUrl property of the deserialized reply; a null reply
                // raises NullReferenceException, which passes to the caller unwrapped.
                webUrl = WebURL.Deserialize(this.connection.ReceiveData().Payload);
                serverUrl = webUrl.WebUrl;
            }
            catch (IXMSDKException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }

            return serverUrl;
        }

		/// <summary>
		/// The reply is read and its content discarded, since this method returns nothing.
		/// </summary>
		public void RestoreWebUrl()
		{
			try
			{
				IDataPacket dataPacket;
                dataPacket = DataPacket.PrepareDataPacket(this.connection.DeviceId, new byte[0], (uint)CommandGroup.WebServer, (uint)DataPacketOperationType.RESTORE);
                this.connection.SendData(dataPacket);
                this.connection.ReceiveData();
			}
			catch (IXMSDKException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw e;
			}
		}
    }
}
