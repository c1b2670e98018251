/*
 * Wraps the reader's access-schedule commands. Each public method builds a packet for the
 * connection's DeviceId under the AccessScheduleCommands group, sends it over the shared
 * NetworkConnection, then reads one reply before returning, so each request is followed directly
 * by its reply. Exceptions that are not IXMSDKException are wrapped in one, with the original kept
 * as the inner exception; IXMSDKException passes through unchanged.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using System;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Used to interact with reader
    /// </summary>
    public class AccessScheduleManager
    {
        /// <summary>
        /// Sent as the schedule number by the parameterless restore. The single-schedule overload
        /// sends any byte the caller supplies and does no range check here.
        /// </summary>
        private const byte MaxAccessScheduleCount = 64;
        public AccessScheduleManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        public NetworkConnection NetworkConnection { get; set; }

        /////////////////--------------
        /// Access Schedule Configuration
        /// //////////////
        public IAccessScheduleConfiguration RetrieveAccessSchedule()
        {
            try
            {

                // Retrieve carries no parameters, so the payload is an empty array rather than
                // null.
                var payloadData = new byte[] { };

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.AccessScheduleCommands, (int)IXMTLVCommands.AccessScheduleConfigRetrieve);
                this.NetworkConnection.SendData(request);

                var respData = NetworkConnection.ReceiveData();
                // The whole configuration comes back in the reply payload and is decoded in one
                // step.
                var accessScheduleConfiguration = AccessScheduleConfiguration.Deserialize(respData.Payload);

                return accessScheduleConfiguration;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        public void StoreAccessSchedule(IAccessScheduleConfiguration accessScheduleConfiguration)
        {
            try
            {
                byte[] payloadBytes = AccessScheduleConfiguration.Serialize(accessScheduleConfiguration);

                IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.AccessScheduleCommands, (int)IXMTLVCommands.AccessScheduleConfigStore);

                NetworkConnection.SendData(data);
                // The reply is read and discarded, so the caller learns of a failure only through
                // an exception.
                NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
        /// <summary>
        /// Restore Access Schedule number# for defaults on the device
        /// </summary>
        public bool RestoreDefaultAccessSchedule(byte accessSchduleNumber)
        {
            try
            {

                // The schedule number travels as the value of TLV tag 4, the same tag the
                // all-schedules overload uses.
                var payloadData = TLVSerializer.WriteTLV(accessSchduleNumber, 4);

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.AccessScheduleCommands, (int)IXMTLVCommands.AccessScheduleConfigRestoreDefaults);
                NetworkConnection.SendData(request);
                IDataPacket resp = NetworkConnection.ReceiveData();
                // Returns true only when a reply arrived with an empty payload; any returned bytes
                // give false rather than an exception.
                return resp != null && resp.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

        }
        // Restores default for all 64 or MaxAccessScheduleCount
        public bool RestoreDefaultAccessSchedule()
        {
            try
            {
                // Sends MaxAccessScheduleCount, which is 64, in place of a single schedule number.
                var payloadData = TLVSerializer.WriteTLV(MaxAccessScheduleCount, 4);

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.AccessScheduleCommands, (int)IXMTLVCommands.AccessScheduleConfigRestoreDefaults);
                NetworkConnection.SendData(request);
                IDataPacket resp = NetworkConnection.ReceiveData();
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
