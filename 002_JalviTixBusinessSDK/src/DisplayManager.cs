/*
 * Stores, retrieves and restores three groups of device settings: general display settings, user
 * information shown on the display, and screen cast settings. Every method follows one
 * request-reply pattern over the shared NetworkConnection. It builds a packet from the
 * connection's DeviceId, a command code for the settings group and a control byte for the action,
 * sends it, then reads one reply. Store methods serialize the argument into the payload and ignore
 * the reply's content, and Retrieve methods send an empty payload and deserialize the reply.
 * Restore methods return true only for a non-null reply with an empty payload, and non-SDK
 * exceptions are wrapped in IXMSDKException with the original kept as the inner exception.
 */
#region usings
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System;
#endregion

namespace JalviTix.Business.SDK
{
	/// <summary>
	/// DisplayManager class
	/// </summary>
	public class DisplayManager
	{
		/// <summary>
		/// Gets or sets the network connection.
		/// </summary>
		/// <value>
		/// The network connection.
		/// </value>
		public NetworkConnection NetworkConnection { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="DisplayManager"/> class.
		/// </summary>
		/// <param name="networkConnection">The network connection.</param>
		public DisplayManager(NetworkConnection networkConnection)
		{
			// Stored as given with no null check; every method reads DeviceId from it when
			// building a packet.
			this.NetworkConnection = networkConnection;
		}


		/// <summary>
		/// Stores the display settings.
		/// </summary>
		/// <param name="displaySettings">The display settings.</param>
		public void StoreDisplaySettings(IDisplaySettings displaySettings)
		{
			try
			{
				// Serialization runs inside the try, so a failure there is also reported as
				// IXMSDKException and nothing is sent.
				byte[] data = DisplaySettings.Serialize(displaySettings);
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Commands.Command.DisplaySettings, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Store);

				this.NetworkConnection.SendData(inputDataPacket);
				// Reading the reply makes the call wait for the device's answer, but its payload
				// is not checked.
				this.NetworkConnection.ReceiveData();
			}
			catch (IXMSDKException)
			{
				// Rethrown as is so SDK errors keep their type and stack and are not wrapped
				// twice.
				throw;
			}
			catch (Exception e)
			{
				// Any other failure, whether from serialization or the network, is wrapped with
				// its message kept and the original as inner exception.
				throw new IXMSDKException(e.Message, e);
			}
		}

		/// <summary>
		/// Retrieves the display settings.
		/// </summary>
		public IDisplaySettings RetrieveDisplaySettings()
		{
			try
			{
				// Retrieval sends no data; the DisplaySettings command with the Retrieve control
				// byte is the whole request.
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.DisplaySettings, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Retrieve);
				this.NetworkConnection.SendData(inputDataPacket);
				// If ReceiveData returned null, reading Payload throws, and the catch below turns
				// that into IXMSDKException.
				return DisplaySettings.Deserialize(this.NetworkConnection.ReceiveData().Payload);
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
		/// Restores the display settings.
		/// </summary>
		/// <returns>
		///   <c>true</c> if successful otherwise <c>false</c>.
		/// </returns>
		public bool RestoreDisplaySettings()
		{
			try
			{
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.DisplaySettings, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);
				this.NetworkConnection.SendData(inputDataPacket);
				var receivedPacket = this.NetworkConnection.ReceiveData();
				// Example: a reply with a zero-length payload returns true, and a reply with three
				// payload bytes returns false. A null reply returns false without Payload being
				// read, because the && short-circuits.
				return receivedPacket != null && receivedPacket.Payload.Length == 0;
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

		#region Display User Information Settings
		/// <summary>
		/// Stores the display user information settings.
		/// </summary>
		/// <param name="settings">The settings.</param>
		public void StoreDisplayUserInformationSettings(IDisplayUserInformationSettings settings)
		{
			try
			{
				// This group uses SerializeUserInformationSettings, a different serializer from
				// the general display settings, paired with DeserializeUSerInformationSettings on
				// retrieval.
				byte[] data = DisplayUserInformationSettings.SerializeUserInformationSettings(settings);
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Commands.Command.DisplayUserInformationSettings, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Store);

				this.NetworkConnection.SendData(inputDataPacket);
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
		/// Retrieves the display user information settings.
		/// </summary>
		public IDisplayUserInformationSettings RetrieveDisplayUserInformationSettings()
		{
			try
			{
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.DisplayUserInformationSettings, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Retrieve);
				this.NetworkConnection.SendData(inputDataPacket);
				return DisplayUserInformationSettings.DeserializeUSerInformationSettings(this.NetworkConnection.ReceiveData().Payload);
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
		/// Restores the display user information settings.
		/// </summary>
		public bool RestoreDisplayUserInformationSettings()
		{
			try
			{
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.DisplayUserInformationSettings, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);
				this.NetworkConnection.SendData(inputDataPacket);
				var receivedPacket = this.NetworkConnection.ReceiveData();
				// Same success rule as RestoreDisplaySettings, but under the
				// DisplayUserInformationSettings command, so only that group is reset.
				return receivedPacket != null && receivedPacket.Payload.Length == 0;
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


		#endregion


		#region ScreenCast

		/// <summary>
		/// Stores the screen cast settings.
		/// </summary>
		/// <param name="settings">The settings.</param>
		public void StoreScreenCastSettings(IScreenCast settings)
		{
			try
			{
				// ScreenCast.Serialize and ScreenCast.Deserialize form the pair for this group;
				// one command code serves store, retrieve and restore, and the control byte
				// chooses the action.
				byte[] data = ScreenCast.Serialize(settings);
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Commands.Command.ScreenCast, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Store);
				this.NetworkConnection.SendData(inputDataPacket);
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
		/// Retrieves the screen cast settings.
		/// </summary>
		public IScreenCast RetrieveScreenCastSettings()
		{
			try
			{
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.ScreenCast, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Retrieve);
				this.NetworkConnection.SendData(inputDataPacket);
				return ScreenCast.Deserialize(this.NetworkConnection.ReceiveData().Payload);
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
		/// Restores the screen cast settings.
		/// </summary>
		public bool RestoreScreenCastSettings()
		{
			try
			{
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.ScreenCast, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);
				this.NetworkConnection.SendData(inputDataPacket);
				var receivedPacket = this.NetworkConnection.ReceiveData();
				return receivedPacket != null && receivedPacket.Payload.Length == 0;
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
		#endregion

	}
}
