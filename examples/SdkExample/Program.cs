// Example caller of the SDK: connects to the reader at <address> <port>, prints its device
// information and clock, sets the clock to now and reads it back.
using System;
using System.IO.Ports;
using System.Text;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Data;

namespace SdkExample
{
    /// <summary>The reader's connection settings, as a host program hands them to the SDK.</summary>
    class Reader : IDevice
    {
        public string IPaddress { get; set; }
        public string WiFiIPAddress { get; set; }
        /// <summary>
        /// Main never sets DeviceId, so the connection always gets this default of 1.
        /// </summary>
        public uint DeviceId { get; set; } = 1;
        public string Port { get; set; }
        public string ComPort { get; set; }
        public int BaudRate { get; set; }
        public int DataBitsPerByte { get; set; }
        public Parity Parity { get; set; }
        public System.IO.Ports.StopBits StopBit { get; set; }
        public Encoding Encoding { get; set; }
        /// <summary>
        /// Main sets only IPaddress and Port, so the connection gets Ethernet from this default,
        /// and every other field stays null, zero or false.
        /// </summary>
        public DeviceConnectionType ConnectionType { get; set; } = DeviceConnectionType.Ethernet;
        public string SslCertificateSubjectName { get; set; }
        public string SSID { get; set; }
        public bool IsVPNConnected { get; set; }
        public string VPNIPAddress { get; set; }
        public string SerialNumber { get; set; }
        public string GsmIPAddress { get; set; }
        public string GsmGateway { get; set; }
        public bool? IsGsmSupported { get; set; }
        public bool IsSecureFlag { get; set; }
        public byte[] SecureKey { get; set; }
        public int EngineeringCode { get; set; }
    }

    static class Program
    {
        /// <summary>
        /// Exit code 2 means the arguments were wrong and 0 means every step finished. An exception
        /// from any SDK call is not caught here, so it ends the process instead of returning a
        /// code.
        /// </summary>
        static int Main(string[] args)
        {
            // Exactly two arguments are needed. Any other count prints the usage line to standard
            // error and returns before any connection is made.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SdkExample <address> <port>");
                return 2;
            }
            // The using block disposes the connection when the block ends, whether it ends
            // normally or by an exception. The port argument is passed on as the text typed, with
            // no parsing here.
            using (var connection = new NetworkConnection(new Reader { IPaddress = args[0], Port = args[1] }))
            {
                connection.OpenConnection();
                // The device information is read after OpenConnection, and the same open
                // connection then serves the clock manager.
                var info = new DeviceInfoManager(connection).GetDeviceInfoByIP();
                Console.WriteLine($"Device {info.Id}: {info.Name}, serial {info.SerialNo}, firmware {info.FwVersion}, MAC {info.Mac}, {info.IPAddress}:{info.Port}");
                var clock = new ClockManager(connection);
                // The format is a 24-hour clock with no fraction of a second.
                Console.WriteLine("Clock: " + clock.RetrieveDateTime().DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                // DateTime.Now is this machine's local time, so local time, not UTC, is sent to
                // the reader.
                clock.StoreDateTime(new Clock { DateTime = DateTime.Now });
                // Reading the clock again after the store shows whether the new value took. It may
                // differ from the time sent by the seconds between the calls, since the format
                // drops fractions.
                Console.WriteLine("Clock set, read back: " + clock.RetrieveDateTime().DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            return 0;
        }
    }
}
