using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Provides configuration management for Antishock.
    /// </summary>
    public class AntishockConfigurationManager
    {
        /// <summary>
        /// Initializes a new AntishockConfigurationManager.
        /// </summary> 
        public AntishockConfigurationManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        /// gets or sets the network connection.
        /// </summary>
        /// <value>The network connection.</value>
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// Retrieves the Antishock settings from the network device.
        /// </summary>
        /// <returns>Antishock setting of the device.</returns>
        public IAntishock RetrieveAntishockSettings()
        {
            try
            {
                // Command 306 covers every Antishock operation, and the last argument selects it:
                // 0x20000 retrieve, 0x10000 store, 0x30000 restore.
                IDataPacket sendDataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, 306u, 0x20000);
                NetworkConnection.SendData(sendDataPacket);
                return Antishock.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                // Rethrowing here keeps toolkit errors from being wrapped a second time by the
                // general catch below.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, including a null NetworkConnection, reaches the caller as
                // IXMSDKException with the original kept as its inner exception.
                throw new IXMSDKException(e.Message, e);
            }
        }

        /// <summary>
        /// Store the Antishock settings to the network device.
        /// </summary>
        /// <param name="antishock">The Antishock object settings.</param>
        public void StoreAntishockSettings(IAntishock antishock)
        {
            try
            {
                var setData = Antishock.Serialize(antishock);
                IDataPacket sendDataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, setData, 306u, 0x10000);
                NetworkConnection.SendData(sendDataPacket);
                // The reply is read and thrown away so that it is drained from the connection
                // before the next request; its content is not checked.
                NetworkConnection.ReceiveData();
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
        /// Sends a reset request with an empty payload and returns true only when a response comes
        /// back with an empty payload; any non-empty reply yields false rather than an exception.
        /// </summary>
        public bool RestoreAntishockSettings()
        {
            try
            {
                IDataPacket sendDataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, 306u, 0x30000);
                NetworkConnection.SendData(sendDataPacket);
                var responsePacket = NetworkConnection.ReceiveData();
                if (responsePacket != null && responsePacket.Payload.Length == 0)
                    return true;
                return false;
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
        /// Clears the and Re-enable Antishock anti tamper for the IXM device.
        /// </summary>
        /// <param name="isToClearAndReEnable">If set to <c>true</c> it will clear and Re-enable from Antishock tamper as required for some cases.</param>
        public bool ClearAndReenableAntishock(bool isToClearAndReEnable)
        {
            try
            {
                var booleanTLV = TLVSerializer.WriteTLV<uint>(Convert.ToUInt32(isToClearAndReEnable), 1);
                // Uses the same command and operation code (306, 0x10000) as
                // StoreAntishockSettings, so the only difference from storing settings is the
                // payload, a single TLV with tag 1 holding 1 for true or 0 for false.
                IDataPacket sendDataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, booleanTLV, 306u, 0x10000);
                NetworkConnection.SendData(sendDataPacket);
                // An empty reply payload counts as success; a null response object ends up wrapped
                // as IXMSDKException.
                return NetworkConnection.ReceiveData().Payload.Length == 0;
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
