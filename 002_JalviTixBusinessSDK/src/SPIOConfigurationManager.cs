/*
 * Reads, stores and resets three groups of device settings (input, output and I/O mode) over one
 * shared NetworkConnection. Every call follows the same path: build one request packet with
 * PrepareDataPacket, send it, then block on one ReceiveData before returning. The packet carries
 * the connection's DeviceId, a SPCommandCode that picks the settings group, and an OperationType
 * that picks the action. Retrieve passes the reply payload to the group's Deserialize, Store
 * serializes the caller's object first, and Restore reports success when the reply payload is
 * empty. Because each call takes the next reply it receives as its own, requests on one connection
 * are meant to run one at a time.
 */
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Net.Sockets;

namespace JalviTix.Business.SDK
{
    public class SPIOConfigurationManager
    {


        /// <summary>
        /// The constructor only stores the connection. Every call reads DeviceId from the
        /// NetworkConnection property at send time, so assigning a new connection redirects all
        /// later calls.
        /// </summary>
        public SPIOConfigurationManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }
        public NetworkConnection NetworkConnection { get; set; }

        public Commands.ISPInput RetrieveSPInputSettings()
        {
            try
            {

                // An empty payload with the Retrieve operation asks for the current input
                // settings. Whatever payload comes back goes straight to SPInput.Deserialize.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)SPCommandCode.SPInput, (uint)(OperationType.Retrieve));
                NetworkConnection.SendData(dataPacket);
                return SPInput.Deserialize(NetworkConnection.ReceiveData().Payload);

            }
            catch (IXMSDKException)
            {

                // IXMSDKException is rethrown unchanged so the general catch below does not wrap
                // it a second time.
                throw;
            }
            catch (Exception e)
            {

                // Any other failure, such as a socket error or a decoding error, becomes an
                // IXMSDKException that keeps the original message and carries the exception as
                // InnerException.
                throw new IXMSDKException(e.Message, e);
            }
        }
        public void StoreSPInputSettings(Commands.ISPInput spInputSettings)
        {

            try
            {
                // Serialization runs before anything is sent, so an object that fails to encode
                // throws without any request reaching the device.
                var spInputSettingsSerialize = SPInput.Serialize(spInputSettings);

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, spInputSettingsSerialize, (ushort)SPCommandCode.SPInput, (uint)(OperationType.Store));
                NetworkConnection.SendData(dataPacket);
                // The reply is read but its content is not checked. Only a failure while receiving
                // surfaces, as an exception.
                NetworkConnection.ReceiveData(); // ack should come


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
        public bool RestoreSPInputSettings()
        {
            try
            {

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)SPCommandCode.SPInput, (uint)(OperationType.RestoreDefaults));
                NetworkConnection.SendData(dataPacket);
                // Returns true only when the reply payload has zero length; any returned bytes
                // give false. A null reply throws here, and the general catch turns that into
                // IXMSDKException.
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

        public Commands.ISPOutput RetrieveSPOutputSettings()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)SPCommandCode.SPOutput, (uint)(OperationType.Retrieve));
                NetworkConnection.SendData(dataPacket);
                // Uses the same request shape as the input case, but with the SPOutput command
                // code and SPOutput.Deserialize.
                return SPOutput.Deserialize(NetworkConnection.ReceiveData().Payload);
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
        public void StoreSPOutputSettings(Commands.ISPOutput spOutputSettings)
        {
            try
            {
                var spOutputSerialized = SPOutput.Serialize(spOutputSettings);
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, spOutputSerialized, (ushort)SPCommandCode.SPOutput, (uint)(OperationType.Store));
                NetworkConnection.SendData(dataPacket);
                NetworkConnection.ReceiveData(); // ack should come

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
        public bool RestoreSPOutputSettings()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)SPCommandCode.SPOutput, (uint)(OperationType.RestoreDefaults));
                NetworkConnection.SendData(dataPacket);
                var response = NetworkConnection.ReceiveData();
                // This variant checks for a null reply first and returns false instead of
                // throwing. Otherwise it applies the same empty-payload rule.
                return response != null && response.Payload.Length == 0;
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
        public void StoreSPioModeSettings(Commands.ISPIOMode spIoMode)
        {
            try
            {
                // Encodes the mode through SPIOMode, which shares the same
                // Store/Retrieve/RestoreDefaults operations as the input and output groups.
                var spIoModeSerialized = SPIOMode.Serialize(spIoMode);

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, spIoModeSerialized, (ushort)SPCommandCode.SPIOMode, (uint)(OperationType.Store));
                NetworkConnection.SendData(dataPacket);
                NetworkConnection.ReceiveData(); // ack should come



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
        public bool RestoreSPioModeSettings()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)SPCommandCode.SPIOMode, (uint)(OperationType.RestoreDefaults));
                NetworkConnection.SendData(dataPacket);
                // Same empty-payload success rule as the other Restore calls. A null reply is not
                // checked and is wrapped by the catch below.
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
        public Commands.ISPIOMode RetrieveSPioModeSettings()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)SPCommandCode.SPIOMode, (uint)(OperationType.Retrieve));
                NetworkConnection.SendData(dataPacket);
                var response = NetworkConnection.ReceiveData();
                return SPIOMode.Deserialize(response.Payload);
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
