namespace JalviTix.Business.SDK
{
    using System.Collections.Generic;
    using JalviTix.Business.SDK.Commands;
    using JalviTix.Business.SDK.Commands.Implementation;
    using JalviTix.Business.SDK.Helper;
    using JalviTix.Business.SDK.IXMException;

    /// <summary>
    /// The HolidayScheduleManager class allows to get the current holiday schedule configurations, set the holiday schedule configurations and restore the holiday schedule configurations to default.
    /// </summary>
    public class HolidayScheduleManager
    {
        /// <summary>
        /// Maximum holiday schedule count
        /// </summary>
        private const byte MaxHolidayScheduleCount = 0x40;

        /// <summary>
        /// Initializes a new instance of the <see cref="HolidayScheduleManager"/> class.
        /// </summary>
        /// <param name="networkConnection">The network connection.</param>
        public HolidayScheduleManager(NetworkConnection networkConnection)
        {
            // The connection is not checked for null here, so a null one fails on first use and
            // comes back wrapped as IXMSDKException.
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
        /// Retrieves the holiday schedules.
        /// </summary>
        /// <returns>IEnumerable of IHolidayScheduleConfiguration.</returns>
        public IEnumerable<IHolidayScheduleConfiguration> RetrieveHolidaySchedules()
        {
            // Sends an empty payload and expects the whole collection in one reply.
            try
            {
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Commands.Command.RetrieveHolidaySchedule, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Retrieve);
                this.NetworkConnection.SendData(inputPacket);
                return HolidayScheduleConfiguration.DeserializeCollection(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }
        }

        /// <summary>
        /// Stores the holiday schedules.
        /// </summary>
        /// <param name="holidaySchedule">The holiday schedule.</param>
        public void StoreHolidaySchedules(ICollection<IHolidayScheduleConfiguration> holidaySchedule)
        {
            try
            {
                // The collection goes in one packet, so its size is bounded by what a single
                // packet can carry.
                byte[] data = HolidayScheduleConfiguration.SerializeCollection(holidaySchedule);

                // Store and restore reuse the retrieve command code; the control byte selects the
                // operation.
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Commands.Command.RetrieveHolidaySchedule, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Store);

                this.NetworkConnection.SendData(inputPacket);
                // The reply is drained but not checked, so a refused store is not reported to the
                // caller.
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }
        }

        /// <summary>
        /// Restores the default holiday schedule.
        /// </summary>
        /// <param name="holidaySchduleNumber">The holiday schdule number.</param>
        /// <returns>Boolean.</returns>
        public bool RestoreDefaultHolidaySchedule(byte holidaySchduleNumber)
        {
            try
            {
                // The schedule number goes as one TLV element tagged HolidayScheduleNumber; its
                // range is not checked here.
                byte[] data = TLVSerializer.WriteTLV<byte>(holidaySchduleNumber, (byte)JalviTix.Business.SDK.SDKElementTag.HolidayScheduleNumber);
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Commands.Command.RetrieveHolidaySchedule, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);

                this.NetworkConnection.SendData(inputPacket);
                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                // True only when a reply arrives with an empty payload.
                return receivedPacket != null && receivedPacket.Payload.Length == 0;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }
        }

        /// <summary>
        /// Restores the default holiday schedule for all holiday schedules.
        /// </summary>
        /// <returns>Boolean.</returns>
        public bool RestoreDefaultHolidaySchedule()
        {
            // Same request as the numbered overload but with the number fixed at
            // MaxHolidayScheduleCount (0x40, 64), so 64 is read as the request to restore all
            // schedules.
            try
            {
                // The schedule count is sent in the schedule-number field, so a caller passing 64
                // to the other overload makes the same request as this one.
                byte[] data = TLVSerializer.WriteTLV<byte>(MaxHolidayScheduleCount, (byte)JalviTix.Business.SDK.SDKElementTag.HolidayScheduleNumber);
                IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Commands.Command.RetrieveHolidaySchedule, (uint)Commands.ApplicationLayerCommnunicationControlByteCommand.Restore);

                this.NetworkConnection.SendData(inputPacket);
                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                return receivedPacket != null && receivedPacket.Payload.Length == 0;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }
        }
    }
}
