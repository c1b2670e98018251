/*
 * Holds serial-port settings as settable properties. The constructor presets 4800 baud, 8 data
 * bits, no parity, one stop bit, ASCII encoding and an empty port name.
 */
using System.Text;
using JalviTix.Business.SDK.IXMException;
using System.IO.Ports;

namespace JalviTix.Business.SDK
{
    internal class COMPort : ICOMPort
    {
        public COMPort()
        {
            // Both timeouts start at -1, which is the value System.IO.Ports uses for
            // SerialPort.InfiniteTimeout.
            ReceiveDataTimeout = -1;
            SendDataTimeout = -1;
            Encoding = System.Text.Encoding.ASCII;
            StopBit = StopBits.One;
            Parity = Parity.None;
            DataBitsPerByte = 8;
            BaudRate = 4800;
            PortName = string.Empty;
        }

        public string PortName { get; set; }

        public int BaudRate { get; set; }

        public int DataBitsPerByte { get; set; }

        public Parity Parity { get; set; }

        public StopBits StopBit { get; set; }

        public System.Text.Encoding Encoding { get; set; }

        public int SendDataTimeout { get; set; }

        public int ReceiveDataTimeout { get; set; }
    }
}
