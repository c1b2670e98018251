using JalviTix.Business.SDK.Data;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Information about multi user verification
    /// </summary>
    public interface IMultiUserInformation
    {
        /// <summary>
        /// Multi user entry index
        /// </summary>
        uint MultiUserIndex { get; set; }

        /// <summary>
        /// Multi user type
        /// Employee or Group
        /// </summary>
        MultiUserType MultiUserType { get; set; }

        /// <summary>
        /// If MultiUserType is Group, this field is valid.
        /// </summary>
        int GroupID { get; set; }

        /// <summary>
        /// List of employee IDs available if MultiUserType is Employee.
        /// </summary>
        ICollection<string> EmployeeIds { get; set; }
    }
}
