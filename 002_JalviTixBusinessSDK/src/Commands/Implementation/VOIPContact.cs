/*
 * Converts VOIP contacts to and from TLV buffers. Serialize and Deserialize handle one contact's
 * ID, Name and DefaultContact entries. SerializeVOIPContacts wraps each contact's buffer in an
 * outer entry tagged ContactEntryTag, and DeserializeVOIPContacts unwraps those entries and hands
 * each inner buffer to Deserialize. A contact list is therefore a flat sequence of nested contact
 * records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class VOIPContact : IVOIPContact
    {
        /// <summary>
        /// Outer tag for each contact in a list buffer. DeserializeVOIPContacts tests a tag with
        /// Enum.IsDefined on VOIPContactPropertyTag before comparing it with this value, so contact
        /// entries reach Deserialize only while 1 is also a defined VOIPContactPropertyTag value.
        /// </summary>
        private const byte ContactEntryTag = 1;

        public string ID { get; set; }

        public string Name { get; set; }

        public bool DefaultContact { get; set; } 

        /// <summary>
        /// ID and Name are written only when non-empty, while DefaultContact is always written, as
        /// the int 1 or 0 rather than as a bool. A contact with neither ID nor Name still yields a
        /// buffer holding its flag.
        /// </summary>
        internal static byte[] Serialize(IVOIPContact obj)
        {
            using (var ms = new MemoryStream())
            {
                using (var tw = new BinaryWriter(ms))
                {
                    if (obj.ID != null && obj.ID != "")
                    {
                        TLVSerializer.WriteTLV(tw, (Byte)VOIPContactPropertyTag.ID, obj.ID);
                    }
                    if (obj.Name != "" && obj.Name != null)
                    {
                        TLVSerializer.WriteTLV(tw, (Byte)VOIPContactPropertyTag.Name, obj.Name);
                    }
                    int defaultcontact = obj.DefaultContact ? 1 : 0;
                    TLVSerializer.WriteTLV(tw, (Byte)VOIPContactPropertyTag.DefaultContact, defaultcontact);
                }
                return ms.ToArray();
            }
        }

        internal static IVOIPContact Deserialize(byte[] buffer)
        {
            var result = new VOIPContact();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                        byte[] payload = TLVSerializer.ReadPayLoad(tr, payloadLength);
                        // Tags that never arrive leave the property at its default, null or false.
                        // Tags with no case fall through the switch after their payload has
                        // already been read.
                        switch ((VOIPContactPropertyTag)tag)
                        {
                            case VOIPContactPropertyTag.ID:
                                result.ID = Encoding.UTF8.GetString(payload);
                                break;
                            case VOIPContactPropertyTag.Name:
                                result.Name = Encoding.UTF8.GetString(payload);
                                break;
                            case VOIPContactPropertyTag.DefaultContact:
                                // The flag was written as an int, but ToBoolean reads only the
                                // first payload byte and treats any nonzero value as true.
                                result.DefaultContact = BitConverter.ToBoolean(payload, 0);
                                break;
                        }
                    }
                }
            }
            return result;
        }
        internal static byte[] SerializeVOIPContacts(IEnumerable<IVOIPContact> collection)
        {
            using (var ms = new MemoryStream())
            {
                using (var tw = new BinaryWriter(ms))
                {
                    // Null entries are skipped, so the list read back can be shorter than the
                    // input. An empty collection gives an empty array.
                    foreach (var i in collection)
                    {
                        if (i != null)
                        {
                            var tmp = Serialize(i);
                            TLVSerializer.WriteTLV(tw, ContactEntryTag, tmp);
                        }
                    }
                }
                return ms.ToArray();
            }
        }

        internal static ICollection<IVOIPContact> DeserializeVOIPContacts(byte[] buffer)
        {
            // An empty buffer gives an empty list. Example: two non-null contacts written by
            // SerializeVOIPContacts come back as two ContactEntryTag entries and so two list
            // items, in the same order.
            var result = new List<IVOIPContact>();
            using (var ms = new MemoryStream(buffer))
            {
                using (var tr = new BinaryReader(ms))
                {
                    while (tr.BaseStream.Length != tr.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(tr);
                        //If the device's preferences is added the new voip properties but the SDK is not upgraded
                        //Handle the unknow tag
                        if(!Enum.IsDefined(typeof(VOIPContactPropertyTag), (int)tag))
                        {
                            var unknownLength = TLVSerializer.ReadPayLoadLength(tr);
                            // Only the length is read, then Position is moved past the payload, so
                            // the next pass starts at the following tag.
                            tr.BaseStream.Position = tr.BaseStream.Position + unknownLength;
                            continue;
                        }
                        // A defined tag other than ContactEntryTag has its payload skipped by
                        // length, so the next entry is read at the right position.
                        if (tag == ContactEntryTag)
                        {
                            int payloadLength = TLVSerializer.ReadPayLoadLength(tr);
                            // Each entry's payload is a complete single-contact buffer, parsed by
                            // Deserialize on its own stream.
                            var contacts = Deserialize(TLVSerializer.ReadPayLoad(tr, payloadLength));
                            result.Add(contacts);
                        }
                        else
                        {
                            int skipLength = TLVSerializer.ReadPayLoadLength(tr);
                            tr.BaseStream.Position = tr.BaseStream.Position + skipLength;
                        }
                    }
                }
            }
            return result;
        }
    }
}
