/*
 * Manages a device's language and keyboard settings and its language resources over a shared
 * NetworkConnection, with LocalizationSetting doing all serialization both ways. The Localization
 * command covers retrieve, store and restore of languages and keyboards, and
 * RetrieveLanguageResourceCount uses its own command. The RetrieveLanguageResources command serves
 * retrieve, store and delete of resources, with the control byte choosing the action. The count
 * and resource queries send a serialized ILocalizationSetting as the request and return the
 * setting deserialized from the reply, and non-SDK exceptions are wrapped in IXMSDKException.
 */
#region usings
using System;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
#endregion

namespace JalviTix.Business.SDK
{
	/// <summary>
	/// LocalizationSettingManager class
	/// </summary>
	public class LocalizationSettingManager
	{
		/// <summary>
		/// Gets or sets the network connection.
		/// </summary>
		/// <value>
		/// The network connection.
		/// </value>
		public NetworkConnection NetworkConnection { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="LocalizationSettingManager"/> class.
		/// </summary>
		/// <param name="networkConnection">The network connection.</param>
		public LocalizationSettingManager(NetworkConnection networkConnection)
		{
			this.NetworkConnection = networkConnection;
		}

		/// <summary>
		/// Retrieves the languagesand key boards.
		/// </summary>
		public ILocalizationSetting RetrieveLanguagesandKeyBoards()
		{
			// The empty payload is built before the try; creating it cannot throw, so every
			// failure that can occur still passes through the wrapping below.
			byte[] lansandkeydata = new byte[] { };
			try
			{
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, lansandkeydata, (uint)Command.Localization, (uint)ApplicationLayerCommnunicationControlByteCommand.Retrieve);
				this.NetworkConnection.SendData(inputDataPacket);
				// A null reply makes the Payload read throw, which is reported as IXMSDKException.
				return LocalizationSetting.Deserialize(this.NetworkConnection.ReceiveData().Payload);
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
		/// Stores the languagesand key boards.
		/// </summary>
		/// <param name="localizationSetting">The localization setting.</param>
		public void StoreLanguagesandKeyBoards(ILocalizationSetting localizationSetting)
		{
			try
			{
				byte[] lansandkeydata = LocalizationSetting.Serialize(localizationSetting);
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, lansandkeydata, (uint)Command.Localization, (uint)ApplicationLayerCommnunicationControlByteCommand.Store);
				this.NetworkConnection.SendData(inputDataPacket);
				// The reply is awaited but its content is not checked.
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
		/// Restores the languagesand key boards.
		/// </summary>
		public bool RestoreLanguagesandKeyBoards()
		{
			byte[] lansandkeydata = new byte[] { };
			try
			{
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, lansandkeydata, (uint)Commands.Command.Localization, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);
				this.NetworkConnection.SendData(inputDataPacket);
				var data = this.NetworkConnection.ReceiveData();

				// Success means an empty payload, as with the other restore methods.
				return data != null && data.Payload.Length == 0;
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
		/// Retrieves the language resource count.
		/// </summary>
		/// <param name="localizationSetting">The localization setting.</param>
		public ILocalizationSetting RetrieveLanguageResourceCount(ILocalizationSetting localizationSetting)
		{
			try
			{
				// Unlike the plain Retrieve, this request carries the caller's setting serialized
				// as its payload. The result comes from the reply payload, not from the argument
				// object.
				IDataPacket inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, LocalizationSetting.Serialize(localizationSetting), (uint)Command.RetrieveLanguageResourceCount, (uint)ApplicationLayerCommnunicationControlByteCommand.Retrieve);
				this.NetworkConnection.SendData(inputDataPacket);
				return LocalizationSetting.Deserialize(this.NetworkConnection.ReceiveData().Payload);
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
		/// Retrieves the language resources.
		/// </summary>
		/// <param name="localizationSetting">The localization setting.</param>
		public ILocalizationSetting RetrieveLanguageResources(ILocalizationSetting localizationSetting)
		{
			try
			{
				// Same shape as the count query but under the RetrieveLanguageResources command;
				// the returned setting is whatever LocalizationSetting.Deserialize builds from the
				// reply.
				IDataPacket inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, LocalizationSetting.Serialize(localizationSetting), (uint)Command.RetrieveLanguageResources, (uint)ApplicationLayerCommnunicationControlByteCommand.Retrieve);
				this.NetworkConnection.SendData(inputDataPacket);
				return LocalizationSetting.Deserialize(this.NetworkConnection.ReceiveData().Payload);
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
		/// Stores the language resources.
		/// </summary>
		/// <param name="localizationSetting">The localization setting.</param>
		public void StoreLanguageResources(ILocalizationSetting localizationSetting)
		{
			try
			{
				byte[] lansandkeydata = LocalizationSetting.Serialize(localizationSetting);
				// The resource command code combined with the Store control byte performs the
				// write.
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, lansandkeydata, (uint)Command.RetrieveLanguageResources, (uint)ApplicationLayerCommnunicationControlByteCommand.Store);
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
		/// Removes the resources described by the given setting. The serialized setting goes out
		/// with the DeleteLastRecord control byte under the same command used for reading and
		/// storing resources, and the reply is read but not checked.
		/// </summary>
		public void DeleteLanguageResources(ILocalizationSetting localizationSetting)
		{
			try
			{
				byte[] lansandkeydata = LocalizationSetting.Serialize(localizationSetting);
				var inputDataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, lansandkeydata, (uint)Command.RetrieveLanguageResources, (uint)ApplicationLayerCommnunicationControlByteCommand.DeleteLastRecord);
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
	}
}
