/*
 * Converts anti-passback settings to and from a tag-length-value byte buffer.
 * SerializeAntiPassbackData writes each of the nine properties under its own numeric tag.
 * DeserializeAntipassbackData walks a buffer record by record and sets the property whose tag
 * matches. The writer uses literal tag numbers and the reader matches AntiPassbackPropertyTag
 * names, so a property survives a round trip only when the enum value for its name equals the
 * number written here. Both methods are static and share no state, and each call builds its own
 * stream.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Plain holder for the settings with no checks, so any hour or minute byte from 0 to 255 is
    /// accepted as given.
    /// </summary>
    internal class AntiPassback : IAntiPassback
    {
        public AntiPassbackStatus Status { get; set; }

        public AntipassbackMode Mode { get; set; }

        public int RepeatTransactionDelay { get; set; }

        public bool ForgivenessStatus { get; set; }

        public byte ForgivenessStartHour { get; set; }

        public byte ForgivenessEndHour { get; set; }

        public byte ForgivenessStartMinute { get; set; }

        public byte ForgivenessEndMinute { get; set; }

        public bool AnitpassbackDuressStatus { get; set; }

        internal static byte[] SerializeAntiPassbackData(IAntiPassback obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter inWriter = new BinaryWriter(memoryStream))
                {
                    // Enums and the forgiveness flag are widened to 32-bit unsigned values, and
                    // Convert.ToUInt32 turns true into 1 and false into 0. Tag 4 therefore carries
                    // a uint payload, while the duress flag under tag 9 is written as a bool.
                    TLVSerializer.WriteTLV<uint>(inWriter, (byte)1, Convert.ToUInt32(obj.Status));
                    TLVSerializer.WriteTLV<uint>(inWriter, (byte)2, Convert.ToUInt32(obj.Mode));
                    TLVSerializer.WriteTLV<int>(inWriter, (byte)3, obj.RepeatTransactionDelay);
                    TLVSerializer.WriteTLV<uint>(inWriter, (byte)4, Convert.ToUInt32(obj.ForgivenessStatus));
                    TLVSerializer.WriteTLV<byte>(inWriter, (byte)5, obj.ForgivenessStartHour);
                    // End hour (7) is written before start minute (6). The reader looks only at
                    // tags, so record order in the buffer doesn't change the result.
                    TLVSerializer.WriteTLV<byte>(inWriter, (byte)7, obj.ForgivenessEndHour);
                    TLVSerializer.WriteTLV<byte>(inWriter, (byte)6, obj.ForgivenessStartMinute);
                    TLVSerializer.WriteTLV<byte>(inWriter, (byte)8, obj.ForgivenessEndMinute);
                    TLVSerializer.WriteTLV<bool>(inWriter, (byte)9, obj.AnitpassbackDuressStatus);
                }
                // ToArray is taken after the writer's using block ends, so the writer has been
                // flushed and disposed; MemoryStream.ToArray still works on a closed stream.
                return memoryStream.ToArray();
            }
        }

        internal static IAntiPassback DeserializeAntipassbackData(byte[] buffer)
        {
            // Properties whose tag never appears keep their defaults, so an empty buffer yields an
            // object with zero, false and zero-valued enums.
            AntiPassback antiPassback = new AntiPassback();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    // Each pass consumes one whole record (tag, length and payload) before the
                    // switch, so a tag with no matching case is skipped without putting the stream
                    // out of step.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int length = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, length);
                        switch ((AntiPassbackPropertyTag)tag)
                        {
                            case AntiPassbackPropertyTag.Status:
                                // BitConverter.ToUInt32 needs at least four payload bytes and
                                // throws ArgumentException on a shorter payload. A repeated tag
                                // overwrites the earlier value.
                                antiPassback.Status = (AntiPassbackStatus)BitConverter.ToUInt32(data, 0);
                                break;

                            case AntiPassbackPropertyTag.Mode:
                                antiPassback.Mode = (AntipassbackMode)BitConverter.ToUInt32(data, 0);
                                break;

                            case AntiPassbackPropertyTag.RepeatTransactionDelay:
                                antiPassback.RepeatTransactionDelay = BitConverter.ToInt32(data, 0);
                                break;

                            case AntiPassbackPropertyTag.ForgivenessStatus:
                                // ToBoolean reads only the first payload byte and gives true
                                // whenever that byte is nonzero.
                                antiPassback.ForgivenessStatus = BitConverter.ToBoolean(data, 0);
                                break;
                            case AntiPassbackPropertyTag.ForgivenessStartHour:
                                // Hour and minute fields take the first payload byte as is; an
                                // empty payload throws IndexOutOfRangeException.
                                antiPassback.ForgivenessStartHour = data[0];
                                break;
                            case AntiPassbackPropertyTag.ForgivenessEndHour:
                                antiPassback.ForgivenessEndHour = data[0];
                                break;
                            case AntiPassbackPropertyTag.ForgivenessStartMinute:
                                antiPassback.ForgivenessStartMinute = data[0];
                                break;
                            case AntiPassbackPropertyTag.ForgivenessEndMinute:
                                antiPassback.ForgivenessEndMinute = data[0];
                                break;
                            case AntiPassbackPropertyTag.AnitpassbackDuressStatus:
                                antiPassback.AnitpassbackDuressStatus = BitConverter.ToBoolean(data, 0);
                                break;
                        }
                    }
                }
            }
            return antiPassback;
        }
    }
}
