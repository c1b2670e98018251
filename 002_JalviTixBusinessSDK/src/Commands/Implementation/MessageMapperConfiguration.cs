/*
 * Holds the message-mapper settings (a status flag, a display time, a server port and a collection
 * of event-to-message mappings) and converts them to and from a tagged binary buffer. Serialize
 * writes Status and DisplayMessageTime, then one Events entry per mapping wrapping a nested buffer
 * from MessageMapperEvents.SerializeEvents, and finally ServerPort. Deserialize reads tag, length
 * and payload until the end and rebuilds each mapping with MessageMapperEvents.DeserializeEvents.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using System;
using System.Collections.Generic;
using System.IO;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{

    class MessageMapperConfiguration : IMessageMapperConfiguration
    {
        public bool Status
        {
            get;
            set;
        }

        public byte DisplayMessageTime
        {
            get;
            set;
        }

        public ICollection<IMessageMapperEvents> Events
        {
            get;
            set;
        }

        public int ServerPort
        {
            get;
            set;
        }

        public static byte[] Serialize(IMessageMapperConfiguration configuration)
        {
            using (MemoryStream ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                TLVSerializer.WriteTLV(writer, (byte)MessageMapperConfigurationPropertyTag.Status, configuration.Status);
                TLVSerializer.WriteTLV(writer, (byte)MessageMapperConfigurationPropertyTag.DisplayMessageTime, configuration.DisplayMessageTime);
                // A null or empty Events collection writes no event entries, and Deserialize then
                // leaves Events null, so a round trip does not keep an empty collection.
                if (configuration.Events != null)
                {
                    foreach (var item in configuration.Events)
                    {
                        var data = MessageMapperEvents.SerializeEvents(item);
                        TLVSerializer.WriteTLV(writer, (byte)MessageMapperConfigurationPropertyTag.Events, data);
                    }
                }

                TLVSerializer.WriteTLV(writer, (byte)MessageMapperConfigurationPropertyTag.ServerPort, configuration.ServerPort);
                return ms.ToArray();

            }
        }

        public static IMessageMapperConfiguration Deserialize(byte[] buffer)
        {
            IMessageMapperConfiguration configurations = new MessageMapperConfiguration();
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
            {
                while (stream.Position != stream.Length)
                {
                    byte tag = TLVSerializer.ReadTag(reader);
                    int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                    byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);

                    // Unknown tags are ignored after their payload is consumed.
                    switch ((MessageMapperConfigurationPropertyTag)tag)
                    {
                        case MessageMapperConfigurationPropertyTag.Status:
                            // Convert.ToBoolean on the first byte maps 0 to false and any other
                            // value to true.
                            configurations.Status = Convert.ToBoolean(payload[0]);
                            break;
                        case MessageMapperConfigurationPropertyTag.DisplayMessageTime:
                            // DisplayMessageTime is one byte, so it covers 0 to 255.
                            configurations.DisplayMessageTime = payload[0];
                            break;
                        case MessageMapperConfigurationPropertyTag.Events:
                            if (configurations.Events == null)
                            {
                                // The list is created on the first Events entry, and later entries
                                // append in wire order.
                                configurations.Events = new List<IMessageMapperEvents>();
                            }
                            configurations.Events.Add(MessageMapperEvents.DeserializeEvents(payload));
                            break;
                        case MessageMapperConfigurationPropertyTag.ServerPort:
                            // ServerPort needs four payload bytes; on a little-endian machine the
                            // bytes 90 1F 00 00 give 8080.
                            configurations.ServerPort = BitConverter.ToInt32(payload, 0);
                            break;
                    }
                }
                return configurations;
            }
        }
    }
}
