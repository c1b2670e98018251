using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// When Status is true, the terminal's network access is governed by the IP and MAC lists.
    /// </summary>
    public interface INetworkSecuritySettings
    {
        /// <summary>
        /// Determines the network security settings is enabled or disabled
        /// True-Enabled;False-Disabled;
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Lists the IP address that is secured from network access to the terminal
        /// </summary>
        ICollection<IIPAddressSecurityInfo> IPAddressList { get; set; }

        /// <summary>
        /// Lists the MAC address that is secured from network access to the terminal
        /// </summary>
        ICollection<IMACAddressSecurityInfo> MACAddressList { get; set; }
    }
}
