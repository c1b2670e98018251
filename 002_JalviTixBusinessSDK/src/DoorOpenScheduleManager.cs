/*
 * Reads, writes and resets the door-open schedule on the device through the DO_SCHEDULE command,
 * choosing IXM_GET, IXM_SET or IXM_RESTORE as the action. Each method is one request followed by
 * one ReceiveData on the shared NetworkConnection, so the packet must be sent before the reply is
 * read. DoorOpenScheduleConfiguration handles serialization and parsing, and any non-SDK exception
 * is wrapped in IXMSDKException.
 */
using System;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK
{
    public class DoorOpenScheduleManager
    {
        public DoorOpenScheduleManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        /// <summary>
        /// Set by the constructor and read on every call, both for DeviceId and for the transport.
        /// Replacing it sends later calls through the new connection.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        public IDoorOpenScheduleConfiguration RetrieveDoorOpenSchedule()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.DO_SCHEDULE, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                return DoorOpenScheduleConfiguration.Deserialize(receivedPacket.Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public void StoreDoorOpenSchedule(IDoorOpenScheduleConfiguration dooropenSchedule)
        {
            try
            {
                byte[] data = DoorOpenScheduleConfiguration.Serialize(dooropenSchedule);
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.DO_SCHEDULE, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

                // The acknowledgement is read only to wait for the device and keep each request
                // paired with its reply; its contents are ignored.
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {

                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public bool RestoreDefaultDoorOpenSchedule()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.DO_SCHEDULE, (uint)IXMActionEnum.IXM_RESTORE);
                this.NetworkConnection.SendData(packet);

                var receivedPacket = this.NetworkConnection.ReceiveData();

                // Example: a reply with a zero-length payload returns true, while a null reply or
                // one with any bytes returns false.
                if (receivedPacket != null && receivedPacket.Payload.Length == 0)
                    return true;
                else
                    return false;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }
    }
}
