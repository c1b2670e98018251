/*
 * Reads one ambient-sensor value from a device over a shared NetworkConnection. It sends a
 * retrieve request with an empty payload, deserializes the reply payload and returns its
 * SensorValue.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.IXMException;
using System;

namespace JalviTix.Business.SDK
{
    public class AmbientSensorManager
    {
        public AmbientSensorManager( NetworkConnection networkConnection )
        {
            NetworkConnection = networkConnection;
        }

        public NetworkConnection NetworkConnection { get; set; }

        public int retriveAmbientSensorScore()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationAmbientSensor, Constants.ORW_Retrieve );
                NetworkConnection.SendData( dataPacket );
                // A null reply throws when Payload is read, and the general catch below rethrows
                // that as an IXMSDKException.
                return Commands.Implementation.AmbientSensor.Deserialize( NetworkConnection.ReceiveData().Payload ).SensorValue;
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
