using System;
using System.IO.Ports;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK
{
	/// <summary>
	/// Provides device proxcard feature.
	/// </summary>
	public class ProxCardManager
	{
		#region Private_constants_variables
		/// <summary>
		/// These tags are not used by the methods shown here.
		/// </summary>
		private const byte StoreProxCardModeTag = 0x01;
		private const byte ReadProxCardTag = 0x02;
		#endregion

		#region Public_methods
		/// <summary>
		/// Default constructor of ProxCardManager.
		/// </summary>
		/// <param name="networkConnection">The live network connection</param>
		public ProxCardManager(NetworkConnection networkConnection)
		{
			NetworkConnection = networkConnection;
		}

		/// <summary>
		/// Gets or sets the network connection object used to access device proxcard feature.
		/// </summary>
		public NetworkConnection NetworkConnection { get; set; }

		/// <summary>
		/// To read the proxcard information of device.
		/// </summary>
		/// <returns>Returns proxcard information.</returns>
		public IDeviceUserRecord ReadProxCard()
		{
			try
			{
				// Reading a card needs no input, so the request payload is empty and the device's
				// reply carries the card data.
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.ProxCard, (uint)CommandCode.ReadProxCard);
				NetworkConnection.SendData(dataPacket);
				return DeviceUserRecord.DeserialzeProxCardRead(NetworkConnection.ReceiveData().Payload);
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}
		#endregion
	}
}
