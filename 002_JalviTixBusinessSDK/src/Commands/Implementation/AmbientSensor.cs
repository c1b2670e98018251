/*
 * Converts an ambient sensor reading to and from a tag-length-value byte payload through
 * TLVSerializer. Serialize always emits exactly one record carrying SensorValue; Deserialize walks
 * every record in the buffer and keeps only the SensorValue tag, so the two round-trip each other
 * and extra records of other tags are tolerated.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class AmbientSensor : IAmbientSensor
    {
        public int SensorValue { get; set; }

        internal static byte[] Serialize(IAmbientSensor obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV(writer, (byte)AmbientSensorPropertyTag.SensorValue, obj.SensorValue);
                }
                return stream.ToArray();
            }
        }

        internal static IAmbientSensor Deserialize(byte[] buffer)
        {
            var obj = new AmbientSensor();
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {                    
                    // Each pass consumes one whole record (tag, then length, then payload), so the
                    // loop ends exactly at the buffer end; an empty buffer returns a sensor with
                    // SensorValue 0.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var buf = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        if (tag == (byte)AmbientSensorPropertyTag.SensorValue)
                        {
                            // ToInt32 needs at least four payload bytes from index 0; if the tag
                            // repeats, the later record overwrites the earlier value.
                            obj.SensorValue = BitConverter.ToInt32(buf, 0);
                        }
                    }
                }
            }
            return obj;
        }
    }
}
