using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Class to manager all the IR LED configuration methods.
    /// </summary>
    public class IRLEDManager
    {
        public IRLEDManager(NetworkConnection networkConnection) =>
            NetworkConnection = networkConnection;

        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
		/// Global function to change or configure IR LED status
        /// The status to be 
        ///     0x00-switch off, 
        ///     0x01-switch on, 
        ///     0x02-heartbeat enabled, 
        ///     0x03-heartbeat disabled
		/// </summary>
		public void IRLEDOnOFF(int Status)
        {
            // The status value is passed through without a range check; the documented values run
            // from 0x00 to 0x03.
            try
            {
                IRLED IRLEDClass = new IRLED();
                IRLEDClass.Status = Status;
                var requestByte = IRLED.Serialize(IRLEDClass);
                // Command 317 is write only here; no read or restore of the IR LED state is
                // offered.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 317, 0x00010000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }
    }
}
