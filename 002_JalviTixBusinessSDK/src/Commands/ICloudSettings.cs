namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access cloud setting configuration, and cloud certificate configuration on device.
    /// </summary>
    public interface ICloudSettings
    {
        /// <summary>
        /// Gets and sets the Cloud mode status in the range of  Enable or Disable .
        /// 
        /// ON - Pushes events to cloud and accepts cloud request.
        /// 
        /// OFF - Device accepts wave fingerprint request and pushes wave fingerprint events to cloud.
        /// </summary>
        bool CloudStatus { get; set; }

        /// <summary>
        ///  Gets and sets the Cloud IP address.
        /// </summary>
        string CloudUrl { get; set; }

        /// <summary>
        ///  Gets and sets the Cloud Port number of Device in the range of 1 to 65535.
        /// </summary>
        int Port { get; set; }

        /// <summary>
        ///  Gets and sets the status of cloud via an SSl server.
        /// </summary>
        bool SSLStatus { get; set; }

        /// <summary>
        ///  Gets and sets the status of wether or not Cloud Client will use the sample certificate to communicate with an IXWeb SSL server Cloud.
        /// </summary>
        bool DefaultCertificate { get; set; }

        /// <summary>
        ///  Gets and sets the Certificate file of Cloud client.
        /// </summary>
        string SelectedCertificate { get; set; }

        /// <summary>
        ///  Gets and sets the password of Certificate file of Cloud client.
        /// </summary>
        string CertificatePassword { get; set; }
    }
}
