/*
 * Describes a shift by id and name, its start and end as hour and minute bytes, an error code and
 * early/late allowances.
 */
namespace JalviTix.Business.SDK.Commands
{
    public interface IShift
    {
        int ShiftId { get; set; }
        string ShiftName { get; set; }
        byte StartHours { get; set; }
        byte StartMin { get; set; }
        byte EndHours { get; set; }
        byte EndMin { get; set; }
        int ErrorCode { get; set; }

        int MaxEarlyInAllowed { get; set; }

        int MaxLateOutAllowed { get; set; }
    }
}
