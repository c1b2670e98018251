using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Maps device events to display messages. DisplayMessageTime is a byte, so it ranges from 0 to
    /// 255.
    /// </summary>
    public interface IMessageMapperConfiguration
    {
        /// <summary>
        /// Message mapper feature status
        /// 1-Enable; 0-Disable
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Message mapper message time
        /// 8bit unsigned
        /// </summary>
        byte DisplayMessageTime { get; set; }

        /// <summary>
        /// Message mapper message events
        /// </summary>
        ICollection<IMessageMapperEvents> Events { get; set; }
        
        /// <summary>
        /// Message mapper port number
        /// </summary>
        int ServerPort { get; set; }        
    }
}
