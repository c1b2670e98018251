using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// LEDConfiguration implementation class. This is where you add 
    /// reading &amp; writing properties from different ways and also serialize and deserialize object 
    /// </summary>
    internal class LEDConfiguration : ILEDConfiguration
    {
        /// <summary>
        /// Tag of a single item in a serialized collection.
        /// </summary>
        private const byte CollectionItemTag = 1;

        #region Properties
        /// <summary>
        /// Gets or sets LEDEventStatus.
        /// </summary>
        public bool LEDStatus { get; set; }

        /// <summary>
        /// Gets or sets EventType.
        /// </summary>
        public LEDEvent EventType { get; set; }

        /// <summary>
        /// Gets or sets LEDColorOne.
        /// </summary>
        public LEDColor LEDColorOne { get; set; }

        /// <summary>
        /// Gets or sets LEDColorTwo.
        /// </summary>
        public LEDColor LEDColorTwo { get; set; }

        /// <summary>
        /// Gets or sets LEDColorThree.
        /// </summary>
        public LEDColor LEDColorThree { get; set; }

        /// <summary>
        /// Gets or sets DurationOne.
        /// </summary>
        public int DurationOne { get; set; }

        /// <summary>
        /// Gets or sets DurationTwo.
        /// </summary>
        public int DurationTwo { get; set; }

        /// <summary>
        /// Gets or sets DurationThree.
        /// </summary>
        public int DurationThree { get; set; }

        /// <summary>
        /// Gets or sets IntervalOne.
        /// </summary>
        public int IntervalOne { get; set; }

        /// <summary>
        /// Gets or sets IntervalTwo.
        /// </summary>
        public int IntervalTwo { get; set; }

        /// <summary>
        /// Gets or sets IntervalThree.
        /// </summary>
        public int IntervalThree { get; set; }

        /// <summary>
        /// Gets or sets Counter.
        /// </summary>
        public int Counter { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Serialize Method for the LEDConfiguration instance.
        /// </summary>
        /// <param name="obj">LEDConfiguration instance</param>
        /// <returns>returns byte array</returns>
        internal static byte[] Serialize(ILEDConfiguration obj)
        {
            // The fields are always written in this fixed order. Deserialize picks fields by tag,
            // so reading does not depend on this order, but reordering changes the bytes produced.
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Enum values are written as int, giving a four-byte payload that Deserialize
                    // reads back with ToInt32.
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.LedEvent, (int)obj.EventType);
                    // The bool payload is read back with BitConverter.ToBoolean at offset 0.
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.LEDStatus, obj.LEDStatus);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.LedColorOne, (int)obj.LEDColorOne);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.LedColorTwo, (int)obj.LEDColorTwo);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.LedColorThree, (int)obj.LEDColorThree);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.DurationOne, obj.DurationOne);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.DurationTwo, obj.DurationTwo);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.DurationThree, obj.DurationThree);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.IntervalOne, obj.IntervalOne);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.IntervalTwo, obj.IntervalTwo);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.IntervalThree, obj.IntervalThree);
                    TLVSerializer.WriteTLV(writer, (byte)LEDConfigurationTag.Counter, obj.Counter);
                }

                // return the buffer
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Serialize Method for the collection of the LEDConfiguration instance.
        /// </summary>
        /// <param name="collection">Collection of LEDConfiguration instance</param>
        /// <returns>returns byte array</returns>
        internal static byte[] SerializeCollection(IEnumerable<ILEDConfiguration> collection)
        {
            // Each item is wrapped as one record whose tag is CollectionItemTag and whose payload
            // is that item's full Serialize output. An empty collection yields an empty array.
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    foreach (ILEDConfiguration obj in collection)
                    {
                        // Null entries are skipped, so the serialized list can hold fewer items
                        // than the input.
                        if (obj != null)
                        {
                            byte[] payload = LEDConfiguration.Serialize(obj);
                            // The outer record carries the whole inner tag-length-value block. For
                            // example, an item serialized to 60 bytes becomes one record whose
                            // length is 60.
                            TLVSerializer.WriteTLV(writer, CollectionItemTag, payload);
                        }
                    }
                }

                // return the buffer
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserialize method for LEDConfiguration.
        /// </summary>
        /// <param name="buffer">byte array to be deserialized</param>
        /// <returns>returns LEDConfiguration instance</returns>
        internal static LEDConfiguration Deserialize(byte[] buffer)
        {
            // create the object
            LEDConfiguration obj = new LEDConfiguration();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // Each pass consumes exactly one tag, one length and one payload, so the loop
                    // ends when the last record ends at the end of the buffer.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        // read the tag
                        byte tag = TLVSerializer.ReadTag(reader);

                        // read the length
                        int len = TLVSerializer.ReadPayLoadLength(reader);

                        // read the payload
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, len);

                        // A tag with no matching case falls through silently. Its payload has
                        // already been read, so parsing goes on with the next record. If a tag
                        // repeats, the later value overwrites the earlier one.
                        switch ((LEDConfigurationTag)tag)
                        {
                            case LEDConfigurationTag.LEDStatus:
                                // BitConverter throws when the payload is shorter than the type it
                                // reads. An empty payload fails here.
                                obj.LEDStatus = System.BitConverter.ToBoolean(payload, 0);
                                break;
                            case LEDConfigurationTag.LedEvent:
                                // The cast does not check the value, so an undefined LEDEvent
                                // number is kept as it is.
                                obj.EventType = (LEDEvent)System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.LedColorOne:
                                obj.LEDColorOne = (LEDColor)System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.LedColorTwo:
                                obj.LEDColorTwo = (LEDColor)System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.LedColorThree:
                                obj.LEDColorThree = (LEDColor)System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.DurationOne:
                                obj.DurationOne = System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.DurationTwo:
                                obj.DurationTwo = System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.DurationThree:
                                obj.DurationThree = System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.IntervalOne:
                                obj.IntervalOne = System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.IntervalTwo:
                                obj.IntervalTwo = System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.IntervalThree:
                                obj.IntervalThree = System.BitConverter.ToInt32(payload, 0);
                                break;
                            case LEDConfigurationTag.Counter:
                                obj.Counter = System.BitConverter.ToInt32(payload, 0);
                                break;
                        }
                    }
                }
            }

            // An empty buffer returns an object with every property at its default value. Tags
            // that are absent also keep their defaults.
            return obj;
        }

        /// <summary>
        /// DeserializeCollection method for LEDConfiguration.
        /// </summary>
        /// <param name="buffer">byte array to be deserialized</param>
        /// <returns>returns LEDConfiguration collection</returns>
        internal static ICollection<ILEDConfiguration> DeserializeCollection(byte[] buffer)
        {
            // The list is always created, so the result is never null, and an empty buffer returns
            // an empty list.
            var collection = new List<ILEDConfiguration>();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // The loop runs until every outer record in the buffer has been consumed.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        // read the tag
                        byte tag = TLVSerializer.ReadTag(reader);

                        // read the LEDConfiguration collection
                        if (System.Enum.IsDefined(typeof(LEDConfigurationTag), (int)tag))
                        {
                            // Only records tagged CollectionItemTag are turned into entries, and
                            // each payload is parsed by Deserialize.
                            if (tag == CollectionItemTag)
                            {
                                // read the length
                                int len = TLVSerializer.ReadPayLoadLength(reader);

                                // read the payload
                                byte[] payload = TLVSerializer.ReadPayLoad(reader, len);

                                // deserialize the LED configuration
                                var obj = LEDConfiguration.Deserialize(payload);
                                // Entries keep the order in which they appear in the buffer.
                                collection.Add(obj);
                            }
                            else
                            {
                                TLVSerializer.ReadPayLoad(reader, TLVSerializer.ReadPayLoadLength(reader));
                            }
                        }
                        else
                        {
                            // read the length
                            int len = TLVSerializer.ReadPayLoadLength(reader);

                            // skip so that deserialization is successful for the compatibility between the different version
                            reader.BaseStream.Position = reader.BaseStream.Position + len;
                        }
                    }
                }
            }

            // The result holds one entry per item record that was read.
            return collection;
        }
        #endregion Methods
    }
}
