/*
 * Carries one integer telnet status for ITelnetSettings. The setter accepts any int, and the value
 * is 0 until it is assigned.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace Invixium.Integration
{
    internal class TelnetSettings : ITelnetSettings
    {
        private int _telnetStatus;
        
        public int TelnetStatus { 
            get
            {
                return _telnetStatus;
            }
            set
            {
                _telnetStatus = value;
            }
        }
    }
}
