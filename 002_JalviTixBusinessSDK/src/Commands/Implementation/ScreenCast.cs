/*
 * Holds screen-casting settings (on/off, port, streaming protocol and resolution) and converts
 * them to and from tag-length-value bytes via TLVSerializer and ScreenCastPropertyTag. Serialize
 * always writes all four entries, with the two enums cast to int. Deserialize starts from a
 * default ScreenCast and fills in whichever known tags it meets, so missing entries leave false, 0
 * or the zero enum value.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Linq;


namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class ScreenCast : IScreenCast
    {
       public bool Status { get; set; }
       public int Port { get; set; }
       public JalviTix.Business.SDK.Data.VideoStreamingProtocol Type { get; set; }
        public ScreenCastResolution Resolution { get; set; }

        public static byte[] Serialize(IScreenCast obj)
        {

            using (var ms = new System.IO.MemoryStream())
            {
                using (var bw = new System.IO.BinaryWriter(ms))
                {

                    TLVSerializer.WriteTLV(bw, (byte)ScreenCastPropertyTag.Status, obj.Status);
                    TLVSerializer.WriteTLV(bw, (byte)ScreenCastPropertyTag.Port, obj.Port);
                    TLVSerializer.WriteTLV(bw, (byte)ScreenCastPropertyTag.Type, (int)obj.Type);
                    TLVSerializer.WriteTLV(bw, (byte)ScreenCastPropertyTag.Resolution, (int)obj.Resolution);


                }
                return ms.ToArray();
            }
        }

        public static IScreenCast Deserialize(byte[] payloads)
        {
            IScreenCast obj = new ScreenCast();
            using (var ms = new System.IO.MemoryStream(payloads))
            {
                using (var br = new System.IO.BinaryReader(ms))
                {
                    // Loops until the position equals the length. Unknown tags match no case and
                    // are dropped, and repeated tags keep the last value.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {

                        byte tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                        switch ((ScreenCastPropertyTag)tag)
                        {
                            case ScreenCastPropertyTag.Status:

                                // Any nonzero first byte reads as true; an empty payload makes
                                // BitConverter.ToBoolean throw.
                                obj.Status = Convert.ToBoolean( BitConverter.ToBoolean(payload, 0));
                                break;
                            case ScreenCastPropertyTag.Port:
                                // Port is read as a four-byte integer in host byte order; for
                                // example, bytes 90 1F 00 00 give 0x1F90 = 8080 on a little-endian
                                // host.
                                obj.Port = Convert.ToInt32(BitConverter.ToInt32(payload,0));
                                break;
                            case ScreenCastPropertyTag.Type:
                                // The enum cast accepts any integer, whether or not
                                // VideoStreamingProtocol names it.
                                obj.Type = (VideoStreamingProtocol)(BitConverter.ToInt32(payload, 0));
                                break;
                        case ScreenCastPropertyTag.Resolution:
                            obj.Resolution = (ScreenCastResolution)(payload[0]);
                            break;
                    }
                    }
                    return obj;
                }
            }
        }


    }
}
