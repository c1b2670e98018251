#region usings
using System;
using System.Collections.Generic;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;

#endregion

namespace JalviTix.Business.SDK
{
	/// <summary>
	/// Reads, stores and restores the LED configuration as a collection, over the connection given
	/// at construction.
	/// </summary>
	public class LedConfigurationManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LedConfigurationManager"/> class.
		/// </summary>
		/// <param name="networkConnection">The network connection.</param>
		public LedConfigurationManager(NetworkConnection networkConnection)
		{
			this.NetworkConnection = networkConnection;
		}

		/// <summary>
		/// Gets or sets the network connection.
		/// </summary>
		/// <value>
		/// The network connection.
		/// </value>
		public NetworkConnection NetworkConnection { get; set; }

		/// <summary>
		/// Stores the led configuration.
		/// </summary>
		/// <param name="ledconfig">The ledconfig.</param>
		public void StoreLedConfiguration(IEnumerable<ILEDConfiguration> ledconfig)
		{
			try
			{
				byte[] data = LEDConfiguration.SerializeCollection(ledconfig);
				// Store uses the StoreLastRecord control byte and sends the whole collection in
				// one payload.
				IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Commands.Command.LED, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.StoreLastRecord);
				this.NetworkConnection.SendData(inputPacket);
				// The reply is read to keep the exchange paired; it is not checked.
				this.NetworkConnection.ReceiveData();
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new IXMSDKException(e.Message, e);
			}
		}

		/// <summary>
		/// Retrieves the led configuration.
		/// </summary>
		/// <returns>ICollection of ILedConfiguration</returns>
		public ICollection<ILEDConfiguration> RetrieveLedConfiguration()
		{
			try
			{
				byte[] dataPacketPayload = new byte[] { };
				var inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, dataPacketPayload, (uint)Commands.Command.LED, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Retrieve);
				this.NetworkConnection.SendData(inputPacket);
				// The whole collection comes back in a single reply payload.
				return LEDConfiguration.DeserializeCollection(this.NetworkConnection.ReceiveData().Payload);
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new IXMSDKException(e.Message, e);
			}
		}

		/// <summary>
		/// Restores the default LED configuration.
		/// </summary>
		public bool RestoreLedConfiguration()
		{
			try
			{
				var inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.LED, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);
				this.NetworkConnection.SendData(inputPacket);
				var data = this.NetworkConnection.ReceiveData();
				// Success means a reply with an empty payload, as with the other restore methods.
				return data != null && data.Payload != null && data.Payload.Length == 0;
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new IXMSDKException(e.Message, e);
			}
		}
	}
}
