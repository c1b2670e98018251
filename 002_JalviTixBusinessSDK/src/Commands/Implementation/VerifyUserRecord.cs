/*
 * Parses a user-verification reply of tag-length-value records into a boolean result and an
 * integer score; the class reads only and never writes.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Contains the properties and methods of
    /// Verify User Record.
    /// </summary>
    internal class VerifyUserRecord : IVerifyUserRecord
    {
        public bool Result { get; set; }

        public int Score { get; set; }

        /// <summary>
        /// Unknown tags are skipped once their payload is consumed, a repeated tag overwrites, and
        /// a missing one leaves false or 0. An empty buffer returns both defaults.
        /// </summary>
        internal static VerifyUserRecord DeSerializeVerifyUserRecord(byte[] buffer)
        {
            VerifyUserRecord instance = new VerifyUserRecord();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var type = TLVSerializer.ReadTag(reader);
                        var length = TLVSerializer.ReadPayLoadLength(reader);
                        var bytes = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((PropertyTag.VerifyUserRecordPropertyTag)type)
                        {
                            case PropertyTag.VerifyUserRecordPropertyTag.Result:
                                // BitConverter.ToBoolean looks only at the first payload byte and
                                // returns true for any nonzero value. An empty payload throws.
                                instance.Result = BitConverter.ToBoolean(bytes, 0);
                                break;
                            case PropertyTag.VerifyUserRecordPropertyTag.Score:
                                // Needs at least four payload bytes and reads them in the
                                // machine's byte order.
                                instance.Score = BitConverter.ToInt32(bytes, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return instance;
        }
    }
}
