using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVPNProfileSetting object contains all the properties related to VPN Profile Setting.
    /// </summary>
    public interface IVPNProfileSetting
    {
        /// <summary>
        /// Gets or sets the VPN Name.
        /// </summary>
        string VPNName { get; set; }

        /// <summary>
        /// Gets or sets the VPN Type.
        /// </summary>
        VPNType VPNType { get; set; }

        /// <summary>
        ///Gets or sets the VPN Address.
        /// </summary>
        string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the VPN Username.
        /// </summary>
        string UserName { get; set; }

        /// <summary>
        /// Gets or sets the VPN Password.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Gets or sets the VPN DNS Server.
        /// </summary>
        string DNSServer { get; set; }

        /// <summary>
        /// Gets or sets the VPN Search Domain.
        /// </summary>
        string SearchDomain { get; set; }

        /// <summary>
        /// Gets or sets the VPN RouteGateway.
        /// </summary>
        string RouteGateway { get; set; }

        /// <summary>
        /// Gets or sets the value whether MPPE Encryption is enabled.
        /// </summary>
        bool MPPEEncryption { get; set; }

        /// <summary>
        /// Gets or sets the VPN L2TP Secret.
        /// </summary>
        string L2TPSecret { get; set; }

        /// <summary>
        /// Gets or sets the VPN IPSec Identifier.
        /// </summary>
        string IPSECIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the VPN IPSec Secret.
        /// </summary>
        string IPSECSecret { get; set; }

        /// <summary>
        /// Gets or sets the VPN User Certificate
        /// </summary>
        string UserCertificate { get; set; }

        /// <summary>
        /// Gets or sets the VPN CA Certificate
        /// </summary>
        string CACertificate { get; set; }

        /// <summary>
        /// Gets or sets the VPN Server Certificate
        /// </summary>
        string ServerCertificate { get; set; }

        /// <summary>
        /// Gets or sets the value of IsVPNEnable
        /// </summary>
        bool IsVPNEnable { get; set; }

        /// <summary>
        /// Gets or sets the value of whether VPN Connected or not
        /// </summary>
        bool IsVPNConnected { get; set; }

        /// <summary>
        /// Gets or sets the VPN IP Address
        /// </summary>
        string VPNIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the VPN CertificateFileName
        /// </summary>
        string CertificateFileName { get; set; }

        /// <summary>
        /// Gets or sets the VPN CertificatePassword
        /// </summary>
        string CertificatePassword { get; set; }
    }
}
