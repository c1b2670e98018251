/*
 * Carries one group's identity and user count and converts it to and from TLV buffers through
 * TLVSerializer. SerializeGroup writes the group's id and name, and SerializeGroupFetch writes the
 * start and end indexes of a range to request. A fetch reply is a list of outer records, each
 * holding one group's own TLV list. DeserializeGroupCollection unwraps each outer record and hands
 * its payload to DeSerialzeGroup, collecting the groups in reply order.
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
    /// <summary>
    /// Provides mechanism to retrieve group information from the Ixm device.
    /// </summary>
    public class Group : IGroup
    {
        public int GroupIndex { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// StartIndex and EndIndex are only sent, by SerializeGroupFetch, and are never filled from
        /// a reply.
        /// </summary>
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int UsersCountInGroup { get; set; }

        /// <summary>
        /// Writes a GroupId record and a GroupName record in the order reflection lists those
        /// properties; other properties write nothing.
        /// </summary>
        internal static byte[] SerializeGroup(IGroup obj)
        {
            var groupProperties = obj.GetType().GetProperties();
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    foreach (var p in groupProperties)
                    {
                        var propert = (GroupTag)Enum.Parse(typeof(GroupTag), p.Name);
                        switch (propert)
                        {
                            case GroupTag.GroupId:
                                TLVSerializer.WriteTLV(writer, (byte)GroupTag.GroupId, obj.GroupId);
                                break;
                            case GroupTag.GroupName:
                                TLVSerializer.WriteTLV(writer, (byte)GroupTag.GroupName, obj.GroupName);
                                break;
                        }
                    }
                    return memoryStream.ToArray();
                }
            }
        }

        internal static byte[] SerializeGroupFetch(IGroup obj)
        {
            var enrollmentProperties = obj.GetType().GetProperties();
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    foreach (var p in enrollmentProperties)
                    {
                        if (Enum.IsDefined(typeof(GroupTag), p.Name))
                        {
                            var propert = (GroupTag)Enum.Parse(typeof(GroupTag), p.Name);
                            switch (propert)
                            {
                                case GroupTag.StartIndex:
                                    // The indexes are cast to UInt32 for the unsigned overload, so
                                    // a negative index wraps: -1 is sent as 4294967295.
                                    TLVSerializer.WriteTLV(writer, (byte)GroupTag.StartIndex, (UInt32)obj.StartIndex);
                                    break;
                                case GroupTag.EndIndex:
                                    TLVSerializer.WriteTLV(writer, (byte)GroupTag.EndIndex, (UInt32)obj.EndIndex);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    return memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Returns an empty list for an empty buffer. A reply with n wrapping records gives n
        /// groups in the same order.
        /// </summary>
        internal static System.Collections.Generic.ICollection<IGroup> DeserializeGroupCollection(byte[] buffer)
        {
            var groupList = new List<IGroup>();
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(memoryStream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        // Any defined GroupTag value marks a wrapping record whose payload is a
                        // whole group TLV list, not a single field.
                        if (Enum.IsDefined(typeof(GroupTag), (int)tag))
                        {
                            var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            var groupInfo = DeSerialzeGroup(TLVSerializer.ReadPayLoad(reader, payLoadLength));
                            groupList.Add(groupInfo);
                        }
                        else
                        {

                            // Unknown outer tags are skipped by moving Position past the payload
                            // instead of reading the payload into an array.
                            var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                            reader.BaseStream.Position += payLoadLength;
                        }
                    }
                    return groupList;
                }
            }
        }

        /// <summary>
        /// Records are read until the buffer ends. Only GroupId, GroupName and UsersCountInGroup
        /// are filled, and the other fields keep their defaults.
        /// </summary>
        internal static Group DeSerialzeGroup(byte[] buffer)
        {
            var group = new Group();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    while (true)
                    {
                        if (reader.BaseStream.Length == reader.BaseStream.Position)
                        {
                            break;
                        }
                        var tag = TLVSerializer.ReadTag(reader);
                        var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        switch (((GroupTag)tag))
                        {
                            case GroupTag.GroupId:
                                // The id and the user count are read as signed 32-bit values from
                                // the first four payload bytes, so a shorter payload throws.
                                group.GroupId = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case GroupTag.GroupName:
                                group.GroupName = Encoding.UTF8.GetString(payLoad);
                                break;
                            case GroupTag.UsersCountInGroup:
                                group.UsersCountInGroup = BitConverter.ToInt32(payLoad, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return group;
        }

    }
}
