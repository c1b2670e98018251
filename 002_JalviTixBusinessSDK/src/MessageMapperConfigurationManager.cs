/*
 * Stores, retrieves and resets the device's message mapper configuration over a privately held
 * NetworkConnection. Each call is one request and one reply under the message mapper configuration
 * id. Unlike the other managers, both catch blocks rethrow the caught exception as it is, so
 * non-SDK exceptions are not wrapped in IXMSDKException. Restore returns nothing and does not
 * inspect the reply.
 */
namespace JalviTix.Business.SDK {
	public class MessageMapperConfigurationManager {
		/// <summary>
		/// Set once in the constructor and not exposed, and no member here reassigns it, so every
		/// call goes to the device of that connection.
		/// </summary>
		private NetworkConnection connection;

		public MessageMapperConfigurationManager( NetworkConnection connection )
		{
			this.connection = connection;
		}

		public void StoreMessageMapperConfiguration( Commands.IMessageMapperConfiguration configuration )
		{
			try {
				byte[] payload = Commands.Implementation.MessageMapperConfiguration.Serialize( configuration );
				IDataPacket dataPacket = JalviTix.Business.SDK.DataPacket.PrepareDataPacket( connection.DeviceId, payload, Constants.ConfigurationMessageMapper, Constants.ORW_Store );
				connection.SendData( dataPacket );
				connection.ReceiveData();
			}
			catch ( JalviTix.Business.SDK.IXMException.IXMSDKException ex ) {
				throw ex;
			}
			catch ( System.Exception ex ) {
				throw ex;
			}
		}

		public JalviTix.Business.SDK.Commands.IMessageMapperConfiguration RetrieveMessageMapperConfiguration()
		{
			try {
				IDataPacket dataPacket = JalviTix.Business.SDK.DataPacket.PrepareDataPacket( connection.DeviceId, new byte[0], Constants.ConfigurationMessageMapper, Constants.ORW_Retrieve );
				connection.SendData( dataPacket );
				// A null reply throws NullReferenceException when Payload is read, and that
				// exception reaches the caller unwrapped.
				return Commands.Implementation.MessageMapperConfiguration.Deserialize( connection.ReceiveData().Payload );
			}
			catch ( JalviTix.Business.SDK.IXMException.IXMSDKException ex ) {
				throw ex;
			}
			catch ( System.Exception ex ) {
				throw ex;
			}
		}

		public void RestoreMessageMapperConfiguration()
		{
			try {
				IDataPacket dataPacket = DataPacket.PrepareDataPacket( connection.DeviceId, new byte[0], Constants.ConfigurationMessageMapper, Constants.ORW_Restore );
				connection.SendData( dataPacket );
				connection.ReceiveData();
			}
			catch ( JalviTix.Business.SDK.IXMException.IXMSDKException ex ) {
				throw ex;
			}
			catch ( System.Exception ex ) {
				throw ex;
			}
		}

	}
}
