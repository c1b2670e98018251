namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IWiFiCommunication return the Status of the WiFi
    /// </summary>
    public interface IWiFiCommunication
    {
        /// <summary>
        /// Get or Set the value to enable or disable WiFi
        /// </summary>
        bool WiFiStatus { get; set; }
    }
}
