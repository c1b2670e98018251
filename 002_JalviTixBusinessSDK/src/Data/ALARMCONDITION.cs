/*
 * Public enum counting AudioFeedback 0, LEDBlinking 1 and AudioAndLEDBlinking 2.
 */
namespace JalviTix.Business.SDK.Data
{
    public enum AlarmCondition
    {
        AudioFeedback,
        LEDBlinking,
        AudioAndLEDBlinking
    }
}
