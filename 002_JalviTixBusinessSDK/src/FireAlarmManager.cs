using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Class to manager all the Fire Alarm configuration methods.
    /// </summary>
    public class FireAlarmManager
    {
        public FireAlarmManager(NetworkConnection networkConnection) => NetworkConnection = networkConnection;
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
		/// Global function to test and change fire alarm
		/// If fire alarm happens, MBX will block user from going atuh, and device will be in fire mode
		/// If fire alarm is cleared, MBX will return to authentication mode, and device will exit fire mode
		/// </summary>
		public void GenerateClearFireAlarm(bool status)
        {
            try
            {
                FireAlarm firealarm = new FireAlarm();
                // True raises the fire alarm and false clears it; the same command 312 carries
                // both.
                firealarm.FireAlarmStatus = status;
                var requestByte = FireAlarm.Serialize(firealarm);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 312, 0x00010000);
                NetworkConnection.SendData(packet);
                // The reply is read so that the next call on this connection does not receive this
                // acknowledgement.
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
