/*
 * Parses a verification reply into an integer result and score. The reply is a buffer of
 * tag-length-value records read through TLVSerializer, and the class only reads it, with no
 * matching writer.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Contains the properties and methods of
    /// Verify Enrollment.
    /// </summary>
    internal class VerifyEnrollment : IVerifyEnrollment
    {
        /// <summary>
        /// Raw integer taken as-is from the Result record; this class gives its values no meaning.
        /// </summary>
        public int Result { get; set; }

        public int Score { get; set; }

        /// <summary>
        /// Records are consumed until the buffer ends. Unknown tags are skipped, repeated tags
        /// overwrite, and an absent tag leaves 0. Each value needs at least four payload bytes for
        /// BitConverter.ToInt32, which reads in the machine's byte order.
        /// </summary>
        internal static VerifyEnrollment DeSerializeVerifyBiometricRecord(byte[] buffer)
        {
            VerifyEnrollment instance = new VerifyEnrollment();

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        var type = TLVSerializer.ReadTag(reader);
                        var length = TLVSerializer.ReadPayLoadLength(reader);
                        var bytes = TLVSerializer.ReadPayLoad(reader, length);

                        switch ((PropertyTag.VerifyEnrollmentPropertyTag)type)
                        {
                            case PropertyTag.VerifyEnrollmentPropertyTag.Result:
                                instance.Result = BitConverter.ToInt32(bytes, 0);
                                break;
                            case PropertyTag.VerifyEnrollmentPropertyTag.Score:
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
