/*
 * Builds a license validation request that holds the license type under tag 0x01, and reads a
 * status int from a reply under tag 0x02.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class ValidateROCLicense : IValidateROCLicense
    {
        public Data.IxmFileType LicenseType { get; set; }
        public int Status { get; set; }

        internal static byte[] Serialize(int LicenseType)
        {
            using (var ms = new MemoryStream())
            {

                using (var bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)0x01, LicenseType);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns 0 when no 0x02 record is present, including for an empty buffer; other tags are
        /// read and skipped, and a repeated 0x02 keeps the last value.
        /// </summary>
        internal static int Deserialize(byte[] payload)
        {
            int status = 0;
            using (var ms = new MemoryStream(payload))
            {
                using (var br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payloadVal = TLVSerializer.ReadPayLoad(br, payloadLength);
                        if (tag == 0x02)
                        {
                            // The status takes the first four payload bytes in the machine's byte
                            // order and throws if fewer are present.
                            status = BitConverter.ToInt32(payloadVal, 0);
                        }
                    }
                }
                return status;
            }
        }
    }
}
