/*
 * Three options valued 1 to 3; the default value 0 matches none of them.
 */
namespace Invixium.Integration
{
    internal enum ModeSelection
    {
        OptionOne = 1,
        OptionTwo = 2,
        OptionThree = 3,
    }
}
