/*
 * Holds one telnet status number and converts it to and from tagged byte entries. Serialize writes
 * TelnetStatus as the only entry, and Deserialize reads entries until the buffer ends, keeping the
 * one with the TelnetStatus tag.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class TelnetSettings : ITelnetSettings
    {
        public int TelnetStatus { get; set; }
        public static byte[] Serialize(ITelnetSettings obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(writer, (byte)TelnetPropertyTag.TelnetStatus, obj.TelnetStatus);
                }
                return ms.ToArray();
            }

        }

        public static ITelnetSettings Deserialize(byte[] buffer)
        {
            TelnetSettings Telnet = new TelnetSettings();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Other tags are read and ignored. If the tag repeats, the last one wins, and
                    // if it never appears, TelnetStatus stays 0.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] value = TLVSerializer.ReadPayLoad(reader, payLoadLength);

                        if (tag == ((byte)TelnetPropertyTag.TelnetStatus))
                        {
                            // BitConverter.ToInt32 needs four payload bytes from index 0 and reads
                            // them in the machine's byte order.
                            Telnet.TelnetStatus =BitConverter.ToInt32(value,0);
                        }

                    }
                }
            }
            return Telnet;
        }
    }
}
