/*
 * Decodes the device's identify reply, a TLV list, into whether a user was recognised and the
 * matched user's record id. Result and UserRecordID start as false and null, so a reply missing
 * either record reads as not recognised or as having no id.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Provides mechanism to identify user by face or finger whether
    /// enrolled user recognized or not from the IXM device.
    /// </summary>
    internal class IdentifyUserRecord : IIdentifyUserRecord
    {
        public bool Result { get; set; }
        public string UserRecordID { get; set; }

        internal static IdentifyUserRecord DeSerializeIdentifyUserRecord(byte[] buffer)
        {
            var userRecord = new IdentifyUserRecord();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var tag = TLVSerializer.ReadTag(reader);
                        var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        // There is no default branch. Any other tag has already been consumed and
                        // is ignored, and a repeated tag overwrites the earlier value.
                        switch ((IdentifyUserRecordPropertyTag)tag)
                        {
                            case IdentifyUserRecordPropertyTag.Result:
                                // Only the first payload byte counts, and any non-zero value means
                                // true.
                                userRecord.Result = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case IdentifyUserRecordPropertyTag.UserRecordID:
                                userRecord.UserRecordID = Encoding.UTF8.GetString(payLoad);
                                break;
                        }
                    }
                }
            }
            return userRecord;
        }
    }
}
