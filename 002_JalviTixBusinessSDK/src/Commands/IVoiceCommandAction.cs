using System;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVoiceCommandAction return all the action type and matching words details
    /// </summary> 
    public interface IVoiceCommandAction
    {
        /// <summary>
        /// Voice Command Action type enum
        /// </summary>
        JalviTix.Business.SDK.Data.VoiceCommandActionsEnum ActionType { get; set; }
        /// <summary>
        /// Voice Command Action type matching words.
        /// </summary>
        string ActionMatchingWords { get; set; }
    }
}
