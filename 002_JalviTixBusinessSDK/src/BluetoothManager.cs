/*
 * Drives a device's Bluetooth features over a NetworkConnection. It switches Bluetooth on or off,
 * pairs and unpairs by name and ID, lists scanned connections, and reads, stores and resets
 * identification details. Every operation sends one packet built from the connection's DeviceId, a
 * payload, a configuration id and an operation code, then reads one reply. Retrieve calls
 * deserialize that reply, while the others ignore it or test it for an empty payload. Pairing and
 * unpairing share a TLV payload built from the two tag constants and differ only in operation
 * code.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System;
using System.IO;
using System.Linq;
namespace JalviTix.Business.SDK
{
    public class BluetoothManager
    {
        /// <summary>
        /// TLV tag for the device name in pair and unpair payloads, while BluetoothID below tags
        /// the identifier. Both payloads write the name first and then the ID.
        /// </summary>
        const byte BluetoothName = 0x02;
        const byte BluetoothID = 0x03;
        public BluetoothManager( NetworkConnection networkConnection )
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        /// DeviceId is read from this property on each call, so assigning a different connection
        /// retargets every later request.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        #region ConfigurationBluetoothStatus

        /// <summary>
        /// Stores the on/off flag under the Bluetooth configuration id; the reply is read but its
        /// content is not checked.
        /// </summary>
        public void EnableDisableBluetoothStatus( bool status )
        {
            try {
                BluetoothSetting bluetoothSetting = new BluetoothSetting { BluetoothStatus = status };
                byte[] bluetoothStatus = BluetoothSetting.SerializeBluetoothStatus( bluetoothSetting.BluetoothStatus );
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, bluetoothStatus, Constants.ConfigurationBluetooth, Constants.ORW_Store );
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

        public void PairBluetoothConnection( string bluetoothName, string bluetoothID )
        {
            try {
                // Null or empty arguments are rejected before any bytes are sent. The name is
                // checked first, so when both are missing the message mentions only the name.
                // These IXMSDKExceptions pass through the first catch unchanged.
                if ( String.IsNullOrEmpty( bluetoothName ) ) {
                    throw new IXMSDKException( "Bluetooth Name required" );
                }
                if ( String.IsNullOrEmpty( bluetoothID ) ) {
                    throw new IXMSDKException( "Bluetooth ID required" );
                }

                byte[] bluetoothConnectionPairData;
                using ( MemoryStream ms = new MemoryStream() ) {
                    // The writer is disposed before ms.ToArray() is called, so anything it
                    // buffered has been flushed into the stream. ToArray still works on a closed
                    // MemoryStream.
                    using ( BinaryWriter bw = new BinaryWriter( ms ) ) {
                        TLVSerializer.WriteTLV( bw, BluetoothName, bluetoothName );
                        TLVSerializer.WriteTLV( bw, BluetoothID, bluetoothID );
                    }
                    bluetoothConnectionPairData = ms.ToArray();
                }
                // The pairing request goes to the Bluetooth health configuration id with the store
                // operation, not to the status id that enable and disable use.
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, bluetoothConnectionPairData, Constants.ConfigurationBluetoothHealth, Constants.ORW_Store );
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

        public bool RestoreBluetoothStatus()
        {
            try {
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationBluetooth, Constants.ORW_Restore );
                NetworkConnection.SendData( packet );
                IDataPacket datapacket = NetworkConnection.ReceiveData();
                // Returns true only for an empty reply payload. A null Payload gives false, while
                // a null reply object throws on Payload and is wrapped as IXMSDKException.
                return datapacket.Payload != null && datapacket.Payload.Length == 0;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public bool RetrieveBluetoothStatus()
        {
            try {
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationBluetooth, Constants.ORW_Retrieve );
                NetworkConnection.SendData( packet );
                // DeserializeBluetoothStatus turns the whole reply payload into a single bool.
                return BluetoothSetting.DeserializeBluetoothStatus( NetworkConnection.ReceiveData().Payload );
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public IBluetoothSetting RetrieveScannedBluetoothConnections()
        {
            try {
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationBluetoothSearch, Constants.ORW_Retrieve );
                NetworkConnection.SendData( packet );
                // Reads from the Bluetooth search configuration id and returns the reply
                // deserialized as an IBluetoothSetting.
                return BluetoothSetting.DeserializeBluetoothSetting( NetworkConnection.ReceiveData().Payload );
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        /// <summary>
        /// Uses the same validation and TLV layout as PairBluetoothConnection. The only difference
        /// in the sent packet is the restore operation code in place of store.
        /// </summary>
        public void UnpairBluetoothConnection( string bluetoothName, string bluetoothID )
        {
            try {
                if ( String.IsNullOrEmpty( bluetoothName ) ) {
                    throw new IXMSDKException( "Bluetooth Name required" );
                }
                if ( String.IsNullOrEmpty( bluetoothID ) ) {
                    throw new IXMSDKException( "Bluetooth ID required" );
                }

                byte[] bluetoothConnectionUnpairData;
                using ( MemoryStream ms = new MemoryStream() ) {
                    using ( BinaryWriter bw = new BinaryWriter( ms ) ) {
                        TLVSerializer.WriteTLV( bw, BluetoothName, bluetoothName );
                        TLVSerializer.WriteTLV( bw, BluetoothID, bluetoothID );
                    }
                    bluetoothConnectionUnpairData = ms.ToArray();
                }
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, bluetoothConnectionUnpairData, Constants.ConfigurationBluetoothHealth, Constants.ORW_Restore );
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
        #endregion

        /// <summary>
        /// Sends an empty request to the identification configuration id and deserializes the reply
        /// payload into an IBluetoothIdentification.
        /// </summary>
        public IBluetoothIdentification RetrieveBluetoothIdentificationInfo()
        {
            try {
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationBluetoothIdentification, Constants.ORW_Retrieve );
                NetworkConnection.SendData( packet );

                return BluetoothIdentification.DeserializeBluetoothIdentification( NetworkConnection.ReceiveData().Payload );
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public void StoreBluetoothIdentificationDetails( IBluetoothIdentification bluetoothidentificationinfo )
        {
            try {
                byte[] payload = BluetoothIdentification.SerializeBluetoothIdentification( bluetoothidentificationinfo );
                // This write uses ORW_Set rather than ORW_Store, unlike the status and pairing
                // writes in this class; the reply is read and ignored.
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.ConfigurationBluetoothIdentification, Constants.ORW_Set );
                NetworkConnection.SendData( packet );
                NetworkConnection.ReceiveData();

            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public bool RestoreBluetoothIdentificationDetails()
        {
            try {
                // Resets identification details by sending an empty payload under the
                // identification id with the restore operation.
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationBluetoothIdentification, Constants.ORW_Restore );
                NetworkConnection.SendData( packet );
                IDataPacket datapacket = NetworkConnection.ReceiveData();
                // Only an empty payload counts as success.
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
