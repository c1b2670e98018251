using System;
using System.Linq;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK
{
	/// <summary>
	/// Provides device panel feedback feature.
	/// </summary>
	public class PanelFeedbackManager
	{
		/// <summary>
		/// Default constructor of PanelFeedbackManager.
		/// </summary>
		/// <param name="networkConnection">The live network connection</param>
		public PanelFeedbackManager(NetworkConnection networkConnection)
		{
			NetworkConnection = networkConnection;
		}

		/// <summary>
		/// Gets or sets the network connection object used to access device panel feedback feature.
		/// </summary>
		public NetworkConnection NetworkConnection { get; set; }
	    
		/// <summary>
		/// Gets the panel feedback configuration information from device.
		/// </summary>
		/// <returns>Returns panel feedback configuration information.</returns>
		public IPanelFeedbackConfiguration RetrievePanelFeedbackConfiguration()
		{
			try
			{
				// Retrieve and restore send an empty payload, so the command code alone tells the
				// device which operation to run.
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.PanelFeedback, (uint)CommandCode.RetrievePanelFeedback);
				NetworkConnection.SendData(dataPacket);
				return PanelFeedbackConfiguration.Deserialize(NetworkConnection.ReceiveData().Payload);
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
		/// Stores the panel feedback configuration information in device.
		/// </summary>
		/// <param name="panelFeedbackConfiguration">The panel feedback configuration information to store in device</param>
		public void StorePanelFeedbackConfiguration(IPanelFeedbackConfiguration panelFeedbackConfiguration)
		{
			try
			{
				byte[] payload = PanelFeedbackConfiguration.Serialize(panelFeedbackConfiguration);
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload,
																(UInt32)ResponseType.PanelFeedback, (uint)CommandCode.StorePanelFeedback);
				NetworkConnection.SendData(dataPacket);
				// Any device error surfaces through the exceptions below, so returning normally
				// means the store was accepted.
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
		/// Restore the panel feedback configuration to default.
		/// </summary>
		/// <returns>Returns true if restore panel feedback operation was success, else returns false.</returns>
		public bool RestoreDefaultPanelFeedbackConfiguration()
		{
			try
			{
				IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { },
																(UInt32)ResponseType.PanelFeedback, (uint)CommandCode.RestorePanelFeedback);
				NetworkConnection.SendData(dataPacket);
				IDataPacket responseDataPacket = NetworkConnection.ReceiveData();
				// Unlike the other restore methods, success here means the response header reports
				// a zero length, not that the payload is null or empty.
				return (responseDataPacket != null && responseDataPacket.Length == 0);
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
