/*
 * Holds one device's connection settings as plain settable properties: addresses and port,
 * serial-line parameters, transport type, certificate subject name, VPN and cellular details, a
 * security flag with key bytes, and an engineering code. No property checks or links its value to
 * another, so any combination can be set.
 */
using System.IO.Ports;
using System.Text;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK
{
    internal class Device : IDevice
    {
        // Common properties
        public string IPaddress { get; set; }
        public string WiFiIPAddress { get; set; }
        public uint DeviceId { get; set; }
        public string Port { get; set; }

        //Required for serial port
        public string ComPort { get; set; }
        public int BaudRate { get; set; }
        public int DataBitsPerByte { get; set; }
        public Parity Parity { get; set; }
        public System.IO.Ports.StopBits StopBit { get; set; }
        public Encoding Encoding { get; set; }

        //Required for ethernet and Gsm
        public DeviceConnectionType ConnectionType { get; set; }

        public string SslCertificateSubjectName { get; set; }

        //Required for Wifi
        public string SSID { get; set; }

        //Required for VPN
        public bool IsVPNConnected { get; set; }
        public string VPNIPAddress { get; set; }

        public string SerialNumber { get; set; }

        //GMS properties
        public string GsmIPAddress { get; set; }
        public string GsmGateway { get; set; }
        /// <summary>
        /// Nullable, so a third state exists beside true and false.
        /// </summary>
        public bool? IsGsmSupported { get; set; }

        //Algorithm - 10 IXM Legacy
        public bool IsSecureFlag { get; set; }
        /// <summary>
        /// Raw key bytes; null when unset.
        /// </summary>
        public byte[] SecureKey { get; set; }

        //Device Security Enhancement
        public int EngineeringCode { get; set; }
    }
}
