/*
 * Reads, writes and resets one biometric schedule on a device through a shared NetworkConnection.
 * Each method builds a packet with DataPacket.PrepareDataPacket from the connection's DeviceId,
 * the RetrieveBiometricSchedule command and a control byte that picks the action (Retrieve, Store
 * or Restore). It sends that packet, then reads one reply. Retrieve turns the reply payload into a
 * schedule, Store sends the serialized schedule, and Restore reports success as an empty reply
 * payload. An IXMSDKException is rethrown as is and any other exception is wrapped in one, so
 * callers see a single exception type.
 */
namespace JalviTix.Business.SDK
{
    using System;
    using JalviTix.Business.SDK.Commands;
    using JalviTix.Business.SDK.Commands.Implementation;
    using JalviTix.Business.SDK.Helper;
    using JalviTix.Business.SDK.IXMException;

    /// <summary>
    /// BiometricScheduleManager class has methods to retrieve, store and restore the Biometric Schedule.
    /// </summary>
    public class BiometricScheduleManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BiometricScheduleManager" /> class.
        /// </summary>
        /// <param name="networkConnection">The network connection.</param>
        public BiometricScheduleManager(NetworkConnection networkConnection)
        {
            // The connection is kept as given with no null check, so a null one fails only when a
            // method reads DeviceId, and that failure surfaces as IXMSDKException.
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
        /// Retrieves the biometric schedule.
        /// </summary>
        /// <returns>Returns the IBiometricScheduleConfiguration.</returns>
        public IBiometricScheduleConfiguration RetrieveBiometricSchedule()
        {
            try
            {
                // The request carries an empty payload; the command and the Retrieve control byte
                // alone say what is wanted.
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.RetrieveBiometricSchedule, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Retrieve);

                this.NetworkConnection.SendData(inputPacket);
                return BiometricScheduleConfiguration.Deserialize(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                // Rethrown without wrapping so an SDK error keeps its type and stack instead of
                // being nested in a second IXMSDKException.
                throw;
            }
            catch (Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }
        }

        /// <summary>
        /// Stores the biometric schedule.
        /// </summary>
        /// <param name="biometricSchedule">The biometric schedule.</param>
        public void StoreBiometricSchedule(IBiometricScheduleConfiguration biometricSchedule)
        {
            try
            {
                byte[] data = BiometricScheduleConfiguration.Serialize(biometricSchedule);
                // The same command code as retrieval is used; the Store control byte is what makes
                // this a write.
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Commands.Command.RetrieveBiometricSchedule, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Store);

                this.NetworkConnection.SendData(inputPacket);
                // The reply is read but not inspected, so the method returns normally unless a
                // step throws.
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
        /// Restores the default biometric schedule.
        /// </summary>
        /// <returns>Boolean.</returns>
        public bool RestoreDefaultBiometricSchedule()
        {
            try
            {
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.RetrieveBiometricSchedule, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);
                this.NetworkConnection.SendData(inputPacket);
                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();
                // True only for a non-null reply with a zero-length payload; a reply carrying any
                // bytes yields false rather than an exception.
                return receivedPacket != null && receivedPacket.Payload.Length == 0;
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
