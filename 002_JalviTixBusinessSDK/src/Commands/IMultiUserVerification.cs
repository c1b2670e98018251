using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Multi user verification information
    /// </summary>
    public interface IMultiUserVerification
    {
        /// <summary>
        /// Status of multi user verification
        /// False- Disabled;True- Enabled
        /// </summary>
        bool MultiUserStatus { get; set; }

        /// <summary>
        /// Maximum number of seconds to wait for other users
        /// </summary>
        uint MultiUserWaitTime { get; set; }

        /// <summary>
        /// Multi user person information
        /// </summary>
        ICollection<IMultiUserInformation> MultiUserVerificationInfo { get; set; }
    }
}
