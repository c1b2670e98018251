/*
 * Defines the biometric access rule choices, which Newtonsoft.Json reads and writes by name rather
 * than by number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace InvixiumBiometricPlugin
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum BiometricAccessRuleOptions
    {
        BIO = 1,
        CRED = 2,
        BIO_BYPASS = 3
    }
}
