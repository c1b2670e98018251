/*
 * Stores, reads and restores the device's voice command settings over a NetworkConnection. Each
 * call sends one packet under the voice setting packet type with a Set, Get or Restore command,
 * then reads one reply.
 */
using System;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK
{
    public class VoiceCommandManager
    {
        private const uint VoiceSettingPacketType = 229;
        private const uint SetCommand = 65536;
        private const uint GetCommand = 131072;
        private const uint RestoreCommand = 196608;

        /// <summary>
        /// Set only by the constructor and never exposed, so an instance stays bound to the
        /// connection it was created with.
        /// </summary>
        private NetworkConnection connection;

        public VoiceCommandManager(NetworkConnection connection) 
        {
            this.connection = connection;
        }

        public void StoreVoiceCommand(IVoiceCommand voiceCommand)
        {
            try
            {
                byte[] voiceCommandSerializedBytes = VoiceCommand.Serialize(voiceCommand);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(connection.DeviceId, voiceCommandSerializedBytes, VoiceSettingPacketType, SetCommand);
                connection.SendData(dataPacket);
                connection.ReceiveData();
            }
            catch (IXMSDKException exception)
            {
                // Both catch blocks rethrow the caught exception itself, so failures reach the
                // caller unwrapped and are not converted to IXMSDKException.
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public IVoiceCommand RetrieveVoiceCommand()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(connection.DeviceId, new byte[0], VoiceSettingPacketType, GetCommand);
                connection.SendData(dataPacket);
                // The request carries an empty payload, and the reply payload is passed straight
                // to the deserializer.
                return VoiceCommand.Deserialize(connection.ReceiveData().Payload);
            }
            catch (IXMSDKException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public bool RestoreVoiceCommand()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(connection.DeviceId, new byte[0], 
                    VoiceSettingPacketType, RestoreCommand);
                connection.SendData(dataPacket);
                // If the reply payload is null, the check below throws NullReferenceException,
                // which the general catch rethrows to the caller.
                IDataPacket responcePkt = connection.ReceiveData();
                // Counts as restored only when the reply payload is empty.
                return responcePkt != null && responcePkt.Payload.Length == 0;
            }
            catch (IXMSDKException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
