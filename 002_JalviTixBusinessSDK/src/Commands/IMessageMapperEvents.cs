using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Pairs one event ID with the text shown when that event occurs.
    /// </summary>
    public interface IMessageMapperEvents
    {
        /// <summary>
        /// Message to be shown
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Enum event ID
        /// </summary>
        DIPMessageEvents EventId { get; set; }
    }
}
