/*
 * Numbers LED configuration fields 1 to 13. Each colour, duration and interval triple takes three
 * consecutive codes, so LedColorOne is 4, DurationOne 7, IntervalOne 10 and Counter 13.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum LEDConfigurationTag
    {
        LEDTag = 1,
        LEDStatus,
        LedEvent, 
        LedColorOne,
        LedColorTwo,
        LedColorThree,
        DurationOne,
        DurationTwo,
        DurationThree,
        IntervalOne,
        IntervalTwo,
        IntervalThree,
        Counter
    }
}
