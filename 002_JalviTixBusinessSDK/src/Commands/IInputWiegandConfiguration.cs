using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IsWiegandEnabled is an int mode, not a flag: 0 is off, 1 is 26-bit, 2 is 34-bit and 3 is
    /// custom. Each entry in InputWiegands configures one input.
    /// </summary>
    public interface IInputWiegandConfiguration
    {
        /// <summary>
        /// 0- Disable,1-26 bit,2-34 bit, 3- custom bit
        /// </summary>
        int IsWiegandEnabled { get; set; }

        /// <summary>
        /// 0-Disables input wiegand pass thru, 1-Enable input wiegand pass thru
        /// </summary>
        bool WiegandPassthruStatus { get; set; }

        /// <summary>
        /// 0-Disables card pass thru, 1-Enable card pass thru 
        /// </summary>
        bool CardPassthruStatus { get; set; }

        /// <summary>
        /// List of input Wiegand configurations
        /// </summary>
        ICollection<IInputWiegand> InputWiegands { get; set; }
    }
}
