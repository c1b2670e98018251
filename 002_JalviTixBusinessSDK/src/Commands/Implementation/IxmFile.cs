/*
 * Builds and parses the tag-length-value buffers for a file sent as numbered packets. These come
 * in two kinds: file information (type, name, size and total packet size) and data packets
 * (session id, packet id and a chunk of bytes). GetCommandFromObject copies the descriptive fields
 * from any IIxmFile into a new IxmFile, which SerializeFileInfo can then encode.
 * DeserializeFileInfo accepts every tag this class handles. DeserializeFileData reads only the
 * three packet fields and skips the rest.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class IxmFile : IIxmFile
    {
        public uint SessionId { get; set; }

        public IxmFileType FileType { get; set; }

        public string FileName { get; set; }

        public uint FileSize { get; set; }

        public byte[] FileData { get; set; }

        public uint PacketSize { get; set; }

        public uint CurrentPacketId { get; set; }

        public uint TotalPacketSize { get; set; }




        /// <summary>
        /// Only FileName, FileSize and FileType are copied; the session, packet fields and FileData
        /// keep their defaults of 0 or null. As a result, SerializeFileInfo on the result writes no
        /// TotalPacketSize record.
        /// </summary>
        internal static IxmFile GetCommandFromObject(IIxmFile file)
        {
            return new IxmFile()
            {
                FileName = file.FileName,
                FileSize = file.FileSize,
                FileType = file.FileType,
            };
        }


        internal static byte[] SerializeFileInfo(IxmFile obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // FileType goes out as a uint, matching the ToUInt32 read in
                    // DeserializeFileInfo.
                    bw.WriteTLV(id: (byte)IxmFilePropertyTag.FileType, value: (uint)obj.FileType);
                    bw.WriteTLV(id: (byte)IxmFilePropertyTag.FileName, value: obj.FileName);
                    // Zero counts as absent, so a FileSize of 0 writes no record.
                    // DeserializeFileInfo then also yields 0, because that is the default.
                    if (obj.FileSize > 0)
                        bw.WriteTLV(id: (byte)IxmFilePropertyTag.FileSize, value: obj.FileSize);
                    if (obj.TotalPacketSize > 0)
                        bw.WriteTLV(id: (byte)IxmFilePropertyTag.TotalPacketSize, value: obj.TotalPacketSize);

                }

                return ms.ToArray();
            }
        }

        internal static byte[] SerializeFileData(IxmFile obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // The packet fields are written in this fixed order. FileData is written as a
                    // byte array; a null FileData is passed to WriteTLV unchanged.
                    bw.WriteTLV(id: (byte)IxmFilePropertyTag.SessionId, value: obj.SessionId);
                    bw.WriteTLV(id: (byte)IxmFilePropertyTag.CurrentPacketId, value: obj.CurrentPacketId);
                    bw.WriteTLV(id: (byte)IxmFilePropertyTag.FileData, value: obj.FileData);

                }

                return ms.ToArray();
            }
        }

        internal static IxmFile DeserializeFileInfo(byte[] buffer)
        {
            // Fields without a record keep their defaults of 0, null or the zero value of
            // IxmFileType.
            IxmFile file = new IxmFile();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Reads one full record per pass until the position reaches the stream length;
                    // an empty buffer gives the default object.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int payLoadLength = br.ReadPayLoadLength();
                        byte[] payLoad = br.ReadPayLoad(payLoadLength);

                        switch (tag)
                        {
                            // SerializeFileInfo never writes SessionId, PacketSize,
                            // CurrentPacketId or FileData, yet this reader accepts them along with
                            // the info fields.
                            case (byte)IxmFilePropertyTag.SessionId:
                                file.SessionId = BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)IxmFilePropertyTag.PacketSize:
                                file.PacketSize = BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)IxmFilePropertyTag.CurrentPacketId:
                                file.CurrentPacketId = BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)IxmFilePropertyTag.FileType:
                                file.FileType = (IxmFileType)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)IxmFilePropertyTag.FileName:
                                file.FileName = Encoding.UTF8.GetString(payLoad);
                                break;
                            case (byte)IxmFilePropertyTag.FileSize:
                                file.FileSize = BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)IxmFilePropertyTag.TotalPacketSize:
                                file.TotalPacketSize = BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)IxmFilePropertyTag.FileData:
                                // The payload array that ReadPayLoad returns is assigned directly,
                                // without copying it here.
                                file.FileData = payLoad;
                                break;
                        }
                    }
                }
            }

            return file;
        }

        internal static IxmFile DeserializeFileData(byte[] buffer)
        {
            // Starts from a default object, so the type, name, sizes and packet size stay at 0 or
            // null after this call.
            IxmFile file = new IxmFile();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int payLoadLength = br.ReadPayLoadLength();
                        byte[] payLoad = br.ReadPayLoad(payLoadLength);

                        // Only session id, packet id and data are read; records for any other tag
                        // are consumed and ignored.
                        switch (tag)
                        {
                            case (byte)IxmFilePropertyTag.SessionId:
                                file.SessionId = BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)IxmFilePropertyTag.CurrentPacketId:
                                file.CurrentPacketId = BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case (byte)IxmFilePropertyTag.FileData:
                                // FileData keeps the array that ReadPayLoad returned; its length
                                // is the record's payload length.
                                file.FileData = payLoad;
                                break;
                        }
                    }
                }
            }

            return file;
        }

    }
}
