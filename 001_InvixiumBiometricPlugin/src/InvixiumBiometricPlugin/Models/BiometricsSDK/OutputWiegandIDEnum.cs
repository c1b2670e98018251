/*
 * Three options, numbered 0 to 2: the user ID, a default card or the actual card.
 */
namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public enum OutputWiegandIDEnum
    {
        UserId,

        DefaultCard,

        ActualCard
    }
}
