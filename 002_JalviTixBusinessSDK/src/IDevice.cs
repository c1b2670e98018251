using System.IO.Ports;
using System.Text;
using System.Xml.Serialization;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// It defines properties and methods that interact with device.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Gets or sets the ip address.
        /// </summary>
        /// <value>
        /// The ip address.
        /// </value>
        [XmlElement("IPaddress")]
        string IPaddress { get; set; }

        /// <summary>
        /// Gets or sets the wifi ip address.
        /// Its valid only if device supports wifi capability.
        /// </summary>
        /// <value>
        /// The wifi ip address.
        /// </value>
        [XmlElement("WiFiIPAddress")]
        string WiFiIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        uint DeviceId { get; set; }        

        /// <summary>
        /// Gets or sets the port. TCP port number.
        /// It doesn't need to set. Its set by the specific library itself.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        [XmlElement("Port")]
        string Port { get; set; }

        /// <summary>
        /// Gets or sets the port for communications, including but not limited to all available COM ports.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        [XmlElement("ComPort")]
        string ComPort { get; set; }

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
        /// Gets or sets the type of the connection.
        /// </summary>
        /// <value>
        /// The type of the connection.
        /// </value>
        [XmlElement("ConnectionType")]
        Data.DeviceConnectionType ConnectionType { get; set; }

        /// <summary>
        /// To use TLS connection. This property expect a SSL certificate's subject name.
        /// </summary>
        /// <value>
        /// The SSL certificate subject name.
        /// </value>
        [XmlElement("SslCertificateSubjectName")]
        string SslCertificateSubjectName { get; set; }

        /// <summary>
        /// Gets or sets the SSID.
        /// </summary>
        /// <value>
        /// The SSID.
        /// </value>
        [XmlElement("SSID")]
        string SSID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is vpn connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is vpn connected; otherwise, <c>false</c>.
        /// </value>
        [XmlElement("IsVPNConnected")]
        bool IsVPNConnected { get; set; }

        /// <summary>
        /// Gets or sets the vpn ip address.
        /// </summary>
        /// <value>
        /// The VPN ip address.
        /// </value>
        [XmlElement("VPNIPAddress")]
        string VPNIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the serial number of device.
        /// </summary>
        [XmlElement("SerialNumber")]
        string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the of Gsm IP Address.
        /// </summary>
        [XmlElement("GsmIPAddress")]
        string GsmIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the of Gsm GateWay.
        /// </summary>
        [XmlElement("GsmGateway")]
        string GsmGateway { get; set; }

        /// <summary>
        /// Gets or sets the is Gsm Supported.
        /// </summary>
        [XmlElement("IsGsmSupported")]
        bool? IsGsmSupported { get; set; }

        /// <summary>
        /// Gets or sets the if encryption is enabled.
        /// </summary>
        [XmlElement("IsSecureFlag")]
        bool IsSecureFlag { get; set; }

        /// <summary>
        /// Gets or sets the secure key.
        /// </summary>
        [XmlElement("SecureKey")]
        byte[] SecureKey { get; set; }

        /// <summary>
        /// Gets or sets the engineering code.
        /// </summary>
        [XmlElement("EngineeringCode")]
        int EngineeringCode { get; set; }
    }
}
