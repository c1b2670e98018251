/*
 * Holds the serial port settings that ISerialNetworkSetting requires: mode, baud rate, parity and
 * stop bits. Each one sits in a plain field behind a get/set property. Setters store values
 * unchanged and do no range checks, so any enum value a caller casts in is kept and passed on as
 * it is.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace Invixium.Integration
{
    internal class SerialNetworkSettings : ISerialNetworkSetting
    {
        /// <summary>
        /// Until a setter runs, each field holds its enum's zero value, so an instance that is
        /// created but never filled carries those defaults.
        /// </summary>
        private JalviTix.Business.SDK.Data.SerialMode _serialMode;
        private JalviTix.Business.SDK.Data.BaudRate _baudRate;
        private JalviTix.Business.SDK.Data.ParityBit _parity;
        private JalviTix.Business.SDK.Data.StopBits _stopBit;
        public JalviTix.Business.SDK.Data.SerialMode SerialMode
        {
            get
            {
                return _serialMode;
            }
            set
            {
                _serialMode = value;
            }
        }

        public JalviTix.Business.SDK.Data.BaudRate BaudRate
        {
            get
            {
                return _baudRate;
            }
            set
            {
                _baudRate = value;
            }
        }

        public JalviTix.Business.SDK.Data.ParityBit Parity
        {
            get
            {
                return _parity;
            }
            set
            {
                _parity = value;
            }
        }

        public JalviTix.Business.SDK.Data.StopBits StopBit
        {
            get
            {
                return _stopBit;
            }
            set
            {
                _stopBit = value;
            }
        }
    }
}
