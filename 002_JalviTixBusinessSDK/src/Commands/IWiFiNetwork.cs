using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    public interface IWiFiNetwork
    {
        /// <summary>
        /// Get or sets the SSID i.e the name of the Wifi network
        /// </summary>
        string SSID { get; set; }

        /// <summary>
        /// Get or sets the Security Mode of the Wifi Network
        /// </summary>
        string SecurityMode { get; set; }

        /// <summary>
        /// Get or sets the Signal Strength of the Wifi Network
        /// </summary>
        int SignalStrength { get; set; }

        /// <summary>
        /// Get or sets the Connected SSID
        /// </summary>
        string ConnectedSSID { get; set; }

        /// <summary>
        /// Address settings used for this network, kept in a nested object.
        /// </summary>
        IWiFiNetworkSetting WifiNetworkSetting { get; set; }

        /// <summary>
        /// Password and encryption type for joining the network, held as plain values in the
        /// contract.
        /// </summary>
        string Password { get; set; }
        WiFiEncryptionType WiFiEncryptionType { get; set; }

    }
}
