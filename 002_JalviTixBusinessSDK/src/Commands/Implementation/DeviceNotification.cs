/*
 * Converts a device notification between its properties and a byte buffer of tag-length-value
 * entries built with TLVSerializer. Serialize writes one entry per property, keyed by a one-byte
 * DeviceNotificationPropertyTag. It always includes Status and Volume and leaves out null or empty
 * strings. Deserialize walks such a buffer one entry at a time and assigns whichever properties it
 * finds. Because the reader matches entries by tag rather than by position, it does not depend on
 * the order in which Serialize writes them.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Represents the  class  DeviceNotification
    /// </summary>
    internal class DeviceNotification : IDeviceNotification
    {
        #region IDeviceNotification Members

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>The Status.</value>
        public bool Status
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the NotifyMessage.
        /// </summary>
        /// <value>The NotifyMessage.</value>
        public string NotifyMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Image.
        /// </summary>
        /// <value>The Image.</value>
        public string Image
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the AudioFile.
        /// </summary>
        /// <value>The AudioFile.</value>
        public string AudioFile
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Volume.
        /// </summary>
        /// <value>The Volume.</value>
        public uint Volume
        {
            get;
            set;
        }
        #endregion //IDeviceNotification Members

        #region Internal Methods

        /// <summary>
        /// Serialises the specified Object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        internal static byte[] Serialize(IDeviceNotification obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Status is written unconditionally, so the buffer always carries an explicit
                    // true or false, even for the default false.
                    TLVSerializer.WriteTLV<bool>(bw, (byte)(DeviceNotificationPropertyTag.Status), obj.Status);

                    // A null or empty string produces no entry at all. After a round trip such a
                    // property comes back as null, so a NotifyMessage of "" is read back as null
                    // rather than "".
                    if (!string.IsNullOrEmpty(obj.NotifyMessage))
                    {
                        TLVSerializer.WriteTLV<string>(bw, (byte)(DeviceNotificationPropertyTag.NotifyMessage), obj.NotifyMessage);
                    }
                    if (!string.IsNullOrEmpty(obj.Image))
                    {
                        TLVSerializer.WriteTLV<string>(bw, (byte)(DeviceNotificationPropertyTag.Image), obj.Image);
                    }
                    if (!string.IsNullOrEmpty(obj.AudioFile))
                    {
                        TLVSerializer.WriteTLV<string>(bw, (byte)(DeviceNotificationPropertyTag.AudioFile), obj.AudioFile);
                    }
                    // Volume is also always written, so 0 travels as an explicit entry rather than
                    // being inferred from its absence.
                    TLVSerializer.WriteTLV<uint>(bw, (byte)(DeviceNotificationPropertyTag.Volume), obj.Volume);

                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Deserialises the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        internal static DeviceNotification Deserialize(byte[] buffer)
        {
            // Properties missing from the buffer keep their defaults of false, 0 and null. An
            // empty buffer therefore yields an object with every property at its default.
            DeviceNotification obj = new DeviceNotification();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Each pass consumes one complete entry: the tag byte, the payload length, and
                    // then exactly that many payload bytes. This leaves the stream positioned on
                    // the next entry's tag.
                    while (br.BaseStream.Length != br.BaseStream.Position) //until no more data to process.
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] value = TLVSerializer.ReadPayLoad(br, length);

                        // A tag with no matching case matches nothing in the switch. Its payload
                        // has already been read, so an unknown entry is skipped without disturbing
                        // the walk. If a tag repeats, the later value overwrites the earlier one.
                        switch ((DeviceNotificationPropertyTag)tag)
                        {
                            case DeviceNotificationPropertyTag.Status:
                                {
                                    // ToBoolean looks only at the first payload byte and yields
                                    // true for any nonzero byte. An empty payload throws.
                                    obj.Status = System.BitConverter.ToBoolean(value, 0);
                                    break;
                                }
                            case DeviceNotificationPropertyTag.NotifyMessage:
                                {
                                    // Strings are decoded as UTF-8 over the whole payload.
                                    obj.NotifyMessage = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case DeviceNotificationPropertyTag.Image:
                                {
                                    obj.Image = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case DeviceNotificationPropertyTag.AudioFile:
                                {
                                    obj.AudioFile = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case DeviceNotificationPropertyTag.Volume:
                                {
                                    // ToUInt32 reads four bytes from the start of the payload in
                                    // the machine's byte order and throws if fewer than four bytes
                                    // are present.
                                    obj.Volume = System.BitConverter.ToUInt32(value, 0);
                                    break;
                                }
                        }
                    }
                    return obj;
                }
            }
        }
        #endregion //Internal Methods
    }
}
