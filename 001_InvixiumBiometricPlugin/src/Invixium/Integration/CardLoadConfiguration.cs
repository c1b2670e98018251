using Newtonsoft.Json;
using InvixiumBiometricPlugin.Models;

namespace Invixium.Integration
{
    /// <summary>
    /// Both members are Required.Always, so deserialization throws if either is missing or null.
    /// </summary>
    internal class CardLoadConfiguration
    {


        [JsonProperty(PropertyName = "EraseBeforeLoad", Required = Required.Always)]
        public bool EraseBeforeLoad { get; set; }


        [JsonProperty(PropertyName = "CardFormats", Required = Required.Always)]
        public CardFormat[] CardFormats { get; set; }

    }
}
