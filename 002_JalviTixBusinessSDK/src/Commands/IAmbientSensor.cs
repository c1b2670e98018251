namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the ambient sensor
    /// </summary>
    public interface IAmbientSensor
    {
        /// <summary>
        /// ambient sensor temperature value Ex: 27 - 27 Celsius
        /// </summary>
        int SensorValue { get; set; }
    }
}
