namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;
    using System.Net;

    /// <summary>
    /// Provides interface to access destop setting on device and its various 
    /// peoperties 
    /// </summary>
    public interface IEthernetNetworkSetting
    {
        /// <summary>
        /// Gets and sets IP mode (true- DHCP, false- StaticIP)
        /// </summary>
        IPMode IPMode { get; set; }

        /// <summary>
        ///Gets and sets IPAddress for the device 
        /// </summary>
        IPAddress IPAddress { get; set; }

        /// <summary>
        /// Gets and sets the Port
        /// </summary>
        uint Port { get; set; }

        /// <summary>
        /// Gets and sets the  Gateway
        /// </summary>
        IPAddress Gateway { get; set; }

        /// <summary>
        /// Gets and sets the Netmask
        /// </summary>
        IPAddress Netmask { get; set; }

        /// <summary>
        /// Gets and sets the DNS1 IP 
        /// </summary>
        IPAddress Dns1 { get; set; }

        /// <summary>
        /// Gets and sets the DNS2 IP 
        /// </summary>
        IPAddress Dns2 { get; set; }

        /// <summary>
        /// Read only mac address for the Kiosk device
        /// </summary>
        string MacAddress { get; set; }
    }
}
