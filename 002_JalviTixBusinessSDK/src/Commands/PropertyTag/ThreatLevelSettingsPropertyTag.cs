/*
 * Every code is explicit except IsVIPUser, which follows IsDuressUser 7 as 8. Codes 2, 3 and 6 are
 * unused.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ThreatLevelSettingsPropertyTag
    {
        ThreatLevelStatus = 1,
        IsDuressUser = 7,
        IsVIPUser,
        StaticThreatLevel = 4,
        ThreatLevelMode = 5,
    }
}
