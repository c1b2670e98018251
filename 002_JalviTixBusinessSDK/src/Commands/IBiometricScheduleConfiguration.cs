using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the biometric access configuration for a week.
    /// </summary>
    public interface IBiometricScheduleConfiguration
    {
       
        /// <summary>
        /// Gets or sets if the device biometration is enabled
        /// </summary>
        uint IsBiometricScheduleEnabled { get; set; }

        /// <summary>
        /// List of biometric schedular for a week
        /// </summary>
        ICollection<IBiometricSchedule> BiometricSchedules { get; set; }
    }
}
