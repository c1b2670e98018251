/*
 * Carries a server URL string and converts it to and from tagged byte entries. Serialize writes
 * the string as a single entry whose tag byte is SchedulePropertyTag.ScheduleId, and Deserialize
 * keeps only entries with that same tag, decoding them as UTF-8.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class ServerUrl : IServerUrl
    {
        public string Url { get; set; }
        /// <summary>
        /// Takes the URL string itself rather than an IServerUrl.
        /// </summary>
        internal static byte[] Serialize(string ServerUrl)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(writer, (byte)SchedulePropertyTag.ScheduleId, ServerUrl);
                }
                return ms.ToArray();
            }

        }

        internal static ServerUrl Deserialize(byte[] buffer)
        {
            ServerUrl serverUrl = new ServerUrl();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Every entry is read through. A later entry with the matching tag replaces an
                    // earlier one, other tags are ignored, and if there is no match Url stays
                    // null.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] value = TLVSerializer.ReadPayLoad(reader, payLoadLength);

                        if (tag == ((byte)SchedulePropertyTag.ScheduleId))
                        {
                            serverUrl.Url = Encoding.UTF8.GetString(value);
                        }

                    }
                }
            }
            return serverUrl;
        }
    }
}
