/*
 * Reads, writes and resets the reader's biometric configuration through the shared
 * NetworkConnection. It uses the BiometricConfigurationCommands group with the FingerPrintConfig
 * store, retrieve and restore-defaults subcommands. Each method sends one packet and then reads
 * one reply, in that order. Exceptions that are not IXMSDKException are wrapped in one, while
 * IXMSDKException propagates as is.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Used to interact with reader
    /// </summary>
    public class BiometricConfigurationManager
    {
        public BiometricConfigurationManager(NetworkConnection networkConnection)
        {
            // The property is settable, so a caller can point the manager at another connection
            // between calls. Every request takes DeviceId from whichever connection is current at
            // that moment.
            NetworkConnection = networkConnection;
        }

        public NetworkConnection NetworkConnection { get; set; }

        public void StoreBiometricConfiguration(IBiometricConfiguration biometricConfiguration)
        {
            try
            {
                // The whole configuration object is serialized into a single payload, so it goes
                // out in one packet.
                byte[] payloadBytes = BiometricConfiguration.Serialize(biometricConfiguration);
                IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.BiometricConfigurationCommands, (int)IXMTLVCommands.FingerPrintConfigStore);

                NetworkConnection.SendData(data);
                // The reply is consumed but not examined; the method reports failure only by
                // throwing.
                IDataPacket result = NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

        }

        public IBiometricConfiguration RetrieveBiometricConfiguration()
        {
            try
            {
                // Retrieve sends an empty payload, and the configuration comes back in the reply
                // payload.
                var payloadData = new byte[] { };
                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.BiometricConfigurationCommands, (int)IXMTLVCommands.FingerPrintConfigRetrieve);
                this.NetworkConnection.SendData(request);

                var respData = NetworkConnection.ReceiveData();
                var biomConfiguration = BiometricConfiguration.Deserialize(respData.Payload);
                return biomConfiguration;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// restore existing configuration to defaults
        /// </summary>
        public bool RestoreBiometricConfiguration()
        {
            try
            {
                // Restoring defaults needs no parameters, so the payload is empty.
                var payloadData = new byte[] { };

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.BiometricConfigurationCommands, (int)IXMTLVCommands.FingerPrintConfigRestoreDefaults);
                NetworkConnection.SendData(request);

                IDataPacket resp = NetworkConnection.ReceiveData();

                // Success means a reply with no payload bytes; any payload content yields false.
                return resp != null && resp.Payload.Length == 0;

            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

    }
}
