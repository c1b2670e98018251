using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides options for Input Command terminal
    /// </summary>
    public interface IInputWiegand
    {
        /// <summary>
        /// Wiegand Id for input 
        /// </summary>
        sbyte WiegandId { get; set; }

        /// <summary>
        /// 0- Disabled, 1- Enabled
        /// </summary>
        bool WiegandInputStatus { get; set; }

        /// <summary>
        /// 0- Disabled, 1- Enabled
        /// </summary>
        bool VerifyFacilityCode { get; set; }

        /// <summary>
        /// Specifies the Hid proximity card mode
        /// </summary>
        ProxCardMode ProxCardMode { get; set; }
    }
}
