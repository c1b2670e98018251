namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IVerifyUserRecord object contains all the properties related to the verify user record.
    /// </summary>
    public interface IVerifyUserRecord
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Result of the verify user record.
        /// </summary>
        bool Result { get; set; }

        /// <summary>
        /// Gets or sets the Score for the verify user record.
        /// </summary>
        int Score { get; set; }

        #endregion Properties
    }
}
