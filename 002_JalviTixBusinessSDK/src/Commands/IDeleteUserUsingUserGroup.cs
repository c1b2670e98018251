namespace JalviTix.Business.SDK.Commands
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides interface to delete user records of a particular user group on device.
    /// </summary>
    public interface IDeleteUserUsingUserGroup
    {
        /// <summary>
        /// Gets and sets the Accounting id which uniquely identifies a user record in IXM Web.
        /// </summary>
        string UserRecordId { get; set; }

        /// <summary>
        /// Gets and sets the user group id to which the user has to be included.
        /// </summary>
        List<int> UserGroupId { get; set; }
    }
}
