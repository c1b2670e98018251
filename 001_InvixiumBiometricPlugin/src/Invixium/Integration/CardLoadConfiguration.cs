using Newtonsoft.Json;
using InvixiumBiometricPlugin.Models;

namespace Invixium.Integration
{
    /// <summary>
    /// Both members are Required.Always, so deserialization throws if either is missing or null.
    /// </summary>
    internal class CardLoadConfiguration
    {
        /// <summary>
        /// Separates the bit positions in a format's E1, E2 and Index lists.
        /// </summary>
        public const string CardFormatParitySeparator = ",";


        [JsonProperty(PropertyName = "EraseBeforeLoad", Required = Required.Always)]
        public bool EraseBeforeLoad { get; set; }


        [JsonProperty(PropertyName = "CardFormats", Required = Required.Always)]
        public CardFormat[] CardFormats { get; set; }

        public bool HasCardFormats => CardFormats != null && CardFormats.Length > 0;

    }
}
