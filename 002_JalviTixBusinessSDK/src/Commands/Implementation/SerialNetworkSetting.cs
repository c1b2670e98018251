/*
 * Converts the serial port setting, made of mode, baud rate, parity and stop bits, to and from
 * four tag-length-value records. Each enum is written through Convert.ToUInt32 as its numeric
 * value. It is read back with BitConverter.ToUInt32 from the first four payload bytes and then
 * cast to the enum without checking that the number is defined.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class SerialNetworkSetting : ISerialNetworkSetting
    {
        public SerialMode SerialMode { get; set; }
        public BaudRate BaudRate { get; set; }
        public ParityBit Parity { get; set; }
        public StopBits StopBit { get; set; }

        public static byte[] Serialize(ISerialNetworkSetting obj)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {
                    // Convert.ToUInt32 on an enum converts its underlying number and throws
                    // OverflowException when that number is negative.
                    TLVSerializer.WriteTLV(binWriter, (byte)SerialNetworkSettingPropertyTag.SerialMode, Convert.ToUInt32(obj.SerialMode));
                    TLVSerializer.WriteTLV(binWriter, (byte)SerialNetworkSettingPropertyTag.BaudRate, Convert.ToUInt32(obj.BaudRate));
                    TLVSerializer.WriteTLV(binWriter, (byte)SerialNetworkSettingPropertyTag.ParityBit, Convert.ToUInt32(obj.Parity));
                    TLVSerializer.WriteTLV(binWriter, (byte)SerialNetworkSettingPropertyTag.StopBit, Convert.ToUInt32(obj.StopBit));
                }
                return memStream.ToArray();
            }
        }

        public static ISerialNetworkSetting Deserialize(byte[] buffer)
        {
            var obj = new SerialNetworkSetting();
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                using (BinaryReader binReader = new BinaryReader(memStream))
                {
                    // Records are matched by tag, so their order does not matter. A field whose
                    // record is missing keeps its enum's zero value, and unknown tags are read
                    // past and dropped.
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReader);
                        int _payloadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        var buf = TLVSerializer.ReadPayLoad(binReader, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)SerialNetworkSettingPropertyTag.SerialMode:
                                // BitConverter reads the bytes in the machine's byte order and
                                // needs at least four bytes in buf; a shorter payload throws.
                                obj.SerialMode = (SerialMode)BitConverter.ToUInt32(buf, 0);
                                break;
                            case (byte)SerialNetworkSettingPropertyTag.BaudRate:
                                obj.BaudRate = (BaudRate)BitConverter.ToUInt32(buf, 0);
                                break;
                            case (byte)SerialNetworkSettingPropertyTag.ParityBit:
                                obj.Parity = (ParityBit)BitConverter.ToUInt32(buf, 0);
                                break;
                            case (byte)SerialNetworkSettingPropertyTag.StopBit:
                                obj.StopBit = (StopBits)BitConverter.ToUInt32(buf, 0);
                                break;
                        }

                    }

                }
                return obj;
            }
        }
    }
}
