using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IP settings for a Wi-Fi network. Addresses, gateway, mask and DNS are all strings, so the
    /// type does not check their format. IPMode chooses between DHCP and static addressing.
    /// </summary>
    public interface IWiFiNetworkSetting
    {
        /// <summary>
        /// Get or sets the IP mode i.e either DHCP or Static
        /// </summary>
        IPMode IPMode { get; set; }
        /// <summary>
        /// Get or sets the IP Address
        /// </summary>
        string IPAddress { get; set; }
        /// <summary>
        /// Get or sets the Gateway of the Wifi Network
        /// </summary>
        string Gateway { get; set; }
        /// <summary>
        /// Get or sets the Subnetmask of the Wifi Network
        /// </summary>
        string Subnetmask { get; set; }
        /// <summary>
        /// Get or sets the the first DNS of the Wifi Network
        /// </summary>
        string Dns1 { get; set; }
        /// <summary>
        /// Get or sets the the second DNS of the Wifi Network
        /// </summary>
        string Dns2 { get; set; }
    }
}
