namespace JalviTix.Business.SDK.Commands
{
    using System.Collections.Generic;

    /// <summary>
    /// Exposes the operations which are required to get and set the dtmf.
    /// </summary>
    public interface IDTMF
    {
        /// <summary>
        /// Gets and sets the dtmf enable/disable status.
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets and sets the dtmf wiegand status
        /// </summary>
        bool WiegandStatus { get; set; }

        /// <summary>
        /// Gets and sets the DtmfEvents interface.
        /// </summary>
        ICollection<IDTMFEvents> DTMFEvents { get; set; }
    }
}
