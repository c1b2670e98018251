/*
 * Converts the Wi-Fi on/off flag to and from a tag-length-value byte buffer. The serializer emits
 * one WiFiStatus record through TLVSerializer. The deserializer walks the buffer one record at a
 * time, keeping the WiFiStatus value and stepping over every other record by its length, so
 * records may come in any order and extra ones do not break parsing.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class WiFiCommunication : IWiFiCommunication
    {
        public bool WiFiStatus { get; set; }

        internal static Byte[] SerializeWiFiCommunication(IWiFiCommunication obj)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // The output buffer holds exactly this one record.
                TLVSerializer.WriteTLV(writer, (byte)WiFiCommunicationPropertyTag.WiFiStatus, obj.WiFiStatus);
                return stream.ToArray();
            }
        }

        internal static IWiFiCommunication DeserializeWiFiCommunication(byte[] buffer)
        {
            var wifiObject = new WiFiCommunication();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                // Each pass consumes one whole record: tag, length and payload. A buffer with no
                // WiFiStatus record leaves WiFiStatus at false, and a repeated record overwrites
                // the earlier value.
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    byte tag = TLVSerializer.ReadTag(reader);

                    if (Enum.IsDefined(typeof(WiFiCommunicationPropertyTag), (int)tag))
                    {
                        // A known tag other than WiFiStatus has its payload skipped by length,
                        // so the next loop pass starts at the next tag.
                        if (tag == (byte)WiFiCommunicationPropertyTag.WiFiStatus)
                        {
                            var len = TLVSerializer.ReadPayLoadLength(reader);
                            var value = TLVSerializer.ReadPayLoad(reader, len);
                            // ToBoolean looks only at the first payload byte, and any nonzero byte
                            // gives true.
                            wifiObject.WiFiStatus = BitConverter.ToBoolean(value, 0);
                        }
                        else
                        {
                            int len = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position += len;
                        }
                    }
                    else
                    {
                        int len = TLVSerializer.ReadPayLoadLength(reader);
                        reader.BaseStream.Position += len;  // Skip the unknown data
                        continue;
                    }
                }
            }
            return wifiObject;
        }
    }
}
