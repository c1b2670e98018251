using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Class to manager all the clock configuration methods.
    /// </summary>
    public class ClockManager
    {
        /// <summary>
        /// The connection is stored as given; a null here only fails on the first call, inside the
        /// try block.
        /// </summary>
        public ClockManager(NetworkConnection networkConnection) =>
            NetworkConnection = networkConnection;

        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// This method helps to store and modified the current clock setting in the device.
        /// </summary>
        /// <param name="clock">the object that contains clock information.</param>
        public void StoreDateTime(IClock clock)
        {
            try
            {
                var requestByte = JalviTix.Business.SDK.Commands.Implementation.Clock.Serialize(clock);
                // Command 126 with the write flag sets the clock; the same command with the read
                // flag fetches it.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 126, 0x00010000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData(); // no points in parsing ack packet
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

        /// <summary>
        /// This method helps to read existing clock setting in the device.
        /// </summary>
        public IClock RetrieveDateTime()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 126, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // A missing or malformed reply payload surfaces as the wrapped SDK exception.
                var dateTime = JalviTix.Business.SDK.Commands.Implementation.Clock.Deserialize(dataPacketObj.Payload);
                return dateTime;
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
