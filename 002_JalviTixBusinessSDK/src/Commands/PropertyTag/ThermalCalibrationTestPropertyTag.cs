/*
 * The literals 02 and 04 are plain decimal 2 and 4. Code 3 is unused, and ImageHeight is 9 while
 * ImageWidth is 10.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ThermalCalibrationTestPropertyTag
    {
        Temperature = 02,
        TearDuctTop = 04,
        TearDuctRight,
        TearDuctBottom,
        TearDuctLeft,
        ThermalImage,
        ImageWidth = 10,
        ImageHeight = 9
    }
}
