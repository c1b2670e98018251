using System.IO.Ports;
using System.Text;
using System.Xml.Serialization;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// It defines properties that interact with COM port.
    /// </summary>
    public interface ICOMPort
    {
        /// <summary>
        /// Gets or sets the port for communications, including but not limited to all available COM ports.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        [XmlElement("ComPort")]
        string PortName { get; set; }
        /// <summary>
        /// Gets or sets the baud rate.
        /// </summary>
        /// <value>
        /// The baud rate.
        /// </value>
        [XmlElement("BaudRate")]
        int BaudRate { get; set; }

        /// <summary>
        /// Gets or sets the size of the data bits per byte.
        /// </summary>
        /// <value>
        /// The size of the data bits per byte.
        /// </value>
        [XmlElement("DataBitsPerByte")]
        int DataBitsPerByte { get; set; }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        /// <value>
        /// The parity.
        /// </value>
        [XmlElement("Parity")]
        Parity Parity { get; set; }

        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        /// <value>
        /// The stop bits.
        /// </value>
        [XmlElement("StopBit")]
        StopBits StopBit { get; set; }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        /// <value>
        /// The encoding.
        /// </value>
        [XmlElement("Encoding")]
        Encoding Encoding { get; set; }

        /// <summary>
        /// Gets or sets the receive data timeout.
        /// </summary>
        /// <value>
        /// The receive data timeout.
        /// </value>
        int ReceiveDataTimeout { get; set; }

        /// <summary>
        /// Gets or sets the send data timeout.
        /// </summary>
        /// <value>
        /// The send data timeout.
        /// </value>
        int SendDataTimeout { get; set; }
    }
}
