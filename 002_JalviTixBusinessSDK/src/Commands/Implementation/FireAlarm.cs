/*
 * Serializes the fire alarm flag as a single record with tag 0x01 and reads it back, ignoring any
 * record with another tag.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class FireAlarm : IFireAlarm
    {
        public bool FireAlarmStatus { get; set; }

        internal static byte[] Serialize(IFireAlarm obj)
        {

            using (var ms = new MemoryStream())
            {


                using (var bw = new BinaryWriter(ms))
                {
                    // This literal 0x01 must match the tag checked in Deserialize for the flag to
                    // round-trip.
                    TLVSerializer.WriteTLV(bw, (byte)0x01, obj.FireAlarmStatus);

                }
                return ms.ToArray();
            }
        }

        internal static FireAlarm Deserialize(byte[] buffer)
        {
            var result = new FireAlarm();

            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {

                    // Reading runs to the end of the buffer, so an empty buffer gives
                    // FireAlarmStatus false and a repeated 0x01 record leaves the last value.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {

                        var tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                        if (tag == 0x01)
                        {
                            // Only the first payload byte counts; any nonzero byte reads as true.
                            result.FireAlarmStatus = BitConverter.ToBoolean(payload, 0);
                        }
                    }
                }
                return result;
            }
        }
    }
}
