namespace InvixiumBiometricPlugin.Models
{
    /// <summary>
    /// Tags that the connection writes into its log lines.
    /// </summary>
    public static class Constants
    {
        public const string SdkConnectionComponentLoggingType = "SdkConnection";
    }
}
