namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Holds one MAC address entry for the network security list, as text.
    /// </summary>
    public interface IMACAddressSecurityInfo
    {
        /// <summary>
        /// A MAC address is a six-part (48 bits) address commonly written in hexadecimal 
        /// and used as an intranet identifier.
        /// </summary>
        string MACAddress { get; set; }
    }
}
