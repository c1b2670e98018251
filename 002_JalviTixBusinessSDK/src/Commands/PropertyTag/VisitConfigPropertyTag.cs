/*
 * VisitID is 89, then StartDate jumps to 96 and the rest count up to Day at 102.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VisitConfigPropertyTag
    {
        VisitID = 89,
        StartDate = 96,
        EndDate,
        StartTime,
        EndTime,
        VisitType,
        VisitDays,
        Day
    }
}
