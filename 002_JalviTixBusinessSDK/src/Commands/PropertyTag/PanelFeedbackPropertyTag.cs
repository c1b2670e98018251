/*
 * Starts at FeedbackEvent 2, so the members after FeedbackEventStatus 3 run 4 to 8.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum PanelFeedbackPropertyTag
    {
        FeedbackEvent = 2,
        FeedbackEventStatus = 3,
        FeedbackOnTime,
        FeedbackOffTime,
        FeedbackCount,
        FeedbackTrigger,
        FeedbackPINNo,
    }
}
