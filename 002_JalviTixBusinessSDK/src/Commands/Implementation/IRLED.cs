/*
 * Round-trips one integer IR LED status through a tagged byte entry. Serialize writes Status as an
 * Int32. Deserialize reads entries until the buffer ends, takes the value from any Status tag and
 * ignores the rest.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class IRLED:IIRLED
    {
        public int Status { get; set; }

        internal static byte[] Serialize(IIRLED obj)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.WriteTLV(PropertyTag.IRLEDPropertyTag.Status, obj.Status);
                return stream.ToArray();
            }
        }

        internal static IIRLED Deserialize(byte[] buffer)
        {
            IRLED obj=new IRLED();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    var tag = (PropertyTag.IRLEDPropertyTag)reader.ReadTag();
                    var lenght = reader.ReadPayLoadLength();
                    var payLoad = reader.ReadPayLoad(lenght);
                    if (tag==PropertyTag.IRLEDPropertyTag.Status)
                    {
                        // ToInt32 needs at least four payload bytes. A repeated Status tag
                        // overwrites the earlier value, and an empty buffer leaves Status at 0.
                        obj.Status = BitConverter.ToInt32(payLoad, 0);
                    }
                }
            }
            return obj;
        }
    }
}
