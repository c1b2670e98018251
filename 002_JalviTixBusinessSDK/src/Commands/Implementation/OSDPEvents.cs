/*
 * Holds one event's LED behaviour (the event, the on and off colours and times, and a flag);
 * OSDP.SerializeOSDPEvents widens each field to four bytes, and DeserializeOSDPEvents rebuilds it.
 */
using System;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    [Serializable]
    public class OSDPEvents : IOSDPEvents 
    {
        #region IOSDPEvents Members

        public Data.OSDPEvents Event
        {
            get;
            set;
        }

        public Data.OSDPLEDColor ONColor
        {
            get;
            set;
        }

        public Data.OSDPLEDColor OFFColor
        {
            get;
            set;
        }

        public int ONTime
        {
            get;
            set;
        }

        public int OFFTime
        {
            get;
            set;
        }

        public bool EnableRalronexMessage
        {
            get;
            set;
        }

        #endregion
    }
}
