namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Holds one address entry for the network security list. It is kept as a string so both IPv4
    /// and IPv6 text forms fit.
    /// </summary>
    public interface IIPAddressSecurityInfo
    {
        /// <summary>
        /// IP address either IPv4 or IPv6 format
        /// </summary>
        string IPAddress { get; set; }
    }
}
