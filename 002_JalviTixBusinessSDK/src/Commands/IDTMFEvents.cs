namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Exposes the operations which are required to get and set the DtmfEvents.
    /// </summary>
    public interface IDTMFEvents
    {
        /// <summary>
        /// Gets and sets the key code number.
        /// </summary>
        byte? Code { get; set; }

        /// <summary>
        /// Gets and sets the event for the device fkey.
        /// </summary>
        byte? Event { get; set; }
    }
}
