/*
 * Reads, stores and resets the device's secure communication settings, and stores a user-defined
 * key in encrypted form. Each method sends one packet built from the connection's DeviceId and the
 * number 213, with only the last argument differing between store, retrieve and restore, then
 * waits for the reply through ReceiveData. SetUserDefinedSecureKeyOnDevice reuses the store
 * request but first rewrites the settings object and encrypts its key with IXMSecurity, using the
 * serial number and engineering code held in NetworkConnection.DeviceSettings. Errors surface as
 * IXMException.IXMSDKException.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Commands.Implementation;
using System;


namespace JalviTix.Business.SDK
{
    public class DeviceSecureCommunicationSettingsManager
    {
        #region Constructor

        public DeviceSecureCommunicationSettingsManager(NetworkConnection networkConnection) =>
            NetworkConnection = networkConnection;

        #endregion

        #region Properties 

        public NetworkConnection NetworkConnection { get; set; }

        #endregion

        #region Device Secure Key

        /// <summary>
        /// This method helps to restore Secure communication settings in the device.
        /// </summary>
        public bool RestoreDeviceSecureCommunicationSettings()
        {
            try
            {
                var payLoad = new byte[0];

                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 213, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // Returns true only when the reply's payload is present and empty; a payload of
                // any length above 0 returns false.
                return null != dataPacketObj.Payload && dataPacketObj.Payload.Length == 0;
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

        /// <summary>
        /// This method helps to read current configuration of Secure communication in the device.
        /// </summary>
        public ISecureCommunication RetrieveDeviceSecureCommunicationSettings()
        {
            try
            {
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 213, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // The reply payload is decoded by
                // SecureCommunication.DeserializeSecureCommunication, the counterpart of the
                // serializer used by both store methods.
                var secureSetting
                    = Commands.Implementation.SecureCommunication.DeserializeSecureCommunication(dataPacketObj.Payload);
              return secureSetting;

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
        /// This method helps to store and modified the current configuration of Secure communication in the device.
        /// </summary>
        /// <param name="obj">object that contains the secure communication settings</param>
        public void StoreDeviceSecureCommunicationSettings(ISecureCommunication obj)
        {
            try
            {
                var requestByte = Commands.Implementation.SecureCommunication
                    .SerializeSecureCommunication(obj);

                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte,
                    213,
                    0x00010000);

                NetworkConnection.SendData(packet);
                // The reply is read but ignored, so the caller learns of a failure only through an
                // exception.
                var dataPacketObj = NetworkConnection.ReceiveData();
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

        /// <summary>
        /// This API is used to store User Defined Secure Key on Device.
        /// </summary>
        /// <param name="obj">User Defined Secure Key.</param>
        public void SetUserDefinedSecureKeyOnDevice(ISecureCommunication obj)
        {
            try
            {
                // When DeviceSettings is null, the serial number becomes null and the engineering
                // code 0, and both are still passed to the encryption call.
                var serialNumber = NetworkConnection.DeviceSettings?.SerialNumber;
                var engineeringCode = NetworkConnection.DeviceSettings == null ? 0 : NetworkConnection.DeviceSettings.EngineeringCode;
                // The caller's object is changed in place before serializing: it is marked as not
                // using the default key, its default key is cleared, and Status is set to true.
                obj.IsdefaultKey = false;
                obj.DefaultCommunicationKey = null;
                obj.Status = true;
                // The plain key is replaced by its encrypted form on the same object, so passing
                // that object to this method again encrypts the already-encrypted value.
                obj.UserDefinedCommunicationkey = IXMSecurity.EncryptUserKeyForDevice(
                    obj.UserDefinedCommunicationkey, serialNumber, engineeringCode);

                var requestByte = Commands.Implementation.SecureCommunication
                    .SerializeSecureCommunication(obj);

                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte,
                    213,
                    0x00010000);

                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including a failure inside the encryption step, is wrapped
                // with its message and kept as the inner exception.
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

        }

        #endregion

    }
}
