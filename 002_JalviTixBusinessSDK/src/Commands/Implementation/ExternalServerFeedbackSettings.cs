/*
 * Converts feedback-server connection settings to and from a flat sequence of tag-length-payload
 * records built by TLVSerializer. Serialize writes the five properties in a fixed order into a
 * memory buffer. Deserialize walks a buffer record by record and assigns each property whose tag
 * it recognises, so the order of records in the buffer does not matter to it.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class ExternalServerFeedbackSettings : IExternalServerFeedbackSettings
    {
        public string IPAddress { get; set; }

        public int Port { get; set; }

        public byte TimeOut { get; set; }

        public bool Status { get; set; }
        public bool EnableOfflineAuthentication { get; set; }
        /// <summary>
        /// Every property is written, defaults included, so a buffer from this method carries all
        /// five tags. The writer's using block ends before ToArray runs, which flushes the writer's
        /// bytes into the stream. MemoryStream.ToArray still works after the writer has closed the
        /// stream.
        /// </summary>
        internal static byte[] Serialize(IExternalServerFeedbackSettings obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)ExternalServerFeedbackSettingsPropertyTag.IPAddress, obj.IPAddress);
                    TLVSerializer.WriteTLV(bw, (byte)ExternalServerFeedbackSettingsPropertyTag.Port, System.Convert.ToInt32(obj.Port));
                    TLVSerializer.WriteTLV(bw, (byte)ExternalServerFeedbackSettingsPropertyTag.TimeOut, obj.TimeOut);
                    TLVSerializer.WriteTLV(bw, (byte)ExternalServerFeedbackSettingsPropertyTag.Status, obj.Status);
                    TLVSerializer.WriteTLV(bw, (byte)ExternalServerFeedbackSettingsPropertyTag.OfflineAuthentication, obj.EnableOfflineAuthentication);
                }
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Starts from a fresh object, so any tag absent from the buffer keeps its default of null,
        /// 0 or false. An empty buffer gives that default object, and a repeated tag overwrites the
        /// earlier value.
        /// </summary>
        internal static IExternalServerFeedbackSettings Deserialize(byte[] buffer )
        {
            IExternalServerFeedbackSettings objExtFeedBack = new ExternalServerFeedbackSettings();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader binaryReader=new BinaryReader(ms))
                {
                    while (binaryReader.BaseStream.Length!= binaryReader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(binaryReader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(binaryReader);
                        // The payload is read even for tags the switch does not list, which keeps
                        // the reader positioned on the next record; unknown tags are therefore
                        // skipped silently.
                        var payload = TLVSerializer.ReadPayLoad(binaryReader, payloadLength);
                        switch ((ExternalServerFeedbackSettingsPropertyTag)tag)
                        {
                            case  ExternalServerFeedbackSettingsPropertyTag.IPAddress: objExtFeedBack.IPAddress =Encoding.UTF8.GetString(payload); break;
                            // ToInt32 needs at least four payload bytes and uses the machine's
                            // byte order. ToBoolean and payload[0] need at least one byte, and any
                            // nonzero byte reads as true.
                            case ExternalServerFeedbackSettingsPropertyTag.Port: objExtFeedBack.Port = System.BitConverter.ToInt32(payload, 0); break;
                            case ExternalServerFeedbackSettingsPropertyTag.TimeOut: objExtFeedBack.TimeOut =(byte) payload[0]; break;
                            case ExternalServerFeedbackSettingsPropertyTag.Status: objExtFeedBack.Status = System.BitConverter.ToBoolean(payload,0); break;
                            case ExternalServerFeedbackSettingsPropertyTag.OfflineAuthentication: objExtFeedBack.EnableOfflineAuthentication = System.BitConverter.ToBoolean(payload, 0); break;
                        }
                    }
                }
                return objExtFeedBack;
            }
        }
    }
}
