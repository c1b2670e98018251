/*
 * Converts the white LED status to and from a one-field tag-length-value buffer. Serialize writes
 * Status under the WhiteLEDPropertyTag.Status tag. Deserialize reads records until the stream ends
 * and keeps the value from the Status record.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class WhiteLED : IWhiteLED
    {
        public int Status { get; set; }

        internal static byte[] Serialize(IWhiteLED obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter inWriter = new BinaryWriter(memoryStream))
                {
                    // The tag number comes from the enum itself, so writer and reader use the same
                    // value for it.
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)WhiteLEDPropertyTag.Status, (int)obj.Status);
                }
                return memoryStream.ToArray();
            }
        }

        internal static IWhiteLED Deserialize(byte[] buffer)
        {
            WhiteLED whiteLED = new WhiteLED();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // With an empty buffer or no Status record, Status stays 0. If the tag
                    // repeats, the last record wins, and any other tag is read and ignored.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                        switch ((WhiteLEDPropertyTag)tag)
                        {
                            case WhiteLEDPropertyTag.Status:
                                // Needs at least four payload bytes, or BitConverter.ToInt32
                                // throws ArgumentException.
                                whiteLED.Status = BitConverter.ToInt32(data, 0);
                                break;                         
                        }
                    }
                }
            }
            return whiteLED;
        }
    }
}
