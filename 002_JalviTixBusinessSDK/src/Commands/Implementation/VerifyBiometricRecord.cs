using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Contains the properties and methods of
    /// Veriy Biometric Record.
    /// </summary>
    internal class VerifyBiometricRecord : IVerifyBiometricRecord
    {
        /// <summary>
        /// Sensor Type holder.
        /// </summary>
        private int _sensorType;

        /// <summary>
        /// Template Length holder.
        /// </summary>
        private int _templateLength;

        /// <summary>
        /// Template Data holder.
        /// </summary>
        private byte[] _templateData;

        /// <summary>
        /// Gets or sets the SensorType.
        /// </summary>
        public int SensorType
        {
            get
            {
                return _sensorType;
            }

            set
            {
                this._sensorType = value;
            }
        }

        /// <summary>
        /// Gets or sets the biometric record length.
        /// </summary>
        public int BiometricRecordLength
        {
            get
            {
                return this._templateLength;
            }

            set
            {
                this._templateLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the Template Data.
        /// </summary>
        public byte[] BiometricRecords
        {
            get
            {
                return this._templateData;
            }

            set
            {
                this._templateData = value;
            }
        }

        /// <summary>
        ///  Serialize Veriy Biometric Object
        /// </summary>
        /// <param name="obj">Veriy Biometric Record</param>
        /// <returns>bytes</returns>
        internal static byte[] SerializeVerifyBiometricRecord(IVerifyBiometricRecord obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The sensor type is cut down to one byte, so values above 255 wrap. The
                    // length is sent as uint, so a negative length becomes a large unsigned
                    // number.
                    TLVSerializer.WriteTLV<byte>(writer, (byte)PropertyTag.VerifyBiometricPropertyTag.SensorType, (byte)obj.SensorType);
                    // The length is taken from the property, not from BiometricRecords.Length. The
                    // caller has to keep the two consistent.
                    TLVSerializer.WriteTLV<uint>(writer, (byte)PropertyTag.VerifyBiometricPropertyTag.TemplateLength, (uint)obj.BiometricRecordLength);
                    TLVSerializer.WriteTLV<byte[]>(writer, (byte)PropertyTag.VerifyBiometricPropertyTag.TemplateData, obj.BiometricRecords);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        ///  Serialize Veriy Biometric Object using userId
        /// </summary>
        /// <param name="userID">User id</param>
        /// <returns>bytes</returns>
        internal static byte[] SerializeVerifyBiometricRecordbyID(string userID)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Tag 1 is a raw literal here, not a PropertyTag member. The message carries
                    // only the user id string.
                    TLVSerializer.WriteTLV<string>(writer, 1, userID);
                }

                return stream.ToArray();
            }
        }
    }
}
