/*
 * Converts an access schedule configuration to and from a flat run of tag-length-value entries.
 * Serialize writes only the properties that are set: the two nullable scalars when they have a
 * value, and one AccessSchedules entry per schedule holding the bytes from
 * AccessSchedule.Serialize. Deserialize walks the entries until the buffer ends and rebuilds the
 * same properties, handing each nested schedule payload to AccessSchedule.Deserialize.
 */
using System;
using System.Collections.Generic;
using JalviTix.Business.SDK.Helper;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class AccessScheduleConfiguration : IAccessScheduleConfiguration
    {
        #region Method
        /// <summary>
        /// A null property produces no entry at all, so an object with everything null serializes
        /// to an empty array.
        /// </summary>
        public static byte[] Serialize(IAccessScheduleConfiguration obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    if (obj.IsEnableScheduleStatus != null)
                    {
                        TLVSerializer.WriteTLV(bw, (byte)AccessScheduleConfigurationPropertyTag.IsEnableScheduleStatus, Convert.ToUInt32(obj.IsEnableScheduleStatus.Value));
                    }

                    if (obj.ToleranceTime != null)
                    {
                        TLVSerializer.WriteTLV(bw, (byte)AccessScheduleConfigurationPropertyTag.ToleranceTime, obj.ToleranceTime.Value);
                    }

                    // An empty collection writes nothing, so it comes back from Deserialize as
                    // null rather than as an empty list.
                    if (obj.AccessSchedules != null && obj.AccessSchedules.Count > 0)
                    {
                        foreach (var item in obj.AccessSchedules)
                        {
                            byte[] payload = AccessSchedule.Serialize(item);
                            TLVSerializer.WriteTLV(bw, (byte)AccessScheduleConfigurationPropertyTag.AccessSchedules, payload);
                        }
                    }

                    return ms.ToArray();
                }
            }
        }

        public static AccessScheduleConfiguration Deserialize(byte[] buffer)
        {
            AccessScheduleConfiguration obj = new AccessScheduleConfiguration();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Each pass consumes a whole entry (tag, length, payload) before the switch,
                    // so tags with no case are skipped without losing alignment.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] payload = TLVSerializer.ReadPayLoad(br, length);

                        AccessScheduleConfigurationPropertyTag type = (AccessScheduleConfigurationPropertyTag)tag;

                        switch (type)
                        {
                            case AccessScheduleConfigurationPropertyTag.IsEnableScheduleStatus:
                                // ToBoolean reads only the first payload byte; any nonzero byte
                                // gives true.
                                obj.IsEnableScheduleStatus = BitConverter.ToBoolean(payload, 0);
                                break;
                            case AccessScheduleConfigurationPropertyTag.ToleranceTime:
                                // Only the first payload byte is taken as the tolerance.
                                obj.ToleranceTime = payload[0];
                                break;
                            case AccessScheduleConfigurationPropertyTag.AccessSchedules:
                                // The list is created on the first schedule entry, so it stays
                                // null when the buffer has none; each further entry appends, e.g.
                                // three entries give a list of three.
                                if (obj.AccessSchedules == null)
                                {
                                    obj.AccessSchedules = new List<IAccessSchedule>();
                                }

                                obj.AccessSchedules.Add(AccessSchedule.Deserialize(payload));
                                break;
                        }
                    }
                }
            }

            return obj;
        }
        #endregion

        #region Properties
        public bool? IsEnableScheduleStatus { get; set; }

        public byte? ToleranceTime { get; set; }

        public ICollection<IAccessSchedule> AccessSchedules { get; set; }
        #endregion


    }
}
