/*
 * Lists the card access rule choices, numbered 1 to 7. StringEnumConverter makes Newtonsoft.Json
 * write each one as its name, such as CARD_IDENTIFIER, and not as its number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace InvixiumBiometricPlugin
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CardAccessRuleOptions
    {
        CARD = 1,
        CARD_IDENTIFIER = 2,
        CONFIG = 3,
        CRED = 4,
        CRED_IDENTIFIER = 5,
        PIN = 6,
        IDENTIFIER = 7,
    }
}
