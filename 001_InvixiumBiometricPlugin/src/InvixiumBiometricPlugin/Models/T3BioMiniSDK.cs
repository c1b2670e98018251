/*
 * Declares the Newtonsoft.Json shapes for BioMini sensor discovery. The discovery response holds a
 * list of sensors, and each T3Sensor carries its com string, model, serial and connection details.
 * The connected, is_connected and connection_state keys are separate properties read
 * independently, so nothing here keeps them consistent with each other.
 */
#pragma warning disable CS8618 // Non-nullable field is uninitialized.
using Newtonsoft.Json;
using System.Collections.Generic;

namespace InvixiumBiometricPlugin.Models
{
    public partial class T3BioMiniSDK
    {
        #region Discover & Connect
        public partial class DiscoverBioMiniResponse
        {
            [JsonProperty("sensors")]
            public List<T3Sensor> Sensors { get; set; }
        }
        public partial class T3Sensor
        {
            /// <summary>
            /// Plain string copied from the com_string key; null when the key is absent.
            /// </summary>
            [JsonProperty("com_string")]
            public string ComString { get; set; }

            [JsonProperty("connected")]
            public bool Connected { get; set; }

            [JsonProperty("connection_state")]
            public long ConnectionState { get; set; }

            [JsonProperty("is_connected")]
            public bool IsConnected { get; set; }

            [JsonProperty("model")]
            public string Model { get; set; }

            [JsonProperty("serial")]
            public string Serial { get; set; }
        }
        #endregion
    }
}
#pragma warning restore CS8618 // Non-nullable property must contain a non-null value when exiting constructor. Consider declaring as nullable.
