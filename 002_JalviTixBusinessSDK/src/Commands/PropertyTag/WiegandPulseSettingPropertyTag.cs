/*
 * Starts at PulseWidth 7, so PulseInterval is 8.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum WiegandPulseSettingPropertyTag
    {
        PulseWidth = 7,
        PulseInterval
    }
}
