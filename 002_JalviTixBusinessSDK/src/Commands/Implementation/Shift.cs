/*
 * Holds a work shift, with its start and end times as separate hour and minute bytes and its
 * early-in and late-out allowances, and converts it to and from tagged byte entries.
 * SerializeShift writes one entry per field, and SerializeShiftList wraps each shift's bytes as
 * one entry of a list. DeserializeShiftCollection splits such a list into records and passes each
 * to Deserialize, which sets fields by tag. The methods are static and share no state.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class Shift : IShift
    {
        public int ShiftId
        {
            get; set;
        }

        public string ShiftName
        {
            get; set;
        }

        /// <summary>
        /// Hours and minutes are single bytes, written and read back one byte each. Nothing here
        /// checks their range.
        /// </summary>
        public byte StartHours { get; set; }
        public byte StartMin { get; set; }
        public byte EndHours { get; set; }
        public byte EndMin { get; set; }

        public int ErrorCode
        {
            get; set;
        }

        public int MaxEarlyInAllowed
        {
            get; set;
        }

        public int MaxLateOutAllowed
        {
            get; set;
        }

        /// <summary>
        /// Deserialize matches entries by tag, so the order of these writes carries no meaning for
        /// it. ErrorCode is not taken from obj.
        /// </summary>
        internal static byte[] SerializeShift(IShift obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.ShiftId, obj.ShiftId);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.ShiftName, obj.ShiftName);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.StartHours, obj.StartHours);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.StartMin, obj.StartMin);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.EndHours, obj.EndHours);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.EndMin, obj.EndMin);
                    // The error code is always sent as zero, as the four bytes Deserialize reads.
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.ErrorCode, 0);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.MaxEarlyInAllowed, obj.MaxEarlyInAllowed);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftPropertyTag.MaxLateOutAllowed, obj.MaxLateOutAllowed);
                }
                return ms.ToArray();
            }

        }

        /// <summary>
        /// Each shift becomes one entry tagged ApplicationDataPropertyTag.Shifts. An empty
        /// collection gives an empty array, and a null one throws at the foreach.
        /// </summary>
        internal static byte[] SerializeShiftList(ICollection<IShift> shiftlist)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    foreach (var item in shiftlist)
                    {
                        var ShiftPayLoad = Shift.SerializeShift(item);

                        TLVSerializer.WriteTLV(writer, (byte)ApplicationDataPropertyTag.Shifts, ShiftPayLoad);
                    }
                }
                return ms.ToArray();
            }

        }

        internal static ICollection<IShift> DeserializeShiftCollection(byte[] buffer)
        {


            List<IShift> Shifts = new List<IShift>();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // An entry whose tag byte is a defined ShiftPropertyTag value is decoded as a
                    // full shift. Any other entry is skipped by advancing the position by its
                    // length, which keeps the next read on a tag byte. An empty buffer gives an
                    // empty list.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        if (Enum.IsDefined(typeof(ShiftPropertyTag), (int)tag))
                        {
                            int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            IShift user = Shift.Deserialize(TLVSerializer.ReadPayLoad(reader, payLoadLength));
                            Shifts.Add(user);
                        }
                        else
                        {
                            int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position += payLoadLength;
                        }
                    }
                }
            }

            return Shifts;

        }

        internal static IShift Deserialize(byte[] buffer)
        {
            // Tags that are absent leave the defaults: 0 for the numbers and null for ShiftName.
            Shift Shift = new Shift();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Every entry is consumed, including those with no case, so unrecognised tags
                    // are passed over. A repeated tag overwrites the earlier value.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] value = TLVSerializer.ReadPayLoad(reader, payLoadLength);

                        switch (tag)
                        {
                            case (byte)ShiftPropertyTag.ShiftId:
                                // BitConverter.ToInt32 reads four bytes from index 0 in the
                                // machine's byte order and throws if fewer than four are present.
                                // The same holds for ErrorCode and both allowances.
                                Shift.ShiftId = BitConverter.ToInt32(value, 0);
                                break;
                            case (byte)ShiftPropertyTag.ShiftName:
                                // Decoded as UTF-8, so an empty payload yields an empty string.
                                Shift.ShiftName = Encoding.UTF8.GetString(value);
                                break;
                            case (byte)ShiftPropertyTag.StartHours:
                                // Only the first payload byte is kept, and an empty payload
                                // throws.
                                Shift.StartHours = value[0];
                                break;
                            case (byte)ShiftPropertyTag.StartMin:
                                Shift.StartMin = value[0];
                                break;
                            case (byte)ShiftPropertyTag.EndHours:
                                Shift.EndHours = value[0];
                                break;
                            case (byte)ShiftPropertyTag.EndMin:
                                Shift.EndMin = value[0];
                                break;
                            case (byte)ShiftPropertyTag.ErrorCode:
                                Shift.ErrorCode = BitConverter.ToInt32(value, 0);
                                break;
                            case (byte)ShiftPropertyTag.MaxEarlyInAllowed:
                                Shift.MaxEarlyInAllowed = BitConverter.ToInt32(value, 0);
                                break;
                            case (byte)ShiftPropertyTag.MaxLateOutAllowed:
                                Shift.MaxLateOutAllowed = BitConverter.ToInt32(value, 0);
                                break;
                        }
                    }
                }
            }
            return Shift;
        }
    }
}
