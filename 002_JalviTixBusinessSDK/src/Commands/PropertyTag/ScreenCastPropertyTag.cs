/*
 * Public enum numbering screen cast fields 1 to 4.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    public enum ScreenCastPropertyTag
    {
        Status = 1,
        Port,
        Type,
        Resolution
    }
}
