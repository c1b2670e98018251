namespace JalviTix.Business.SDK
{
    /// <summary>
    /// It defines properties those interact with data packet
    /// </summary>
    public interface IDataPacket
    {
        /// <summary>
        /// Identifier. Its always 7E.
        /// </summary>
        /// <value>
        /// The synchronize.
        /// </value>
        uint Sync { get; set; }

        /// <summary>
        /// Device identifier.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        uint DeviceId { get; set; }

        /// <summary>
        /// It defines packet type.
        /// </summary>
        /// <value>
        /// The type of the response.
        /// </value>
        uint ResponseType { get; set; }

        /// <summary>
        /// Packet identifier.
        /// </summary>
        /// <value>
        /// The packet identifier.
        /// </value>
        uint PacketId { get; set; }

        /// <summary>
        /// Error code if device has not executed the command. Otherwise it is zero.
        /// </summary>
        /// <value>
        /// The error code.
        /// </value>
        int ErrorCode { get; set; }

        /// <summary>
        /// Tag identifier in which accompanying packet payload is meant for.
        /// </summary>
        /// <value>
        /// The tag identifier.
        /// </value>
        uint TagId { get; set; }

        /// <summary>
        /// Length of the packet.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        uint Length { get; set; }

        /// <summary>
        /// Packet payload. Payload is the data packet content.
        /// </summary>
        /// <value>
        /// The payload.
        /// </value>
        byte[] Payload { get; set; }

        /// <summary>
        /// It is cyclic redundancy check (CRC) for error detection. Payload length with CRC field provides defined incoming data space.
        /// A checksum function, computed over the entire GDP or EDP packets helps to check for any line errors. 
        /// If any line error is detected, the entire packet would be ignored and the application would be expected to use 
        /// the standard ACK/NAK protocol to request a re-transmission. 
        /// Alternatively, IXI_IDemand Device would do nothing, as the application would eventually timeout and restart the communication interface. 
        /// The choice is left to the application developer.
        /// </summary>
        /// <value>
        /// The payload cyclic redundancy check.
        /// </value>
        uint Crc32 { get; set; }

        /// <summary>
        /// Specify whether encryption flag is enable or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is secure; otherwise, <c>false</c>.
        /// </value>
        bool IsSecure { get; }
    }
}
