using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Pairs the hardware test to run with the product type it targets. Both values come from enums
    /// in the Data namespace.
    /// </summary>
    public interface IHardwareTest
    {
        /// <summary>
        /// Hardware test type
        /// </summary>
        HardwareTestType TestToPerform { get; set; }

        /// <summary>
        /// Hardware test target
        /// </summary>
        HardwareTestTarget ProductType { get; set; }
    }
}
