using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Sets the input mode for each of the two SPIO lines. Each line has its own enum type.
    /// </summary>
    public interface ISPIOMode
    {
        /// <summary>
        /// SPIO input mode for line 1
        /// </summary>
        SPIOLineOne SPIOInput1 { get; set; }

        /// <summary>
        /// SPIO input mode for line 2
        /// </summary>
        SPIOLineTwo SPIOInput2 { get; set; }
    }
}
