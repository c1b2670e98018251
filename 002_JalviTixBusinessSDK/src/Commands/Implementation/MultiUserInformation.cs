/*
 * Converts one multi-user group entry, made of its index, type, group ID and list of employee IDs,
 * to and from tag-length-value records. The employee IDs are nested. SerializeEmployeeId writes
 * one record per ID into a separate buffer, and that buffer becomes the payload of a single IDList
 * record. DeSerializeEmpId unpacks that payload on the way in. MultiUserVerification calls
 * SerializeMultiUserInfo and DeserializeMultiUserInfo once for each entry it carries.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class MultiUserInformation : IMultiUserInformation
    {
        public uint MultiUserIndex { get; set; }
        public MultiUserType MultiUserType { get; set; }
        public int GroupID { get; set; }
        public ICollection<string> EmployeeIds { get; set; }


        internal static byte[] SerializeMultiUserInfo(IMultiUserInformation obj)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {
                    // The index is cast to byte, so in the default unchecked context only its low
                    // 8 bits are sent (300 becomes 44). Deserialize reads that single byte back.
                    TLVSerializer.WriteTLV(binWriter, (byte)MultiUserPropertyTag.MultiUserIndex, (byte)obj.MultiUserIndex);
                    // The enum travels as its Int32 value and is cast back without a range check,
                    // so an unknown number arrives as an undefined MultiUserType value.
                    TLVSerializer.WriteTLV(binWriter, (byte)MultiUserPropertyTag.MultiUserType, (int)obj.MultiUserType);
                    // A zero GroupID is not written. The reader's default is also 0, so the value
                    // still round-trips as 0.
                    if (obj.GroupID != 0) { TLVSerializer.WriteTLV(binWriter, (byte)MultiUserPropertyTag.GroupID, obj.GroupID); }
                    // A null or empty list writes no IDList record, and the reader then leaves
                    // EmployeeIds null rather than empty.
                    if (obj.EmployeeIds != null && obj.EmployeeIds.Count > 0)
                    {
                        var _empByte = SerializeEmployeeId(obj.EmployeeIds);
                        TLVSerializer.WriteTLV(binWriter, (byte)MultiUserPropertyTag.IDList, _empByte);
                    }

                }
                return memStream.ToArray();
            }
        }

        /// <summary>
        /// Writes each ID as its own EmployeeIdInList record in enumeration order and keeps
        /// duplicates. An empty collection gives an empty array.
        /// </summary>
        internal static byte[] SerializeEmployeeId(ICollection<string> EmployeeIds)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {
                    foreach (var item in EmployeeIds)
                    {
                        TLVSerializer.WriteTLV(binWriter, (byte)MultiUserPropertyTag.EmployeeIdInList, item);
                    }

                }
                return memStream.ToArray();
            }
        }

        internal static MultiUserInformation DeserializeMultiUserInfo(byte[] buffer)
        {
            var obj = new MultiUserInformation();
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                using (BinaryReader binReader = new BinaryReader(memStream))
                {
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReader);
                        int _payloadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        var buf = TLVSerializer.ReadPayLoad(binReader, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)MultiUserPropertyTag.MultiUserIndex:
                                obj.MultiUserIndex = buf[0];
                                break;
                            case (byte)MultiUserPropertyTag.MultiUserType:
                                obj.MultiUserType = (MultiUserType)BitConverter.ToInt32(buf, 0);
                                break;
                            case (byte)MultiUserPropertyTag.GroupID:
                                obj.GroupID = BitConverter.ToInt32(buf, 0);
                                break;
                            case (byte)MultiUserPropertyTag.IDList:
                                // The whole IDList payload is handed to DeSerializeEmpId, and if
                                // the tag appears twice the later list replaces the earlier one.
                                obj.EmployeeIds = DeSerializeEmpId(buf);
                                break;
                        }

                    }

                }
                return obj;
            }
        }

        /// <summary>
        /// Returns the IDs in buffer order. An empty payload gives an empty list, and records with
        /// any other tag are skipped.
        /// </summary>
        internal static List<string> DeSerializeEmpId(byte[] payload)
        {
            var employeeIds = new List<string>();
            using (MemoryStream memStreams = new MemoryStream(payload))
            {
                using (BinaryReader binReaders = new BinaryReader(memStreams))
                {
                    while (binReaders.BaseStream.Length != binReaders.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReaders);
                        int _payloadLength = TLVSerializer.ReadPayLoadLength(binReaders);
                        var buf = TLVSerializer.ReadPayLoad(binReaders, _payloadLength);
                        switch (_tag)
                        {
                            case (byte)MultiUserPropertyTag.EmployeeIdInList:
                                employeeIds.Add(Encoding.UTF8.GetString(buf));
                                break;
                        }


                    }

                }
                return employeeIds;
            }
        }
    }
}
