namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access DisplayUserInformation setting on device and its various 
    /// peoperties 
    /// </summary>
    public interface IDisplayUserInformationSettings
    {
        /// <summary>
        /// Gets and sets DisplayImage
        /// </summary>
        bool DisplayImage { get; set; }

        /// <summary>
        /// Gets and sets EmployeeId status
        /// </summary>
        bool? EmployeeId { get; set; }

        /// <summary>
        /// Gets and sets FirstName status
        /// </summary>
        bool? FirstName { get; set; }

        /// <summary>
        /// Gets and sets LastName status
        /// </summary>
        bool? LastName { get; set; }
    }
}
