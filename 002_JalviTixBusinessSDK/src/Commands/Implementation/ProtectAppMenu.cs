/*
 * Encodes and decodes a single on/off flag as one TLV record under tag 1. Serialize and
 * Deserialize are static and work on plain bool values, not on the Status property.
 */
namespace JalviTix.Business.SDK.Commands.Implementation
{
    using JalviTix.Business.SDK.Helper;
    using System;
    using System.IO;

    class ProtectAppMenu : IProtectAppMenu
    {
        private const byte StatusTag = 1;

        public bool Status { get; set; }

        public static byte[] Serialize(bool status)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var binaryWriter = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV(binaryWriter, StatusTag, status);
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Returns the value of the first tag 1 record and ignores other tags; an empty buffer, or
        /// one without that tag, gives false.
        /// </summary>
        public static bool Deserialize(byte[] buffer)
        {
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (var binaryReader = new BinaryReader(memoryStream))
                {
                    while (binaryReader.BaseStream.Length != binaryReader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(binaryReader);
                        int payloadLen = TLVSerializer.ReadPayLoadLength(binaryReader);
                        byte[] payLoad = TLVSerializer.ReadPayLoad(binaryReader, payloadLen);
                        // ToBoolean reads only the first payload byte, and any nonzero byte counts
                        // as true.
                        if (tag == StatusTag)
                            return BitConverter.ToBoolean(payLoad, 0);
                    }
                }

                return false;
            }
        }
    }
}
