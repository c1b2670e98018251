/*
 * Numbers thermal capture fields 1 to 11. Here ThermalImageWidth is 7 and ThermalImageHeight is 8,
 * the reverse of the height-then-width order in UserPhotoTag.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ThermalImageCapturePropertyTag
    {
        RawImage = 1,
        ThermalImage,
        ThermalImageLeft,
        ThermalImageRight,
        ThermalImageTop,
        ThermalImageBottom,
        ThermalImageWidth,
        ThermalImageHeight,
        ThermalImageIOD,
        FaceTemperature,
        AmbientTemperature
    }
}
