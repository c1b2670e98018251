/*
 * Converts the debug-log switch to and from a single tag-length-value record. The flag is written
 * as an unsigned 32-bit 1 or 0 and read back by testing the first payload byte, so any payload
 * whose first byte is non-zero means true.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class DeviceDebugLog : IDeviceDebugLog
    {
        public bool LogStatus { get; set; }


        internal static byte[] Serialize(IDeviceDebugLog obj)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {
                    TLVSerializer.WriteTLV(binWriter, (byte)DeviceDebugLogPropertyTag.LogStatus, Convert.ToUInt32(obj.LogStatus));
                }
                return memStream.ToArray();
            }
        }

        internal static IDeviceDebugLog Deserialize(byte[] buffer)
        {
            var obj = new DeviceDebugLog();
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                using (BinaryReader binReader = new BinaryReader(memStream))
                {
                    // A buffer with no LogStatus record leaves LogStatus false, and records with
                    // other tags are read past and ignored.
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReader);
                        int _payloadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        var buf = TLVSerializer.ReadPayLoad(binReader, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)DeviceDebugLogPropertyTag.LogStatus:
                                // BitConverter.ToBoolean looks only at buf[0], and an empty
                                // payload makes it throw.
                                obj.LogStatus = BitConverter.ToBoolean(buf, 0);
                                break;

                        }

                    }

                }
                return obj;
            }
        }
    }
}
