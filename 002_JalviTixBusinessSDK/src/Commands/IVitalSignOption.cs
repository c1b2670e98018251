namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Accepted range for one vital sign. MinThreshold should not be greater than MaxThreshold.
    /// </summary>
    public interface IVitalSignOption
    {
        /// <summary>
        /// Gets or sets the Vital Sign.
        /// </summary>
        JalviTix.Business.SDK.Data.VitalSignData VitalSign { get; set; }

        /// <summary>
        /// Gets or sets the Vital Sign Min Threshold.
        /// </summary>
        int MinThreshold { get; set; }

        /// <summary>
        /// Gets or sets the Vital Sign Max Threshold.
        /// </summary>
        int MaxThreshold { get; set; }
    }
}
