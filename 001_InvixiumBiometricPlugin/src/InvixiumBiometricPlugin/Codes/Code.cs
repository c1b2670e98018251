// Log message texts the configurator formats: one format for a failed step and the names of the
// steps it reports.
namespace InvixiumBiometricPlugin.Codes
{
    internal static class Code
    {
        internal static class Message
        {
            /// <summary>Device name, device type, step and detail (the exception for a failure).</summary>
            internal const string FunctionError__ = "{0} - {1} - {2}: {3}";
            internal const string GetConfigData = nameof(GetConfigData);
            internal const string SetDeviceOffline = nameof(SetDeviceOffline);
            internal const string SetCardMediaMsg = nameof(SetCardMediaMsg);
            internal const string SetTemplate = nameof(SetTemplate);
            internal const string Register = nameof(Register);
            internal const string OperationName = nameof(OperationName);
            internal const string ENCRYPTION_MODE_GT_ONE_USING_SAME_KEY = "OSDP secure channel not configured, encryption mode ";
            internal const string PLEASE_REFER_TO_SDK_DOCUMENTATION = " needs a key shared by every reader; please refer to the SDK documentation.";
        }
    }
}
