/*
 * Converts a single HID mobile access on/off flag to and from a tagged byte entry. Serialize
 * writes Status as an Int32 of 0 or 1. Deserialize scans every entry and sets Status from the
 * first payload byte whenever the tag is Status.
 */
using System.IO;
using JalviTix.Business.SDK.Helper;
using System;
namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class HIDMobileAccess:IHIDMobileAccess
    {
        public bool Status { get; set; }

        internal static byte[] Serialize(IHIDMobileAccess objHIDMobileAccess)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.WriteTLV(PropertyTag.HIDMobileAccessPropertyTag.Status, Convert.ToInt32(objHIDMobileAccess.Status));
                return stream.ToArray();
            }
        }

        internal static IHIDMobileAccess Deserialize(byte[] buffer)
        {
            IHIDMobileAccess objHIDMobileAccess = new HIDMobileAccess();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                // Checks the MemoryStream directly, which is the same stream the reader wraps. The
                // object is returned from inside the using block once the buffer is exhausted, so
                // an empty buffer yields Status false.
                while (stream.Length != stream.Position)
                {
                    var tag = (PropertyTag.HIDMobileAccessPropertyTag)reader.ReadTag();
                    var length = reader.ReadPayLoadLength();
                    var payLoad = reader.ReadPayLoad(length);
                    if (tag==PropertyTag.HIDMobileAccessPropertyTag.Status)
                    {
                      objHIDMobileAccess.Status = BitConverter.ToBoolean(payLoad, 0);
                    }
                }
                return objHIDMobileAccess;
            }
        }

    }
}
