/*
 * Describes one shift slot inside a schedule, with its shift id, rotation and order, and converts
 * it to and from tagged byte entries. Schedule.SerializeScheduleRecord calls Serialize for each
 * slot and nests the bytes under its own Shifts tag. Schedule.DeserializeSchedule passes each
 * nested payload back to DeSerialzeShiftSchedule.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class ShiftSchedule : IShiftSchedule
    {
        public int ShiftId
        {
            get; set;
        }

        public byte Rotation
        {
            get; set;
        }

        public byte ShiftOrder
        {
            get; set;
        }

        /// <summary>
        /// Set only when an incoming buffer carries a ShiftCode entry. Serialize writes none, so a
        /// round trip through Serialize leaves it null.
        /// </summary>
        public string ShiftCode
        {
            get; set;
        }

        internal static byte[] Serialize(IShiftSchedule obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    // Convert.ToUInt32 throws OverflowException for a negative ShiftId, so only
                    // ids from 0 up can be serialized.
                    TLVSerializer.WriteTLV(writer, (byte)ShiftSchedulePropertyTag.ShiftId, Convert.ToUInt32(obj.ShiftId));
                    TLVSerializer.WriteTLV(writer, (byte)ShiftSchedulePropertyTag.Rotation, obj.Rotation);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftSchedulePropertyTag.ShiftOrder, obj.ShiftOrder);
                }
                return ms.ToArray();
            }

        }

        /// <summary>
        /// The loop reads entries until the buffer ends, however many there are.
        /// </summary>
        internal static IShiftSchedule DeSerialzeShiftSchedule(byte[] buffer)
        {
            ShiftSchedule shiftSchedule = new ShiftSchedule();
            using (MemoryStream ms = new MemoryStream(buffer))

            {
                using (BinaryReader reader = new BinaryReader(ms))

                {
                    while (true)
                    {
                        if (reader.BaseStream.Length == reader.BaseStream.Position)
                        {
                            break;
                        }
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] value = TLVSerializer.ReadPayLoad(reader, payLoadLength);

                        // Each entry is fully consumed before the switch, so tags without a case
                        // are passed over. A repeated tag overwrites the earlier value.
                        switch (tag)
                        {
                            case (byte)ShiftSchedulePropertyTag.ShiftId:
                                // The id is stored low byte first; all of its bytes are read back.
                                int shiftId = 0;
                                for (int i = value.Length - 1; i >= 0; i--)
                                {
                                    // For payload bytes 0x2C, 0x01, 0x00, 0x00, the loop runs from
                                    // the last byte down, giving 0, 0, then 1, then (1 << 8) |
                                    // 0x2C = 300. An empty payload gives 0.
                                    shiftId = (shiftId << 8) | value[i];
                                }
                                shiftSchedule.ShiftId = shiftId;
                                break;

                            case (byte)ShiftSchedulePropertyTag.Rotation:
                                // Rotation and ShiftOrder keep only the first payload byte, and an
                                // empty payload throws.
                                shiftSchedule.Rotation = value[0];
                                break;

                            case (byte)ShiftSchedulePropertyTag.ShiftOrder:
                                shiftSchedule.ShiftOrder = value[0];
                                break;
                            case (byte)ShiftSchedulePropertyTag.ShiftCode:
                                shiftSchedule.ShiftCode = Encoding.UTF8.GetString(value);
                                break;
                        }
                    }
                }
            }

            return shiftSchedule;
        }
    }
}
