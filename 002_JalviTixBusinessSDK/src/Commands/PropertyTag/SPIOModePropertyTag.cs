/*
 * Public enum giving SPIOLineOne code 1 and SPIOLineTwo code 2.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    public enum SPIOModePropertyTag
    {
        SPIOLineOne = 1,
        SPIOLineTwo
    }
}
