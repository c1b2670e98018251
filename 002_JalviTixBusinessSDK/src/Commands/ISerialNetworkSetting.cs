using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Terminal serial mode settings
    /// Supports setting serial mode,baud rate,serial port parity and stop bits
    /// But GET serial setttings just only supports obtain serial mode and baud rate
    /// </summary> 
    public interface ISerialNetworkSetting
    {
        /// <summary>
        /// Serial mode
        /// </summary>
        SerialMode SerialMode { get; set; }

        /// <summary>
        /// Baud Rate        
        /// </summary>
        BaudRate BaudRate { get; set; }

        /// <summary>
        /// Serial port parity bits 
        /// </summary>
        ParityBit Parity { get; set; }

        /// <summary>
        /// Serial port stop bits
        /// </summary>
        StopBits StopBit { get; set; }
    }
}
