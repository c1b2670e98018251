namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVerifyEnrollment object contains all the properties related to the verify enrollment.
    /// </summary>
    public interface IVerifyEnrollment
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Result of the verify enrollment.
        /// </summary>
        int Result { get; set; }

        /// <summary>
        /// Gets or sets the Score for the verify enrollment.
        /// </summary>
        int Score { get; set; }

        #endregion Properties
    }
}
