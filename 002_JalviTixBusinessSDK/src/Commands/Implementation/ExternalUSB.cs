/*
 * Encodes the on/off state of two external USB ports as tagged entries and decodes them back. Each
 * bool is written as an Int32 of 0 or 1. Deserialize reads the first byte of each payload with
 * ToBoolean, so any nonzero first byte counts as true. These methods neither write nor read
 * IsTFACE.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class ExternalUSB : IExternalUSB
    {
        public bool USB_1 { get; set; }

        public bool USB_2 { get; set; }

        public bool IsTFACE { get; set; }

        public static byte[] Serialize(IExternalUSB usb)
        {
            using (var stream=new MemoryStream())
            using (var writer=new BinaryWriter(stream))
            {
                writer.WriteTLV(PropertyTag.ExternalUSBPropertyTag.USB_1,Convert.ToInt32(usb.USB_1));
                writer.WriteTLV(PropertyTag.ExternalUSBPropertyTag.USB_2,Convert.ToInt32(usb.USB_2));
                return stream.ToArray();
            }
        }

        public static IExternalUSB Deserialize(byte[] buffer)
        {
            IExternalUSB usb = new ExternalUSB();
            using(var stream=new MemoryStream(buffer))
            using(var reader=new BinaryReader(stream))
            {
                // Loops until the buffer is consumed. Tags other than USB_1 and USB_2 are skipped,
                // and an empty buffer leaves both ports false.
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    var tag=(PropertyTag.ExternalUSBPropertyTag)reader.ReadTag();
                    var length=reader.ReadPayLoadLength();
                    var payLoad=reader.ReadPayLoad(length);
                    switch (tag)
                    {
                        case PropertyTag.ExternalUSBPropertyTag.USB_1:
                            usb.USB_1 = BitConverter.ToBoolean(payLoad, 0);
                            break;
                        case PropertyTag.ExternalUSBPropertyTag.USB_2:
                            usb.USB_2 = BitConverter.ToBoolean(payLoad, 0);
                            break;
                    }
                }
            }
            return usb;
        }
    }
}
