using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Fingerprint and proximity sensor settings. ProximitySensorEventAction and ProximityLevel
    /// apply when ProximitySensorStatus is true.
    /// </summary>
    public interface ISensorSetting
    {
        /// <summary>
        /// Enable secu gen sensor or internal sensor
        /// </summary>               
        bool SecugenSensorStatus { get; set; }

        /// <summary>
        /// Enable Proximity sensor or not
        /// </summary>
        bool ProximitySensorStatus { get; set; }

        /// <summary>
        /// Sensor event
        /// </summary>
        ProximitySensorAction ProximitySensorEventAction { get; set; }

        /// <summary>
        /// Distance of sensor from user of attempt to authenticate
        /// </summary>
        ProximityLevel ProximityLevel { get; set; }

        /// <summary>
        /// Camera close time out
        /// </summary>
        int CameraCloseTimeout { get; set; }
    }
}
