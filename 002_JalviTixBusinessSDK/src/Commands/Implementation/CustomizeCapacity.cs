/*
 * Holds two capacity limits and converts them to and from TLV byte buffers through TLVSerializer.
 * Serializing writes three entries in fixed order: a signature constant, then the transaction-log
 * limit, then the verify-template limit. Deserializing reads every entry but keeps only the two
 * limits, so the signature and any other tag are consumed and dropped.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{

    internal partial class CustomizeCapacity : ICustomizeCapacity
    {
        public int MaxTransactionLogCapacity { get; set; }
        public int MaxVerifyTemplateCapacity { get; set; }
    }

    internal partial class CustomizeCapacity
    {
        /// <summary>
        /// The signature constant is written before the two limits; DeserializeCustomizeCapacity
        /// reads it back but does not compare it to anything.
        /// </summary>
        internal static byte[] SerializeCustomizeCapactiy(ICustomizeCapacity obj)
        {

            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)CustomizeCapacityPropertyTag.Signature, 15012013);
                    TLVSerializer.WriteTLV(bw, (byte)CustomizeCapacityPropertyTag.MaxTransactionLogCapacity,obj.MaxTransactionLogCapacity);
                    TLVSerializer.WriteTLV(bw, (byte)CustomizeCapacityPropertyTag.MaxVerifyTemplateCapactiy, obj.MaxVerifyTemplateCapacity);
                }
                return ms.ToArray();
            }
        }

       
        /// <summary>
        /// A field whose tag is missing from the buffer stays 0, and a repeated tag keeps the last
        /// value read.
        /// </summary>
        internal static ICustomizeCapacity DeserializeCustomizeCapacity(byte[] buffer)
        {
            CustomizeCapacity obj = new CustomizeCapacity();

            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    byte tag;
                    int dataLength;
                    byte[] data;
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        tag = TLVSerializer.ReadTag(br);
                        dataLength = TLVSerializer.ReadPayLoadLength(br);
                        // The payload is read before the switch, so unmatched tags, including the
                        // signature, still move the reader on to the next entry.
                        data = TLVSerializer.ReadPayLoad(br, dataLength);
                        switch ((CustomizeCapacityPropertyTag)tag)
                        {
                            case CustomizeCapacityPropertyTag.MaxTransactionLogCapacity:
                                // ToInt32 reads the payload's first four bytes in the machine's
                                // byte order. For example, bytes 10 00 00 00 give 16 on a
                                // little-endian host.
                                obj.MaxTransactionLogCapacity = BitConverter.ToInt32(data, 0);
                                break;
                            case CustomizeCapacityPropertyTag.MaxVerifyTemplateCapactiy:
                                obj.MaxVerifyTemplateCapacity = BitConverter.ToInt32(data, 0);
                                break;
                        }
                    }
                }
                return obj;
            }
        }
    }

}
