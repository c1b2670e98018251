/*
 * Holds one mapping from a DIPMessageEvents value to display text and converts it to and from a
 * nested tagged buffer, which MessageMapperConfiguration wraps in its Events entries.
 * SerializeEvents writes the event id as an int, followed by the message. DeserializeEvents reads
 * entries in any order until the buffer ends.
 */
using System;
using System.IO;
using System.Text;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    [Serializable]
    class MessageMapperEvents : IMessageMapperEvents
    {

        public string Message
        {
            get;
            set;
        }

        public DIPMessageEvents EventId
        {
            get;
            set;
        }

        internal static byte[] SerializeEvents(IMessageMapperEvents obj)
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                TLVSerializer.WriteTLV(writer, (byte)MessageMapperConfigurationPropertyTag.Event, (int)obj.EventId);
                TLVSerializer.WriteTLV(writer, (byte)MessageMapperConfigurationPropertyTag.Message, obj.Message);
                return ms.ToArray();
            }
        }

        internal static MessageMapperEvents DeserializeEvents(byte[] buffer)
        {
            // An event id or message absent from the buffer keeps its default.
            MessageMapperEvents configurations = new MessageMapperEvents();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (reader.BaseStream.Length != reader.BaseStream.Position)
                {
                    var tag = TLVSerializer.ReadTag(reader);
                    int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                    switch ((MessageMapperConfigurationPropertyTag)tag)
                    {
                        case MessageMapperConfigurationPropertyTag.Event:
                            // Only the first payload byte is taken as the event id, so only values
                            // 0 to 255 can be rebuilt here.
                            configurations.EventId = (DIPMessageEvents)payload[0];
                            break;
                        case MessageMapperConfigurationPropertyTag.Message:
                            // The message is decoded as UTF-8; an empty payload gives an empty
                            // string.
                            configurations.Message = Encoding.UTF8.GetString(payload);
                            break;
                    }

                }
                return configurations;
            }
        }
    }
}
