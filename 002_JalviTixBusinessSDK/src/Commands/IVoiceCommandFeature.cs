namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVoiceCommandFeature
    /// </summary>
    public interface IVoiceCommandFeature
    {
        /// <summary>
        /// Voice command feature type 
        /// </summary>
        JalviTix.Business.SDK.Data.VoiceCommandFeaturesEnum FeatureType { get; set; }
        /// <summary>
        /// When true the application launches with the feature's UI, false the application launches with default screen.
        /// </summary>
        bool FeatureIsEnable { get; set; }
    }
}
