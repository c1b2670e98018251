/*
 * Converts RIO connection settings (enable flag, server address, credentials, channel, interface
 * and reader index) to and from a tag-length-value buffer. SerializeRIOSynergis always writes the
 * flag and reader index, but writes each string only when it is non-empty. DeserializeRIOSynergis
 * sets a property only when its record is present, so an empty string and a null string both come
 * back as null. The writer's literal tags 1 to 7 must match the RIOSynergisPropertyTag values the
 * reader switches on.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.Text;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class RIOSynergis : IRIOSynergis
    {
        public bool EnableRio { get; set; }

        public string ServerUri { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Channel { get; set; }

        public string Interface { get; set; }

        public int ReaderIndex { get; set; }



        public static byte[] SerializeRIOSynergis(IRIOSynergis rioSynergis)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter inWriter = new BinaryWriter(memoryStream))
                {

                    // EnableRio and ReaderIndex are written unconditionally, so every buffer
                    // produced here carries at least these two records, even when all strings are
                    // empty.
                    TLVSerializer.WriteTLV<bool>(inWriter, (byte)1, rioSynergis.EnableRio);
                    // A null or empty string writes no record. For example, UserName set to an
                    // empty string produces no tag 3 record, and the reader then leaves UserName
                    // null.
                    if(!string.IsNullOrEmpty(rioSynergis.ServerUri))
                        TLVSerializer.WriteTLV<string>(inWriter, (byte)2, rioSynergis.ServerUri);
                    if(!string.IsNullOrEmpty(rioSynergis.UserName))
                        TLVSerializer.WriteTLV<string>(inWriter, (byte)3, rioSynergis.UserName);
                    if (!string.IsNullOrEmpty(rioSynergis.Password))
                        TLVSerializer.WriteTLV<string>(inWriter, (byte)4, rioSynergis.Password);
                    if (!string.IsNullOrEmpty(rioSynergis.Channel))
                        TLVSerializer.WriteTLV<string>(inWriter, (byte)5, rioSynergis.Channel);
                    if (!string.IsNullOrEmpty(rioSynergis.Interface))
                        TLVSerializer.WriteTLV<string>(inWriter, (byte)6, rioSynergis.Interface);
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)7, rioSynergis.ReaderIndex);
                }
                return memoryStream.ToArray();
            }
        }
        

        public static IRIOSynergis  DeserializeRIOSynergis(byte[] buffer)
        {
            // Declared as the interface, so the assignments below go through IRIOSynergis members.
            IRIOSynergis rioSynergis = new RIOSynergis();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // Each record is consumed in full before the switch, so unknown tags are
                    // skipped and a repeated tag overwrites the earlier value.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                        switch ((RIOSynergisPropertyTag)tag)
                        {
                            case RIOSynergisPropertyTag.EnableRio:
                                rioSynergis.EnableRio = BitConverter.ToBoolean(data, 0);
                                break;

                            case RIOSynergisPropertyTag.ServerUri:
                                // String payloads are decoded as UTF-8 over their full length.
                                rioSynergis.ServerUri = Encoding.UTF8.GetString(data);
                                break;

                            case RIOSynergisPropertyTag.UserName:
                                rioSynergis.UserName = Encoding.UTF8.GetString(data);
                                break;

                            case RIOSynergisPropertyTag.Password:
                                rioSynergis.Password = Encoding.UTF8.GetString(data);
                                break;

                            case RIOSynergisPropertyTag.Channel:
                                rioSynergis.Channel = Encoding.UTF8.GetString(data);
                                break;

                            case RIOSynergisPropertyTag.Interface:
                                rioSynergis.Interface = Encoding.UTF8.GetString(data);
                                break;

                            case RIOSynergisPropertyTag.ReaderIndex:
                                // Needs four payload bytes, or BitConverter.ToInt32 throws
                                // ArgumentException.
                                rioSynergis.ReaderIndex = BitConverter.ToInt32(data, 0);
                                break;
                        }
                    }
                    return rioSynergis;
                }
            }
        }
    }
}
