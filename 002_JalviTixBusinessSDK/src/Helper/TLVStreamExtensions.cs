using System;
using System.IO;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Stream forms of the <see cref="TLVSerializer"/> methods, with the same wire format.
    /// </summary>
    internal static class TLVStreamExtensions
    {
        internal static void WriteTLV<T>(this BinaryWriter writer, byte id, T value)
        {
            TLVSerializer.WriteTLV(writer, id, value);
        }

        /// <summary>
        /// Writes the value under the tag given as a PropertyTag enum member.
        /// </summary>
        internal static void WriteTLV<T>(this BinaryWriter writer, Enum id, T value)
        {
            TLVSerializer.WriteTLV(writer, Convert.ToByte(id), value);
        }

        internal static byte ReadTag(this BinaryReader reader)
        {
            return TLVSerializer.ReadTag(reader);
        }

        internal static int ReadPayLoadLength(this BinaryReader reader)
        {
            return TLVSerializer.ReadPayLoadLength(reader);
        }

        internal static byte[] ReadPayLoad(this BinaryReader reader, int length)
        {
            return TLVSerializer.ReadPayLoad(reader, length);
        }
    }
}
