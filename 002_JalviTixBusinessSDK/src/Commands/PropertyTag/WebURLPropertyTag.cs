/*
 * Holds one tag, ServerUrl, at code 1.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum WebURLPropertyTag
    {
        ServerUrl = 1
    }
}
