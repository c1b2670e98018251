/*
 * Numbers three input groups 1 to 9. Each group of state, duration and trigger takes three
 * consecutive codes.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SPInputPropertyTag
    {
        SPInOne = 1,
        SPInDurationOne,
        SPInTriggerOne,
        SPInTwo,
        SPInDurationTwo,
        SPInTriggerTwo,
        SPInThree,
        SPInDurationThree,
        SPInTriggerThree
    }
}
