namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// The license start and end dates are nullable ints, not DateTime values. Null means no date
    /// was supplied.
    /// </summary>
    public interface IVitalSignLicense
    {
        /// <summary>
        /// Gets or sets the Vital Sign key.
        /// </summary>
        string Key { get; set; }

        /// <summary>
        /// Gets or sets the Vital Sign status.
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets or sets the Vital Sign license start date.
        /// </summary>
        int? StartDate { get; set; }

        /// <summary>
        /// Gets or sets the Vital Sign license end date.
        /// </summary>
        int? EndDate { get; set; }
    }
}
