using JalviTix.Business.SDK.IXMException;

namespace InvixiumBiometricPlugin.Modules
{
    /// <summary>
    /// Turns a device error code into text.
    /// </summary>
    public static class ConversionHelper
    {
        /// <summary>
        /// Gives the SDK's name for the code and the SDK's message for it; code 0 has no message.
        /// </summary>
        public static (string, string) GetIXMErrorCodeDetail(string errorCode)
        {
            int code = int.Parse(errorCode);
            return (((IXMErrorCode)code).ToString(), IXMErrorHandler.GetExceptionByErrorCode(code)?.Message);
        }
    }
}
