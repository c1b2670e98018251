namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Cellular modem and APN settings for a terminal. Every APN field except the two status flags
    /// is a string, including the port fields. Callers must format ports and codes as text.
    /// </summary>
    public interface IGSMSettings
    {
        /// <summary>
        /// Enable/Disable the modem 0-Off;1-On
        /// </summary>
        bool GSMCellularSimStatus { get; set; }

        /// <summary>
        /// Enable/Disable the data transmission 0-Off;1-On
        /// </summary>
        bool GSMCellularDataStatus { get; set; }
        
        /// <summary>
        /// Apn name
        /// </summary>
        string GSMCellularAPN { get; set; }
        
        /// <summary>
        /// Apn name
        /// </summary>
        string GSMCellularAPNName { get; set; }
        
        /// <summary>
        /// Mobile country code
        /// </summary>
        string GSMCellularAPNMCC { get; set; }
        
        /// <summary>
        /// Mobile network code
        /// </summary>
        string GSMCellularAPNMNC { get; set; }

        /// <summary>
        /// GPRS username
        /// </summary>
        string GSMCellularAPNUser { get; set; }
        
        /// <summary>
        /// GPRS server
        /// </summary>
        string GSMCellularAPNServer { get; set; }
        
        /// <summary>
        /// GPRS password
        /// </summary>
        string GSMCellularAPNPassword { get; set; }
        
        /// <summary>
        /// Proxy
        /// </summary>
        string GSMCellularAPNProxy { get; set; }

        /// <summary>
        /// Proxy port
        /// </summary>
        string GSMCellularAPNPort { get; set; }
        
        /// <summary>
        /// MMS proxy
        /// </summary>
        string GSMCellularAPNMMSProxy { get; set; }

        /// <summary>
        /// MMS proxy port
        /// </summary>
        string GSMCellularAPNMMSProxyPort { get; set; }
        
        /// <summary>
        /// MMSC port
        /// </summary>
        string GSMCellularAPNPortMMSC { get; set; }
        
        /// <summary>
        /// APN type
        /// </summary>
        string GSMCellularAPNType { get; set; }
    }
}
