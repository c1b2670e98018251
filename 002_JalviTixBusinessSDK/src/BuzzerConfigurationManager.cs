/*
 * Reads, writes and resets the device's buzzer settings as a collection over a NetworkConnection,
 * all under the buzzer configuration id. Retrieve deserializes the reply payload into a
 * collection, and store serializes the given sequence and sends it with the set operation. Restore
 * sends an empty payload and checks the reply. IXMSDKException is rethrown unchanged, and other
 * exceptions are wrapped in it with the original as the inner exception.
 */
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;

namespace JalviTix.Business.SDK
{
    public class BuzzerConfigurationManager
    {
        public BuzzerConfigurationManager( NetworkConnection networkConnection )
        {
            NetworkConnection = networkConnection;
        }
        public NetworkConnection NetworkConnection { get; set; }
        public ICollection<Commands.IBuzzerConfiguration> RetrieveBuzzerInfo()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationDataBuzzer, Constants.ORW_Retrieve );
                NetworkConnection.SendData( dataPacket );
                // The whole reply payload is decoded as a collection of buzzer entries. A null
                // reply throws on Payload and is wrapped.
                return Commands.Implementation.BuzzerConfiguration.DeserializeCollection( NetworkConnection.ReceiveData().Payload );
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public void StoreBuzzerDetails( IEnumerable<Commands.IBuzzerConfiguration> buzzerinfo )
        {
            try {
                // The sequence is serialized before the packet is built, so a serialization
                // failure means nothing is sent.
                byte[] payload = Commands.Implementation.BuzzerConfiguration.SerializeCollection( buzzerinfo );
                // Writes use ORW_Set, not ORW_Store, and the reply is read and discarded.
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.ConfigurationDataBuzzer, Constants.ORW_Set );
                NetworkConnection.SendData( dataPacket );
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

        public bool RestoreBuzzerDetails()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationDataBuzzer, Constants.ORW_Restore );
                NetworkConnection.SendData( dataPacket );
                IDataPacket datapacket = NetworkConnection.ReceiveData();
                // Success is a non-null reply with an empty payload.
                return datapacket!=null && datapacket.Payload.Length == 0;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }
    }
}
