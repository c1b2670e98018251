using System;
using System.Collections.Generic;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Represents the VOIP configuration manager, that is used to insert,delete and 
    /// modify VOIP objects on the device.
    /// </summary>
    public class VOIPConfigurationManager
    {
        /// <summary>
        /// Packet types for VoIP settings, VoIP contacts and keypad tone (DTMF) settings. All three
        /// share the set, get and restore command values below.
        /// </summary>
        private const uint VoipSettingPacketType = 142;
        private const uint VoipContactPacketType = 145;
        private const uint DtmfPacketType = 186;
        private const uint SetCommand = 65536;
        private const uint GetCommand = 131072;
        private const uint RestoreCommand = 196608;

        public VOIPConfigurationManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// This API will help to retore the VoIP settings to the default setting.
        /// </summary>
        /// <returns>Restorestoreing the default VoIP setting is successful or not.</returns>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public bool RestoreVoipSettings()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId,
                    new byte[0], VoipSettingPacketType, 
                    RestoreCommand);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket responcePkt = NetworkConnection.ReceiveData();
                // Only a zero-length payload counts as success.
                return responcePkt != null && responcePkt.Payload.Length == 0;
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// This API will help to retrieve the VoIP settings from the device.
        /// </summary>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public IVOIPSetting RetrieveVoipSettings()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket
                                            (this.NetworkConnection.DeviceId,
                                             new byte[0], VoipSettingPacketType,
                                             GetCommand);

                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = this.NetworkConnection.ReceiveData();
                return VOIPSetting.DeserializeVOIPSetting(response.Payload);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// This API will help to store the VoIP setting to the DV-530.
        /// </summary>
        /// <param name="obj">An IVOIPSetting collection to send to the DV-530 device</param>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public void StoreVoipSettings(IVOIPSetting obj)
        {
            try
            {
                byte[] payload = VOIPSetting.SerializeVOIPSetting(obj);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, VoipSettingPacketType, SetCommand);
                this.NetworkConnection.SendData(dataPacket);
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// This API will help to retore the VoIP contacts to factory default DV-530 settings.
        /// </summary>
        /// <returns>Restorestoreing the factory default VoIP contacts is successful or not.</returns>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public bool RestoreVoipContactList()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId,
                    new byte[0], VoipContactPacketType, RestoreCommand);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket responcePkt = NetworkConnection.ReceiveData();
                return responcePkt != null && responcePkt.Payload.Length == 0;
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// This API will help to retrieve the VoIP contacts from the DV-530.
        /// </summary>
        /// <returns>Returns a collection of JalviTix.Business.SDK.Commands.VOIPContact objects retrieved from the connected device.</returns>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public ICollection<IVOIPContact> RetrieveVoipContactList()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket
                                                (this.NetworkConnection.DeviceId,
                                                 new byte[0],
                                                 VoipContactPacketType,
                                                 GetCommand);

                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = this.NetworkConnection.ReceiveData();
                return VOIPContact.DeserializeVOIPContacts(response.Payload);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// This API will help to store the VoIP contacts to the connected device.
        /// </summary>
        /// <param name="obj">An JalviTix.Business.SDK.Commands.VOIPContact collection object that is sent to the client termianl</param>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public void StoreVoipContactList(ICollection<IVOIPContact> obj)
        {
            try
            {
                // Both limits are checked for every contact before anything is serialized, so a
                // too-long ID or Name sends nothing. Null entries and empty fields skip these
                // checks, and a null collection throws and is wrapped.
                foreach (var voipContact in obj)
                {
                    // The limit is 20 characters, counted as .NET string length, not bytes.
                    if (voipContact != null && !string.IsNullOrEmpty(voipContact.ID) && voipContact.ID.Length > 20)
                    {
                        throw new IXMSDKException("Maiximum 20 characters allowed for User ID");
                    }

                    if (voipContact != null && !string.IsNullOrEmpty(voipContact.Name) && voipContact.Name.Length > 20)
                    {
                        throw new IXMSDKException("Maiximum 20 characters allowed for Name");
                    }
                }

                byte[] payload = VOIPContact.SerializeVOIPContacts(obj);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId,
                                            payload, VoipContactPacketType, SetCommand);

                this.NetworkConnection.SendData(dataPacket);
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }

        }

        /// <summary>
        /// This API will help to store the DTMF setting to the DV-530.
        /// </summary>
        /// <param name="dtmf">An IDTMF object to send to the DV-530 device</param>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public void StoreDTMFSettings(IDTMF dtmf)
        {
            try
            {
                byte[] payload = DTMF.Serialize(dtmf);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, 
                                            payload, DtmfPacketType, 
                                            SetCommand);
                this.NetworkConnection.SendData(dataPacket);
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// This API will help to retrieve the DTMF settings from the DV-530.
        /// </summary>
        /// <returns>Returns a JalviTix.Business.SDK.Commands.DTMF object retrieved from the connected device.</returns>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public IDTMF RetrieveDTMFSettings()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket
                                            (this.NetworkConnection.DeviceId,
                                             new byte[0], DtmfPacketType,
                                             GetCommand);

                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = this.NetworkConnection.ReceiveData();
                return DTMF.Deserialize(response.Payload);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// This API will help to retore the DTMF settings to the default setting.
        /// </summary>
        /// <returns>Restorestoreing the default DTMF setting is successful or not.</returns>
        /// <exception cref="IXMSDKException">This exception is raised when an IXM Sofwtware Development Kit exception is encountered.</exception>
        /// <exception cref="Exception">A general exception is raised when thrown in the application.</exception>
        public bool RestoreDTMFSettings()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId,
                    new byte[0], DtmfPacketType,
                    RestoreCommand);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket responcePkt = NetworkConnection.ReceiveData();
                // Success here requires an empty payload, as in the other restore calls.
                // A null payload throws, and the exception is wrapped.
                return responcePkt != null && responcePkt.Payload.Length == 0;
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }
    }
}
