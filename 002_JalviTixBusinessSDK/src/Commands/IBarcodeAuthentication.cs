using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents barcode authentication properties
    /// </summary>
    public interface IBarcodeAuthentication
    {
        /// <summary>
        /// Gets or sets the barcode authentication status 
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets or sets the auto on status
        /// </summary>
        bool AutoOn { get; set; }

        /// <summary>
        /// Gets or sets the only QRScan status
        /// </summary>
        bool OnlyQRScan { get; set; }

        /// <summary>
        /// Gets or sets the barcode scanning type 
        /// </summary>
        QRCodeScanningTypeEnum ScanningType { get; set; }

        /// <summary>
        /// Gets or sets the timeout value for dynamic QR code
        /// </summary>
        int DynamicQRCodeTimeout { get; set; }
        /// <summary>
        /// Gets or sets the encryption key
        /// </summary>
        string DynamicQREncryptionKey { get; set; }
        /// <summary>
        /// Gets or sets the only QRScan status
        /// </summary>
        bool isOnlyQRScanSupport { get; set; }

        /// <summary>
        /// Gets or sets IDCKey
        /// </summary>
        string IDCKey { get; set; }

    }
}
