using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVoiceCommand return all the properties related to voice command
    /// </summary>
    public interface IVoiceCommand
    {
        /// <summary>
        /// Voice command status.
        /// </summary>
        bool Status { get; set; }
        /// <summary>
        /// List of voice command feature details. 
        /// </summary>
        List<IVoiceCommandFeature> VoiceCommandFeatures { get; set; }
        
        /// <summary>
        /// List of voice command action details.
        /// </summary>
        List<IVoiceCommandAction> VoiceCommandActions { get; set; }

        /// <summary>
        /// voice command is a TFACE product(true) of FACE product(false)
        /// </summary>
        bool isTFACE { get; set; }

    }
}
