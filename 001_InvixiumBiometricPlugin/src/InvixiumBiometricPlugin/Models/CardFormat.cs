using Newtonsoft.Json;

namespace InvixiumBiometricPlugin.Models
{
    /// <summary>
    /// Bit layout and parity rules for one card format, read from JSON.
    /// </summary>
    public class CardFormat

    {
        /// <summary>
        /// Required.Always makes a missing or null value a deserialization error.
        /// </summary>
        [JsonProperty(PropertyName = "IsEnabled", Required = Required.Always)]
        public bool IsEnabled { get; set; }

        [JsonProperty(PropertyName = "CardFormatName", Required = Required.Always)]
        public string CardFormatName { get; set; }

        [JsonProperty(PropertyName = "Id", Required = Required.Always)]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "TotalBits", Required = Required.Always)]
        public int TotalBits { get; set; }

        /// <summary>
        /// Bit positions are kept as raw strings and are not parsed here.
        /// </summary>
        [JsonProperty(PropertyName = "IdBitPositions", Required = Required.Always)]
        public string IdBitPositions { get; set; }

        /// <summary>
        /// Required.DisallowNull lets the key be absent, leaving null, but rejects an explicit JSON
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "FacilityCodeBits", Required = Required.DisallowNull)]
        public string FacilityCodeBits { get; set; }

        /// <summary>
        /// Either parity array may stay null when its key is omitted, so check for null before
        /// iterating.
        /// </summary>
        [JsonProperty(PropertyName = "EvenParityBitDetails", Required = Required.DisallowNull)]
        public EvenParityBitDetail[] EvenParityBitDetails { get; set; }

        [JsonProperty(PropertyName = "OddParityBitDetails", Required = Required.DisallowNull)]
        public OddParityBitDetail[] OddParityBitDetails { get; set; }


    }


    /// <summary>
    /// Names one parity bit position and the bits it is calculated over, both kept as strings.
    /// </summary>
    public class EvenParityBitDetail
    {
        [JsonProperty(PropertyName = "ParityBitPosition", Required = Required.DisallowNull)]
        public string ParityBitPosition { get; set; }

        [JsonProperty(PropertyName = "ParityBitsCalc", Required = Required.DisallowNull)]
        public string ParityBitsCalc { get; set; }

    }

    public class OddParityBitDetail
    {

        [JsonProperty(PropertyName = "ParityBitPosition", Required = Required.DisallowNull)]
        public string ParityBitPosition { get; set; }

        [JsonProperty(PropertyName = "ParityBitsCalc", Required = Required.DisallowNull)]
        public string ParityBitsCalc { get; set; }
    }

}
