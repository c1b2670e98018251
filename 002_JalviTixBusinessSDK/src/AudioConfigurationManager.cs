/*
 * Controls audio on a device: playing and stopping sounds, and reading, writing and resetting the
 * audio event configuration and the file list. Each operation prepares a packet from the
 * connection's DeviceId, a payload, a command or configuration id and an operation code. It sends
 * the packet over the NetworkConnection and reads the reply, deserializing it only in the retrieve
 * calls. Play and stop use the combined retrieve-store operation code, while the configuration
 * calls use separate retrieve, store and restore codes. Most methods wrap non-SDK exceptions in
 * IXMSDKException, but the audio file listing has no such wrapper.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.IXMException;
using System;

namespace JalviTix.Business.SDK
{
    public class AudioConfigurationManager
    {
        public AudioConfigurationManager( NetworkConnection networkConnection )
        {
            NetworkConnection = networkConnection;
        }
        public NetworkConnection NetworkConnection { get; set; }
        /// <summary>
        /// Packs the file name, volume and text into an Audio object, serializes it and sends it
        /// under the AudioPlay id. The reply is read but not examined, so the method returns once
        /// the device answers.
        /// </summary>
        public void PlayAudio( string audioFile, uint volume, string textToPlay )
        {
            try {
                Commands.Implementation.Audio audio = new Commands.Implementation.Audio { AudioFile = audioFile, Volume = volume, TextToPlay = textToPlay };
                byte[] payload = Commands.Implementation.Audio.SerializePlayAudio( audio );
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.AudioPlay, Constants.ORW_RetrieveStore );
                NetworkConnection.SendData( packet );
                NetworkConnection.ReceiveData();
                return;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public void StopAudio()
        {
            try {
                // Stopping takes no arguments, so this sends an empty payload under AudioStop with
                // the same operation code as play.
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.AudioStop, Constants.ORW_RetrieveStore );
                NetworkConnection.SendData( packet );
                NetworkConnection.ReceiveData();
                return;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public void StoreAudioConfiguration( IAudioEventConfiguration audioConfig )
        {
            try {
                byte[] payload = Commands.Implementation.AudioEventConfiguration.Serialize( audioConfig );
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.ConfigurationDataAudioConfiguration, Constants.ORW_Store );
                NetworkConnection.SendData( packet );
                NetworkConnection.ReceiveData();
                return;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public IAudioEventConfiguration RetrieveAudioConfiguration()
        {
            try {
                byte[] payload = new byte[0];
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.ConfigurationDataAudioConfiguration, Constants.ORW_Retrieve );
                NetworkConnection.SendData( packet );
                // A null reply throws when Payload is read and is rethrown as an IXMSDKException.
                return Commands.Implementation.AudioEventConfiguration.Deserialize( NetworkConnection.ReceiveData().Payload );
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }
        /// <summary>
        /// As with the anti-passback and barcode restores, only an empty payload counts as success.
        /// </summary>
        public bool RestoreAudioConfiguration()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationDataAudioConfiguration, Constants.ORW_Restore );
                NetworkConnection.SendData( dataPacket );
                IDataPacket datapacket = NetworkConnection.ReceiveData();
                return datapacket!=null && datapacket.Payload.Length == 0;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }


        public IAudioFileConfiguration RetrieveAudioFileWithDetails()
        {
            // Requests the file list with an empty payload and the variable-length array
            // operation. There is no try block here, so any failure, including a null reply,
            // reaches the caller as its original exception type rather than as IXMSDKException.
            IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.AudioFiles, Constants.ORW_GetWithArrayOfVeriableLength );
            NetworkConnection.SendData( packet );
            return Commands.Implementation.AudioFileConfiguration.DeserializeAudioFileList( NetworkConnection.ReceiveData().Payload );
        }


    }
}
