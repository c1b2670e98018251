/*
 * Lists enrollment image formats: RAW is 0, JPEG is 1 and BGR is 3, so no member has the value 2.
 */
namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public enum EnrollmentImageType
    {
        RAW,
        JPEG,
        BGR = 3
    }
}
