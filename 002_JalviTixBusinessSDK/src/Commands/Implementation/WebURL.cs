/*
 * Wraps a web URL string as a single record with tag 0x01 and reads it back as UTF-8 text, so the
 * writer's string overload must use UTF-8 for the URL to round-trip.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class WebURL : IWebURL
    {
        public string WebUrl { get; set; }

        internal static byte[] Serialize(string ServerUrl)
        {

            using (var ms = new MemoryStream())
            {

                using (var bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)0x01, ServerUrl);

                }
                return ms.ToArray();
            }
        }


        internal static WebURL Deserialize(byte[] buffer)
        {
            var result = new WebURL();
            using (var ms = new MemoryStream(buffer))
            {
                using (var br = new BinaryReader(ms))
                {
                    // Records with other tags are consumed and ignored; an empty buffer leaves
                    // WebUrl null, and a repeated 0x01 record keeps the last URL.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);
                        if (tag == 0x01)
                        {
                            // An empty payload gives an empty string.
                            result.WebUrl = System.Text.Encoding.UTF8.GetString(payload);
                        }

                    }
                    return result;
                }
            }
        }
    }
}
