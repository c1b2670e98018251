/*
 * Packs and unpacks file messages as TLV byte buffers. SerializeFileInfo and DeserializeFileInfo
 * handle the descriptive message (type, name, size, packet total). SerializeFileData and
 * DeserializeFileData handle one chunk, identified by SessionId and CurrentPacketId.
 * GetCommandFromObject turns any IIxmFileLite into this class before serializing and keeps only
 * FileName, FileSize and FileType. Each deserializer starts from a fresh object, so fields absent
 * from the buffer stay 0 or null.
 */
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Carries both the descriptive fields and one chunk's fields; which of them matter depends on
    /// which serializer or deserializer produced or consumes the object.
    /// </summary>
    internal class IxmFileLite : IIxmFileLite
    {
        #region IIxmFile Members

        public uint SessionId
        {
            get;
            set;
        }

        public IxmFileType FileType
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public uint FileSize
        {
            get;
            set;
        }

        public string FullFilePath
        {
            get;
            set;
        }

        public byte[] FileData
        {
            get;
            set;
        }

        /// <summary>
        /// Filled only by DeserializeFileInfo; neither serializer in this class writes it.
        /// </summary>
        public uint PacketSize { get; set; }

        public uint CurrentPacketId { get; set; }

        public uint TotalPacketSize { get; set; }

        #endregion

        /// <summary>
        /// Copies only three fields; SessionId, the packet fields, FileData and FullFilePath are
        /// left at their defaults, so SerializeFileInfo on the result writes no TotalPacketSize
        /// record.
        /// </summary>
        internal static IxmFileLite GetCommandFromObject(IIxmFileLite command)
        {
            return new IxmFileLite() { FileName = command.FileName, FileSize = command.FileSize, FileType = command.FileType };
        }

        /// <summary>
        /// FileType and FileName are always written; FileType goes out as a uint so
        /// DeserializeFileInfo can read it back with ToUInt32.
        /// </summary>
        internal static byte[] SerializeFileInfo(IxmFileLite obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV<uint>(writer, (byte)Commands.PropertyTag.IxmFilePropertyTag.FileType, (uint)obj.FileType);
                    TLVSerializer.WriteTLV<string>(writer, (byte)Commands.PropertyTag.IxmFilePropertyTag.FileName, obj.FileName);

                    // A zero FileSize or TotalPacketSize is left out rather than written; the
                    // reader still ends up with 0, because a fresh object's uint fields default to
                    // 0.
                    if (obj.FileSize > 0)
                        TLVSerializer.WriteTLV<uint>(writer, (byte)Commands.PropertyTag.IxmFilePropertyTag.FileSize, obj.FileSize);

                    if (obj.TotalPacketSize > 0)
                        TLVSerializer.WriteTLV<uint>(writer, (byte)Commands.PropertyTag.IxmFilePropertyTag.TotalPacketSize, obj.TotalPacketSize);
                }
                // ToArray runs after the writer's using block, so disposing the writer has already
                // flushed its bytes into the stream; MemoryStream.ToArray still works once the
                // stream is closed.
                byte[] buffer = stream.ToArray();
                return buffer;
            }
        }

        /// <summary>
        /// Writes the three chunk records in the order SessionId, CurrentPacketId, FileData, with
        /// FileData's bytes as the raw payload.
        /// </summary>
        internal static byte[] SerializeFileData(IxmFileLite obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV<uint>(writer, (byte)Commands.PropertyTag.IxmFilePropertyTag.SessionId, obj.SessionId);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)Commands.PropertyTag.IxmFilePropertyTag.CurrentPacketId, obj.CurrentPacketId);
                    TLVSerializer.WriteTLV<byte[]>(writer, (byte)Commands.PropertyTag.IxmFilePropertyTag.FileData, obj.FileData);
                }
                byte[] buffer = stream.ToArray();
                return buffer;
            }
        }

        internal static IxmFileLite DeserializeFileInfo(byte[] buffer)
        {
            IxmFileLite durationObj = new IxmFileLite();

            using (MemoryStream mem = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(mem))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int lenght = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, lenght);
                        // Unrecognised tags are skipped because their payload has already been
                        // read; a repeated tag overwrites the earlier value.
                        switch ((Commands.PropertyTag.IxmFilePropertyTag)tag)
                        {
                            case Commands.PropertyTag.IxmFilePropertyTag.SessionId:
                                durationObj.SessionId = BitConverter.ToUInt32(data, 0);
                                break;


                            case Commands.PropertyTag.IxmFilePropertyTag.PacketSize:
                                durationObj.PacketSize = BitConverter.ToUInt32(data, 0);
                                break;

                            case Commands.PropertyTag.IxmFilePropertyTag.CurrentPacketId:
                                durationObj.CurrentPacketId = BitConverter.ToUInt32(data, 0);
                                break;

                            case Commands.PropertyTag.IxmFilePropertyTag.FileType:
                                // The four-byte value is cast straight to IxmFileType, so a number
                                // with no named member still yields an enum holding that number.
                                durationObj.FileType = (IxmFileType)BitConverter.ToUInt32(data, 0);
                                break;

                            case Commands.PropertyTag.IxmFilePropertyTag.FileName:
                                durationObj.FileName = Encoding.UTF8.GetString(data); ;
                                break;

                            case Commands.PropertyTag.IxmFilePropertyTag.FileSize:
                                durationObj.FileSize = BitConverter.ToUInt32(data, 0);
                                break;

                            case Commands.PropertyTag.IxmFilePropertyTag.TotalPacketSize:
                                durationObj.TotalPacketSize = BitConverter.ToUInt32(data, 0);
                                break;

                            case Commands.PropertyTag.IxmFilePropertyTag.FileData:
                                // FileData is assigned the payload array itself; this method makes
                                // no copy of it.
                                durationObj.FileData = data;
                                break;

                        }
                    }
                }
                return durationObj;
            }
        }


        /// <summary>
        /// Reads only the chunk tags; any FileName, FileType, FileSize or packet-total records in
        /// the buffer are skipped, so those fields stay at their defaults.
        /// </summary>
        internal static IxmFileLite DeserializeFileData(byte[] buffer)
        {
            IxmFileLite durationObj = new IxmFileLite();

            using (MemoryStream mem = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(mem))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int lenght = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, lenght);
                        switch ((Commands.PropertyTag.IxmFilePropertyTag)tag)
                        {
                            case Commands.PropertyTag.IxmFilePropertyTag.SessionId:
                                durationObj.SessionId = BitConverter.ToUInt32(data, 0);
                                break;

                            case Commands.PropertyTag.IxmFilePropertyTag.CurrentPacketId:
                                durationObj.CurrentPacketId = BitConverter.ToUInt32(data, 0);
                                break;

                            case Commands.PropertyTag.IxmFilePropertyTag.FileData:
                                durationObj.FileData = data;
                                break;

                        }
                    }
                }
                return durationObj;
            }
        }
    }

}
