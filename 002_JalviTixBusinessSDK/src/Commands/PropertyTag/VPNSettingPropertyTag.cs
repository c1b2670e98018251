/*
 * Key to IsVPNEnable count 1 to 17, and 18 and 19 are unused. The certificate list members take 20
 * to 22, and VPNConnected 28 is followed by VPNIPAddress 29.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VPNSettingPropertyTag
    {
        Key = 1,
        VPNName,
        VPNType,
        ServerName,
        UserName,
        Password,
        DNSServer,
        SearchDomain,
        RouteGateway,
        MPPEEncryption,
        L2TPSecret,
        IPSECIdentifier,
        IPSECSecret,
        UserCertificate,
        CACertificate,
        ServerCertificate,
        IsVPNEnable,

        CertificateListMainTag = 20,
        CertificateFileName,
        CertificatePassword,
        VPNConnected = 28,
        VPNIPAddress
    }
}
