using JalviTix.Business.SDK.Commands;

namespace Invixium.Integration
{
    /// <summary>
    /// Chooses which user details the reader shows; the three nullable flags can be left unset,
    /// which is distinct from false.
    /// </summary>
    internal class UserInformationSettings : IDisplayUserInformationSettings
    {
        public bool DisplayImage { get; set; }   //true if we want to display the image on the screen
        /// <summary>
        /// Null means no choice was made for this field, not that it is hidden.
        /// </summary>
        public bool? EmployeeId { get; set; } //If true the employee id will be displayed
        public bool? FirstName { get; set; } //If true the first name will be displayed
        public bool? LastName { get; set; } //If true the last name will be displayed
    }
}
