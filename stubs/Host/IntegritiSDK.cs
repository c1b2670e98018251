// Stand-in for the host program: its SDK helper (API sessions, the signed-in operator, the host's time zones).
using System;
using System.Collections.Generic;
using System.Linq;
using IR.Integriti.Common;

namespace IntegritiSDK
{
    public class IntegritiSDKHelper
    {
        public static IntegritiSDKHelper Instance { get; } = new IntegritiSDKHelper();

        public SessionProvider SessionProvider { get; } = new SessionProvider();

        public string CurrentIntegritiUsername { get; set; } = Environment.UserName;

        // The host numbers its time zones from 1 in the order the system lists them (0 means none); each maps to the zone's id.
        public Dictionary<string, string> GetTimeZoneNames() =>
            TimeZoneInfo.GetSystemTimeZones().Select((zone, index) => new { zone, index }).ToDictionary(p => (p.index + 1).ToString(), p => p.zone.Id);
    }

    public class SessionProvider
    {
        public IApiSession CreateSession() => MemoryApiSession.Shared;
    }
}
