/*
 * Codes 1 to 4 are explicit, 5 is unused, and StartHour 6 through JobCode 14 count up implicitly.
 * The rest take 19, 20 and 26, then TnAPages is 27 by increment and StrictJobCode is 29.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum TimeAndAttendancePropertyTag
    {
        FuntionKeyMainTag = 1,
        FuntionKeyScheduleTag = 2,
        FunctionKey = 3,
        FuntionKeySchedule = 4,
        StartHour = 6,
        StartMinute,
        EndHour,
        EndMinute,
        Status,
        TimeAndAttendanceModeType,
        FuntionKeyName,
        FuntionKeyIconImage,
        JobCode,
        TandAHardSoftMode = 19,
        IntelligentFKeysStatus = 20,
        AuthenticationMode = 26,
        TnAPages,
        StrictJobCode = 29

    }
}
