/*
 * Moves files between the host and the reader in numbered packets. A store first announces the
 * file with a FileStoreInfo request giving the total packet count and receives a session id. It
 * then sends each packet in order, carrying that session id and a 1-based packet id, and reads one
 * reply per packet. Retrieval mirrors this: an info request returns the session id and packet
 * count, then each packet is requested by number and checked before it is appended. Packet size
 * depends on NetworkConnection.ConnectionType.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Used to interact with reader
    /// </summary>
    public class IxmFileManager
    {
        /// <summary>
        /// 1,048,576 bytes (1024 × 1024), used as the packet size for every network transport
        /// listed in the switch statements.
        /// </summary>
        private const int FilePacketSizeForEthernetConnection = 1048576; // 1MB chunk size.
        /// <summary>
        /// 65,536 bytes (64 × 1024), used for Serial and for any connection type not named in the
        /// switch.
        /// </summary>
        private const int FilePacketSizeForSerialConnection = 65536; // 64KB chunk size.
        public IxmFileManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }

        public NetworkConnection NetworkConnection { get; set; }

        public void StoreFile(IIxmFile file)
        {
            try
            {
                // Rejects a null file, an empty name or a FileType of zero before anything is
                // sent.
                ValidateFileNameAndType(file);

                // For a user image, empty data means removal. DeleteFile is attempted and any
                // error it raises is swallowed, and because the data is empty nothing is stored
                // afterwards.
                if (file.FileType == IxmFileType.UserImage)
                {
                    if (file.FileData == null || file.FileData.Length == 0)
                    {
                        try
                        {
                            DeleteFile(file);
                        }
                        catch { }
                    }

                }
                else if (file.FileData == null || file.FileData.Length == 0)
                    throw new IXMException.IXMSDKException("Invalid File Data Error");

                // Reached with data only for non-empty input; for other file types, empty data has
                // already thrown above.
                if (file.FileData != null && file.FileData.Length != 0 && file.FileData.Length != 0)
                {
                    List<IxmFile> chunks = FileChunks(file);

                    // The session id returned here must be stamped on every chunk, because chunks
                    // built by DivideFileDataIntoChunk are created without one.
                    uint sessionId = StoreFileInfo(file, chunks.Count);

                    foreach (var chunk in chunks)
                    {
                        chunk.SessionId = sessionId;

                        byte[] payloadBytes = IxmFile.SerializeFileData(chunk);

                        IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.ExtendedAccessCommands, (int)IXMTLVCommands.FileStore);
                        NetworkConnection.SendData(data);
                        // One reply is read per chunk before the next chunk is sent; its contents
                        // are not examined.
                        IDataPacket result = NetworkConnection.ReceiveData();
                    }
                }

            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

        }

        /// <summary>
        /// Streams a file from FullFilePath on disk instead of holding it in memory, and uses
        /// FileSize only to work out the packet count announced before sending. One chunk object
        /// and one buffer are reused for every packet.
        /// </summary>
        public void StoreFile(IIxmFileLite file)
        {
            try
            {
                ValidateFileNameAndType(file);
                int fixedPacketSize = 0;

                // Chooses the packet size by transport: every listed network type gets 1 MB, while
                // Serial and any other type get 64 KB.
                switch (this.NetworkConnection.ConnectionType)
                {
                    case DeviceConnectionType.Ethernet:
                    case DeviceConnectionType.EthernetSecure:
                    case DeviceConnectionType.WiFi:
                    case DeviceConnectionType.WiFiSecure:
                    case DeviceConnectionType.VPN:
                    case DeviceConnectionType.VPNSecure:
                    case DeviceConnectionType.Cellular:
                    case DeviceConnectionType.CellularSecure:
                        fixedPacketSize = FilePacketSizeForEthernetConnection;
                        break;
                    case DeviceConnectionType.Serial:
                    default:
                        fixedPacketSize = FilePacketSizeForSerialConnection;
                        break;
                }

                // A FileSize of zero makes GetNumberOfChunks throw ArgumentException, which the
                // catch below wraps in IXMSDKException.
                uint totalPackets = (uint)GetNumberOfChunks(fixedPacketSize, (uint)file.FileSize);

                IxmFileLite chunk = new IxmFileLite();

                chunk.SessionId = StoreFileInfo(file, (int)totalPackets);

                int numBytesRead = 0;
                byte[] buffer = new byte[fixedPacketSize];

                using (var fstream = new FileStream(file.FullFilePath, FileMode.Open, FileAccess.Read))
                {
                    for (int i = 0; i < totalPackets; ++i)
                    {
                        // Each read fills at most one packet; the loop count comes from FileSize,
                        // not from the stream.
                        numBytesRead = fstream.Read(buffer, 0, fixedPacketSize);

                        chunk.CurrentPacketId = (uint)(i + 1);
                        chunk.PacketSize = (uint)numBytesRead;

                        if (numBytesRead == fixedPacketSize)
                        {
                            // The shared buffer is handed over directly. This works only because
                            // the chunk is serialized and sent before the next Read overwrites the
                            // buffer.
                            chunk.FileData = buffer;
                        }
                        else // last packet
                        {
                             // A short read is copied into an exact-size array so that bytes left
                             // in the buffer from the previous packet are not sent. For example, a
                             // 200,000-byte file over serial sends 3,392 bytes in its fourth
                             // packet.
                             byte[] buf = new byte[numBytesRead];
                            Buffer.BlockCopy(buffer, 0, buf, 0, numBytesRead);
                            chunk.FileData = buf;
                        }

                        byte[] payloadBytes = IxmFileLite.SerializeFileData(chunk);

                        IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.ExtendedAccessCommands, (int)IXMTLVCommands.FileStore);
                        NetworkConnection.SendData(data);
                        IDataPacket result = NetworkConnection.ReceiveData();
                    }
                }
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns ceil(size / chunkSize) and rejects a chunk size or file size below 1. With
        /// 65,536-byte chunks, 200,000 bytes gives 3 full chunks (196,608 bytes) plus a remainder
        /// of 3,392, so 4. With 1,048,576-byte chunks, 2,500,000 bytes gives 2 plus a remainder of
        /// 402,848, so 3.
        /// </summary>
        private static int GetNumberOfChunks(int chunkSize, uint size)
        {
            if (chunkSize < 1)
                throw new ArgumentException("Value can't be less than 1", nameof(chunkSize));

            if (size < 1)
                throw new ArgumentException("Value can't be less than 1", nameof(size));

            if (size <= chunkSize)
                return 1;

            var chunks = (int)(size / chunkSize);
            if (size % chunkSize > 0)
                chunks++;

            return chunks;
        }

        /// <summary>
        /// Fetches a file packet by packet. RetrieveFileInfo supplies the session id, and the
        /// packet count in TotalPacketSize. Each packet is then requested with tag 1 holding the
        /// session id and tag 3 holding the packet number. A reply whose session or packet id does
        /// not match throws IXMSDKException with code -4014. A TotalPacketSize of zero skips the
        /// loop and returns an empty FileData.
        /// </summary>
        public IIxmFile RetrieveFile(IIxmFile file)
        {
            try
            {
                ValidateFileNameAndType(file);

                IxmFile ixmFileCommand = IxmFile.GetCommandFromObject(file);

                var retrievedFile = RetrieveFileInfo(ixmFileCommand);

                using (var buffer = new BinaryWriter(new MemoryStream()))
                {
                    for (uint packetCount = 1; packetCount <= retrievedFile.TotalPacketSize; packetCount++)
                    {
                        byte[] payload;

                        using( var pmsgPayloaswdStream = new MemoryStream())
                        {
                            using (BinaryWriter payloadDataWriter = new BinaryWriter(pmsgPayloaswdStream))
                            {
                                TLVSerializer.WriteTLV(payloadDataWriter, 1, retrievedFile.SessionId); //mandatory
                                TLVSerializer.WriteTLV(payloadDataWriter, 3, packetCount);           //mandatory
                            }
                            // ToArray is called after the writer is disposed; MemoryStream.ToArray
                            // still returns the contents of a closed stream.
                            payload = pmsgPayloaswdStream.ToArray();
                        }

                        IDataPacket reqData = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, (uint)IXMCommand.ExtendedAccessCommands, (int)IXMTLVCommands.FileRetrievelLowLevel);
                        NetworkConnection.SendData(reqData);

                        var respData = NetworkConnection.ReceiveData();
                        var resp = IxmFile.DeserializeFileData(respData.Payload);

                        if (resp.SessionId != retrievedFile.SessionId)
                            throw new IXMException.IXMSDKException("Invalid file Id received", -4014);

                        if (resp.CurrentPacketId != packetCount)
                            throw new IXMException.IXMSDKException("Invalid file packetId received", -4014);

                        // Packets are appended in request order, so FileData is their
                        // concatenation from packet 1 upward.
                        buffer.Write(resp.FileData);
                    }

                    retrievedFile.FileData = ((MemoryStream)buffer.BaseStream).ToArray();
                }
                return retrievedFile;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Serializes the file's info record and sends it under the FileDelete subcommand,
        /// returning true only for a non-null reply with an empty payload. StoreFile calls this for
        /// an empty user image and ignores its errors.
        /// </summary>
        public bool DeleteFile(IIxmFile file)
        {
            try
            {
                ValidateFileNameAndType(file);

                IxmFile ixmFileCommand = IxmFile.GetCommandFromObject(file);

                byte[] payloadBytes = IxmFile.SerializeFileInfo(ixmFileCommand);
                IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.ExtendedAccessCommands, (int)IXMTLVCommands.FileDelete);

                NetworkConnection.SendData(data);
                IDataPacket result = NetworkConnection.ReceiveData();
                return result != null && result.Payload.Length == 0;

            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// store the main file credentials
        /// </summary>
        /// <returns>returns open sessionid</returns>
        private uint StoreFileInfo(IIxmFile file, int totalPacket)
        {
            // Builds the command from the file with GetCommandFromObject and sets TotalPacketSize
            // to the packet count before announcing the upload.
            IxmFile ixmFileCommand = IxmFile.GetCommandFromObject(file);
            ixmFileCommand.TotalPacketSize = (uint)totalPacket;

            byte[] payloadBytes = IxmFile.SerializeFileInfo(ixmFileCommand);
            IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.ExtendedAccessCommands, (int)IXMTLVCommands.FileStoreInfo);

            NetworkConnection.SendData(data);

            // The reply payload is searched for the FileSessionIdResp entry, and its first four
            // bytes are read as a uint in host byte order by BitConverter. This helper has no try
            // block, so its failures are wrapped by the calling StoreFile.
            return BitConverter.ToUInt32(TLVSerializer.ReadSingleTLV(NetworkConnection.ReceiveData().Payload, (int)IXMTLVCommands.FileSessionIdResp), 0);
        }

        private uint StoreFileInfo(IIxmFileLite file, int totalPacket)
        {
            // Same announcement as the overload above, built from the lite file description used
            // by the streamed upload.
            IxmFileLite ixmFileCommand = IxmFileLite.GetCommandFromObject(file);
            ixmFileCommand.TotalPacketSize = (uint)totalPacket;

            byte[] payloadBytes = IxmFileLite.SerializeFileInfo(ixmFileCommand);
            IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.ExtendedAccessCommands, (int)IXMTLVCommands.FileStoreInfo);

            NetworkConnection.SendData(data);

            return BitConverter.ToUInt32(TLVSerializer.ReadSingleTLV(NetworkConnection.ReceiveData().Payload, (int)IXMTLVCommands.FileSessionIdResp), 0);
        }

        private IxmFile RetrieveFileInfo(IxmFile file)
        {
            // Asks the reader for the file's session id and packet count.
            byte[] payloadBytes = IxmFile.SerializeFileInfo(file);

            IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.ExtendedAccessCommands, (int)IXMTLVCommands.FileRetrieveInfoLowLevel);
            NetworkConnection.SendData(data);

            IDataPacket respData = NetworkConnection.ReceiveData();

            var responseObject = IxmFile.DeserializeFileInfo(respData.Payload);
            // The requested FileName and FileType are written onto the decoded response, so the
            // returned object carries the caller's values.
            responseObject.FileName = file.FileName;
            responseObject.FileType = file.FileType;

            return responseObject;
        }

        /////////////////--------------
        /// License Validation
        /// //////////////
        public int ValidateLicense(int fileType)
        {
            try
            {
                // Sends fileType under ValidateROCLicenseCmd and returns the integer decoded from
                // the reply payload unchanged.
                byte[] payloadBytes =  ValidateROCLicense.Serialize(fileType);
                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.LicenseCommands, (int)IXMTLVCommands.ValidateROCLicenseCmd);
                this.NetworkConnection.SendData(request);
                var respData = NetworkConnection.ReceiveData();
                int res = ValidateROCLicense.Deserialize(respData.Payload);
                return res;
            }
            catch (IXMException.IXMSDKException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Divide the bytes in chunks
        /// </summary>
        private List<IxmFile> FileChunks(IIxmFile file)
        {

            //64KB for serial comm & 1 MB for Ethernet

            int fixedPacketSize = 0;

            // Uses the same transport-to-size rule as the streamed StoreFile, so both upload paths
            // split files at the same boundaries.
            switch (this.NetworkConnection.ConnectionType)
            {
                case DeviceConnectionType.Ethernet:
                case DeviceConnectionType.EthernetSecure:
                case DeviceConnectionType.WiFi:
                case DeviceConnectionType.WiFiSecure:
                case DeviceConnectionType.VPN:
                case DeviceConnectionType.VPNSecure:
                case DeviceConnectionType.Cellular:
                case DeviceConnectionType.CellularSecure:
                    fixedPacketSize = FilePacketSizeForEthernetConnection;
                    break;
                case DeviceConnectionType.Serial:
                default:
                    fixedPacketSize = FilePacketSizeForSerialConnection;
                    break;
            }

            List<IxmFile> chunks = new List<IxmFile>();

            // Data that fits in one packet becomes a single chunk built by GetCommandFromObject.
            // Its PacketSize is set from the command's FileSize, not from FileData.Length.
            if (file.FileData.Length <= fixedPacketSize)
            {
                IxmFile ixmFileCommand = IxmFile.GetCommandFromObject(file);

                ixmFileCommand.PacketSize = ixmFileCommand.FileSize;
                ixmFileCommand.CurrentPacketId = 1;
                ixmFileCommand.FileData = file.FileData;
                chunks.Add(ixmFileCommand);
            }
            else
                chunks = DivideFileDataIntoChunk(file, fixedPacketSize);

            return chunks;
        }

        /// <summary>
        /// Cuts FileData into consecutive packets of fixedPacketSize bytes, numbered from 1, with
        /// the last packet holding the remainder. For example, 150,000 bytes over serial yields
        /// packets of 65,536, 65,536 and 18,928 bytes. Each chunk holds only its id, size and data.
        /// </summary>
        private static List<IxmFile> DivideFileDataIntoChunk(IIxmFile file, int fixedPacketSize)
        {
            uint pktNum = 0;
            List<IxmFile> chunks = new List<IxmFile>();
            var bytesToRead = file.FileData.Length;
            using (var reader = new BinaryReader(new MemoryStream(file.FileData)))
            {
                // bytesToRead drops by exactly the current packet size on each pass, so the loop
                // ends once every byte has been assigned to a chunk.
                while (bytesToRead != 0)
                {
                    pktNum++;
                    int cntrPktSize;

                    if (bytesToRead > fixedPacketSize) // bytestoRed will only be zero for zero sized file that we shouldn't be receiving
                    {
                        cntrPktSize = fixedPacketSize;
                        bytesToRead -= cntrPktSize;
                    }
                    else
                    {
                        cntrPktSize = bytesToRead;
                        bytesToRead -= cntrPktSize;
                    }

                    IxmFile chunk = new IxmFile
                    {
                        CurrentPacketId = pktNum,
                        PacketSize = (uint)cntrPktSize,
                        FileData = reader.ReadBytes(cntrPktSize)
                    };
                    chunks.Add(chunk);
                }
            }
            return chunks;
        }

        /// <summary>
        /// A file counts as valid only when it is non-null, has a non-empty FileName and has a
        /// FileType other than zero; otherwise IXMSDKException is thrown.
        /// </summary>
        private static void ValidateFileNameAndType(IIxmFile file = null)
        {
            if (file == null || string.IsNullOrEmpty(file.FileName) || file.FileType == 0)
                throw new IXMException.IXMSDKException("Invalid file name or file type found");
        }

        /// <summary>
        /// Applies the same checks to the lite file description used by the streamed upload.
        /// </summary>
        private static void ValidateFileNameAndType(IIxmFileLite file = null)
        {
            if (file == null || string.IsNullOrEmpty(file.FileName) || file.FileType == 0)
                throw new IXMException.IXMSDKException("Invalid file name or file type found");
        }
    }
}
