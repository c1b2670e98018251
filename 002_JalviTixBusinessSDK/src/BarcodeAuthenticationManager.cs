/*
 * Stores, resets and reads the device's barcode authentication settings, with one request and one
 * reply per call over a NetworkConnection. All calls use the barcode authentication configuration
 * id. Store serializes the given settings and ignores the reply body, restore sends an empty
 * payload and succeeds only on an empty reply, and retrieve deserializes the reply. Non-SDK
 * exceptions are wrapped in IXMSDKException with the cause kept as the inner exception.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.IXMException;
using System;

namespace JalviTix.Business.SDK
{
    public class BarcodeAuthenticationManager
    {
        public BarcodeAuthenticationManager( NetworkConnection networkConnection )
        {
            NetworkConnection = networkConnection;
        }

        public NetworkConnection NetworkConnection { get; set; }
        /// <summary>
        /// The settings are serialized before anything is sent, so a serialization failure means no
        /// request reaches the device.
        /// </summary>
        public void StoreBarcodeAuthenticationSettings( IBarcodeAuthentication objBarcodeAuthentication )
        {
            try {
                byte[] payload = Commands.Implementation.BarcodeAuthentication.Serialize( objBarcodeAuthentication );
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.ConfigurationBarcodeAuthentication, Constants.ORW_Store );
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

        public bool RestoreBarcodeAuthenticationSettings()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationBarcodeAuthentication, Constants.ORW_Restore );
                NetworkConnection.SendData( dataPacket );
                IDataPacket datapacket = NetworkConnection.ReceiveData();
                // An empty reply payload means success, and any returned bytes give false.
                return datapacket!=null && datapacket.Payload.Length == 0;
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        public IBarcodeAuthentication RetrieveBarcodeAuthenticationSettings()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationBarcodeAuthentication, Constants.ORW_Retrieve );
                NetworkConnection.SendData( dataPacket );
                // The empty request payload asks for the current settings. A missing reply throws
                // on Payload and surfaces as IXMSDKException.
                return Commands.Implementation.BarcodeAuthentication.Deserialize( NetworkConnection.ReceiveData().Payload );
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
