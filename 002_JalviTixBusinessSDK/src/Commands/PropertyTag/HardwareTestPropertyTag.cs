/*
 * Gives TestToPerform code 1 and, by implicit increment, ProductType code 2.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum HardwareTestPropertyTag
    {
        TestToPerform = 1,
        ProductType
    }
}
