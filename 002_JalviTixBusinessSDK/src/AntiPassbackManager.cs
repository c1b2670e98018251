/*
 * Manages the device's anti-passback configuration through request and reply exchanges on one
 * NetworkConnection. Each method builds a packet from the connection's DeviceId, a payload, a
 * configuration id and an operation code (retrieve, store or restore). It sends the packet and
 * then reads the reply with ReceiveData. The restore and forgive-all calls report success only for
 * an empty reply payload, retrieve deserializes the reply, and store discards it. Every method
 * lets IXMSDKException pass unchanged and wraps any other exception in one, keeping the original
 * as the inner exception.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System;

namespace JalviTix.Business.SDK
{
    public class AntiPassbackManager
    {
        public AntiPassbackManager( NetworkConnection networkConnection )
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        /// DeviceId is read from this property on each call, so assigning a different connection
        /// sends later requests to that connection's device.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// Function to Restore AntiPassback.
        /// </summary>
        public bool RestoreAntiPassback()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationDataAnitpassback, Constants.ORW_Restore );
                NetworkConnection.SendData( dataPacket );
                IDataPacket datapacket = NetworkConnection.ReceiveData();
                // A reply carrying any bytes gives false, and so does a null reply. A null Payload
                // on a non-null reply throws and is wrapped as IXMSDKException.
                return datapacket!=null && datapacket.Payload.Length == 0;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        /// <summary>
        /// Function to Retrieve AntiPassback.
        /// </summary>
        public IAntiPassback RetrieveAntiPassback()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationDataAnitpassback, Constants.ORW_Retrieve );
                NetworkConnection.SendData( dataPacket );
                return Commands.Implementation.AntiPassback.DeserializeAntipassbackData( NetworkConnection.ReceiveData().Payload );
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        /// <summary>
		/// Function to Forgive All DataBaseEntries
		/// </summary>
		public bool SetForgivenessToAllEntries()
        {
            try {
                // This goes under a separate forgiveness configuration id, but it still uses the
                // restore operation code and an empty payload.
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationForgiveAntiPassback, Constants.ORW_Restore );
                NetworkConnection.SendData( dataPacket );
                IDataPacket datapacket = NetworkConnection.ReceiveData();
                return datapacket != null && datapacket.Payload.Length == 0;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        /// <summary>
        /// Function to Store AntiPassback.
        /// </summary>
        public void StoreAntiPassback( IAntiPassback obj )
        {
            try {
                byte[] payload = Commands.Implementation.AntiPassback.SerializeAntiPassbackData( obj );
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.ConfigurationDataAnitpassback, Constants.ORW_Store );
                NetworkConnection.SendData( packet );
                // The reply is read and discarded, so the call returns only after the device has
                // answered; its content is never checked.
                NetworkConnection.ReceiveData();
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
