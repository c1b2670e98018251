/*
 * Holds a biometric device's connection and identity settings (network, serial port, Wi-Fi, VPN,
 * GSM and security values) as a settable implementation of IDevice. The copy constructor turns any
 * IDevice into this concrete type by copying the listed values one by one, with no validation or
 * derived values.
 */
namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    using System.IO.Ports;
    using System.Text;
    using JalviTix.Business.SDK;
    using JalviTix.Business.SDK.Data;
    using IDevice = JalviTix.Business.SDK.IDevice;

    public class Device : IDevice
    {
        public Device()
        {
        }

        /// <summary>
        /// A null source is allowed and gives the same result as the parameterless constructor:
        /// strings, Encoding and SecureKey stay null, numbers stay zero and IsGsmSupported stays
        /// null.
        /// </summary>
        public Device(IDevice device) : this()
        {
            if (device != null)
            {
                IPaddress = device.IPaddress;
                WiFiIPAddress = device.WiFiIPAddress;
                DeviceId = device.DeviceId;
                Port = device.Port;
                ComPort = device.ComPort;
                BaudRate = device.BaudRate;
                DataBitsPerByte = device.DataBitsPerByte;
                Parity = device.Parity;
                StopBit = device.StopBit;
                Encoding = device.Encoding;
                ConnectionType = device.ConnectionType;
                SslCertificateSubjectName = device.SslCertificateSubjectName;
                SSID = device.SSID;
                IsVPNConnected = device.IsVPNConnected;
                VPNIPAddress = device.VPNIPAddress;
                SerialNumber = device.SerialNumber;
                GsmIPAddress = device.GsmIPAddress;
                GsmGateway = device.GsmGateway;
                IsGsmSupported = device.IsGsmSupported;
                IsSecureFlag = device.IsSecureFlag;
                // Only the array reference is copied, so the new object and the source share the
                // same key bytes, and changing the contents through one changes both.
                SecureKey = device.SecureKey;
                EngineeringCode = device.EngineeringCode;
            }
        }

        public string IPaddress { get; set; }
        public string WiFiIPAddress { get; set; }
        public uint DeviceId { get; set; }
        public string Port { get; set; }
        public string ComPort { get; set; }
        public int BaudRate { get; set; }
        public int DataBitsPerByte { get; set; }
        public Parity Parity { get; set; }
        public System.IO.Ports.StopBits StopBit { get; set; }
        public Encoding Encoding { get; set; }
        public DeviceConnectionType ConnectionType { get; set; }
        public string SslCertificateSubjectName { get; set; }
        public string SSID { get; set; }
        public bool IsVPNConnected { get; set; }
        public string VPNIPAddress { get; set; }
        public string SerialNumber { get; set; }
        public string GsmIPAddress { get; set; }
        public string GsmGateway { get; set; }
        /// <summary>
        /// Unlike the other flags this is nullable, so a copy keeps an unknown value as null rather
        /// than turning it into false.
        /// </summary>
        public bool? IsGsmSupported { get; set; }
        public bool IsSecureFlag { get; set; }
        public byte[] SecureKey { get; set; }
        public int EngineeringCode { get; set; }
    }
}
