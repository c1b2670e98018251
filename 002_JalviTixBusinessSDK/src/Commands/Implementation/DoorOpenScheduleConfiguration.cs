/*
 * Serializes a door-open schedule configuration, made of an enabled flag plus any number of
 * schedules, into one tag-length-value buffer, and reads it back. Each schedule is first
 * serialized on its own by DoorOpenSchedule.Serialize. That whole buffer then becomes the payload
 * of a DoorOpenSchedules entry, so the outer buffer holds one such entry per schedule. Deserialize
 * reverses this: it hands each nested payload to DoorOpenSchedule.Deserialize and appends the
 * results in buffer order.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Represents the  class  DoorOpenScheduleConfiguration
    /// </summary>
    internal class DoorOpenScheduleConfiguration : IDoorOpenScheduleConfiguration
    {
        #region IDoorOpenScheduleConfiguration Members

        /// <summary>
        /// Gets or sets the IsDoorOpenScheduleEnabled.
        /// </summary>
        /// <value>The IsDoorOpenScheduleEnabled.</value>
        public uint IsDoorOpenScheduleEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the DoorOpenSchedules.
        /// </summary>
        /// <value>The DoorOpenSchedules.</value>
        public ICollection<IDoorOpenSchedule> DoorOpenSchedules
        {
            get;
            set;
        }

        #endregion //IDoorOpenScheduleConfiguration Members

        #region Public Methods

        /// <summary>
        /// Serialises the specified Object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public static byte[] Serialize(IDoorOpenScheduleConfiguration obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {

                    // The flag is written as a uint entry, but the reader below keeps only its
                    // first payload byte.
                    TLVSerializer.WriteTLV<uint>(bw, (byte)DoorOpenScheduleConfigurationPropertyTag.DoorOpenStatus, obj.IsDoorOpenScheduleEnabled);

                    // A null collection and an empty one both produce no schedule entries. After a
                    // round trip, both come back as null rather than as an empty list.
                    if (obj.DoorOpenSchedules != null && obj.DoorOpenSchedules.Count > 0)
                    {
                        foreach (IDoorOpenSchedule item in obj.DoorOpenSchedules)
                        {
                            byte[] TLVStream = DoorOpenSchedule.Serialize(item);

                            // The same tag is repeated once per schedule. No count is written; the
                            // number of schedules is implied by the number of entries.
                            TLVSerializer.WriteTLV<byte[]>(bw, (byte)DoorOpenScheduleConfigurationPropertyTag.DoorOpenSchedules, TLVStream);
                        }
                    }

                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Deserialises the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public static IDoorOpenScheduleConfiguration Deserialize(byte[] buffer)
        {
            DoorOpenScheduleConfiguration obj = new DoorOpenScheduleConfiguration();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position) //until no more data to process.
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] value = TLVSerializer.ReadPayLoad(br, length);

                        switch ((DoorOpenScheduleConfigurationPropertyTag)tag)
                        {
                            case DoorOpenScheduleConfigurationPropertyTag.DoorOpenStatus:
                                {
                                    // Only the first payload byte is read, so the flag comes back
                                    // as a value between 0 and 255, whatever was written in the
                                    // remaining bytes of the uint. An empty payload throws.
                                    obj.IsDoorOpenScheduleEnabled = value[0];
                                    break;
                                }
                            case DoorOpenScheduleConfigurationPropertyTag.DoorOpenSchedules:
                                {
                                    // The list is created lazily on the first schedule entry,
                                    // which is why a buffer without schedules yields a null
                                    // collection.
                                    if (obj.DoorOpenSchedules == null)
                                    {
                                        obj.DoorOpenSchedules = new List<IDoorOpenSchedule>();
                                    }

                                    IDoorOpenSchedule scheduleObj = DoorOpenSchedule.Deserialize(value);

                                    // Schedules are appended in the order their entries appear,
                                    // which reproduces the order in which Serialize enumerated the
                                    // collection.
                                    obj.DoorOpenSchedules.Add(scheduleObj);
                                    break;
                                }
                        }
                    }
                    return obj;
                }
            }
        }

        #endregion //Public Methods
    }
}
