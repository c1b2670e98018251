/*
 * Holds one user's enrollment data for an Ixm device and converts it to and from tag-length-value
 * byte buffers through TLVSerializer. DeSerialzeBiometricRecord fills a fresh Enrollment from a
 * device reply, one property per recognised EnrollmentPropertyTag. The two serializers walk the
 * properties of the object's runtime type by reflection and keep those whose names match an
 * EnrollmentPropertyTag member. Each then writes a fixed subset of them: a short identity-only
 * record, or an image record that adds the raw image, its size, the update flag and the image
 * type. No state is shared between calls, and each method builds its own stream.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Provides mechanism to enroll user information on the Ixm device.
    /// </summary>
    internal class Enrollment : IEnrollment
    {
        /// <summary>
        /// UserRecordID is a unique identification number that identifies the user.
        /// It may be a 32 bit unsigned integer, 64 bit long integer or a 9, 4 byte
        //  unicode character array for Ixm9 onwards.
        /// </summary>
        public string UserRecordId { get; set; }
        /// <summary>
        /// Set from the BioLength tag and not written by either serializer.
        /// </summary>
        public int Biolength { get; set; }
        /// <summary>
        /// Holds the template payload from the reply as is; neither serializer sends it.
        /// </summary>
        public byte[] BioData { get; set; }
        public int Quality { get; set; }
        /// <summary>
        /// Read from the ImageLength tag but never sent, because the image serializer writes Image
        /// with no separate length record.
        /// </summary>
        public int ImageLength { get; set; }
        public byte[] Image { get; set; }
        /// <summary>
        /// Read from a single payload byte, so it ranges from 0 to 255.
        /// </summary>
        public int SensorType { get; set; }
        /// <summary>
        /// One byte on the wire both ways: it is read from payLoad[0] and written through a (byte)
        /// cast, so values above 255 keep only their low eight bits when sent.
        /// </summary>
        public int BiometricType { get; set; }
        /// <summary>
        /// UserRecordIndex - 0 based serial index of UserRecordID. 0xFF if  user does not exist.
        /// </summary>
        public int UserRecordIndex { get; set; }
        public int TemplateQuality { get; set; }
        public int ImageWidth { get; set; }
        public int ImageHeight { get; set; }
        /// <summary>
        /// Starts as NotAvailable, so a reply without a liveness record leaves it there. The
        /// received number is cast to FaceTypes without a range check, so an undefined value is
        /// kept as is.
        /// </summary>
        public FaceTypes BioFaceLiveness { get; set; } = FaceTypes.NotAvailable;
        public int FaceIOD { get; set; }
        /// <summary>
        /// Sent only by the image serializer; DeSerialzeBiometricRecord never sets it.
        /// </summary>
        public bool UserUpdateFlag { get; set; }
        /// <summary>
        /// Read and written as a boolean; on read, BitConverter.ToBoolean treats any non-zero first
        /// byte as true.
        /// </summary>
        public bool IsThermalRequired { get; set; }
        /// <summary>
        /// Read as a signed 32-bit value, so readings below zero arrive as negative numbers.
        /// </summary>
        public int FaceTemperature { get; set; }
        public int AmbientTemperature { get; set; }
        /// <summary>
        /// Decoded from UTF-8 like UserRecordId; it is only read and never sent.
        /// </summary>
        public string FaceTempateVersion { get; set; }
        /// <summary>
        /// Mask and glass flags are read from the first payload byte and are not sent by either
        /// serializer.
        /// </summary>
        public bool MaskStatus { get; set; }
        public bool GlassStatus { get; set; }
        /// <summary>
        /// Sent as its int value by the image serializer and not read back by
        /// DeSerialzeBiometricRecord.
        /// </summary>
        public ImageType ImageType { get; set; }

        /// <summary>
        /// Reads a TLV reply into a new Enrollment. Records are read until the buffer ends, however
        /// many there are. Unknown tags are read and dropped.
        /// </summary>
        internal static Enrollment DeSerialzeBiometricRecord(byte[] buffer)
        {
            // A fresh object is made on each call, so fields missing from the reply keep their
            // defaults: null strings and arrays, 0, false, and NotAvailable for liveness.
            var enrollment = new Enrollment();
            using (var memoryStream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    while (true)
                    {
                        // An empty buffer stops here at once and returns an all-default
                        // Enrollment.
                        if (reader.BaseStream.Length == reader.BaseStream.Position)
                        {
                            break;
                        }
                        // Tag, length and payload must be read in this order for every record,
                        // because the next pass of the loop expects the reader to sit at the start
                        // of the next tag.
                        var tag = TLVSerializer.ReadTag(reader);
                        var payLoadLength = TLVSerializer.ReadPayLoadLength(reader);
                        var payLoad = TLVSerializer.ReadPayLoad(reader, payLoadLength);
                        // When a tag appears twice, the later record overwrites the earlier value.
                        switch (((EnrollmentPropertyTag)tag))
                        {
                            case EnrollmentPropertyTag.UserRecordId:
                                // The whole payload is decoded as UTF-8 with no terminator
                                // handling, so any trailing zero bytes stay in the string.
                                enrollment.UserRecordId = Encoding.UTF8.GetString(payLoad);
                                break;
                            case EnrollmentPropertyTag.BioLength:
                                // Four-byte payloads are read as UInt32 in host byte order and
                                // cast unchecked to int, so 0xFFFFFFFF becomes -1. A payload
                                // shorter than four bytes makes BitConverter throw
                                // ArgumentException.
                                enrollment.Biolength = (int)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.BioData:
                                enrollment.BioData = payLoad;
                                break;
                            case EnrollmentPropertyTag.Quality:
                                enrollment.Quality = (int)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.ImageLength:
                                enrollment.ImageLength = (int)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.Image:
                                enrollment.Image = payLoad;
                                break;
                            case EnrollmentPropertyTag.SensorType:
                                // Byte-sized fields take only the first payload byte and ignore
                                // the rest; an empty payload throws IndexOutOfRangeException.
                                enrollment.SensorType = payLoad[0];
                                break;
                            case EnrollmentPropertyTag.BiometricType:
                                enrollment.BiometricType = payLoad[0];
                                break;
                            case EnrollmentPropertyTag.UserRecordIndex:
                                // 0xFF arrives as 255, the value the summary gives for a user who
                                // does not exist.
                                enrollment.UserRecordIndex = payLoad[0];
                                break;
                            case EnrollmentPropertyTag.ImageHeight:
                                enrollment.ImageHeight = (int)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.ImageWidth:
                                enrollment.ImageWidth = (int)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.BioFaceLiveness:
                                enrollment.BioFaceLiveness = (FaceTypes)BitConverter.ToInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.FaceIOD:
                                enrollment.FaceIOD = (int)BitConverter.ToUInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.IsThermalRequired:
                                enrollment.IsThermalRequired = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.FaceTemperature:
                                enrollment.FaceTemperature = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.AmbientTemperature:
                                enrollment.AmbientTemperature = BitConverter.ToInt32(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.FaceTempateVersion:
                                enrollment.FaceTempateVersion = Encoding.UTF8.GetString(payLoad);
                                break;
                            case EnrollmentPropertyTag.MaskStatus:
                                enrollment.MaskStatus = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case EnrollmentPropertyTag.GlassStatus:
                                enrollment.GlassStatus = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            // The reader and stream are disposed before returning; the object keeps only the
            // payload arrays and the decoded values.
            return enrollment;
        }

        /// <summary>
        /// Builds the short identity request, writing UserRecordId, UserRecordIndex, BiometricType
        /// and IsThermalRequired as one TLV record each. A property is written only when its name
        /// is an EnrollmentPropertyTag member. Records come out in the order reflection lists the
        /// properties, and a property with no matching tag is never sent.
        /// </summary>
        internal static byte[] SerializeBiometricRecord(IEnrollment obj)
        {
            var enrollmentProperties = obj.GetType().GetProperties();
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    foreach (var p in enrollmentProperties)
                    {
                        if (Enum.IsDefined(typeof(EnrollmentPropertyTag), p.Name))
                        {
                            // Properties map to tags by exact member name, so renaming either a
                            // property or a tag drops that field from the output.
                            var propert = (EnrollmentPropertyTag)Enum.Parse(typeof(EnrollmentPropertyTag), p.Name);
                            switch (propert)
                            {
                                case EnrollmentPropertyTag.UserRecordId:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.UserRecordId, obj.UserRecordId);
                                    break;
                                case EnrollmentPropertyTag.UserRecordIndex:
                                    // The (byte) cast selects the single-byte WriteTLV overload
                                    // and keeps the low eight bits, so 255 goes out as 0xFF and
                                    // 256 as 0.
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.UserRecordIndex, (byte)obj.UserRecordIndex);
                                    break;
                                case EnrollmentPropertyTag.BiometricType:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.BiometricType, (byte)obj.BiometricType);
                                    break;
                                case EnrollmentPropertyTag.IsThermalRequired:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.IsThermalRequired, obj.IsThermalRequired);
                                    break;
                                // Every other matched tag, BioData and Image included, is left out
                                // of this request.
                                default:
                                    break;
                            }
                        }
                    }
                    // ToArray runs inside both using blocks, before the writer or the stream is
                    // disposed.
                    return memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Builds the image enrollment request: the identity fields plus Image, ImageHeight,
        /// ImageWidth, UserUpdateFlag and ImageType. Fields are selected and ordered as in
        /// SerializeBiometricRecord, by reflection over the property names of the runtime type.
        /// </summary>
        internal static byte[] SerializeBiometricRecordUsingImageEnrollment(IEnrollment obj)
        {
            var enrollmentProperties = obj.GetType().GetProperties();
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(memoryStream))
                {
                    foreach (var p in enrollmentProperties)
                    {
                        if (Enum.IsDefined(typeof(EnrollmentPropertyTag), p.Name))
                        {
                            var propert = (EnrollmentPropertyTag)Enum.Parse(typeof(EnrollmentPropertyTag), p.Name);
                            switch (propert)
                            {
                                // These template and face-analysis tags are listed explicitly, but
                                // they behave the same as the default branch and write nothing.
                                case EnrollmentPropertyTag.SensorType:
                                case EnrollmentPropertyTag.BioData:
                                case EnrollmentPropertyTag.BioLength:
                                case EnrollmentPropertyTag.Quality:
                                case EnrollmentPropertyTag.BioFaceLiveness:
                                case EnrollmentPropertyTag.FaceIOD:
                                    break;
                                case EnrollmentPropertyTag.UserRecordId:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.UserRecordId, obj.UserRecordId);
                                    break;
                                case EnrollmentPropertyTag.UserRecordIndex:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.UserRecordIndex, (byte)obj.UserRecordIndex);
                                    break;
                                case EnrollmentPropertyTag.BiometricType:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.BiometricType, (byte)obj.BiometricType);
                                    break;
                                case EnrollmentPropertyTag.Image:
                                    // The image goes out as its byte array with no separate
                                    // ImageLength record.
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.Image, obj.Image);
                                    break;
                                case EnrollmentPropertyTag.ImageHeight:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.ImageHeight, obj.ImageHeight);
                                    break;
                                case EnrollmentPropertyTag.ImageWidth:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.ImageWidth, obj.ImageWidth);
                                    break;
                                case EnrollmentPropertyTag.UserUpdateFlag:
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.UserUpdateFlag, obj.UserUpdateFlag);
                                    break;
                                case EnrollmentPropertyTag.ImageType:
                                    // The enum is cast to int so that the int overload of WriteTLV
                                    // writes it.
                                    TLVSerializer.WriteTLV(writer, (byte)EnrollmentPropertyTag.ImageType, (int)obj.ImageType);
                                    break;
                                // IsThermalRequired and all other unlisted tags are not part of
                                // this request.
                                default:
                                    break;
                            }
                        }
                    }
                    return memoryStream.ToArray();
                }
            }
        }

    }
}
