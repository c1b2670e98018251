/*
 * Counts antishock levels from Low 0 through VeryHigh 3, with no explicit values.
 */
namespace JalviTix.Business.SDK.Data
{
    public enum AntishockLevel
    {
        Low,
        Medium,
        High,
        VeryHigh
    }
}
