using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// LED pattern for one event, in three phases. Each phase has a color, an on time (Duration)
    /// and an off time (Interval). One cycle runs phase one, then two, then three. Counter sets how
    /// many cycles run: with Counter 3 the three-phase pattern repeats three times.
    /// </summary>
    public interface ILEDConfiguration
    {
        /// <summary>
        /// Status of led blinking
        /// 1- Enabled; 0- Disabled
        /// </summary>
        bool LEDStatus { get; set; }

        /// <summary>
        /// Specifies which unit event led should function
        /// </summary>
        LEDEvent EventType { get; set; }
        
        /// <summary>
        /// Color to be shown in first phase
        /// </summary>
        LEDColor LEDColorOne { get; set; }
        
        /// <summary>
        /// Color to be shown in second phase
        /// </summary>
        LEDColor LEDColorTwo { get; set; }
        
        /// <summary>
        /// Color to be shown in third phase
        /// </summary>
        LEDColor LEDColorThree { get; set; }

        /// <summary>
        /// Led on time in first phase
        /// </summary>
        int DurationOne { get; set; }

        /// <summary>
        /// Led on time in second phase
        /// </summary>
        int DurationTwo { get; set; }

        /// <summary>
        /// Led on time in third phase
        /// </summary>
        int DurationThree { get; set; }

        /// <summary>
        /// Led off time in first phase
        /// </summary>
        int IntervalOne { get; set; }

        /// <summary>
        /// Led off time in second phase
        /// </summary>
        int IntervalTwo { get; set; }
        
        /// <summary>
        /// Led off time in third phase
        /// </summary>
        int IntervalThree { get; set; }

        /// <summary>
        /// Total cycles led will flash
        /// </summary>
        int Counter { get; set; }
    }
}
