namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Interface for User declaration question and answer
    /// </summary>
    public interface IUserDeclaration
    {
        #region Properties
        /// <summary>
        /// Gets or sets the User declaration question.
        /// </summary>
        string Question { get; set; }

        /// <summary>
        /// Gets or sets the User declaration answer.
        /// </summary>
        bool Answer { get; set; }
        #endregion Properties
    }
}
