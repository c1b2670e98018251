/*
 * Numbers VOIP contact fields 1 to 4.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VOIPContactPropertyTag
    {
        VOIPContactMainTag = 1,
        ID,
        Name,
        DefaultContact
    }
}
