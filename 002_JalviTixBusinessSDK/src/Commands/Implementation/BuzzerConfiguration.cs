/*
 * Serializes buzzer settings for one or more events into nested tag-length-value buffers and reads
 * them back. The private Serialize writes twelve records for one configuration, and
 * SerializeCollection wraps each configuration's bytes in a BuzzerTag record.
 * DeserializeCollection finds those wrapper records and hands each payload to the private
 * Deserialize, so callers outside the class handle only whole collections. Every value except the
 * status travels as an int: enums are cast to their integer value and read back with
 * BitConverter.ToInt32. Reading is driven by tags, so properties missing from a record keep their
 * defaults.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class BuzzerConfiguration : IBuzzerConfiguration
    {
        public bool BuzzerStatus { get; set; }
        public BuzzerEvent BuzzerEvent { get; set; }
        /// <summary>
        /// The One, Two and Three properties form three parallel mode, duration and interval sets,
        /// and each value in them is written and read under its own tag.
        /// </summary>
        public BuzzerMode BuzzerModeOne { get; set; }
        public BuzzerMode BuzzerModeTwo { get; set; }
        public BuzzerMode BuzzerModeThree { get; set; }
        public int BuzzerDurationOne { get; set; }
        public int BuzzerDurationTwo { get; set; }
        public int BuzzerDurationThree { get; set; }
        public int BuzzerIntervalOne { get; set; }
        public int BuzzerIntervalTwo { get; set; }
        public int BuzzerIntervalThree { get; set; }
        public int BuzzerCounter { get; set; }

        /// <summary>
        /// Writes BuzzerEvent first and BuzzerCounter last; the order is fixed here, but
        /// Deserialize does not depend on it.
        /// </summary>
        private static byte[] Serialize(IBuzzerConfiguration obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerEvent, (int)obj.BuzzerEvent);
                    // The status uses the bool overload of WriteTLV, while every other value in
                    // this method goes through the int overload.
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerStatus, obj.BuzzerStatus);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerModeOne, (int)obj.BuzzerModeOne);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerModeTwo, (int)obj.BuzzerModeTwo);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerModeThree, (int)obj.BuzzerModeThree);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerDurationOne, obj.BuzzerDurationOne);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerDurationTwo, obj.BuzzerDurationTwo);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerDurationThree, obj.BuzzerDurationThree);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerIntervalOne, obj.BuzzerIntervalOne);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerIntervalTwo, obj.BuzzerIntervalTwo);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerIntervalThree, obj.BuzzerIntervalThree);
                    TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerCounter, obj.BuzzerCounter);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Null items are skipped, so [configA, null, configB] produces two BuzzerTag records and
        /// DeserializeCollection returns a list of two. An empty collection yields an empty array,
        /// and a null collection throws as soon as foreach enumerates it.
        /// </summary>
        internal static byte[] SerializeCollection(IEnumerable<IBuzzerConfiguration> collection)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    foreach (var item in collection)
                    {
                        if (item != null)
                        {
                            var buffer = Serialize(item);
                            TLVSerializer.WriteTLV(writer, (byte)BuzzerPropertyTag.BuzzerTag, buffer);
                        }
                    }
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns a default object for an empty buffer; tags not listed in the switch are ignored,
        /// and a repeated tag keeps its last value.
        /// </summary>
        private static IBuzzerConfiguration Deserialize(byte[] buffer)
        {
            BuzzerConfiguration dto = new BuzzerConfiguration();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((BuzzerPropertyTag)tag)
                        {
                            case BuzzerPropertyTag.BuzzerStatus:
                                // ToBoolean looks only at the byte at index 0, and any non-zero
                                // value gives true.
                                dto.BuzzerStatus = BitConverter.ToBoolean(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerEvent:
                                // ToInt32 needs at least four payload bytes from index 0 and uses
                                // the machine's byte order; an integer with no matching
                                // BuzzerEvent member is stored as is, because the cast does not
                                // check it.
                                dto.BuzzerEvent = (BuzzerEvent)BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerModeOne:
                                dto.BuzzerModeOne = (BuzzerMode)BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerModeTwo:
                                dto.BuzzerModeTwo = (BuzzerMode)BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerModeThree:
                                dto.BuzzerModeThree = (BuzzerMode)BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerDurationOne:
                                dto.BuzzerDurationOne = BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerDurationTwo:
                                dto.BuzzerDurationTwo = BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerDurationThree:
                                dto.BuzzerDurationThree = BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerIntervalOne:
                                dto.BuzzerIntervalOne = BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerIntervalTwo:
                                dto.BuzzerIntervalTwo = BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerIntervalThree:
                                dto.BuzzerIntervalThree = BitConverter.ToInt32(payload, 0);
                                break;
                            case BuzzerPropertyTag.BuzzerCounter:
                                dto.BuzzerCounter = BitConverter.ToInt32(payload, 0);
                                break;
                        }
                    }
                }

                return dto;
            }
        }

        /// <summary>
        /// Always returns a list, which is empty when the buffer is empty or holds no BuzzerTag
        /// record. Records with other tags are stepped over by moving the stream position forward
        /// by their length without reading the payload, so one buffer can mix buzzer records with
        /// other records.
        /// </summary>
        internal static ICollection<IBuzzerConfiguration> DeserializeCollection(byte[] buffer)
        {
            var list = new List<IBuzzerConfiguration>();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        // Tag bytes that name no BuzzerPropertyTag member go to the else branch
                        // below, which skips them in the same way as defined tags other than
                        // BuzzerTag.
                        if (Enum.IsDefined(typeof(BuzzerPropertyTag), (int)tag))
                        {
                            // A defined tag other than BuzzerConfiguration is skipped by its
                            // length, so the next tag read starts a new record.
                            if (tag == (byte)BuzzerPropertyTag.BuzzerTag)
                            {
                                int length = TLVSerializer.ReadPayLoadLength(reader);
                                var payload = TLVSerializer.ReadPayLoad(reader, length);
                                // Because the payload is parsed from its own buffer, the outer
                                // position stays at the start of the next record however the inner
                                // records are laid out.
                                var dto = Deserialize(payload);
                                list.Add(dto);
                            }
                            else
                            {
                                int length = TLVSerializer.ReadPayLoadLength(reader);
                                reader.BaseStream.Position = reader.BaseStream.Position + length;
                            }
                        }
                        else
                        {
                            // The length is read even for an unknown tag, because every record
                            // carries one, and the position must move past it to reach the next
                            // tag.
                            int length = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position = reader.BaseStream.Position + length;
                        }
                    }
                }

                return list;
            }
        }
    }
}
