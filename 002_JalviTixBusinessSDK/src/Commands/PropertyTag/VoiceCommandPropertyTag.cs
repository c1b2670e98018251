/*
 * Numbers voice command fields 1 to 7: the feature members take 2 to 4 and the action members 5 to
 * 7.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VoiceCommandPropertyTag
    {
        Status = 1,
        VoiceCommandFeatures,
        FeatureType,
        FeatureIsEnable,
        VoiceCommandActions,
        ActionType,
        ActionMatchingWords
    }
}
