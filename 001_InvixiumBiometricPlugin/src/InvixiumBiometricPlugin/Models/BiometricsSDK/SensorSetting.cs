/*
 * Holds sensor and camera settings as an ISensorSetting. A copy constructor builds one from any
 * implementation and fills in fallbacks when given null, and ToString renders all five values.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using System;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class SensorSetting : ISensorSetting
    {
        public bool SecugenSensorStatus { get; set; }
        public bool ProximitySensorStatus { get; set; }
        public ProximitySensorAction ProximitySensorEventAction { get; set; }
        public ProximityLevel ProximityLevel { get; set; }
        public int CameraCloseTimeout { get; set; }

        /// <summary>
        /// Leaves every property at its CLR default, so CameraCloseTimeout is 0 here rather than
        /// the 10 used when copying from null.
        /// </summary>
        public SensorSetting()
        {

        }

        /// <summary>
        /// When sensorSetting is null, each ?. yields null and each ?? fallback applies: false,
        /// false, the action enum's zero value, Low and 10.
        /// </summary>
        public SensorSetting(ISensorSetting sensorSetting)
        {
            SecugenSensorStatus = sensorSetting?.SecugenSensorStatus ?? false;
            ProximitySensorStatus = sensorSetting?.ProximitySensorStatus ?? false;
            ProximitySensorEventAction = sensorSetting?.ProximitySensorEventAction ?? default(ProximitySensorAction);
            ProximityLevel = sensorSetting?.ProximityLevel ?? JalviTix.Business.SDK.Data.ProximityLevel.Low;
            CameraCloseTimeout = sensorSetting?.CameraCloseTimeout ?? 10;
        }

        #region ToString
        /// <summary>
        /// Puts each value in brackets after its label; a setting copied from null, for example,
        /// ends with Camera Close Timeout:[10].
        /// </summary>
        public override string ToString()
        {
            return string.Format("Secugen Sensor Status:[{0}], Proximity Sensor Status:[{1}], Proximity Sensor Action:[{2}], Proximity Level:[{3}], Camera Close Timeout:[{4}]",
                SecugenSensorStatus, ProximitySensorStatus, ProximitySensorEventAction, ProximityLevel, CameraCloseTimeout);
        }
        #endregion
    }
}
