#region using
using System;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
#endregion

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// MultiUserVerification manager
    /// </summary>
    public class MultiUserVerificationManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MultiUserVerificationManager"/> class.
        /// </summary>
        /// <param name="networkConnection">The network connection.</param>
        public MultiUserVerificationManager(NetworkConnection networkConnection)
        {
            // The connection is not validated; a null one surfaces as a wrapped exception on first
            // use.
            this.NetworkConnection = networkConnection;
        }

        /// <summary>
        /// Gets or sets the network connection.
        /// </summary>
        /// <value>
        /// The network connection.
        /// </value>
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// Stores the multi user verification information.
        /// </summary>
        /// <param name="multiUserVerification">The multi user verification.</param>
        public void StoreMultiUserVerificationInformation(IMultiUserVerification multiUserVerification)
        {
            try
            {
                var muvData = MultiUserVerification.SerializeMultiUserVerification(multiUserVerification);
                // Store uses the plain Store control byte, while retrieve below uses
                // RetrieveLastRecord.
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, muvData, (uint)Commands.Command.MUV, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Store);
                this.NetworkConnection.SendData(inputPacket);
                // The reply is read only to keep the connection in step; its contents are ignored.
                this.NetworkConnection.ReceiveData();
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
        /// Retrieves the multi user verification information.
        /// </summary>
        /// <returns>IMultiUserVerification.</returns>
        public IMultiUserVerification RetrieveMultiUserVerificationInformation()
        {
            try
            {
                var dataPacketPayload = new byte[] { };
                // Retrieve uses RetrieveLastRecord rather than Retrieve; the serializer and
                // deserializer must keep the same payload layout.
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, dataPacketPayload, (uint)Commands.Command.MUV, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.RetrieveLastRecord);
                this.NetworkConnection.SendData(inputPacket);
                return MultiUserVerification.DeserializeMultiUserVerification(this.NetworkConnection.ReceiveData().Payload);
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
        /// Restores the multi user verification information.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if successful otherwise <c>false</c>.
        /// </returns>
        public bool RestoreMultiUserVerificationInformation()
        {
            try
            {
                var dataPacketPayload = new byte[] { };
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, dataPacketPayload, (uint)Commands.Command.MUV, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);
                this.NetworkConnection.SendData(inputPacket);
                var data = this.NetworkConnection.ReceiveData();
                // Success means an empty payload, as checked by the other managers.
                return data != null && data.Payload.Length == 0;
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
