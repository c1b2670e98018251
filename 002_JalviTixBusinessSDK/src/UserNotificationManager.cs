using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Sends user notifications to the terminal and requests them back over one shared connection.
    /// Both calls use packet type 506 and differ only in the command value.
    /// </summary>
    public class UserNotificationManager
    {
        private const uint UserNotificationPacketType = 506;
        /// <summary>
        /// Set and get command values used with packet type 506. Other managers use 65536 and
        /// 131072 for the same verbs, so these must not be unified with theirs.
        /// </summary>
        private const uint SetUserNotificationCommand = 65538;
        private const uint GetUserNotificationCommand = 131074;

        public NetworkConnection NetworkConnection { get; set; }

        public UserNotificationManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;            
        }

        /// <summary>
        /// Store user notification.
        /// </summary>
        /// <param name="userNotification">User notification.</param>
        /// <returns>True or false</returns>
        /// <exception cref="IXMSDKException">This Exception is raised when an IXM Command fails.</exception>
        /// <exception cref="Exception">An Exception obect is raised when a general Exception message that is non IXM Command specific.</exception>
        public bool StoreUserNotification(IUserNotification userNotification)
        {
            try
            {
                byte[] payload = UserRecordNotification.SerializeUserNotification(userNotification);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, UserNotificationPacketType, SetUserNotificationCommand);
                this.NetworkConnection.SendData(dataPacket);
                // The reply is read and dropped. The exchange still has to be completed, so that
                // the next request does not pick up this answer.
                this.NetworkConnection.ReceiveData();
            }
            catch (Exception generalException)
            {
                // Every failure, including an IXMSDKException raised inside, is wrapped in a new
                // IXMSDKException. Callers then see one exception type, and the original is kept
                // as the inner exception.
                throw new IXMSDKException(generalException.Message, generalException);
            }
            // Reached only when no exception occurred, so this method never returns false.
            return true;
        }

        /// <summary>
        /// Retrieve user notification
        /// </summary>
        /// <returns>True or false</returns>
        /// <exception cref="IXMSDKException">This Exception is raised when an IXM Command fails.</exception>
        /// <exception cref="Exception">An Exception obect is raised when a general Exception message that is non IXM Command specific.</exception>
        public bool RetrieveUserNotifications()
        {
            // The get request carries an empty payload. The reply is read but not parsed, so no
            // notifications reach the caller, and any failure here propagates unwrapped.
            IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], UserNotificationPacketType, GetUserNotificationCommand);
            this.NetworkConnection.SendData(dataPacket);
            this.NetworkConnection.ReceiveData();
            return true;
        }
    }
}
