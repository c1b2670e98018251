/*
 * Numbers custom MIFARE Classic fields 1 to 3.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum MiFAREClassicCustomConfigurationPropertyTag
    {
        Status = 1,
        DataToRead,
        HasWiegandData
    }
}
