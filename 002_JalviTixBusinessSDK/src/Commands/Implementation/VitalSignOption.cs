/*
 * Plain holder for a VitalSignData value and its integer MinThreshold and MaxThreshold bounds.
 */
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class VitalSignOption : IVitalSignOption
    {
        public VitalSignData VitalSign { get; set; }

        public int MinThreshold { get; set; }

        public int MaxThreshold { get; set; }
    }
}
