/*
 * Decodes a photo record received as tag-length-value data into a UserPhoto. Images become raw
 * byte arrays; face and tearduct coordinates, temperatures and image sizes become 32-bit integers;
 * glass, mask and face type become enum values. Deserialize maps every UserPhotoTag it lists,
 * while DeserializeFromIR reads the same record layout but keeps only the JPEG and raw images. In
 * both methods each record is read in full before its tag is checked, so unknown tags are skipped
 * without losing alignment. A repeated tag overwrites the earlier value.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class UserPhoto : IUserPhoto
    {
        /// <summary>
        /// JPEGImage, RawImage and the other byte[] properties hold the payload array as returned
        /// by TLVSerializer.ReadPayLoad. Each stays null when its tag is absent from the buffer.
        /// </summary>
        public byte[] JPEGImage { get; set; }
        public int Temperature { get; set; }
        public int AmbientTemperature { get; set; }
        public byte[] RawImage { get; set; }

        /// <summary>
        /// Each face coordinate arrives in its own record, so a photo can carry some coordinates
        /// and not others; missing ones stay at 0.
        /// </summary>
        public int FaceCoordinateTop { get; set; }

        public int FaceCoordinateLeft { get; set; }

        public int FaceCoordinateRight { get; set; }

        public int FaceCoordinateBottom { get; set; }

        public int FaceIOD { get; set; }

        public GlassStatus GlassStatus { get; set; }

        public MaskStatus MaskStatus { get; set; }

        /// <summary>
        /// Thermal and IR image sizes come from records separate from the image bytes themselves
        /// and are stored as read.
        /// </summary>
        public int ThermalImageWidth { get; set; }

        public int ThermalImageHeight { get; set; }

        public byte[] ThermalImage { get; set; }

        public byte[] GoldenImage { get; set; }

        public int ThermalTearductTop { get; set; }

        public int ThermalTearductRight { get; set; }

        public int ThermalTearductBottom { get; set; }

        public int ThermalTearductLeft { get; set; }

        public FaceTypes FaceType { get; set; }
        public byte[] IRRAWimage { get; set; }
        public int IRRAWimageheight { get; set; }
        public int IRRAWimagewidth { get; set; }
        public byte[] IRJPEGimage { get; set; }

        /// <summary>
        /// Every integer field goes through BitConverter.ToInt32, which needs at least four payload
        /// bytes and uses the host's byte order. Glass and Mask instead take only the first byte.
        /// An empty buffer returns a UserPhoto with every property at its default.
        /// </summary>
        internal static IUserPhoto Deserialize(byte[] buffer)
        {
            UserPhoto userphoto = new UserPhoto();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payloadValue = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch ((UserPhotoTag)tag)
                        {
                            case UserPhotoTag.JPEGImage:
                                // The payload is stored as is; the image bytes are not decoded or
                                // checked here.
                                userphoto.JPEGImage = payloadValue;
                                break;
                            case UserPhotoTag.Temperature:
                                userphoto.Temperature = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.AmbientTemperature:
                                userphoto.AmbientTemperature = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.RawImage:
                                userphoto.RawImage = payloadValue;
                                break;
                            case UserPhotoTag.FaceCoordinateTop:
                                userphoto.FaceCoordinateTop = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.FaceCoordinateLeft:
                                userphoto.FaceCoordinateLeft = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.FaceCoordinateRight:
                                userphoto.FaceCoordinateRight = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.FaceCoordinateBottom:
                                userphoto.FaceCoordinateBottom = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.FaceIOD:
                                userphoto.FaceIOD = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.Glass:
                                // The first byte is cast straight to the enum, so a byte outside
                                // the defined GlassStatus or MaskStatus values is kept as an
                                // undefined enum value.
                                userphoto.GlassStatus = (GlassStatus)payloadValue[0];
                                break;
                            case UserPhotoTag.Mask:
                                userphoto.MaskStatus = (MaskStatus)payloadValue[0];
                                break;
                            case UserPhotoTag.ThermalTearductTop:
                                userphoto.ThermalTearductTop = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.ThermalTearductRight:
                                userphoto.ThermalTearductRight = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.ThermalTearductBottom:
                                userphoto.ThermalTearductBottom = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.ThermalTearductLeft:
                                userphoto.ThermalTearductLeft = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.ThermalImageHeight:
                                userphoto.ThermalImageHeight = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.ThermalImageWidth:
                                userphoto.ThermalImageWidth = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.ThermalImage:
                                userphoto.ThermalImage = payloadValue;
                                break;
                            case UserPhotoTag.GoldenEmptyImage:
                                userphoto.GoldenImage = payloadValue;
                                break;
                            case UserPhotoTag.FaceType:
                                // FaceType is read as a full 32-bit value, unlike Glass and Mask,
                                // so its payload must hold at least four bytes.
                                userphoto.FaceType = (FaceTypes)BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.IRRAWimage:
                                userphoto.IRRAWimage = payloadValue;
                                break;
                            case UserPhotoTag.IRRAWimageheight:
                                userphoto.IRRAWimageheight = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.IRRAWimagewidth:
                                userphoto.IRRAWimagewidth = BitConverter.ToInt32(payloadValue, 0);
                                break;
                            case UserPhotoTag.IRJPEGimage:
                                userphoto.IRJPEGimage = payloadValue;
                                break;
                        }
                    }
                }
            }
            return userphoto;
        }

        /// <summary>
        /// Reads the same layout as Deserialize but keeps only JPEGImage and RawImage. Temperature,
        /// coordinate, thermal and IR records are consumed and discarded without any conversion,
        /// which leaves those properties at 0 or null.
        /// </summary>
        internal static IUserPhoto DeserializeFromIR(byte[] buffer)
        {
            UserPhoto userphoto = new UserPhoto();
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payloadValue = TLVSerializer.ReadPayLoad(reader, payloadLength);
                        switch ((UserPhotoTag)tag)
                        {
                            case UserPhotoTag.JPEGImage:
                                userphoto.JPEGImage = payloadValue;
                                break;
                            case UserPhotoTag.RawImage:
                                userphoto.RawImage = payloadValue;
                                break;
                        }
                    }
                }
            }
            return userphoto;
        }
    }
}
