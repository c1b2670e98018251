/*
 * Manages the device's email notification settings over the shared NetworkConnection: reading
 * them, storing them, restoring defaults and asking the device to send a test email. Every method
 * builds one packet for NetworkConnection.DeviceId, sends it and then reads exactly one reply. The
 * settings calls use the EMAILSETTINGS command, while the test email uses SEND_TEST_EMAIL with
 * IXM_SET. EmailNotificationSettings does all serialization. Exceptions other than IXMSDKException
 * are wrapped into one, keeping the original as the inner exception.
 */
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System;

namespace JalviTix.Business.SDK
{
    public class EmailNotificationSettingsManager
    {
        public EmailNotificationSettingsManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        /// <summary>
        /// Must be assigned before any call; a null value makes each method fail with a wrapped
        /// IXMSDKException.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        public bool RestoreEmailNotificationSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.EMAILSETTINGS, (uint)IXMActionEnum.IXM_RESTORE);
                this.NetworkConnection.SendData(packet);

                var receivedPacket = this.NetworkConnection.ReceiveData();

                // True means the reply payload exists and is empty; any returned data yields
                // false.
                if (receivedPacket.Payload != null && receivedPacket.Payload.Length == 0)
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

        public JalviTix.Business.SDK.Commands.IEmailNotificationSettings RetrieveEmailNotificationSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.EMAILSETTINGS, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                var receivedPacket = this.NetworkConnection.ReceiveData();
                return EmailNotificationSettings.DeserializeEmailNotificationSettings(receivedPacket.Payload);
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

        public void SendTestEmail(JalviTix.Business.SDK.Commands.IEmailNotificationSettings obj)
        {
            try
            {
                // Built by SerializeTestEmailNotification rather than the settings serializer, and
                // sent under SEND_TEST_EMAIL, so this call does not use the EMAILSETTINGS store
                // path.
                byte[] data = EmailNotificationSettings.SerializeTestEmailNotification(obj);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.SEND_TEST_EMAIL, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

                // The reply is consumed but not inspected, so this method reports a problem only
                // by throwing.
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

        public void StoreEmailNotificationSettings(JalviTix.Business.SDK.Commands.IEmailNotificationSettings obj)
        {
            try
            {
                byte[] data = EmailNotificationSettings.SerializeEmailNotificationSettings(obj);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.EMAILSETTINGS, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

                // Same discard-the-reply pattern as SendTestEmail; the stored settings can be read
                // back with RetrieveEmailNotificationSettings.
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
    }
}
