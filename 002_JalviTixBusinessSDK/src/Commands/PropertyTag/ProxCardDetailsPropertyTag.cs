/*
 * Starts at ProxID 2, giving FacilityCode 3 and IssueLevel 4.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ProxCardDetailsPropertyTag
    {
        ProxID = 2,
        FacilityCode,
        IssueLevel
    }
}
