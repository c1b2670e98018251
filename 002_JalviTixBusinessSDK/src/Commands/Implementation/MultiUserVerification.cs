/*
 * Converts the multi-user verification setting, made of an on/off status, a wait time and a list
 * of group entries, to and from tag-length-value records. MultiUserInformation serializes each
 * group entry into its own buffer, which is then written as the payload of a MultiUserInfoTag
 * record, one record per entry. This reader checks the tag before reading the length. Tags outside
 * MultiUserPropertyTag are skipped by moving the stream position rather than by reading their
 * payload.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class MultiUserVerification : IMultiUserVerification
    {
        public bool MultiUserStatus { get; set; }
        public uint MultiUserWaitTime { get; set; }
        public ICollection<IMultiUserInformation> MultiUserVerificationInfo { get; set; }

        internal static byte[] SerializeMultiUserVerification(IMultiUserVerification obj)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter binWriter = new BinaryWriter(memStream))
                {
                    TLVSerializer.WriteTLV(binWriter, (byte)MultiUserPropertyTag.MultiUserStatus, obj.MultiUserStatus);
                    // The wait time is cast to byte, so in the default unchecked context only its
                    // low 8 bits are kept (260 is sent as 4). The reader takes that first byte
                    // back.
                    TLVSerializer.WriteTLV(binWriter, (byte)MultiUserPropertyTag.MultiUserWaitTime, (byte)obj.MultiUserWaitTime);
                    // Entries are written in enumeration order and read back in the same order. A
                    // null or empty collection writes no entry records.
                    if (obj.MultiUserVerificationInfo != null && obj.MultiUserVerificationInfo.Count > 0)
                    {
                        foreach (var item in obj.MultiUserVerificationInfo)
                        {
                            var _buffer = MultiUserInformation.SerializeMultiUserInfo(item);
                            TLVSerializer.WriteTLV(binWriter, (byte)MultiUserPropertyTag.MultiUserInfoTag, _buffer);
                        }
                    }

                }
                return memStream.ToArray();
            }
        }

        internal static IMultiUserVerification DeserializeMultiUserVerification(byte[] buffer)
        {
            var obj = new MultiUserVerification();
            // The list is created up front, so a buffer without entry records returns an empty
            // list rather than null.
            obj.MultiUserVerificationInfo = new List<IMultiUserInformation>();
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                using (BinaryReader binReader = new BinaryReader(memStream))
                {
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        var _tag = TLVSerializer.ReadTag(binReader);
                        // Tags that the enum does not define are skipped by advancing past their
                        // length. A defined tag with no case here has its length and payload read
                        // and discarded.
                        if (Enum.IsDefined(typeof(MultiUserPropertyTag), (int)_tag))
                        {
                            switch (_tag)
                            {
                                case (byte)MultiUserPropertyTag.MultiUserStatus:
                                    {
                                        int length = TLVSerializer.ReadPayLoadLength(binReader);
                                        var buf = TLVSerializer.ReadPayLoad(binReader, length);
                                        // ToBoolean examines only the first payload byte, so any
                                        // non-zero first byte means enabled.
                                        obj.MultiUserStatus = BitConverter.ToBoolean(buf, 0);
                                        break;
                                    }
                                case (byte)MultiUserPropertyTag.MultiUserWaitTime:
                                    {
                                        int length = TLVSerializer.ReadPayLoadLength(binReader);
                                        var byteArray = TLVSerializer.ReadPayLoad(binReader, length);
                                        obj.MultiUserWaitTime = byteArray[0];
                                        break;
                                    }
                                case (byte)MultiUserPropertyTag.MultiUserInfoTag:
                                    {
                                        int length = TLVSerializer.ReadPayLoadLength(binReader);
                                        var buf = TLVSerializer.ReadPayLoad(binReader, length);
                                        // Each payload is a complete MultiUserInformation buffer,
                                        // and the tags inside it are interpreted there, not by
                                        // this switch.
                                        var multi = MultiUserInformation.DeserializeMultiUserInfo(buf);
                                        obj.MultiUserVerificationInfo.Add(multi);
                                        break;
                                    }
                                default:
                                    TLVSerializer.ReadPayLoad(binReader, TLVSerializer.ReadPayLoadLength(binReader));
                                    break;
                            }
                        }
                        else
                        {
                            int length = TLVSerializer.ReadPayLoadLength(binReader);
                            binReader.BaseStream.Position += length;
                        }


                    }

                }
                return obj;
            }
        }
    }
}
