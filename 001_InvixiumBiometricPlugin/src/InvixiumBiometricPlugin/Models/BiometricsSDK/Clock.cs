/*
 * Holds clock settings (a date and time, a time-zone name, an NTP status and URL, and a sync
 * status) in plain get/set properties with no conversion or checks.
 */
using System;

using Newtonsoft.Json;

using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class Clock : IClock
    {
        /// <summary>
        /// Until set, DateTime reads DateTime.MinValue and both status fields read 0, while
        /// TimeZone and NTPUrl stay null.
        /// </summary>
        private DateTime dateTime;
        private string timeZone;
        private int nTPStatus;
        private string nTPUrl;
        private uint syncIXMWebStatus;

        public Clock()
        {
        }
        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }
        public string TimeZone
        {
            get { return timeZone; }
            set { timeZone = value; }
        }
        public int NTPStatus
        {
            get { return nTPStatus; }
            set { nTPStatus = value; }
        }

        public string NTPUrl
        {
            get { return nTPUrl; }
            set { nTPUrl = value; }
        }
        public uint SyncIXMWebStatus
        {
            get { return syncIXMWebStatus; }
            set { syncIXMWebStatus = value; }
        }
    }
}
