/*
 * Describes one OSDP event's LED on/off colours and timings plus a message flag, as a plain
 * IOSDPEvents implementation.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class OSDPEvent : IOSDPEvents
    {
        public OSDPEvents Event { get; set; }
        public OSDPLEDColor ONColor { get; set; }
        public OSDPLEDColor OFFColor { get; set; }
        public int ONTime { get; set; }
        public int OFFTime { get; set; }
        public bool EnableInvixiumMessage { get; set; }
        /// <summary>
        /// IOSDPEvents.EnableRalronexMessage is implemented explicitly and forwards to
        /// EnableInvixiumMessage, so both names read and write one stored flag.
        /// </summary>
        bool IOSDPEvents.EnableRalronexMessage { get => EnableInvixiumMessage; set => EnableInvixiumMessage = value; }
    }
}
