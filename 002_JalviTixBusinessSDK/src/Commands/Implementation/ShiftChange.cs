/*
 * Records a change of a user's shift from one shift id to another on a given date, and converts
 * such records to and from tagged byte entries. SerializeShift writes one record, and
 * SerializeShiftList wraps each record as one entry tagged ApplicationDataPropertyTag.ShiftChange.
 * DeserializeShiftCollection splits a list back into records, and Deserialize fills one record by
 * tag. The methods are static and keep no state between calls.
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
    public class ShiftChange : IShiftChange
    {

        public DateTime ChangedDate
        {
            get; set;
        }

        public string UserId
        {
            get; set;
        }

        public int OldShiftId
        {
            get; set;

        }

        public int NewShiftId
        {
            get; set;
        }

        public int ErrorCode
        {
            get; set;
        }

        /// <summary>
        /// UserId is written first, then the date, the new id, the old id and an ErrorCode fixed at
        /// 0, so obj.ErrorCode is never sent. Deserialize matches by tag, so this order does not
        /// affect it.
        /// </summary>
        internal static byte[] SerializeShift(IShiftChange obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(writer, (byte)ShiftChangePropertyTag.UserId, obj.UserId);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftChangePropertyTag.ChangedDate, obj.ChangedDate);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftChangePropertyTag.NewShift, obj.NewShiftId);

                    TLVSerializer.WriteTLV(writer, (byte)ShiftChangePropertyTag.OldShift, obj.OldShiftId);
                    TLVSerializer.WriteTLV(writer, (byte)ShiftChangePropertyTag.ErrorCode, 0);

                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// An empty collection gives an empty array, and a null one throws at the foreach.
        /// </summary>
        internal static byte[] SerializeShiftList(ICollection<IShiftChange> shiftlist)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    foreach (var shift in shiftlist)
                    {
                        var shiftPayLoad = ShiftChange.SerializeShift(shift);

                        TLVSerializer.WriteTLV(writer, (byte)ApplicationDataPropertyTag.ShiftChange, shiftPayLoad);

                    }
                }
                return ms.ToArray();
            }
        }
        internal static ICollection<IShiftChange> DeserializeShiftCollection(byte[] buffer)
        {


            List<IShiftChange> ShiftChanges = new List<IShiftChange>();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // An entry whose tag byte is a defined ShiftChangePropertyTag value is decoded
                    // as one record. Any other entry is skipped by moving the position past its
                    // payload, which keeps the reader on the next tag byte.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        if (Enum.IsDefined(typeof(ShiftChangePropertyTag), (int)tag))
                        {
                            int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            IShiftChange shiftChange = ShiftChange.Deserialize(TLVSerializer.ReadPayLoad(reader, payLoadLength));
                            ShiftChanges.Add(shiftChange);
                        }
                        else
                        {
                            int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position += payLoadLength;
                        }
                    }
                }
            }

            return ShiftChanges;

        }

        internal static IShiftChange Deserialize(byte[] buffer)
        {
            // Tags that are absent leave the defaults: a null UserId, default(DateTime), and 0 for
            // the ids and ErrorCode.
            ShiftChange ShiftChange = new ShiftChange();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    // Each pass consumes a whole entry, so tags without a case are passed over. A
                    // repeated tag overwrites the earlier value.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] value = TLVSerializer.ReadPayLoad(reader, payLoadLength);

                        switch (tag)
                        {
                            case (byte)ShiftChangePropertyTag.ChangedDate:
                                // PrepareDateTimeValue turns the payload into the date, which is
                                // then unwrapped with .Value.
                                ShiftChange.ChangedDate = TLVSerializer.PrepareDateTimeValue(value).Value;
                                break;
                            case (byte)ShiftChangePropertyTag.NewShift:
                                // BitConverter.ToInt32 needs at least four payload bytes and reads
                                // them in the machine's byte order. The same holds for OldShiftId
                                // and ErrorCode.
                                ShiftChange.NewShiftId = BitConverter.ToInt32(value, 0);
                                break;
                            case (byte)ShiftChangePropertyTag.OldShift:
                                ShiftChange.OldShiftId = BitConverter.ToInt32(value, 0);
                                break;
                            case (byte)ShiftChangePropertyTag.UserId:
                                // Decoded as UTF-8, so an empty payload gives an empty string
                                // rather than null.
                                ShiftChange.UserId = Encoding.UTF8.GetString(value);
                                break;
                            case (byte)ShiftChangePropertyTag.ErrorCode:
                                ShiftChange.ErrorCode = BitConverter.ToInt32(value, 0);
                                break;

                        }
                    }
                }
            }
            return ShiftChange;
        }
    }
}
