/*
 * Reads, stores and resets video settings on the device through the VIDEO command, and fetches one
 * captured image through command 182, all over the shared NetworkConnection. The settings calls
 * send one packet to NetworkConnection.DeviceId and read one reply, with VideoSettings handling
 * serialization. The image request carries a single tag-9 TLV record, and DeserializeCapturedImage
 * scans the reply's TLV records for the first tag 9. Non-SDK exceptions from the public methods
 * are wrapped in IXMSDKException.
 */
using System;
using System.Linq;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System.IO;
using JalviTix.Business.SDK.Helper;


namespace JalviTix.Business.SDK
{
    public class VideoSettingsManager
    {
        public VideoSettingsManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }
        /// <summary>
        /// NetworkConnection stays null until assigned, so set it before calling any method.
        /// </summary>
        public VideoSettingsManager() { }
        public NetworkConnection NetworkConnection { get; set; }

        public void StoredVideoSettings(IVideoSettings videoSettings)
        {
            try
            {
                byte[] data = VideoSettings.Serialize(videoSettings);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.VIDEO, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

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

        public IVideoSettings RetrieveVideoSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.VIDEO, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                return VideoSettings.Deserialize(receivedPacket.Payload);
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

        public bool RestoreVideoSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.VIDEO, (uint)IXMActionEnum.IXM_RESTORE);
                this.NetworkConnection.SendData(packet);

                var receivedPacket = this.NetworkConnection.ReceiveData();

                // True only for a non-null reply with an empty payload.
                if (receivedPacket != null && receivedPacket.Payload.Length == 0)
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

        public byte[] RetrieveCapturedImage()
        {
            try
            {
                // Declared outside the using block so that ToArray can be called after the stream
                // is disposed; MemoryStream.ToArray still works on a closed stream.
                MemoryStream objMemoryStream = null;
                string strPayLoad = null;
                using (objMemoryStream = new MemoryStream())
                {
                    using (BinaryWriter wr = new BinaryWriter(objMemoryStream))
                    {
                        // Writes one TLV record with tag 9 and a null string value; TLVSerializer
                        // decides how the null is encoded.
                        TLVSerializer.WriteTLV<string>(wr, (byte)9, strPayLoad);
                    }
                }

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, objMemoryStream.ToArray(),
                    182u, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();
                // A null return means the reply had no tag-9 record or could not be parsed, so
                // callers must check for null.
                return DeserializeCapturedImage(receivedPacket.Payload);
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

        /// <summary>
        /// Unlike the public methods, this one swallows every exception and returns null, so
        /// malformed or truncated TLV data looks the same as a missing image.
        /// </summary>
        private byte[] DeserializeCapturedImage(byte[] buffer)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(buffer))
                {
                    using (BinaryReader rd = new BinaryReader(ms))
                    {
                        // Reads tag, length and payload for each record until the stream is
                        // exhausted; an empty buffer skips the loop and returns null.
                        while ((rd.BaseStream.Length != rd.BaseStream.Position))
                        {
                            byte bTag = TLVSerializer.ReadTag(rd);
                            int iPayLoadLength = TLVSerializer.ReadPayLoadLength(rd);
                            byte[] payLoad = TLVSerializer.ReadPayLoad(rd, iPayLoadLength);

                            // Example: for records with tags 3 then 9, the first record is read
                            // and dropped, and the second record's payload is returned.
                            if (bTag == 9)
                                return payLoad;
                        }

                        return null;
                    }
                }
            }
            catch (System.Exception)
            {
                // A null buffer makes the MemoryStream constructor throw, which also ends here as
                // null.
                return null;
            }
        }
    }
}
