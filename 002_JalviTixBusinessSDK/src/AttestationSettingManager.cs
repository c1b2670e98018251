/*
 * Reads, writes and resets the device's attestation settings over a NetworkConnection, with one
 * send and one receive per call. Retrieve deserializes the reply payload into attestation details.
 * Both store methods serialize their argument and send it under the single attestation
 * configuration id with the store operation. Restore sends an empty payload and treats an empty
 * reply as success. SDK exceptions pass through unchanged, and all others are wrapped in
 * IXMSDKException with the original kept as the inner exception.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;

namespace JalviTix.Business.SDK
{
    public class AttestationSettingManager
    {
        /// <summary>
        /// This property is public and settable, and each request reads DeviceId from whichever
        /// connection is set at call time.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        public AttestationSettingManager( NetworkConnection networkConnection )
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        /// Function To Retrieve Attestation Details.
        /// </summary>
        public IAttestationDetails RetrieveAttestationDetails()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationDataAttestationSetting, Constants.ORW_Retrieve );
                NetworkConnection.SendData( dataPacket );
                // The request payload is empty. A missing reply throws on Payload and ends up
                // wrapped by the general catch.
                return Commands.Implementation.AttestationDetails.Deserialize( NetworkConnection.ReceiveData().Payload );
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }

        }

        /// <summary>
        /// Function To Store Attestation Details.
        /// </summary>
        public void StoreAttestationDetails( IAttestationDetails attestationDetails )
        {
            try {
                byte[] payload = Commands.Implementation.AttestationDetails.Serialize( attestationDetails );
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.ConfigurationDataAttestationSetting, Constants.ORW_Store );
                NetworkConnection.SendData( packet );
                // The reply is consumed without inspection, so only an exception signals failure.
                NetworkConnection.ReceiveData();
            }
            catch ( IXMSDKException ) {
                throw;
            }
            catch ( Exception ex ) {
                throw new IXMSDKException( ex.Message, ex );
            }
        }

        /// <summary>
        /// Function To Restore Attestation Details.
        /// </summary>
        public bool RestoreAttestationDetails()
        {
            try {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, new byte[0], Constants.ConfigurationDataAttestationSetting, Constants.ORW_Restore );
                NetworkConnection.SendData( dataPacket );
                IDataPacket datapacket = NetworkConnection.ReceiveData();
                // Only a non-null reply with zero payload bytes returns true; a reply with content
                // returns false rather than throwing.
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
        /// Function To Store Attestation Questions.
        /// </summary>
        public void StoreAttestationQuestion( List<IQuestionWithAnswer> questionWithAnswer )
        {
            try {
                // This uses a list-specific serializer but the same configuration id and store
                // operation as StoreAttestationDetails, so the two calls differ only in payload
                // layout.
                byte[] payload = Commands.Implementation.AttestationDetails.Serialize_QuestionWithAnswerList( questionWithAnswer );
                IDataPacket packet = DataPacket.PrepareDataPacket( NetworkConnection.DeviceId, payload, Constants.ConfigurationDataAttestationSetting, Constants.ORW_Store );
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

    }
}
