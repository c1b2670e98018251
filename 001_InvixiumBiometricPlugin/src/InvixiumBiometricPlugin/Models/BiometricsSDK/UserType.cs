/*
 * Two user roles: None is the default value 0 and Admin is 1.
 */
namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public enum UserType
    {
        None,

        Admin
    }
}
