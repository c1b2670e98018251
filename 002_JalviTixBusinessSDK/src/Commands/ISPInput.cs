using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// SP input port setting
    /// </summary>
    public interface ISPInput
    {
        /// <summary>
        /// Fisrt SP input event
        /// </summary>
        SPInputEvent SPInOne { get; set; }

        /// <summary>
        /// Trigger mode of firs SP input port
        /// </summary>
        SPIOTrigger SPInTriggerOne { get; set; }

        /// <summary>
        /// Duration of first SP input event
        /// </summary>
        uint SPInDurationOne { get; set; }

        /// <summary>
        /// Second SP input event
        /// </summary>
        SPInputEvent SPInTwo { get; set; }

        /// <summary>
        /// Trigger mode of second SP input port
        /// </summary>
        SPIOTrigger SPInTriggerTwo { get; set; }

        /// <summary>
        /// Duration of second  SP input event
        /// </summary>
        uint SPInDurationTwo { get; set; }

        /// <summary>
        /// Third SP input event
        /// </summary>
        SPInputEvent SPInThree { get; set; }

        /// <summary>
        /// Trigger mode of Third SP input port
        /// </summary>
        SPIOTrigger SPInTriggerThree { get; set; }

        /// <summary>
        /// Duration of Third SP input event
        /// </summary>
        uint SPInDurationThree { get; set; }
    }
}
