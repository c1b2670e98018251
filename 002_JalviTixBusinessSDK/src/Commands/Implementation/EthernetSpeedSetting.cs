/*
 * Wraps a single EthernetSpeed enum value as one tagged entry and decodes it back. Serialize
 * writes the enum's int value. Deserialize reads every entry in the buffer but keeps only the one
 * whose tag matches EthernetSpeed.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class EthernetSpeedSetting : IEthernetSpeedSetting
    {
        public EthernetSpeed EthernetSpeed { get; set; }

        public static byte[] Serialize(IEthernetSpeedSetting obj)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.WriteTLV(PropertyTag.EthernetSpeedPropertyTag.EthernetSpeed, (int)obj.EthernetSpeed);
                return stream.ToArray();
            }
        }

        public static IEthernetSpeedSetting Deserialize(byte[] buffer)
        {
            IEthernetSpeedSetting obj = new EthernetSpeedSetting();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    // The tag is compared as a raw int rather than cast to the enum first. Any
                    // other tag is consumed and ignored.
                    var tag = reader.ReadTag();
                    var length = reader.ReadPayLoadLength();
                    var payLoad = reader.ReadPayLoad(length);
                    if (tag == (int)PropertyTag.EthernetSpeedPropertyTag.EthernetSpeed)
                    {
                        // If the EthernetSpeed tag appears twice, the later value wins.
                        obj.EthernetSpeed = (EthernetSpeed)BitConverter.ToUInt32(payLoad, 0);
                    }
                }
            }
            return obj;
        }
    }
}
