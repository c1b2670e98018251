/*
 * Holds the biometric and credential settings of a device and converts them to and from
 * tag-length-value bytes. Serialize always writes all seventeen properties: booleans and enums as
 * 32-bit unsigned integers through Convert.ToUInt32, and FingerWaitTime as its int value.
 * Deserialize starts from a fresh object and overwrites each property whose tag it meets, so the
 * entry order in the buffer does not matter and absent tags leave the defaults in place.
 */
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using static System.Collections.Specialized.BitVector32;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// The AccessScheduleInDuress property travels under the AccessScheduleWhenDuress tag; the two
    /// names differ but are paired in both methods.
    /// </summary>
    class BiometricConfiguration : IBiometricConfiguration
    {
        #region Properties
        /// <summary>
        /// true, means the duration for opening the lock will apply mode schedule
        /// false, means the duration for opening the lock will apply normal schedule
        /// </summary>
        public bool AccessScheduleInDuress { get; set; }
        /// <summary>
        /// ID based method to access
        /// </summary>
        public IdAccessRule IdAccessRule { get; set; }
        /// <summary>
        /// The verification/identification method supported (includes fingerprint, fingervein, face and palm)
        /// </summary>
        public BiometricAccessRule BiometricAccessRule { get; set; }
        /// <summary>
        /// The authentication method supported (includes card and QR code)
        /// </summary>
        public CardAccessRule CardAccessRule { get; set; }
        /// <summary>
        /// Enables private authentication.
        /// </summary>
        public bool EnablePrivateAuthentication { get; set; }
        /// <summary>
        /// time to wait to verify finger from scanner, in second
        /// </summary>
        public int FingerWaitTime { get; set; }
        /// <summary>
        /// Device mode
        /// </summary>
        public DeviceMode DeviceMode { get; set; }
        /// <summary>
        /// setting fingerprint verification security level
        /// </summary>
        public GlobalSecurityLevel VerifySecurityLevel { get; set; }
        /// <summary>
        /// setting fingerprint identification security level
        /// </summary>
        public GlobalSecurityLevel IdentifySecurityLevel { get; set; }
        /// <summary>
        /// Configure spoof detection level, None, Low, High
        /// </summary>
        public SpoofLevel SpoofLevel { get; set; }
        /// <summary>
        /// Disable Biometric Verification
        /// </summary>
        public bool DisableBiometricVerification { get; set; }
        /// <summary>
        /// Disable Pin Verification
        /// </summary>
        public bool DisablePinVerification { get; set; }
        /// <summary>
        /// Disable 1:N
        /// </summary>
        public bool DisableIdentification { get; set; }
        /// <summary>
        /// Face access rule
        /// </summary>
        public FaceAccessRule FaceAccessRule { get; set; }
        /// <summary>
        /// face verification level
        /// </summary>
        public FaceSecurityLevel FaceVerificationLevel { get; set; }
        /// <summary>
        /// faceIdentification Level
        /// </summary>
        public FaceSecurityLevel FaceIdentificationLevel { get; set; }
        /// <summary>
        /// Face Authentication Mode
        /// </summary>
        public FaceAuthenticationMode FaceAuthenticationMode { get; set; }
        #endregion

        #region Functions
        /// <summary>
        /// The writes follow no tag order, for example the face access rule comes right after the
        /// card rule and the face identification level before the verification level; Deserialize
        /// matches by tag, so reordering these lines changes only the byte layout.
        /// </summary>
        internal static byte[] Serialize(IBiometricConfiguration obj)
        {
            // A fresh stream per call means each result holds only this object's entries.
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Convert.ToUInt32 gives 1 for true and 0 for false; the enum values below go
                    // through the same call and are written as their numeric value.
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.AccessScheduleWhenDuress, Convert.ToUInt32(obj.AccessScheduleInDuress));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.IdAccessRule, Convert.ToUInt32(obj.IdAccessRule));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.BiometricAccessRule, Convert.ToUInt32(obj.BiometricAccessRule));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.CardAccessRule, Convert.ToUInt32(obj.CardAccessRule));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.FaceAccessRule, Convert.ToUInt32(obj.FaceAccessRule));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.EnablePrivateAuthentication, Convert.ToUInt32(obj.EnablePrivateAuthentication));
                    // FingerWaitTime is passed as an int, not through Convert.ToUInt32, so the
                    // TLVSerializer overload for int decides how it is encoded.
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.FingerWaitTime, obj.FingerWaitTime);
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.DeviceMode, Convert.ToUInt32(obj.DeviceMode));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.VerifySecurityLevel, Convert.ToUInt32(obj.VerifySecurityLevel));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.IdentifySecurityLevel, Convert.ToUInt32(obj.IdentifySecurityLevel));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.SpoofLevel, Convert.ToUInt32(obj.SpoofLevel));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.DisableBiometricVerification, Convert.ToUInt32(obj.DisableBiometricVerification));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.DisablePinVerification, Convert.ToUInt32(obj.DisablePinVerification));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.DisableIdentification, Convert.ToUInt32(obj.DisableIdentification));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.FaceIdentificationLevel, Convert.ToUInt32(obj.FaceIdentificationLevel));
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.FaceVerificationLevel, Convert.ToUInt32(obj.FaceVerificationLevel));
                    // A fresh instance with all default values still produces all seventeen
                    // entries.
                    TLVSerializer.WriteTLV(bw, (byte)BiometricConfigurationPropertyTag.FaceAuthenticationMode, Convert.ToUInt32(obj.FaceAuthenticationMode));

                }

                // Disposing the writer has flushed its bytes into ms; MemoryStream.ToArray still
                // returns them after the stream is closed.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns the concrete instance typed as the interface; an empty buffer returns a fresh
        /// object with every property at its default.
        /// </summary>
        internal static IBiometricConfiguration Deserialize(byte[] buffer)
        {
            BiometricConfiguration obj = new BiometricConfiguration();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // The loop ends exactly when the position reaches the buffer length; each pass
                    // consumes one whole entry before looking at its tag.
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] payload = TLVSerializer.ReadPayLoad(br, length);

                        // Casting the byte to the enum never fails; a value with no case falls to
                        // the default and its already read payload is dropped.
                        BiometricConfigurationPropertyTag type = (BiometricConfigurationPropertyTag)tag;

                        // Each case assigns exactly one property, so adding a property needs both
                        // a write in Serialize and a case here with the same tag.
                        switch (type)
                        {
                            case BiometricConfigurationPropertyTag.AccessScheduleWhenDuress:
                                // ToBoolean looks only at the first payload byte, so any nonzero
                                // byte there gives true.
                                obj.AccessScheduleInDuress = BitConverter.ToBoolean(payload, 0);
                                break;

                            case BiometricConfigurationPropertyTag.IdAccessRule:
                                // ToUInt32 needs at least four payload bytes, and the cast accepts
                                // any number, whether or not IdAccessRule names it; the other enum
                                // cases below decode the same way.
                                obj.IdAccessRule = (IdAccessRule)BitConverter.ToUInt32(payload, 0);
                                break;

                            case BiometricConfigurationPropertyTag.BiometricAccessRule:
                                obj.BiometricAccessRule = (BiometricAccessRule)BitConverter.ToUInt32(payload, 0);
                                break;

                            case BiometricConfigurationPropertyTag.CardAccessRule:
                                obj.CardAccessRule = (CardAccessRule)BitConverter.ToUInt32(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.EnablePrivateAuthentication:
                                // EnablePrivateAuthentication, like the three Disable flags below,
                                // is decoded from the first byte as well.
                                obj.EnablePrivateAuthentication = BitConverter.ToBoolean(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.FingerWaitTime:
                                // Only the first payload byte becomes the wait time, so the value
                                // read back always lies between 0 and 255.
                                obj.FingerWaitTime = payload[0];
                                break;
                            case BiometricConfigurationPropertyTag.DeviceMode:
                                obj.DeviceMode = (DeviceMode)BitConverter.ToUInt32(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.VerifySecurityLevel:
                                // Verify and identify levels share the GlobalSecurityLevel type
                                // but have separate tags, so each arrives independently.
                                obj.VerifySecurityLevel = (GlobalSecurityLevel)BitConverter.ToUInt32(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.IdentifySecurityLevel:
                                obj.IdentifySecurityLevel = (GlobalSecurityLevel)BitConverter.ToUInt32(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.SpoofLevel:
                                obj.SpoofLevel = (SpoofLevel)BitConverter.ToUInt32(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.DisableBiometricVerification:
                                obj.DisableBiometricVerification = BitConverter.ToBoolean(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.DisablePinVerification:
                                obj.DisablePinVerification = BitConverter.ToBoolean(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.DisableIdentification:
                                obj.DisableIdentification = BitConverter.ToBoolean(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.FaceAccessRule:
                                // The face rule is decoded here though it is written fifth in
                                // Serialize; placement in the switch has no effect.
                                obj.FaceAccessRule = (FaceAccessRule)BitConverter.ToUInt32(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.FaceIdentificationLevel:
                                // Face identification and verification levels share
                                // FaceSecurityLevel and are told apart only by tag.
                                obj.FaceIdentificationLevel = (FaceSecurityLevel)BitConverter.ToUInt32(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.FaceVerificationLevel:
                                obj.FaceVerificationLevel = (FaceSecurityLevel)BitConverter.ToUInt32(payload, 0);
                                break;
                            case BiometricConfigurationPropertyTag.FaceAuthenticationMode:
                                // FaceAuthenticationMode is the last entry Serialize writes, but
                                // it may appear anywhere in the buffer.
                                obj.FaceAuthenticationMode = (FaceAuthenticationMode)BitConverter.ToUInt32(payload, 0);
                                break;

                            // Unknown tags are ignored, and a repeated tag keeps the last value
                            // read.
                            default:
                                break;
                        }
                    }//end while

                    // Properties whose tags never appeared keep their defaults: false, zero, or
                    // each enum's zero value.
                    return obj;
                }
            }
        }
        #endregion
    }
}
