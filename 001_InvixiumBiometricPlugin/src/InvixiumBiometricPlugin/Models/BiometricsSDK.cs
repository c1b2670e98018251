/*
 * Declares the Newtonsoft.Json data shapes exchanged with the biometric device API, binding each
 * property to a snake_case key through JsonProperty. Response types share a result list, a numeric
 * code and a message. Request wrappers nest one settings object under a single key.
 * DeviceConfigurationData groups the device, input Wiegand and output Wiegand sections, and most
 * of their properties use NullValueHandling.Ignore: unset values are left out when writing, and
 * JSON nulls are skipped when reading. The uninitialized non-nullable warning is disabled
 * throughout, so properties can still be null after deserialization when a key is absent.
 */
#pragma warning disable CS8618 // Non-nullable field is uninitialized.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace InvixiumBiometricPlugin.Models
{
    public partial class BiometricsSDK
    {

        #region Users Advanced
        public partial class UsersAdvanced
        {
            /// <summary>
            /// Nullable, so a missing or null key stays null and is distinct from an explicit 0.
            /// </summary>
            [JsonProperty("min_fingers_to_enroll")]
            public long? MinFingersToEnroll { get; set; }
        }
        #endregion
        #region Sensor Settings
        public partial class GetSensorSettingsResponse
        {
            /// <summary>
            /// The result arrives as a list of strings, alongside the numeric code and an optional
            /// message.
            /// </summary>
            [JsonProperty(PropertyName = "result")]
            public List<string> Result { get; set; }

            [JsonProperty(PropertyName = "code")]
            public long Code { get; set; }

            /// <summary>
            /// Nullable because a response may omit the message or send null.
            /// </summary>
            [JsonProperty(PropertyName = "message")]
            public string? Message { get; set; }
        }
        public partial class SetSensorSettings
        {
            /// <summary>
            /// Serializes as {"sensor_setting": {...}}, with the SensorSetting object nested
            /// inside.
            /// </summary>
            [JsonProperty("sensor_setting")]
            public SensorSetting SensorSetting { get; set; }
        }
        #endregion

        #region Biometrics Engine
        public partial class BiometricsEngineResponse
        {
            /// <summary>
            /// Has the same result, code and message shape as GetSensorSettingsResponse, here for
            /// the biometrics engine section.
            /// </summary>
            [JsonProperty("result")]
            public List<string> Result { get; set; }

            [JsonProperty("code")]
            public long Code { get; set; }

            [JsonProperty("message")]
            public string? Message { get; set; }
        }
        public partial class BiometricsEngineConfiguration
        {
            /// <summary>
            /// When written, the engine settings are nested under the biometric_configuration key.
            /// </summary>
            [JsonProperty("biometric_configuration")]
            public BiometricConfiguration BiometricConfiguration { get; set; }
        }
        #endregion
    }

    #region Fingers Replaces 

    public partial class Replaces
    {
        /// <summary>
        /// Each property maps one JSON key to a long. Because the properties are not nullable, a
        /// missing key leaves the value at 0.
        /// </summary>
        [JsonProperty("template_error_1x1")]
        public long TemplateError1X1 { get; set; }

        [JsonProperty("template_error_1x5")]
        public long TemplateError1X5 { get; set; }

        [JsonProperty("template_error_1x10")]
        public long TemplateError1X10 { get; set; }

        [JsonProperty("template_error_2x1")]
        public long TemplateError2X1 { get; set; }

        [JsonProperty("template_error_2x5")]
        public long TemplateError2X5 { get; set; }

        [JsonProperty("template_error_2x10")]
        public long TemplateError2X10 { get; set; }

        [JsonProperty("template_error_far")]
        public long TemplateErrorFar { get; set; }

        [JsonProperty("template_block_fips_failure")]
        public long TemplateBlockFipsFailure { get; set; }

        [JsonProperty("template_error_disabled_key")]
        public long TemplateErrorDisabledKey { get; set; }

        [JsonProperty("good_but_uses_calibration_match")]
        public long GoodButUsesCalibrationMatch { get; set; }

        [JsonProperty("finger_positions_mismatch")]
        public long FingerPositionsMismatch { get; set; }

        [JsonProperty("n_to_n_template_count_mismatch")]
        public long NToNTemplateCountMismatch { get; set; }
    }
    #endregion
    #region PIV Card Configuration
    public partial class PivCardConfiguration
    {
        [JsonProperty("configuration_name")]
        public string ConfigurationName { get; set; }

        [JsonProperty("configuration_uuid")]
        public string ConfigurationUuid { get; set; }

        [JsonProperty("parser_name")]
        public string ParserName { get; set; }

        /// <summary>
        /// The JSON object becomes a dictionary keyed by its property names, with each value read
        /// as a PivCard.
        /// </summary>
        [JsonProperty("id_fields")]
        public Dictionary<string, PivCard> IdFields { get; set; }

        [JsonProperty("proximity_card_output")]
        public PivCard ProximityCardOutput { get; set; }

        /// <summary>
        /// An array of data elements, each pairing a name with a numeric id.
        /// </summary>
        [JsonProperty("data_structures")]
        public List<DataStructure> DataStructures { get; set; }
    }

    public partial class DataStructure
    {
        [JsonProperty("data_element_name")]
        public string DataElementName { get; set; }

        [JsonProperty("data_element_id")]
        public long DataElementId { get; set; }
    }
    #endregion
    #region Flex / T3 / TFace
    public partial class DeviceConfigurationResponse
    {
        [JsonProperty("result")]
        public List<string> Result { get; set; }

        [JsonProperty("code")]
        public long Code { get; set; }

        /// <summary>
        /// Unlike the engine and sensor responses, Message is not nullable here. Because the
        /// nullable warnings are disabled, a null still deserializes.
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }
    }

    public partial class DeviceConfiguration
    {
        /// <summary>
        /// StringEnumConverter sends the enum as its member name, and NullValueHandling.Ignore
        /// leaves the key out completely when the value is null.
        /// </summary>
        [JsonProperty("access_rule_options", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public AccessRuleOptionsEnum? AccessRuleOptions { get; set; }

        /// <summary>
        /// Nullable with Ignore, so an instance with only some properties set serializes to just
        /// those keys.
        /// </summary>
        [JsonProperty("access_rule_timeout", NullValueHandling = NullValueHandling.Ignore)]
        public long? AccessRuleTimeout { get; set; }

        [JsonProperty("auto_record_credential", NullValueHandling = NullValueHandling.Ignore)]
        public bool? AutoRecordCredential { get; set; }

        [JsonProperty("external_device_configuration", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ExternalDeviceConfiguration? ExternalDeviceConfiguration { get; set; }

        /// <summary>
        /// Typed as IdAccessRuleOptionsEnum rather than the IdAccessRuleOptions enum; both are
        /// written as names through StringEnumConverter.
        /// </summary>
        [JsonProperty("id_rule_options", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public IdAccessRuleOptionsEnum? IdRuleOptions { get; set; }
    }

    public partial class BiometricsSDK
    {
        public partial class InputWiegandConfiguration
        {
            /// <summary>
            /// Six optional input Wiegand slots. A slot that is absent or null in the JSON stays
            /// null after reading.
            /// </summary>
            [JsonProperty("wiegand_a", NullValueHandling = NullValueHandling.Ignore)]
            public InputWiegand WiegandA { get; set; }

            [JsonProperty("wiegand_b", NullValueHandling = NullValueHandling.Ignore)]
            public InputWiegand WiegandB { get; set; }

            [JsonProperty("wiegand_c", NullValueHandling = NullValueHandling.Ignore)]
            public InputWiegand WiegandC { get; set; }

            [JsonProperty("wiegand_d", NullValueHandling = NullValueHandling.Ignore)]
            public InputWiegand WiegandD { get; set; }

            [JsonProperty("wiegand_e", NullValueHandling = NullValueHandling.Ignore)]
            public InputWiegand WiegandE { get; set; }

            /// <summary>
            /// The key uses mixed case. Newtonsoft writes it exactly as given, and when reading it
            /// falls back to a case-insensitive key match.
            /// </summary>
            [JsonProperty("wiegand_mYCRO", NullValueHandling = NullValueHandling.Ignore)]
            public InputWiegand WiegandMYCRO { get; set; }
        }
    }

    public partial class BiometricsSDK
    {
        public partial class OutputWiegand
        {
            /// <summary>
            /// Nine output Wiegand slots, each with name, size and data keys. The properties are
            /// declared out of numeric order, which affects only the key order when writing.
            /// </summary>
            [JsonProperty("wiegand_8_name")]
            public string Wiegand8Name { get; set; }

            [JsonProperty("wiegand_5_name")]
            public string Wiegand5Name { get; set; }

            [JsonProperty("wiegand_6_name")]
            public string Wiegand6Name { get; set; }

            [JsonProperty("wiegand_1_name")]
            public string Wiegand1Name { get; set; }

            [JsonProperty("wiegand_4_name")]
            public string Wiegand4Name { get; set; }

            [JsonProperty("wiegand_3_name")]
            public string Wiegand3Name { get; set; }

            [JsonProperty("wiegand_2_name")]
            public string Wiegand2Name { get; set; }

            [JsonProperty("wiegand_7_name")]
            public string Wiegand7Name { get; set; }

            [JsonProperty("wiegand_9_name")]
            public string Wiegand9Name { get; set; }

            /// <summary>
            /// Sizes are strings rather than numbers, so a JSON number for these keys is read into
            /// its text form.
            /// </summary>
            [JsonProperty("wiegand_3_size")]
            public string Wiegand3Size { get; set; }
            [JsonProperty("wiegand_1_size")]
            public string Wiegand1Size { get; set; }
            [JsonProperty("wiegand_4_size")]
            public string Wiegand4Size { get; set; }
            [JsonProperty("wiegand_2_size")]
            public string Wiegand2Size { get; set; }
            [JsonProperty("wiegand_7_size")]
            public string Wiegand7Size { get; set; }
            [JsonProperty("wiegand_5_data")]
            public string Wiegand5Data { get; set; }
            [JsonProperty("wiegand_8_size")]
            public string Wiegand8Size { get; set; }
            [JsonProperty("wiegand_6_size")]
            public string Wiegand6Size { get; set; }
            [JsonProperty("wiegand_6_data")]
            public string Wiegand6Data { get; set; }
            [JsonProperty("wiegand_9_size")]
            public string Wiegand9Size { get; set; }
            [JsonProperty("wiegand_8_data")]
            public string Wiegand8Data { get; set; }
            [JsonProperty("wiegand_5_size")]
            public string Wiegand5Size { get; set; }
            [JsonProperty("wiegand_1_data")]
            public string Wiegand1Data { get; set; }
            [JsonProperty("wiegand_9_data")]
            public string Wiegand9Data { get; set; }
            [JsonProperty("wiegand_4_data")]
            public string Wiegand4Data { get; set; }
            [JsonProperty("wiegand_3_data")]
            public string Wiegand3Data { get; set; }
            [JsonProperty("wiegand_2_data")]
            public string Wiegand2Data { get; set; }
            [JsonProperty("wiegand_7_data")]
            public string Wiegand7Data { get; set; }
        }
    }

    public partial class DeviceConfigurationData
    {
        /// <summary>
        /// The three sections are nullable with Ignore, so a payload can carry any subset of the
        /// device, input Wiegand and output Wiegand settings.
        /// </summary>
        [JsonProperty("device_configuration", NullValueHandling = NullValueHandling.Ignore)]
        public DeviceConfiguration? DeviceConfiguration { get; set; }

        [JsonProperty("input_wiegand_configuration", NullValueHandling = NullValueHandling.Ignore)]
        public BiometricsSDK.InputWiegandConfiguration? InputWiegandConfiguration { get; set; }

        [JsonProperty("output_wiegand", NullValueHandling = NullValueHandling.Ignore)]
        public BiometricsSDK.OutputWiegand? OutputWiegand { get; set; }
    }
    #endregion
}
#pragma warning restore CS8618 // Non-nullable property must contain a non-null value when exiting constructor. Consider declaring as nullable.
