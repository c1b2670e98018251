/*
 * Sends VPN commands to a device over the NetworkConnection set at construction and turns the
 * replies into results. Every public method follows the same pattern. It builds a payload, which
 * is empty for reads and restores, and frames it with DataPacket.PrepareDataPacket using the
 * connection's DeviceId, a CommandGroup and an operation type. It then calls SendData and
 * ReceiveData once each. Profile settings, status and certificate install or uninstall are
 * serialized by VPNProfileSetting, while the three certificate list reads parse the reply here as
 * a run of tag-length-value entries. An IXMSDKException passes through unchanged and any other
 * exception is wrapped in one.
 */
namespace JalviTix.Business.SDK
{
    using System;
    using System.Collections.Generic;
    using JalviTix.Business.SDK.Commands;
    using JalviTix.Business.SDK.Commands.Implementation;
    using JalviTix.Business.SDK.Helper;
    using JalviTix.Business.SDK.IXMException;

    public class VPNConfigurationManager
    {
        /// <summary>
        /// The connection is stored as given, with no null check; a null connection fails only at
        /// the first command, where the NullReferenceException is wrapped in IXMSDKException.
        /// </summary>
        public VPNConfigurationManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        /// <summary>
        /// Serializes the file name and password with VPNProfileSetting.SerializeInstallCertificate
        /// and sends them as a SET in the VPNInstallCertificate group; the reply's content is not
        /// checked, so failure shows only as a thrown exception.
        /// </summary>
        public void InstallVPNCertificate(string certificateFileName, string password)
        {
            try
            {
                //Prepare data to send
                byte[] payload = VPNProfileSetting.SerializeInstallCertificate(certificateFileName, password);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, (uint)CommandGroup.VPNInstallCertificate, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                // Reading the reply keeps each SendData paired with one ReceiveData on the shared
                // connection, even though nothing from the reply is used.
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                // A bare throw keeps the original IXMSDKException and its stack trace; without
                // this clause the general catch below would wrap an SDK exception inside another
                // one.
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends an empty-payload RESTORE for the VPNSetting group and reports success from the
        /// shape of the reply rather than by throwing.
        /// </summary>
        public bool RestoreVPNProfileSettings()
        {
            try
            {
                IDataPacket dataPacket;
                dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.VPNSetting, (uint)DataPacketOperationType.RESTORE);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = this.NetworkConnection.ReceiveData();
                // True only when a reply packet arrived and it carries no data: a null or
                // zero-length payload gives true, while a null reply or any payload bytes give
                // false.
                return response != null && (response.Payload == null || response.Payload.Length == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Asks for the CA certificate list with an empty GET in the VPNCACertificateList group and
        /// decodes the reply into file names in the order the device sent them; duplicates are
        /// kept.
        /// </summary>
        public List<string> RetrieveListOfCACertificates()
        {
            // Created before the try, so an empty reply payload still returns an empty list rather
            // than null.
            List<string> certificateFiles = new List<string>();

            try
            {
                IDataPacket dataPacket;
                dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.VPNCACertificateList, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);

                IDataPacket response = this.NetworkConnection.ReceiveData();

                // The payload is read as consecutive tag, length and value entries until the
                // stream is exhausted; a null payload makes the MemoryStream constructor throw,
                // which reaches the caller as IXMSDKException.
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(response.Payload))
                {
                    using (System.IO.BinaryReader bw = new System.IO.BinaryReader(stream))
                    {
                        // Example: entries tag 15 "a", tag 21 "b", tag 15 "c" yield ["a", "c"]; a
                        // zero-length payload skips the loop entirely and returns an empty list.
                        while (bw.BaseStream.Position != bw.BaseStream.Length)
                        {
                            byte messageTag = TLVSerializer.ReadTag(bw);

                            // Only tags matching CACertificateTagID are kept; for any other tag
                            // the length and value are read and discarded.
                            switch (messageTag)
                            {
                                case VPNConfigurationManager.CACertificateTagID:
                                    int payloadLength = TLVSerializer.ReadPayLoadLength(bw);
                                    byte[] payloadData = TLVSerializer.ReadPayLoad(bw, payloadLength);

                                    //Convert data to string
                                    string certificateFile = System.Text.Encoding.UTF8.GetString(payloadData);

                                    certificateFiles.Add(certificateFile);
                                    break;
                                default:
                                    // Skipping still consumes the length and the value, leaving
                                    // the reader on the next tag; reading only the tag would
                                    // misalign every later entry.
                                    TLVSerializer.ReadPayLoad(bw, TLVSerializer.ReadPayLoadLength(bw));
                                    break;
                            }
                        }
                    }
                }
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }

            return certificateFiles;
        }


        /// <summary>
        /// Same request and parsing as the CA list, but in the VPNUserCertificateList group and
        /// keeping only entries tagged UserCertificateTagID.
        /// </summary>
        public List<string> RetrieveListOfUserCertificates()
        {
            List<string> certificateFiles = new List<string>();

            try
            {
                IDataPacket dataPacket;
                dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.VPNUserCertificateList, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);

                IDataPacket response = this.NetworkConnection.ReceiveData();

                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(response.Payload))
                {
                    using (System.IO.BinaryReader bw = new System.IO.BinaryReader(stream))
                    {
                        while (bw.BaseStream.Position != bw.BaseStream.Length)
                        {
                            byte messageTag = TLVSerializer.ReadTag(bw);

                            switch (messageTag)
                            {
                                case VPNConfigurationManager.UserCertificateTagID:
                                    int payloadLength = TLVSerializer.ReadPayLoadLength(bw);
                                    byte[] payloadData = TLVSerializer.ReadPayLoad(bw, payloadLength);

                                    //Convert data to string
                                    string certificateFile = System.Text.Encoding.UTF8.GetString(payloadData);

                                    // Each value was decoded as UTF-8 with no trimming, so names
                                    // come back exactly as the device sent them.
                                    certificateFiles.Add(certificateFile);
                                    break;
                                default:
                                    TLVSerializer.ReadPayLoad(bw, TLVSerializer.ReadPayLoadLength(bw));
                                    break;
                            }
                        }
                    }
                }
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }

            return certificateFiles;
        }


        /// <summary>
        /// Lists VPN certificate file names from a GET in the VPNCertificateList group; only
        /// entries tagged CertificateFileNameTagID are kept, parsed like the other two lists.
        /// </summary>
        public List<string> RetrieveListOfVPNCertificates()
        {
            List<string> certificateFiles = new List<string>();

            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.VPNCertificateList, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);

                IDataPacket response = this.NetworkConnection.ReceiveData();

                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(response.Payload))
                {
                    using (System.IO.BinaryReader bw = new System.IO.BinaryReader(stream))
                    {
                        while (bw.BaseStream.Position != bw.BaseStream.Length)
                        {
                            byte messageTag = TLVSerializer.ReadTag(bw);

                            switch (messageTag)
                            {
                                case VPNConfigurationManager.CertificateFileNameTagID:
                                    int payloadLength = TLVSerializer.ReadPayLoadLength(bw);
                                    byte[] payloadData = TLVSerializer.ReadPayLoad(bw, payloadLength);

                                    //Convert data to string
                                    string certificateFile = System.Text.Encoding.UTF8.GetString(payloadData);

                                    certificateFiles.Add(certificateFile);
                                    break;
                                default:
                                    TLVSerializer.ReadPayLoad(bw, TLVSerializer.ReadPayLoadLength(bw));
                                    break;
                            }
                        }
                    }
                }
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }

            return certificateFiles;
        }

        /// <summary>
        /// Reads the current connection state with an empty GET in the VPNStatus group;
        /// DeserializeVPNStatus decodes the reply into the same IVPNProfileSetting type used for
        /// the stored profile.
        /// </summary>
        public IVPNProfileSetting RetrieveVPNConnectionStatus()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.VPNStatus, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);

                // ReceiveData().Payload is used directly, so a null reply raises
                // NullReferenceException, which reaches the caller as IXMSDKException.
                return VPNProfileSetting.DeserializeVPNStatus(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Reads the stored profile with a GET in the VPNSetting group, the same group that
        /// RestoreVPNProfileSettings and StoreVPNProfileSettings use with RESTORE and SET.
        /// </summary>
        public IVPNProfileSetting RetrieveVPNProfileSettings()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.VPNSetting, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);

                return VPNProfileSetting.DeserializeVPNProfile(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Serializes the profile with SerializeVPNProfile and sends it as a SET in the VPNSetting
        /// group; like the install call, it does not inspect the reply.
        /// </summary>
        public void StoreVPNProfileSettings(IVPNProfileSetting obj)
        {
            try
            {
                //Prepare data to send
                byte[] payload = VPNProfileSetting.SerializeVPNProfile(obj);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, (uint)CommandGroup.VPNSetting, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends both file names in one SET of the VPNUninstallCertificate group, serialized
        /// together by SerializeUnInstallCertificate, and ignores the reply content.
        /// </summary>
        public void UninstallVPNCertificate(string userCertificateFileName, string caCertificateFileName)
        {
            try
            {
                //Prepare data to send
                byte[] payload = VPNProfileSetting.SerializeUnInstallCertificate(userCertificateFileName, caCertificateFileName);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, (uint)CommandGroup.VPNUninstallCertificate, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
               throw;
            }
            catch (Exception ex)
            {
               throw new IXMSDKException(ex.Message, ex);             
            }
        }

        /// <summary>
        /// Public setter: replacing the connection redirects every later command, because each
        /// method reads DeviceId from, and sends and receives on, the current value.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// Tag marking each file name entry kept from the VPNCertificateList reply.
        /// </summary>
        private const byte CertificateFileNameTagID = 21;

        private const byte CertificateListMainTagID = 20;

        /// <summary>
        /// Tag marking each entry kept from the VPNUserCertificateList reply.
        /// </summary>
        private const byte UserCertificateTagID = 14;

        /// <summary>
        /// Tag marking each entry kept from the VPNCACertificateList reply.
        /// </summary>
        private const byte CACertificateTagID = 15;
    }
}
