/*
 * Turns delete-user requests into nested TLV bytes. The collection serializer wraps each record.
 * The record serializer writes the user identity TLV first and then one group TLV per group id.
 * Each group TLV wraps a further TLV that carries the id as an unsigned 32-bit value, and every
 * level builds its own MemoryStream whose bytes the level above embeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// delete users based on usergroup id serializer file
    /// </summary>
    public class DeleteUserUsingUserGroup : IDeleteUserUsingUserGroup
    {
        /// <summary>
        /// User Id
        /// </summary>
        public string UserRecordId { get; set; }
        /// <summary>
        /// User Group ID
        /// </summary>
        public List<int> UserGroupId { get; set; }

        internal static byte[] SerializeDeleteUserUsingUserGroup(ICollection<IDeleteUserUsingUserGroup> obj)
        {
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {
                    // Each record becomes one outer TLV whose value is the record's own TLV bytes,
                    // so an empty collection yields an empty array.
                    foreach (var record in obj)
                    {
                        byte[] userRecord = SerializeUserRecord(record);
                        TLVSerializer.WriteTLV(writer, (byte)DeleteSyncUserResponsePropertyTag.SyncUserUsingUserGroup, userRecord);
                    }

                }

                // ToArray runs after the writer's using block because disposing the writer flushes
                // its bytes, and ToArray still works on a closed MemoryStream.
                return ms.ToArray();
            }
        }
        internal static byte[] SerializeUserRecord(IDeleteUserUsingUserGroup record)
        {
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {

                    TLVSerializer.WriteTLV(writer, (byte)DeleteSyncUserResponsePropertyTag.UserIdentity, record.UserRecordId);
                    // With a null or empty group list, the record carries only the identity TLV.
                    if (record.UserGroupId != null && record.UserGroupId.Count > 0)
                    {
                        foreach (var item in record.UserGroupId)
                        {
                            byte[] usergroup = SerializeUG(item);
                            TLVSerializer.WriteTLV(writer, (byte)DeleteSyncUserResponsePropertyTag.UserGroup, usergroup);
                        }

                    }
                }

                return ms.ToArray();
            }
        }
        internal static byte[] SerializeUG(int id)
        {
            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {
                    // Convert.ToUInt32 throws OverflowException for a negative id such as -1.
                    TLVSerializer.WriteTLV(writer, (byte)DeleteSyncUserResponsePropertyTag.UserGroupId, Convert.ToUInt32(id));
                }

                return ms.ToArray();
            }

        }
    }
}
