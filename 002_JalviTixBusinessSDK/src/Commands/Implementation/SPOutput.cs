/*
 * Models single-pin outputs as a list of timed output events plus three pin statuses, and converts
 * both to and from tag-length-value byte buffers through TLVSerializer. SPOutEvent stores which of
 * three outputs an event drives as three booleans and exposes them as one bit mask, SPOutNo. The
 * wire format carries that number while callers work with the flags. SPOutput.Serialize nests each
 * event's own buffer, produced by SPOutEvent.Serialize, as the payload of one record, then appends
 * the pin statuses. SPOutput.Deserialize reverses this by handing each such payload to
 * SPOutEvent.Deserialize. Both levels take their tags from the SPOutputPropertyTag enum.
 */
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// SP output event
    /// </summary>
    internal class SPOutEvent : ISPOutEvent
    {
        /// <summary>
        /// Gets or Sets the event for out sp.
        /// </summary>
        public SPOutputEvent Event { get; set; }

        /// <summary>
        /// Gets or Sets the SP out on time.
        /// </summary>
        public uint SPOutOnTime { get; set; }

        /// <summary>
        /// Gets or Sets the SP out off time.
        /// </summary>
        public uint SPOutOffTime { get; set; }

        /// <summary>
        /// Gets or Sets the SP out count.
        /// </summary>
        public byte SPOutCount { get; set; }

        /// <summary>
        /// Gets or Sets a value indicating whether to enable SP OneOut or not.
        /// </summary>
        public bool EnableSPOutOne { get; set; }

        /// <summary>
        /// Gets or Sets a value indicating whether to enable SP TwoOut or not.
        /// </summary>
        public bool EnableSPOutTwo { get; set; }

        /// <summary>
        /// Gets or Sets a value indicating whether to enable SP ThreeOut or not.
        /// </summary>
        public bool EnableSPOutThree { get; set; }

        /// <summary>
        /// Gets or Sets the enabled SP outputs as a bit mask.
        /// </summary>
        public uint SPOutNo
        {
            // Builds the mask with output one as value 1, output two as 2 and output three as 4.
            // For example, one and three enabled gives 1 + 4 = 5, and none enabled gives 0.
            get
            {
                uint sPOutNo = 0;
                if (EnableSPOutOne)
                {
                    // Plain assignment gives the same result as += here because the mask is still
                    // 0 at this point.
                    sPOutNo = 1;
                }

                if (EnableSPOutTwo)
                {
                    sPOutNo += 2;
                }

                if (EnableSPOutThree)
                {
                    sPOutNo += 4;
                }

                return sPOutNo;
            }

            // Every call sets all three flags, so no earlier flag survives. Each case from 1 to 7
            // uses the same bit layout the getter builds, so reading back a value just set in that
            // range returns it unchanged.
            set
            {
                switch (value)
                {
                    case 1:
                        EnableSPOutOne = true;
                        EnableSPOutTwo = false;
                        EnableSPOutThree = false;
                        break;
                    case 2:
                        EnableSPOutOne = false;
                        EnableSPOutTwo = true;
                        EnableSPOutThree = false;
                        break;
                    case 3:
                        EnableSPOutOne = true;
                        EnableSPOutTwo = true;
                        EnableSPOutThree = false;
                        break;
                    case 4:
                        EnableSPOutOne = false;
                        EnableSPOutTwo = false;
                        EnableSPOutThree = true;
                        break;
                    case 5:
                        EnableSPOutOne = true;
                        EnableSPOutTwo = false;
                        EnableSPOutThree = true;
                        break;
                    case 6:
                        EnableSPOutOne = false;
                        EnableSPOutTwo = true;
                        EnableSPOutThree = true;
                        break;
                    case 7:
                        EnableSPOutOne = true;
                        EnableSPOutTwo = true;
                        EnableSPOutThree = true;
                        break;
                    // Any value outside 1 to 7 clears all three flags, and the getter then returns
                    // 0. This includes 0 and values with higher bits, such as 9, even though its
                    // lowest bit is set.
                    default:
                        EnableSPOutOne = false;
                        EnableSPOutTwo = false;
                        EnableSPOutThree = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Converts ISPOutEvent instance to object.
        /// </summary>
        /// <param name="command"> ISP OUt event instance.</param>
        /// <returns>return SPOut instance.</returns>
        public static SPOutEvent GetSdkCommandFromObject(ISPOutEvent command)
        {
            // The copy sets the three Enable flags rather than SPOutNo, so the mask on the result
            // is recomputed from those flags. A null command throws NullReferenceException on the
            // first property read.
            return new SPOutEvent()
            {
                Event = command.Event,
                SPOutOnTime = command.SPOutOnTime,
                SPOutOffTime = command.SPOutOffTime,
                EnableSPOutOne = command.EnableSPOutOne,
                EnableSPOutTwo = command.EnableSPOutTwo,
                EnableSPOutThree = command.EnableSPOutThree,
                SPOutCount = command.SPOutCount
            };
        }

        /// <summary>
        ///  Serialize SP output event
        /// </summary>
        /// <param name="obj">ISPOutEvent object</param>
        /// <returns>bytes</returns>
        internal static byte[] Serialize(ISPOutEvent obj)
        {
            //// Event        2   SPOutputEvent
            //// SPOutOnTime  3   uint
            //// SPOutOffTime 4   uint
            //// SPOutCount   5   byte
            //// SPOutNo      6   uint
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Copying into an SPOutEvent first means SPOutNo comes from this class's
                    // getter, whichever ISPOutEvent implementation the caller passed.
                    var item = SPOutEvent.GetSdkCommandFromObject(obj);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOutEvent, (uint)item.Event);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOutOnTime, item.SPOutOnTime);
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOutOffTime, item.SPOutOffTime);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOutCount, item.SPOutCount);
                    // Written last and as a uint, although the getter only produces 0 to 7.
                    // Deserialize passes it back through the setter, which restores the three
                    // flags.
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOutNo, item.SPOutNo);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Tags are handled in any order. A missing tag leaves its default, a repeated one
        /// overwrites, and tags that are not event fields are skipped after their payload is
        /// consumed.
        /// </summary>
        internal static ISPOutEvent Deserialize(byte[] buffer)
        {
            //// Event        2   SPOutputEvent
            //// SPOutOnTime  3   uint
            //// SPOutOffTime 4   uint
            //// SPOutCount   5   byte
            //// SPOutNo      6   uint
            SPOutEvent instance = new SPOutEvent();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var type = TLVSerializer.ReadTag(reader);
                        var length = TLVSerializer.ReadPayLoadLength(reader);
                        var bytes = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((PropertyTag.SPOutputPropertyTag)type)
                        {
                            case PropertyTag.SPOutputPropertyTag.SPOutEvent:
                                // BitConverter.ToUInt32 needs at least four payload bytes and
                                // throws ArgumentException otherwise. The enum cast keeps
                                // undefined codes as raw numbers.
                                instance.Event = (SPOutputEvent)BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPOutputPropertyTag.SPOutOnTime:
                                instance.SPOutOnTime = BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPOutputPropertyTag.SPOutOffTime:
                                instance.SPOutOffTime = BitConverter.ToUInt32(bytes, 0);
                                break;
                            case PropertyTag.SPOutputPropertyTag.SPOutCount:
                                instance.SPOutCount = bytes[0];
                                break;
                            case PropertyTag.SPOutputPropertyTag.SPOutNo:
                                // Assigning SPOutNo runs its setter, which turns the mask back
                                // into the three Enable flags. For example, 3 enables outputs one
                                // and two.
                                instance.SPOutNo = BitConverter.ToUInt32(bytes, 0);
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

    /// <summary>
    /// Single pin Output
    /// </summary>
    public class SPOutput: ISPOutput
    {
        /// <summary>
        /// Gets or Sets the SPOutput.
        /// </summary>
        public ICollection<ISPOutEvent> SPOutEvents { get; set; }

        /// <summary>
        /// Gets or Sets the SPOutputPin Status.
        /// </summary>
        public SPOutPinStatus SPOutPinStatus1 { get; set; }

        /// <summary>
        /// Gets or Sets the SPOutputPin Status.
        /// </summary>
        public SPOutPinStatus SPOutPinStatus2 { get; set; }

        /// <summary>
        /// Gets or Sets the SPOutputPin Status.
        /// </summary>
        public SPOutPinStatus SPOutPinStatus3 { get; set; }

        /// <summary>
        /// A null SPOutEvents makes the foreach throw NullReferenceException. An empty collection
        /// writes only the three pin status records.
        /// </summary>
        internal static byte[] Serialize(ISPOutput obj)
        {
            //// SPOut            1   ICollection<SPOutEvent>
            //// SPOutPinStatus1  7   byte
            //// SPOutPinStatus2  8   byte
            //// SPOutPinStatus3  9   byte
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    foreach (var sPOutEvent in obj.SPOutEvents)
                    {
                        // Each event first becomes a complete buffer of its own and then the
                        // payload of a single record. This lets the reader split events by record
                        // length without knowing the event layout.
                        var value = SPOutEvent.Serialize(sPOutEvent);
                        TLVSerializer.WriteTLV<byte[]>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOut, value);
                    }

                    // Pin statuses follow all events and are written even when they hold the
                    // default. Each is cast to one byte and read back from bytes[0].
                    TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOutPinStatus1, (byte)obj.SPOutPinStatus1);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOutPinStatus2, (byte)obj.SPOutPinStatus2);
                    TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.SPOutputPropertyTag.SPOutPinStatus3, (byte)obj.SPOutPinStatus3);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// An empty buffer returns an instance whose SPOutEvents is null and whose pin statuses are
        /// at their defaults.
        /// </summary>
        internal static ISPOutput Deserialize(byte[] buffer)
        {
            //// SPOut            1   ICollection<SPOutEvent>
            //// SPOutPinStatus1  7   byte
            //// SPOutPinStatus2  8   byte
            //// SPOutPinStatus3  9   byte
            SPOutput instance = new SPOutput();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var type = TLVSerializer.ReadTag(reader);
                        var length = TLVSerializer.ReadPayLoadLength(reader);
                        var bytes = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((PropertyTag.SPOutputPropertyTag)type)
                        {
                            case PropertyTag.SPOutputPropertyTag.SPOut:
                                // The list is created only on the first event record. Serializing
                                // an empty collection and reading it back therefore gives null,
                                // not an empty list.
                                if (instance.SPOutEvents == null)
                                {
                                    instance.SPOutEvents = new List<ISPOutEvent>();
                                }
                                // Events are appended in the order their records appear, which is
                                // the order the serializer enumerated the collection.
                                instance.SPOutEvents.Add(SPOutEvent.Deserialize(bytes));
                                break;
                            case PropertyTag.SPOutputPropertyTag.SPOutPinStatus1:
                                // Only the first payload byte is used, and the cast does not check
                                // that it is a defined SPOutPinStatus.
                                instance.SPOutPinStatus1 = (SPOutPinStatus)bytes[0];
                                break;
                            case PropertyTag.SPOutputPropertyTag.SPOutPinStatus2:
                                instance.SPOutPinStatus2 = (SPOutPinStatus)bytes[0];
                                break;
                            case PropertyTag.SPOutputPropertyTag.SPOutPinStatus3:
                                instance.SPOutPinStatus3 = (SPOutPinStatus)bytes[0];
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
