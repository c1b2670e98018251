/*
 * Converts door strike power settings, a status flag and a numeric mode, to and from TLV byte
 * payloads through TLVSerializer. Serialize always writes both records; Deserialize reads records
 * by tag until the buffer ends, ignoring unknown tags, so missing records leave Status false and
 * Mode 0.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class DoorStrikePower : IDoorStrikePower
    {
        public bool Status { get; set; }
        public uint Mode { get; set; }

        internal static byte[] Serialize(IDoorStrikePower obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {                    
                    TLVSerializer.WriteTLV(writer, (byte)DoorStrikePowerTag.Status, obj.Status);
                    // Mode is already a uint, so Convert.ToUInt32 returns it unchanged;
                    // Deserialize reads it back with ToUInt32, which needs four payload bytes.
                    TLVSerializer.WriteTLV(writer, (byte)DoorStrikePowerTag.Mode, Convert.ToUInt32(obj.Mode));
                }
                return stream.ToArray();
            }
        }

        internal static IDoorStrikePower Deserialize(byte[] buffer)
        {
            var obj = new DoorStrikePower();
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {                    
                    // Each pass consumes tag, length and payload, so the reader stays on record
                    // boundaries until it reaches the end of the buffer.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var buf = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        switch ((DoorStrikePowerTag)tag)
                        {
                            case DoorStrikePowerTag.Status:
                                // Only the first payload byte decides the flag: any nonzero value
                                // is true.
                                obj.Status = BitConverter.ToBoolean(buf, 0);
                                break;
                            case DoorStrikePowerTag.Mode:
                                obj.Mode = BitConverter.ToUInt32(buf, 0);
                                break;
                        }
                    }
                }
            }
            return obj;
        }
    }
}
