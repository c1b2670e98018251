/*
 * Numbers photo and face capture fields 1 to 20, from JPEGImage to FaceType, leaving 21 and 22
 * unused.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum UserPhotoTag
    {
        JPEGImage = 1,
        Temperature,
        AmbientTemperature,
        ThermalTearductTop,
        ThermalTearductRight,
        ThermalTearductBottom,
        ThermalTearductLeft,
        ThermalImage,
        ThermalImageHeight,
        ThermalImageWidth,
        RawImage,
        FaceCoordinateTop,
        FaceCoordinateLeft,
        FaceCoordinateRight,
        FaceCoordinateBottom,
        FaceIOD,
        Mask,
        Glass,
        GoldenEmptyImage,
        FaceType,
        /// <summary>
        /// The three IR raw image members take 23 to 25, and IRJPEGimage jumps to 32.
        /// </summary>
        IRRAWimage = 23,
        IRRAWimageheight,
        IRRAWimagewidth,
        IRJPEGimage = 32
    }
}
