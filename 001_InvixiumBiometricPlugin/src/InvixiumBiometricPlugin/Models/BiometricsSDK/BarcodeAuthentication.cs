/*
 * Holds barcode and QR scanning settings as a plain class implementing IBarcodeAuthentication. The
 * copy constructor lets values from any other implementation be copied into it, and ToString lets
 * them be logged with both key strings masked. The parameterless constructor leaves every property
 * at its language default, while the copy constructor substitutes fixed fallbacks.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class BarcodeAuthentication : IBarcodeAuthentication
    {
        public bool Status { get; set; }
        public bool AutoOn { get; set; }
        public bool OnlyQRScan { get; set; }
        public QRCodeScanningTypeEnum ScanningType { get; set; }
        public int DynamicQRCodeTimeout { get; set; }
        public string DynamicQREncryptionKey { get; set; }
        public bool isOnlyQRScanSupport { get; set; }
        public string IDCKey { get; set; }
        public BarcodeAuthentication() { }
        /// <summary>
        /// A null source gives Status, AutoOn, OnlyQRScan and isOnlyQRScanSupport false,
        /// ScanningType its zero value, DynamicQRCodeTimeout 10 and both keys empty strings. A
        /// non-null source is copied as is, except that a null key becomes an empty string.
        /// </summary>
        public BarcodeAuthentication(IBarcodeAuthentication barcodeAuthentication)
        {
            Status = barcodeAuthentication?.Status ?? false;
            AutoOn = barcodeAuthentication?.AutoOn ?? false;
            OnlyQRScan = barcodeAuthentication?.OnlyQRScan ?? false;
            ScanningType = barcodeAuthentication?.ScanningType ?? default(QRCodeScanningTypeEnum);
            DynamicQRCodeTimeout = barcodeAuthentication?.DynamicQRCodeTimeout ?? 10;
            DynamicQREncryptionKey = barcodeAuthentication?.DynamicQREncryptionKey ?? string.Empty;
            isOnlyQRScanSupport = barcodeAuthentication?.isOnlyQRScanSupport ?? false;
            IDCKey = barcodeAuthentication?.IDCKey ?? string.Empty;
        }
        public override string ToString()
        {
            // Key fields are masked, so this string does not expose either key wherever it is
            // logged.
            return $"BarcodeAuthentication: " +
                $"Status={Status}, " +
                $"AutoOn={AutoOn}, " +
                $"OnlyQRScan={OnlyQRScan}, " +
                $"ScanningType={ScanningType}, " +
                $"DynamicQRCodeTimeout={DynamicQRCodeTimeout}, " +
                $"DynamicQREncryptionKey={(string.IsNullOrEmpty(DynamicQREncryptionKey) ? string.Empty : "***")}, " +
                $"isOnlyQRScanSupport={isOnlyQRScanSupport}, " +
                $"IDCKey={(string.IsNullOrEmpty(IDCKey) ? string.Empty : "***")}";
        }
    }
}
