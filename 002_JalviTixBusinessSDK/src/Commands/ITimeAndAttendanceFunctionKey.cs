using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// ITimeAndAttendanceFunctionKey object contains all the properties related to the feature.
    /// </summary>
    public interface ITimeAndAttendanceFunctionKey
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Function Key.
        /// </summary>
        FunctionKey FunctionKey { get; set; }

        /// <summary>
        /// Gets or sets the Function KeyName.
        /// </summary>
        string FuntionKeyName { get; set; }

        /// <summary>
        /// Gets or sets the FunctionKeyIconImage.
        /// </summary>
        string FuntionKeyIconImage { get; set; }

        /// <summary>
        /// Gets or sets the Job Code.
        /// </summary>
        bool JobCode { get; set; }

        /// <summary>
        /// Gets or sets the Authentication Mode.
        /// </summary>
        TimeAndAttendanceAuthMode AuthenticationMode { get; set; }

        #endregion Properties
    }
}
