using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the battery property details
    /// </summary>
    public interface IBattery
    {
        /// <summary>
        /// Gets or sets the status of battery
        /// True- battery is present
        /// False - battery is not present
        /// </summary>
        bool IsBatteryPresent { get; set; }

        /// <summary>
        /// Gets or sets the charging status of battery
        /// Normal, Not Charging and Battery Missing
        /// </summary>
        BatteryStatus BatteryStatus { get; set; }

        /// <summary>
        /// Gets or sets the battery charging percentage
        /// ranges from 0 - 100%
        /// </summary>
        int ChargePercentage { get; set; }

        /// <summary>
        /// Gets or sets the battery type
        /// "Lithium Ion", "Lithium Poloymer",
        /// "Lead Acid", "Nickle Cadmium",
        /// "Nickle Metal Hydride" and "Unspecified"
        /// </summary>
        string BatteryType { get; set; }

        /// <summary>
        /// Gets or sets the charged at present 
        /// in mAh
        /// </summary>
        int ChargedAtPresentInmAh { get; set; }

        /// <summary>
        /// Gets or sets the overall battery capactity
        /// in mAh
        /// </summary>
        int BatteryCapacity { get; set; }
    }
}
