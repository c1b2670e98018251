using System;
using System.Linq;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK
{
	/// <summary>
	/// Provides device network security feature.
	/// </summary>
	public class NetworkSecuritySettingsManager
	{
		/// <summary>
		/// Default constructor of NetworkSecuritySettingsManager.
		/// </summary>
		/// <param name="networkConnection">The live network connection</param>
		public NetworkSecuritySettingsManager(NetworkConnection networkConnection)
		{
			NetworkConnection = networkConnection;
		}

		/// <summary>
		/// Gets or sets the network connection object used to access device network security feature.
		/// </summary>
		public NetworkConnection NetworkConnection { get; set; }

		/// <summary>
		/// Gets the network security information from device.
		/// </summary>
		/// <returns>Network security information which contains security layer settings, 
		/// encryption settings and TLS settings</returns>
		public INetworkSecuritySettings RetrieveNetworkSecurity()
		{
			try
			{
				byte[] payload = new byte[] { };
				// Every request is sent and its reply read back on the same connection, so another
				// caller sharing this connection between the two steps would take the wrong reply.
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload,
																(UInt32)ResponseType.NetworkSecurity, (uint)CommandCode.RetrieveNetworkSecurity);
				NetworkConnection.SendData(dataPacket);
				return NetworkSecuritySettings.Deserialize(NetworkConnection.ReceiveData().Payload);
			}
			catch (IXMSDKException)
			{
				// SDK exceptions are rethrown as they are; any other exception is wrapped so that
				// callers only ever see IXMSDKException.
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMSDKException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Stores the network security information in device.
		/// </summary>
		/// <param name="networkSecurity">The network security information to store in device</param>
		public void StoreNetworkSecurity(INetworkSecuritySettings networkSecurity)
		{
			try
			{
				byte[] payload = NetworkSecuritySettings.SerializeNetworkSecurityData(networkSecurity);
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload,
																(UInt32)ResponseType.NetworkSecurity, (uint)CommandCode.StoreNetworkSecurity);
				NetworkConnection.SendData(dataPacket);
				// The reply is read and thrown away, but reading it still consumes the response so
				// the next command on this connection does not pick it up.
				NetworkConnection.ReceiveData();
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

		/// <summary>
		/// Restore the network security information from device.
		/// </summary>
		/// <returns>Indicates whether restore network security operation success or not.</returns>
		public bool RestoreNetworkSecurity()
		{
			try
			{
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
																(uint)ResponseType.NetworkSecurity, (uint)CommandCode.RestoreNetworkSecurity);
				NetworkConnection.SendData(dataPacket);
				IDataPacket responseDataPacket = NetworkConnection.ReceiveData();
				// A reply with an empty payload counts as success, and a missing packet or returned
				// data counts as failure; errors reported by the device surface as exceptions instead.
				return (responseDataPacket != null && responseDataPacket.Payload.Length == 0);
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

	}
}
