/*
 * Builds the byte payload for a delete-biometric-record request. SerializeDeleteBiometricRecord
 * uses reflection to walk the runtime properties of the passed object. For each property whose
 * name matches a UserRecordDevicePropertyTag member, it writes the record id as a string entry or
 * the biometric index as a byte-array entry into an in-memory buffer.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Reflection;

namespace JalviTix.Business.SDK.Commands
{
    class DeleteBiometricRecord : IDeleteBiometricRecord
    {
        public string UserRecordId
        {
            get;
            set;
        }

        public byte[] BiometricIndex
        {
            get;
            set;
        }

        internal static byte[] SerializeDeleteBiometricRecord(IDeleteBiometricRecord obj)
        {
            PropertyInfo[] srcProps = obj.GetType().GetProperties();
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    foreach (var srcProp in srcProps)
                    {
                        // Properties whose names match no tag, including extra ones on another
                        // implementation of the interface, are skipped and never reach the output.
                        if (Enum.IsDefined(typeof(UserRecordDevicePropertyTag), srcProp.Name))
                        {
                            switch ((UserRecordDevicePropertyTag)Enum.Parse(typeof(UserRecordDevicePropertyTag), srcProp.Name, false))
                            {
                                case UserRecordDevicePropertyTag.UserRecordId:
                                    TLVSerializer.WriteTLV(writer, (byte)DataTypes.String, obj.UserRecordId);
                                    break;
                                case UserRecordDevicePropertyTag.BiometricIndex:
                                    TLVSerializer.WriteTLV(writer, (byte)DataTypes.ByteArray, obj.BiometricIndex);
                                    break;
                            }
                        }
                    }
                }
                // ToArray still works on the MemoryStream after the writer's disposal has closed
                // it, so the finished bytes are returned.
                return ms.ToArray();
            }
        }
    }
}
