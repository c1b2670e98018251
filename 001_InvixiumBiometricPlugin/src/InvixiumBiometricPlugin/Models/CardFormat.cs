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

        [JsonProperty(PropertyName = "DisplayName", Required = Required.DisallowNull)]
        public string DisplayName { get; set; }

        /// <summary>
        /// How many even parity bits lead the format.
        /// </summary>
        [JsonProperty(PropertyName = "LeadingE", Required = Required.DisallowNull)]
        public int LeadingE { get; set; }

        /// <summary>
        /// Bit positions the first and second even parity are calculated over, comma separated.
        /// </summary>
        [JsonProperty(PropertyName = "E1", Required = Required.DisallowNull)]
        public string E1 { get; set; }

        [JsonProperty(PropertyName = "E2", Required = Required.DisallowNull)]
        public string E2 { get; set; }

        /// <summary>
        /// ID bits: each ByteDigit is an ID bit position.
        /// </summary>
        [JsonProperty(PropertyName = "IDB", Required = Required.DisallowNull)]
        public CardFormatBitGroup[] IDB { get; set; }

        /// <summary>
        /// Odd parity: each ByteDigit is an odd parity bit position and Index the bits it is
        /// calculated over.
        /// </summary>
        [JsonProperty(PropertyName = "ODB", Required = Required.DisallowNull)]
        public CardFormatBitGroup[] ODB { get; set; }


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

    /// <summary>
    /// One bit position of a format and the bit positions that go with it, all kept as strings.
    /// </summary>
    public class CardFormatBitGroup
    {
        [JsonProperty(PropertyName = "ByteDigit", Required = Required.Always)]
        public string ByteDigit { get; set; }

        [JsonProperty(PropertyName = "BitDigit", Required = Required.DisallowNull)]
        public string BitDigit { get; set; }

        [JsonProperty(PropertyName = "Index", Required = Required.Always)]
        public string Index { get; set; }
    }

    public class OddParityBitDetail
    {

        [JsonProperty(PropertyName = "ParityBitPosition", Required = Required.DisallowNull)]
        public string ParityBitPosition { get; set; }

        [JsonProperty(PropertyName = "ParityBitsCalc", Required = Required.DisallowNull)]
        public string ParityBitsCalc { get; set; }
    }

}
