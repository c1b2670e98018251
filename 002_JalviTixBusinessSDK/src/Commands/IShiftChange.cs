using System;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Records one user's move from OldShiftId to NewShiftId on ChangedDate.
    /// </summary>
    public interface IShiftChange
    {
        /// <summary>
        /// Shift Change Date
        /// </summary>
        DateTime ChangedDate { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        string UserId { get; set; }

        /// <summary>
        /// Old shift ID
        /// </summary>
        int OldShiftId { get; set; }

        /// <summary>
        /// New shift ID
        /// </summary>
        int NewShiftId { get; set; }
        
        /// <summary>
        /// Error code
        /// </summary>
        int ErrorCode { get; set; }        
    }
}
