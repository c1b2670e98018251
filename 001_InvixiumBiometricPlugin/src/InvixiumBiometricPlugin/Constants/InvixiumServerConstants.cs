/*
 * Holds the fixed method names that the connection writes into its log lines. Each value is a
 * plain literal equal to the member name without its Method_ prefix, so a logged word can be
 * searched for directly in code.
 */
namespace InvixiumBiometricPlugin.Constants
{
    /// <summary>
    /// Names of the connection's SDK wrapper methods, as written into its log lines.
    /// </summary>
    public static class InvixiumServerConstants
    {
        /// <summary>
        /// These are literals rather than nameof expressions, so renaming a wrapper method leaves
        /// its logged name unchanged until the matching text here is edited too.
        /// </summary>
        public const string Method_StorePresenceSettings = "StorePresenceSettings";
        public const string Method_RestoreQRCodeAuthentication = "RestoreQRCodeAuthentication";
        public const string Method_EnableQRCodeAuthentication = "EnableQRCodeAuthentication";
        public const string Method_RetrieveQRCodeAuthentication = "RetrieveQRCodeAuthentication";
        public const string Method_ResetIXMWebUrl = "ResetIXMWebUrl";
        public const string Method_SetIXMWebUrl = "SetIXMWebUrl";
        public const string Method_RetrieveIXMWebUrl = "RetrieveIXMWebUrl";
        public const string Method_DeleteAllTransactionLogs = "DeleteAllTransactionLogs";
        public const string Method_RebootDeviceForcefully = "RebootDeviceForcefully";
        public const string Method_RebootDeviceGracefully = "RebootDeviceGracefully";
        public const string Method_UpgradeDeviceFirmware = "UpgradeDeviceFirmware";
    }
}
