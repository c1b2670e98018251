/*
 * Reads, stores and resets the device's time-and-attendance configuration through a shared
 * NetworkConnection. Each call sends one packet under SPCommandCode.TimeAttendanceMode, with the
 * OperationType chosen per call, and waits for one reply. Retrieve decodes the reply through
 * TimeAndAttendanceConfiguration, Store encodes the caller's object before sending, and restore
 * succeeds on an empty reply payload. Exceptions other than IXMSDKException are wrapped in one
 * that keeps the original message and inner exception.
 */
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Net.Sockets;

namespace JalviTix.Business.SDK
{
    public class TimeAndAttendanceManager
    {

        public TimeAndAttendanceManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }
        public NetworkConnection NetworkConnection { get; set; }

        public Commands.ITimeAndAttendanceConfiguration RetrieveTimeAttendanceSettings()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)SPCommandCode.TimeAttendanceMode, (uint)(OperationType.Retrieve));
                NetworkConnection.SendData(dataPacket);
                // The reply payload is decoded by TimeAndAttendanceConfiguration into the
                // configuration interface returned to the caller.
                return TimeAndAttendanceConfiguration.DesirializeTimeAndAttendance(NetworkConnection.ReceiveData().Payload);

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


        public void StoreTimeAttendanceSettings(Commands.ITimeAndAttendanceConfiguration timeAndAttendanceObj)
        {

            try
            {
                // The object is encoded before sending, so an encoding failure throws before any
                // packet leaves.
                var timeAndAttendanceObjSerialize = TimeAndAttendanceConfiguration.SerializeTimeAndAttendance(timeAndAttendanceObj);

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, timeAndAttendanceObjSerialize, (ushort)SPCommandCode.TimeAttendanceMode, (uint)(OperationType.Store));
                NetworkConnection.SendData(dataPacket);
                // The acknowledgement is read but not checked. Only a receive failure surfaces, as
                // an exception.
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

        public bool RestoreDefaultTimeAttendanceSettings()
        {
            try
            {

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)SPCommandCode.TimeAttendanceMode, (uint)(OperationType.RestoreDefaults));
                NetworkConnection.SendData(dataPacket);
                // True only for a zero-length reply payload. A null reply throws, and the catch
                // wraps it.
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
