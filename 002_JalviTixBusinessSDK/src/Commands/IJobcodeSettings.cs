using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// The full list of job codes held by the terminal.
    /// </summary>
    public interface IJobcodeSettings
    {
        /// <summary>
        /// List the job codes in the terminal
        /// </summary>
        List<IJobcode> JobCodeList { get; set; }        
    }
}
