/*
 * Sends cloud connection settings to a device, reads them back, or resets them, each call being a
 * single request and reply over the shared NetworkConnection. Every method builds a packet with
 * DataPacket.PrepareDataPacket from the connection's DeviceId, the same number 170, and a last
 * argument that alone tells store, retrieve and restore apart. It then sends the packet and blocks
 * on ReceiveData. Failures of any kind reach the caller as IXMException.IXMSDKException.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Class to manager all the Cloud configuration methods.
    /// </summary>
    public class CloudSettingsManager
    {
        #region Constructor

        public CloudSettingsManager(NetworkConnection networkConnection) => NetworkConnection = networkConnection;

        /// <summary>
        /// Leaves NetworkConnection null, so it must be assigned before any operation method runs;
        /// each one reads NetworkConnection.DeviceId first and would otherwise fail with an
        /// exception wrapped as IXMSDKException.
        /// </summary>
        public CloudSettingsManager() { }

        #endregion

        #region Properties

        public NetworkConnection NetworkConnection { get; set; }

        #endregion  

        #region Operation methods
        /// <summary>
		/// This method helps to store and modified the current configuration of cloud settings in the device.
		/// </summary>
		public void StoredCloudSettings(bool Status, string CUrl, int Port, bool SSlStatus, bool IsDefaultCert, string SelectedCert, string Password)
        {
            try
            {
                // The separate parameters are copied one to one into a new CloudSettings, so the
                // caller does not build the object; Password goes into CertificatePassword.
                var cloudSettings = new CloudSettings()
                {
                    CloudStatus = Status,
                    CloudUrl = CUrl,
                    Port = Port,
                    SSLStatus = SSlStatus,
                    DefaultCertificate = IsDefaultCert,
                    SelectedCertificate = SelectedCert,
                    CertificatePassword = Password
                };

                var requestByte = CloudSettings.Serialize(cloudSettings);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 170, 0x00010000);
                NetworkConnection.SendData(packet);
                // The reply is received but not inspected, so only an exception tells the caller
                // that the store failed.
                var dataPacketObj = NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException)
            {
                // An IXMSDKException is rethrown unchanged so the general handler below does not
                // wrap it a second time.
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
		/// This method helps to read current configuration of cloud settings in the device.
		/// </summary>
        public ICloudSettings RetrieveCloudSettings()
        {
            try
            {
                // The retrieve request carries an empty payload; the settings come back in the
                // reply's payload and are decoded by CloudSettings.Deserialize.
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 170, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                ICloudSettings cloudSettings = CloudSettings.Deserialize(dataPacketObj.Payload);
                return cloudSettings;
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
        /// This method helps to restore current configuration of cloud settings in the device to Factory default settings.
        /// </summary>
        public bool RestoreCloudSettings()
        {
            try
            {
                var payLoad = new byte[0];

                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 170, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // Success means a reply arrived with an empty payload: a 0-byte payload gives
                // true, a payload with any bytes gives false, and a null reply gives false.
                return dataPacketObj != null && dataPacketObj.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
        #endregion
    }
}
