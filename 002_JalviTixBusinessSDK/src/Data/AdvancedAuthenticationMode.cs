/*
 * Counts NORMAL as 0 and INTELLIGENT as 1, with no explicit values.
 */
namespace JalviTix.Business.SDK.Data
{
    public enum AdvancedAuthenticationMode
    {
        NORMAL,
        INTELLIGENT
    }

}
