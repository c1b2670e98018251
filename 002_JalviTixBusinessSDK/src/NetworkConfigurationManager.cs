using System;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Each public method performs one request/reply exchange, or two in RestoreGSMSettings, over
    /// the shared NetworkConnection. Nothing here locks, so calls on the same connection must not
    /// overlap, or the replies could be read by the wrong caller.
    /// </summary>
    public class NetworkConfigurationManager
    {
        #region SSL and its certificate configuration

        /// <summary>
        /// TLV tag Id for Ssl authentication
        /// </summary>
        private const byte SslFlagEnableDisableTagId = 0x03;

        /// <summary>
        /// TLV tag Id for certificate which is currently used for ssl authentication
        /// </summary>
        private const byte CurrentSslCertificateStoreRetriveTagId = 0x04;

        /// <summary>
        /// TLV tag Id for certificate password
        /// </summary>
        private const byte CurrentSslCertificatePasswordTagId = 0x005;

        /// <summary>
        /// TLV tag Id for whether default certificate
        /// </summary>
        private const byte DefaultCertificateTagId = 0x006;
        #endregion

        /// <summary>
        /// Tag for managing the USB Aux settings on the device.
        /// </summary>
        private const byte EnableUsbAuxTagId = 0x01;

        /// <summary>
        /// NetworkConfigurationManager constructor
        /// </summary>
        /// <param name="networkConnection"></param>
        public NetworkConfigurationManager(NetworkConnection networkConnection)
        {
            // The connection is kept as given and no null check is made. A null connection fails
            // on the first call, and inside try blocks that failure is wrapped in IXMSDKException.
            NetworkConnection = networkConnection;
        }
        /// <summary>
        /// Gets current network connection.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }


        #region Serial Settings

        /// <summary>
        /// This method fetches the current serial network settings from the device.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        /// <returns>ISerialNetworkSetting</returns>
        public ISerialNetworkSetting RetrieveSerialNetworkSettings()
        {
            // Every device call follows the same pattern. It builds a packet for this device with
            // a command id and an operation (Read, Store or Restore), sends it, then blocks on one
            // reply. Exactly one ReceiveData per SendData keeps requests and replies paired on the
            // connection.
            try
            {
                // Reads send an empty payload, and the command id alone selects what the device
                // returns.
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.RetrieveNetworkSerialSetting, (int)Commands.Operation.Read);
                NetworkConnection.SendData(command);
                IDataPacket dataPacket = NetworkConnection.ReceiveData();
                ISerialNetworkSetting serialSetting = SerialNetworkSetting.Deserialize(dataPacket.Payload);
                return serialSetting;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, from serialization, transport or parsing, is wrapped with its
                // message and the original as the inner exception, so callers need catch only
                // IXMSDKException.
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// This method configures the network serial setting on the device.
        /// </summary>
        /// <param name="serialSetting">Serial network setting</param>
        /// <exception cref="IXMException"></exception>
        public void StoreSerialNetworkSettings(ISerialNetworkSetting serialSetting)
        {
            try
            {
                var payload = SerialNetworkSetting.Serialize(serialSetting);
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, (uint)TransportNetworkCommands.RetrieveNetworkSerialSetting, (int)Commands.Operation.Store);
                NetworkConnection.SendData(command);
                // The reply is read to keep the exchange in step, and its content is not checked.
                // A Store reports failure only by throwing.
                NetworkConnection.ReceiveData();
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
        /// This method restores the network serial setting on the device.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        public bool RestoreSerialNetworkSettings()
        {
            try
            {
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.RetrieveNetworkSerialSetting, (int)Commands.Operation.Restore);
                NetworkConnection.SendData(command);
                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                // Restore returns true only when the reply payload is empty. Any returned bytes
                // mean the device rejected it, and a null payload would throw and be wrapped.
                return receivedPayload.Length == 0;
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

        #region Ethernet Settings

        /// <summary>
        /// This method fetches the current ethernet network settings from the device.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        /// <returns>IEthernetNetworkSetting</returns>

        public IEthernetNetworkSetting RetrieveEthernetNetworkSettings()
        {
            try
            {
                // The Ethernet read returns whatever EthernetNetworkSetting.Deserialize makes of
                // the reply.
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.NetworkEthernet, (int)Commands.Operation.Read);
                NetworkConnection.SendData(command);
                var ethernetSetting = EthernetNetworkSetting.Deserialize(NetworkConnection.ReceiveData().Payload);
                return ethernetSetting;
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
        /// This method configures the ethetnet network setting on the device.
        /// </summary>
        /// <param name="ethernetSetting">Ethernet network setting</param>
        /// <exception cref="IXMException"></exception>
        public void StoreEthernetNetworkSettings(IEthernetNetworkSetting ethernetSetting)
        {
            try
            {
                var payload = EthernetNetworkSetting.Serialize(ethernetSetting);
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, (uint)TransportNetworkCommands.NetworkEthernet, (int)Commands.Operation.Store);
                NetworkConnection.SendData(command);
                NetworkConnection.ReceiveData();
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
        /// This method restores the ethetnet network setting on the device.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        public bool RestoreEthernetNetworkSettings()
        {
            try
            {
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.NetworkEthernet, (int)Commands.Operation.Restore);
                NetworkConnection.SendData(command);
                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                return (receivedPayload.Length == 0);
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

        #region Ethernet Speed Setting

        /// <summary>
        /// This method fetches the current ethernet speed network settings from the device.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        /// <returns>IEthernetSpeedSetting</returns>
        public IEthernetSpeedSetting RetrieveEthernetSpeedSettings()
        {
            try
            {
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.NetworkEthernetSpeed, (int)Commands.Operation.Read);
                NetworkConnection.SendData(command);
                IDataPacket dataPacket = NetworkConnection.ReceiveData();
                // The payload is parsed as a speed setting even though the local variable is named
                // for serial settings.
                IEthernetSpeedSetting serialSetting = EthernetSpeedSetting.Deserialize(dataPacket.Payload);
                return serialSetting;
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
        /// This method configures the ethernet speed setting on the device.
        /// </summary>
        /// <param name="ethernetSpeedSetting">Ethernet speed setting</param>
        /// <exception cref="IXMException"></exception>
        public void StoreEthernetSpeedSettings(IEthernetSpeedSetting ethernetSpeedSetting)
        {
            try
            {
                var payload = EthernetSpeedSetting.Serialize(ethernetSpeedSetting);
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, (uint)TransportNetworkCommands.NetworkEthernetSpeed, (int)Commands.Operation.Store);
                NetworkConnection.SendData(command);
                NetworkConnection.ReceiveData();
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
        /// This method restores the ethernet speed setting on the device.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        public bool RestoreEthernetSpeedSettings()
        {
            try
            {
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.NetworkEthernetSpeed, (int)Commands.Operation.Restore);
                NetworkConnection.SendData(command);
                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                return (receivedPayload.Length == 0);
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

        #region SSL Authentication

        /// <summary>
        /// This method is used to enable or disable the SSL Authentication
        /// </summary>
        /// <param name="istoEnable">To enable or disable SSL Authentication</param>
        /// <param name="certificateName">Certificate file name to be used for authentication</param>
        /// <param name="password">Certificate password</param>
        /// <param name="useDefaultCert">whether using default certificate</param>
        /// <exception cref="IXMException"></exception>
        /// <returns></returns>
        public bool EnableSslAuthentication(bool istoEnable, string certificateName, string password, bool useDefaultCert)
        {
            try
            {
                byte[] payload;
                using (var stream = new System.IO.MemoryStream())
                {
                    using (var writer = new System.IO.BinaryWriter(stream))
                    {
                        // The certificate name tag is written only when a named certificate is
                        // chosen. With useDefaultCert true, certificateName is ignored and the
                        // device is sent only the flags.
                        if (!useDefaultCert)
                            TLVSerializer.WriteTLV(writer, CurrentSslCertificateStoreRetriveTagId, certificateName);
                        // The enable and default flags go out as 4-byte unsigned values, where
                        // false becomes 0 and true becomes 1.
                        TLVSerializer.WriteTLV(writer, SslFlagEnableDisableTagId, Convert.ToUInt32(istoEnable));
                        TLVSerializer.WriteTLV(writer, DefaultCertificateTagId, Convert.ToUInt32(useDefaultCert));
                        // The password tag is left out when the password is null or empty, so the
                        // device receives no password field at all rather than an empty one.
                        if (!string.IsNullOrEmpty(password))
                            TLVSerializer.WriteTLV(writer, CurrentSslCertificatePasswordTagId, password);
                    }
                    // ToArray is called after the writer is disposed. MemoryStream.ToArray still
                    // returns the buffered bytes after the stream is closed, so the full TLV
                    // sequence is captured.
                    payload = stream.ToArray();
                }
                // The SSL settings are written with the Store operation on the SSL authentication
                // command. The same command with Read returns them, and with Restore goes back to
                // the default certificate.
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, (uint)TransportNetworkCommands.SslAuthentication, (int)Commands.Operation.Store);
                NetworkConnection.SendData(command);
                var receivedPayload = NetworkConnection.ReceiveData();
                // Success means a reply arrived with an empty payload. Any bytes in the reply are
                // treated as a failure report.
                return (receivedPayload != null && receivedPayload.Payload.Length == 0);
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
        /// This method is to retrieve the status of SSL Authentication.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        /// <returns>SSL Authentication flag.</returns>
        public bool RetrieveSslAuthenticationStatus()
        {
            try
            {
                var command = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.SslAuthentication, (int)Commands.Operation.Read);
                NetworkConnection.SendData(command);

                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                // Only the enable/disable tag is looked up in the reply, and other tags in the
                // same payload are skipped.
                var sslStatus = TLVSerializer.ReadSingleTLV(receivedPayload, SslFlagEnableDisableTagId);
                // If the tag is absent or has no value, the method falls through to the false
                // below, so "not reported" reads the same as "disabled".
                if (sslStatus != null && sslStatus.Length > 0)
                {
                    // BitConverter.ToBoolean reads only the first byte, so a 4-byte value such as
                    // 01 00 00 00 yields true.
                    return BitConverter.ToBoolean(sslStatus, 0);
                }
                
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

            // Reached only when the status tag was missing or empty.
            return false;
        }

        /// <summary>
        /// This method is used to retrieve the list of certificate from the device storage.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        /// <returns>List of certificate names</returns>
        public System.Collections.Generic.List<string> RetrieveSslCertificateList()
        {
            System.Collections.Generic.List<string> certList = new System.Collections.Generic.List<string>();
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.SslAuthenticationCertificateList, (int)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);

                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                using (var memoryStream = new System.IO.MemoryStream(receivedPayload))
                {
                    using (var binaryReader = new System.IO.BinaryReader(memoryStream))
                    {
                        // The loop runs until the reader reaches the end of the payload, so an
                        // empty payload gives an empty list.
                        while (binaryReader.BaseStream.Position != binaryReader.BaseStream.Length)
                        {
                            // The tag is read on every pass; certificate-name tags are kept, and
                            // any other tag has its length and value read and discarded.
                            if (TLVSerializer.ReadTag(binaryReader) == CurrentSslCertificateStoreRetriveTagId)
                            {
                                var length = TLVSerializer.ReadPayLoadLength(binaryReader);
                                var value = TLVSerializer.ReadPayLoad(binaryReader, length);
                                // Certificate names are decoded as UTF-8, and each matching tag
                                // adds one entry in reply order, duplicates included.
                                var certificateName = System.Text.Encoding.UTF8.GetString(value);
                                certList.Add(certificateName);
                            }
                            else
                                TLVSerializer.ReadPayLoad(binaryReader, TLVSerializer.ReadPayLoadLength(binaryReader));
                        }
                    }
                }
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

            // An empty list is returned when the device reports no certificates.
            return certList;
        }

        /// <summary>
        /// This method is used to retrieve the name of certificate currently used by the device for SSL authentication.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        /// <returns>Certificate file name</returns>
        public string RetrieveCurrentlyUsedSslCertificate(out bool isDefaultCertificate)
        {
            // These defaults are what the caller gets when the reply carries no name tag or no
            // default-certificate tag.
            var certName=string.Empty;
            isDefaultCertificate = false;
            try
            {
                // The request uses the same SSL authentication read as
                // RetrieveSslAuthenticationStatus, and this method picks out different tags from
                // that reply.
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.SslAuthentication, (int)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);

                var receivedPayload = NetworkConnection.ReceiveData().Payload;
              
                using (var memoryStream = new System.IO.MemoryStream(receivedPayload))
                {
                    using (var binaryReader = new System.IO.BinaryReader(memoryStream))
                    {
                        while (binaryReader.BaseStream.Position != binaryReader.BaseStream.Length)
                        {
                            // Every TLV is fully consumed (tag, length, value) before its tag is
                            // checked, so unknown tags are skipped cleanly.
                            var tag = TLVSerializer.ReadTag(binaryReader);
                            var length = TLVSerializer.ReadPayLoadLength(binaryReader);
                            var value = TLVSerializer.ReadPayLoad(binaryReader, length);
                            // If a tag repeats, the last occurrence wins.
                            if (tag == CurrentSslCertificateStoreRetriveTagId)
                                certName = System.Text.Encoding.UTF8.GetString(value);
                            else if (tag == DefaultCertificateTagId)
                                isDefaultCertificate = BitConverter.ToBoolean(value, 0);
                        }
                    }
                }
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

            // Returns an empty string when the reply names no certificate.
            return certName;
        }

      

        /// <summary>
        /// This method is used to restore the default SSL certificate on the device.
        /// </summary>
        /// <exception cref="IXMException"></exception>
        /// <returns></returns>        
        public bool RestoreDefaultSslCertificate()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.SslAuthentication, (int)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                var receivedPayload = NetworkConnection.ReceiveData();
                // The payload counts as empty when it is null as well as when it has zero length,
                // so both mean the restore succeeded. A null packet means failure.
                return (receivedPayload != null && (receivedPayload.Payload == null || receivedPayload.Payload.Length == 0));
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

        #region USB Aux entities

        /// <summary>
        /// This method is used to configure the USB aux setting into the device.
        /// </summary>
        /// <param name="enableUsbAux"></param>
        /// <exception cref="IXMException"></exception>
        public void StoreUsbAuxSetting(Data.USBAuxOptions enableUsbAux)
        {
            try
            {
                // This overload takes the value first and the tag second, and returns the encoded
                // bytes. The enum is sent as a 4-byte unsigned value.
                var payLoad = TLVSerializer.WriteTLV(Convert.ToUInt32(enableUsbAux), EnableUsbAuxTagId);
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.UsbAux, (int)Commands.Operation.Store);
                NetworkConnection.SendData(commandRequest);
                NetworkConnection.ReceiveData();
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
        /// This method is used to retrieve the current USB aux setting from the device.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="IXMException"></exception>
        public Data.USBAuxOptions RetrieveUsbAuxSetting()
        {
            // Left unassigned here. It is set only on the success path, because every other path
            // leaves the method through a throw.
            Data.USBAuxOptions usbAuxsetting ;
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.UsbAux, (int)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);
                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                // If the tag is missing, BitConverter throws, and the catch below rethrows that as
                // IXMSDKException.
                var payLoad = TLVSerializer.ReadSingleTLV(receivedPayload, EnableUsbAuxTagId);
                // The 4-byte value is read back as a signed int and cast straight to the enum, so
                // a device value with no matching member still produces that number as an enum
                // value.
                usbAuxsetting = (Data.USBAuxOptions)BitConverter.ToInt32(payLoad, 0);

            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

            // Holds the device's reported option once the read has succeeded.
            return usbAuxsetting;
        }

        /// <summary>
        /// This method restores the default USB aux setting, usb or rnis.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="IXMException"></exception>
        public bool RestoreUsbAuxSettings()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.UsbAux, (int)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                // Since the expectation from the device is 'SUCCESS' which does not have payload.
                return receivedPayload.Length == 0;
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

        

        #region System Notification entities

        /// <summary>
        /// This method is used to configure the system notification settings into the device.
        /// </summary>
        /// <exception>IXMException</exception>
        /// <param name="notification"></param>
        public void StoreSystemNotification(ISystemNotification notification)
        {
            try
            {
                var payLoad = SystemNotification.Serialize(notification);
                // From this region on, the operation is cast to uint instead of int, and
                // PrepareDataPacket receives the same operation either way.
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.Notification, (uint)Commands.Operation.Store);
                NetworkConnection.SendData(commandRequest);
                NetworkConnection.ReceiveData();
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
        /// This method is used to restore the default system notification settings on the device.
        /// </summary>
        /// <exception>IXMException</exception>
        public bool RestoreSystemNotification()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.Notification, (uint)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                var receivedPayLoad = NetworkConnection.ReceiveData();

                // A null payload counts as success here, unlike the serial, Ethernet and speed
                // restores, which read Length directly.
                return (receivedPayLoad.Payload == null || receivedPayLoad.Payload.Length == 0);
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
        /// This method is used to retrieve the system notification settins on the device.
        /// </summary>
        /// <exception>IXMException</exception>
        /// <returns></returns>
        public ISystemNotification RetrieveSystemNotification()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.Notification, (uint)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);
                // The system notification reply is parsed directly into the concrete type and
                // returned as the interface.
                ISystemNotification setting = SystemNotification.Deserialize(NetworkConnection.ReceiveData().Payload);
                return setting;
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

        #region MatchOnServer entities

        /// <summary>
        /// This method is used to configure the MatchOnServer settings into the device.
        /// </summary>
        /// <exception>IXMException</exception>
        /// <param name="matchOnServer"></param>
        public void StoreMatchOnServer(IMatchOnServer matchOnServer)
        {
            try
            {
                // The device's record-retrieval flag is forced to match the notification status
                // before serializing, so any RetrieveUserRecord value set by the caller is
                // overwritten and the caller's object is changed in place.
                matchOnServer.RetrieveUserRecord = matchOnServer.NotificationStatus;
                var payLoad = MatchOnServer.Serialize(matchOnServer);
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportCommand.MatchOnServer, (uint)Commands.Operation.Store);
                NetworkConnection.SendData(commandRequest);
                NetworkConnection.ReceiveData();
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
        /// This method is used to restore the default MatchOnServer settings .
        /// </summary>
        /// <exception>IXMException</exception>
        public bool RestoreMatchOnServer()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportCommand.MatchOnServer, (uint)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                var receivedPayLoad = NetworkConnection.ReceiveData();

                return (receivedPayLoad.Payload == null || receivedPayLoad.Payload.Length == 0);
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
        /// This method is used to retrieve the MatchOnServer settings.
        /// </summary>
        /// <exception>IXMException</exception>
        /// <returns></returns>
        public IMatchOnServer RetrieveMatchOnServer()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportCommand.MatchOnServer, (uint)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);
                // Returns the settings as the device stores them.
                IMatchOnServer setting = MatchOnServer.Deserialize(NetworkConnection.ReceiveData().Payload);
                return setting;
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

        #region WiFi Entities

        /// <summary>
        /// This method to enable or disable the WiFi status.
        /// </summary>
        /// <exception>IXMException</exception>
        public void EnableDisableWiFiStatus(IWiFiCommunication wifiCommunication)
        {
            try
            {
                var payLoad = WiFiCommunication.SerializeWiFiCommunication(wifiCommunication);
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.WiFiCommunication, (uint)Commands.Operation.Store);
                NetworkConnection.SendData(commandRequest);
                NetworkConnection.ReceiveData();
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
        /// This method is used to get the current WiFi setting from the device.
        /// </summary>
        public IWiFiCommunication RetrieveWiFiStatus()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.WiFiCommunication, (uint)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);
                var receivedPayload = NetworkConnection.ReceiveData();
                // Returns WiFi state as reported by the device.
                var wifiCommunication = WiFiCommunication.DeserializeWiFiCommunication(receivedPayload.Payload);
                return wifiCommunication;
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
        /// This method is used to restore the current WiFi setting into the device.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="IXMException"></exception>
        public bool RestoreWiFiStatus()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.WiFiCommunication, (uint)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                // Since the expectation from the device is 'SUCCESS' which does not have payload.
                return receivedPayload.Length == 0;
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
        /// This method is used to retrieve the scanned WiFi networks from the device.
        /// </summary>
        /// <exception>IXMException</exception>
        public System.Collections.Generic.ICollection<IWiFiNetwork> RetrieveScannedWiFiNetworks()
        {
            try
            {
                byte[] payLoad = new byte[0];
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.WiFiNetworks, (uint)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);
                // Returns the collection of networks parsed from the reply.
                return WiFiNetwork.DeserializeWiFiConnection(NetworkConnection.ReceiveData().Payload);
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
        /// This method is used to get the connected WiFi network details.
        /// </summary>
        /// <exception>IXMException</exception>
        public IWiFiNetwork RetrieveConnectedWiFiInformation()
        {
            try
            {
                byte[] payLoad = new byte[0];
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.ConnectedWiFiInformation, (uint)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);
                // Returns details for the network the device reports as connected.
                return WiFiNetwork.DesearilizeWiFiInformation(NetworkConnection.ReceiveData().Payload);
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
        /// This method is used to connect the device to the WiFi network.
        /// </summary>
        /// <exception>IXMException</exception>
        public bool ConnectWiFiConnection(IWiFiNetwork objectWiFi)
        {
            try
            {
                byte[] payLoad = WiFiNetwork.SerializeWiFi(objectWiFi);
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.ConnectWiFi, (uint)Commands.Operation.Store);
                NetworkConnection.SendData(commandRequest);
                // An empty reply means the device accepted the connection request.
                return NetworkConnection.ReceiveData().Payload.Length == 0;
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
        /// This method is used to disconnect from the WiFi network.
        /// </summary>
        /// <exception>IXMException</exception>
        public bool DisconnectWiFiConnection(IWiFiNetwork objectWiFi)
        {
            try
            {
                byte[] payLoad = WiFiNetwork.SerializeWiFi(objectWiFi);
                // Disconnect reuses the connect command with the Restore operation and still sends
                // the serialized network, so the same IWiFiNetwork describes which network to
                // drop.
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.ConnectWiFi, (uint)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                return NetworkConnection.ReceiveData().Payload.Length == 0;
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

        #region GSMSettings Entities

        /// <summary>
        /// This method is used to get the GSMCellular Sim status.
        /// </summary>
        public bool GetGsmCellularSimStatus()
        {
            // These GSM get and set methods have no try/catch. Transport or parse errors reach the
            // caller as thrown, not wrapped in IXMSDKException.
            var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.GSMCellular, (uint)Commands.Operation.Read);
            NetworkConnection.SendData(commandRequest);
            var receivedPayload = NetworkConnection.ReceiveData().Payload;
            // The sim read and the data read both go through DeserializeGSMSettings, and each
            // caller uses only the one property its command answers.
            var gSMCellularSimStatus = GSMSettings.DeserializeGSMSettings(receivedPayload);

            return gSMCellularSimStatus.GSMCellularSimStatus;
        }

        /// <summary>
        /// This method is used to get the GSMCellular data status.
        /// </summary>
        public bool GetGsmCellularDataStatus()
        {
            var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.GSMCellularData, (uint)Commands.Operation.Read);
            NetworkConnection.SendData(commandRequest);
            var receivedPayload = NetworkConnection.ReceiveData().Payload;
            var gSMCellularDataStatus = GSMSettings.DeserializeGSMSettings(receivedPayload);

            return gSMCellularDataStatus.GSMCellularDataStatus;
        }

        /// <summary>
        /// This method is used to set the gsm cellular status into the device.
        /// </summary>
        /// <param name="settings">GSM Cellular Sim Status</param>
        public bool SetGsmCellularSimStatus(IGSMSettings settings)
        {
            // Only the sim status field of the settings is sent, and every other field of settings
            // is ignored by this call.
            var payload = GSMSettings.SerializeGSMCellularSimStatus(settings.GSMCellularSimStatus);
            var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, (uint)TransportNetworkCommands.GSMCellular, (uint)Commands.Operation.Store);
            NetworkConnection.SendData(commandRequest);
            return NetworkConnection.ReceiveData().Payload.Length == 0;
        }

        /// <summary>
        /// This method is used to set the gsm cellular Data status into the device.
        /// </summary>
        /// <param name="settings">GSM Cellular Data Status</param>

        public bool SetGsmCellularDataStatus(IGSMSettings settings)
        {
            // Only the data status field is sent, on the separate cellular-data command.
            var payload = GSMSettings.SerializeGSMCellularDataStatus(settings.GSMCellularDataStatus);
            var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, (uint)TransportNetworkCommands.GSMCellularData, (uint)Commands.Operation.Store);
            NetworkConnection.SendData(commandRequest);
            return NetworkConnection.ReceiveData().Payload.Length == 0;
        }

        /// <summary>
        /// This method is used to configure the GSM Cellular mobile APN settings into the device.
        /// </summary>
        /// <param name="settings">GSM Cellular settings</param>

        public bool SetGsmCellularMobileAPNSettings(IGSMSettings settings)
        {
            // The full settings object is serialized here, unlike the sim and data setters, which
            // send a single field each.
            var payLoad = GSMSettings.SerializeGSMSettings(settings);
            var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.GSMCellularMobileSettings, (uint)Commands.Operation.Store);
            NetworkConnection.SendData(commandRequest);
            return NetworkConnection.ReceiveData().Payload.Length == 0;
        }

        /// <summary>
        /// This method is used to restore the gsm setting into the device.
        /// </summary>
        /// <returns>bool value</returns>
        public bool RestoreGSMSettings()
        {
            try
            {
                //To Restore sim status 
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.GSMCellular, (uint)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                // The reply must be read before the next command is sent, so that the next
                // ReceiveData matches the data restore and not this one.
                NetworkConnection.ReceiveData();


                //To Restore GSM cellular data
                commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.GSMCellularData, (uint)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                // The data restore result alone becomes the return value.
                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                return receivedPayload.Length == 0;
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
        /// This method is used to get the data usage GSM from the device.
        /// </summary>
        public IGSMDataUsage RetrieveDataUsage()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.GSMDataUsage, (uint)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);
                var receivedPayload = NetworkConnection.ReceiveData().Payload;
                // Returns the usage figures parsed from the reply.
                var gSMDataUsage = GSMDataUsage.DeserializeGSMDataUsage(receivedPayload);
                return gSMDataUsage;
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

        /// <summary>
        /// This method is used to configure the device log notification settings into the device.
        /// </summary>
        /// <exception>IXMException</exception>
        /// <param name="notification"></param>
        internal void StoreDeviceLogNotification(IDeviceLogNotification notification)
        {
            try
            {
                // Fully qualified so this resolves to the serializer type in
                // Commands.Implementation and not to the manager's own method names.
                var payLoad = Commands.Implementation.DeviceLogNotification.Serialize(notification);
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, (uint)TransportNetworkCommands.DeviceLogNotification, (uint)Commands.Operation.Store);
                NetworkConnection.SendData(commandRequest);
                NetworkConnection.ReceiveData();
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
        /// This method is used to restore the default device log notification settings on the device.
        /// </summary>
        /// <exception>IXMException</exception>
        internal bool RestoreDeviceLogNotification()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.DeviceLogNotification, (uint)Commands.Operation.Restore);
                NetworkConnection.SendData(commandRequest);
                var receivedPayLoad = NetworkConnection.ReceiveData();

                // A null or empty payload counts as success, as in the other notification
                // restores.
                return (receivedPayLoad.Payload == null || receivedPayLoad.Payload.Length == 0);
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
        /// This method is used to retrieve the device log notification settins on the device.
        /// </summary>
        /// <exception>IXMException</exception>
        /// <returns></returns>
        internal IDeviceLogNotification RetrieveDeviceLogNotification()
        {
            try
            {
                var commandRequest = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (uint)TransportNetworkCommands.DeviceLogNotification, (uint)Commands.Operation.Read);
                NetworkConnection.SendData(commandRequest);
                // The Read reply is parsed with the same serializer type that Store uses.
                IDeviceLogNotification setting = Commands.Implementation.DeviceLogNotification.Deserialize(NetworkConnection.ReceiveData().Payload);
                return setting;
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

    }
}
