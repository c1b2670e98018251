/*
 * Links a shift id to a rotation, an ordering position and a shift code.
 */
namespace JalviTix.Business.SDK.Commands
{
    public interface IShiftSchedule
    {
        int ShiftId { get; set; }
        byte Rotation { get; set; }
        byte ShiftOrder { get; set; }
        string ShiftCode { get; set; }
    }
}
