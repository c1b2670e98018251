using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{

    /// <summary>
    /// Interface for defining Panel feedback event functionality
    /// </summary>
    public interface IPanelFeedback
    {
        /// <summary>
        /// Panel feedback event ( e.g. access granted)
        /// </summary>
        int FeedbackEvent { get; set; }

        /// <summary>
        /// Panel feedback event status  (e.g Class B fail as 1)
        /// </summary>
        int FeedbackEventStatus { get; set; }

        /// <summary>
        /// Panel feedback on duration
        /// </summary>
        int FeedbackOnTime { get; set; }

        /// <summary>
        /// Panel feedback off time
        /// </summary>
        int FeedbackOffTime { get; set; }

        /// <summary>
        /// Panel feedback counter
        /// </summary>
        int FeedbackCount { get; set; }
        
        /// <summary>
        /// Event feedback trigger
        /// </summary>
        int FeedbackTrigger { get; set; }

        /// <summary>
        /// Panel PIN number
        /// </summary>
        int FeedbackPINNo { get; set; }
    }
}
