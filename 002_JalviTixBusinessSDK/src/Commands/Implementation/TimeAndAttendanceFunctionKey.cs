/*
 * Converts a time-and-attendance function-key setting to and from tag-length-value bytes with the
 * shared TLVSerializer helpers. SearializeFunctionKey always writes the key, the job-code flag and
 * the authentication mode, and it writes the name and icon only when they hold text.
 * DeserializeFunctionKey reads records until the buffer ends and sets a property for each
 * recognised tag.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class TimeAndAttendanceFunctionKey : ITimeAndAttendanceFunctionKey
    {
        #region Public Properties

        public FunctionKey FunctionKey { get; set; }

        public string FuntionKeyName { get; set; }

        public string FuntionKeyIconImage { get; set; }

        public bool JobCode { get; set; }

        public TimeAndAttendanceAuthMode AuthenticationMode { get; set; }

        #endregion Public Properties

        #region Private Methods

        internal static byte[] SearializeFunctionKey(ITimeAndAttendanceFunctionKey obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    // The enum is written as its Int32 value, so renumbering FunctionKey members
                    // changes the bytes produced for the same key.
                    TLVSerializer.WriteTLV<Int32>(writer, (byte)TimeAndAttendancePropertyTag.FunctionKey, (int)obj.FunctionKey);

                    // Null and empty strings both skip the record. The reading side leaves absent
                    // properties untouched, so an empty name comes back as null after a round
                    // trip.
                    if (!string.IsNullOrEmpty(obj.FuntionKeyName))
                    {
                        TLVSerializer.WriteTLV<string>(writer, (byte)TimeAndAttendancePropertyTag.FuntionKeyName, (string)obj.FuntionKeyName);
                    }
                    if (!string.IsNullOrEmpty(obj.FuntionKeyIconImage))
                    {
                        TLVSerializer.WriteTLV<string>(writer, (byte)TimeAndAttendancePropertyTag.FuntionKeyIconImage, (string)obj.FuntionKeyIconImage);
                    }

                    // The flag and the authentication mode are written unconditionally, so a false
                    // flag or a zero mode is still sent explicitly.
                    TLVSerializer.WriteTLV<bool>(writer, (byte)TimeAndAttendancePropertyTag.JobCode, (bool)obj.JobCode);
                    TLVSerializer.WriteTLV<Int32>(writer, (byte)TimeAndAttendancePropertyTag.AuthenticationMode, (Int32)obj.AuthenticationMode);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// An empty buffer yields an object with FunctionKey and AuthenticationMode at their zero
        /// values and null strings; a repeated tag overwrites the earlier value.
        /// </summary>
        internal static ITimeAndAttendanceFunctionKey DeserializeFunctionKey(byte[] buffer)
        {
            TimeAndAttendanceFunctionKey obj = new TimeAndAttendanceFunctionKey();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);

                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);

                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        TimeAndAttendancePropertyTag tagData = (TimeAndAttendancePropertyTag)tag;

                        // With no default case, an unrecognised tag, whose payload has already
                        // been read, is dropped, and decoding continues with the next record.
                        switch (tagData)
                        {
                            case TimeAndAttendancePropertyTag.FunctionKey:
                                // The enum cast accepts any Int32, so a value with no named member
                                // is stored as is; for example 99 becomes (FunctionKey)99.
                                obj.FunctionKey = (FunctionKey)BitConverter.ToInt32(payload, 0);
                                break;

                            case TimeAndAttendancePropertyTag.FuntionKeyName:
                                obj.FuntionKeyName = System.Text.Encoding.UTF8.GetString(payload);
                                break;
                            case TimeAndAttendancePropertyTag.FuntionKeyIconImage:
                                obj.FuntionKeyIconImage = System.Text.Encoding.UTF8.GetString(payload);
                                break;
                            case TimeAndAttendancePropertyTag.JobCode:
                                // Only the first payload byte decides the flag; any nonzero byte
                                // is true.
                                obj.JobCode = BitConverter.ToBoolean(payload, 0);
                                break;

                            case TimeAndAttendancePropertyTag.AuthenticationMode:
                                obj.AuthenticationMode = (TimeAndAttendanceAuthMode)BitConverter.ToInt32(payload, 0);
                                break;
                        }
                    }
                }
            }

            return obj;
        }

        #endregion Private Methods
    }
}
