/*
 * Holds the settings of three single-pin inputs (an event, a trigger and a duration for each) and
 * converts them to and from a flat byte buffer of tag-length-value records built by TLVSerializer.
 * Serialize writes all nine fields in a fixed order. Deserialize walks the records until the
 * buffer is used up and assigns each one by its tag, so it does not depend on the order of records
 * in the buffer. Both methods are static and share no state, and each call creates its own stream.
 */
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// SP Input class.
    /// </summary>
    internal class SPInput: ISPInput
    {
        /// <summary>
        /// Gets or Sets the SP OneIn events.
        /// </summary>
        public SPInputEvent SPInOne { get; set; }

        /// <summary>
        /// Gets or Sets the SP OneIn trigger.
        /// </summary>
        public SPIOTrigger SPInTriggerOne { get; set; }

        /// <summary>
        /// Gets or Sets the SP OneIn time.
        /// </summary>
        public uint SPInDurationOne { get; set; }

        /// <summary>
        /// Gets or Sets the SP TwoIn events.
        /// </summary>
        public SPInputEvent SPInTwo { get; set; }

        /// <summary>
        /// Gets or Sets the SP TwoIn trigger.
        /// </summary>
        public SPIOTrigger SPInTriggerTwo { get; set; }

        /// <summary>
        /// Gets or Sets the SP TwoIn time.
        /// </summary>
        public uint SPInDurationTwo { get; set; }

        /// <summary>
        /// Gets or Sets the SP ThreeIn events.
        /// </summary>
        public SPInputEvent SPInThree { get; set; }

        /// <summary>
        /// Gets or Sets the SP ThreeIn trigger.
        /// </summary>
        public SPIOTrigger SPInTriggerThree { get; set; }

        /// <summary>
        /// Gets or Sets the SP ThreeIn time.
        /// </summary>
        public uint SPInDurationThree { get; set; }

        /// <summary>
        /// Each value is written even when it is zero or the enum default, so the output holds nine
        /// records even for a freshly created instance.
        /// </summary>
        internal static byte[] Serialize(ISPInput obj)
        {
            //// SPInOne              1   SPInputEvent
            //// SPInDurationOne      2   uint
            //// SPInTriggerOne       3   byte
            //// SPInTwo              4   SPInputEvent
            //// SPInDurationTwo      5   uint
            //// SPInTriggerTwo       6   byte
            //// SPInThree            7   SPInputEvent
            //// SPInDurationThree    8   uint
            //// SPInTriggerThree     9   byte
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Events are widened to uint and read back with BitConverter.ToUInt32.
                    // Triggers are written as a single byte and read back from bytes[0]. The write
                    // type here and the read in Deserialize must change together.
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInOne, (uint)obj.SPInOne);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInDurationOne, obj.SPInDurationOne);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInTriggerOne, (byte)obj.SPInTriggerOne);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInTwo, (uint)obj.SPInTwo);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInDurationTwo, obj.SPInDurationTwo);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInTriggerTwo, (byte)obj.SPInTriggerTwo);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInThree, (uint)obj.SPInThree);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInDurationThree, obj.SPInDurationThree);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.SPInputPropertyTag.SPInTriggerThree, (byte)obj.SPInTriggerThree);
                }
                // ToArray runs after the inner using has disposed the writer, which flushes it
                // first. MemoryStream.ToArray still returns the contents after the stream is
                // closed.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A null buffer makes the MemoryStream constructor throw ArgumentNullException. An empty
        /// buffer skips the loop and returns an instance with every property at its default.
        /// </summary>
        internal static ISPInput Deserialize(byte[] buffer)
        {
            //// SPInOne              1   SPInputEvent
            //// SPInDurationOne      2   uint
            //// SPInTriggerOne       3   byte
            //// SPInTwo              4   SPInputEvent
            //// SPInDurationTwo      5   uint
            //// SPInTriggerTwo       6   byte
            //// SPInThree            7   SPInputEvent
            //// SPInDurationThree    8   uint
            //// SPInTriggerThree     9   byte

            SPInput instance = new SPInput();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // The loop ends once the position reaches the buffer length. Each pass reads a
                    // whole record, payload included, so the default case can skip an unknown tag
                    // without extra work.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var type = TLVSerializer.ReadTag(reader);
                        var length = TLVSerializer.ReadPayLoadLength(reader);
                        var bytes = TLVSerializer.ReadPayLoad(reader, length);

                        // Tags may arrive in any order. A repeated tag overwrites the earlier
                        // value, and a tag that never appears leaves its property at the default.
                        switch ((PropertyTag.SPInputPropertyTag)type)
                        {
                            case PropertyTag.SPInputPropertyTag.SPInOne:
                                // The cast to SPInputEvent does not check that the number is a
                                // defined member, so unknown codes are kept as raw values.
                                // BitConverter reads in the machine's byte order and throws
                                // ArgumentException if the payload is shorter than four bytes.
                                instance.SPInOne = (SPInputEvent)BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPInputPropertyTag.SPInDurationOne:
                                instance.SPInDurationOne = BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPInputPropertyTag.SPInTriggerOne:
                                // Only the first payload byte is used, which matches the one-byte
                                // write in Serialize. An empty payload throws
                                // IndexOutOfRangeException.
                                instance.SPInTriggerOne = (SPIOTrigger)bytes[0];
                                break;
                            case PropertyTag.SPInputPropertyTag.SPInTwo:
                                instance.SPInTwo = (SPInputEvent)BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPInputPropertyTag.SPInDurationTwo:
                                instance.SPInDurationTwo = BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPInputPropertyTag.SPInTriggerTwo:
                                instance.SPInTriggerTwo = (SPIOTrigger)bytes[0];
                                break;
                            case PropertyTag.SPInputPropertyTag.SPInThree:
                                instance.SPInThree = (SPInputEvent)BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPInputPropertyTag.SPInDurationThree:
                                instance.SPInDurationThree = BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPInputPropertyTag.SPInTriggerThree:
                                instance.SPInTriggerThree = (SPIOTrigger)bytes[0];
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            return instance;
        }
    }
}
