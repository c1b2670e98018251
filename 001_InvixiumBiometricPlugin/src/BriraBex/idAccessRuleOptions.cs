/*
 * Lists the ID access rule choices, numbered 1 to 4. Newtonsoft.Json writes and reads them as
 * names through StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace InvixiumBiometricPlugin
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum IdAccessRuleOptions
    {
        CRED = 1,
        IDENTIFIER = 2,
        PIN = 3,
        CRED_IDENTIFIER = 4
    }
}
