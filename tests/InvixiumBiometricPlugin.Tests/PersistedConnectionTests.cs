// Persisted connections as the host runs them: the host assigns its API and begins the connection,
// the reader's events and heartbeats reach the integration parent, and the host stops it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Invixium.Integration;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.Integration.Interface;
using IR.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Data;
using Xunit;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

namespace InvixiumBiometricPlugin.Tests
{
    public class PersistedConnectionTests : PluginTest
    {
        /// <summary>
        /// IDs of the devices whose persisted connections a test has begun; `Dispose` stops each
        /// one so no connection outlives its test.
        /// </summary>
        private readonly List<Guid> begun = new List<Guid>();

        [Fact]
        public void BeginningAPersistedConnectionReportsTheReaderOnline()
        {
            var device = Begin();

            // Only the presence of an Online state is checked, not the order or number of states
            // logged when the connection began.
            Assert.Contains(StatesOf(device), s => s.State == DeviceState.Online);
        }

        [Fact]
        public void AccessEventsPostedToTheEventListenerBecomeHostTransitions()
        {
            var device = Begin();

            // The listener's address is a hidden string, so the test gives it one on this machine and
            // joins it to the parent as StartHttpListeners does; the parent's queue timer drains it.
            using (var listener = Listener(false, out var url))
            {
                // `HandleIxmNotification` is private to the parent, so it is bound by reflection,
                // just as the parent would subscribe it.
                listener.OnRalronexEventReceived += ParentHandler<BiometricMessage>("HandleIxmNotification");
                listener.Start();
                // Each pair is an event code and error code, here 12/0, 13/-5001 and 23/0,
                // expected as granted, denied and door forced.
                foreach (var (eventCode, errorCode) in new[] { (12, 0), (13, -5001), (23, 0) })
                {
                    // The serial is the one `Begin` gave the reader by default, which is how the
                    // parent matches the event to the device begun above.
                    Post(url, $"<IXM><TransLogData><Id>{eventCode}</Id><DeviceSerialNumber>{Serial}</DeviceSerialNumber><Date>13/12/2026</Date>" +
                        $"<Time>10:00:00</Time><Event>{eventCode}</Event><UserId>7</UserId><ErrorCode>{errorCode}</ErrorCode></TransLogData></IXM>");
                    // The queue is drained after each post, so the three transitions are raised in
                    // the order they were posted.
                    RunParent("ProcessPendingTransactions", (object)null);
                }
            }

            // Only transitions raised for this test's device count; the oracle's list may hold
            // others.
            var transitions = LoggingOracle.TransitionEvents.Where(t => t.Device?.ID == device.ID).ToList();
            Assert.Equal(new[] { Transitions.AccessGranted, Transitions.AccessDenied, Transitions.DoorForced }, transitions.Select(t => t.Transition).ToArray());
            // A granted event carries no reason, while the denied one, posted with a non-zero
            // error code, ends with the event ID followed by a reason.
            Assert.DoesNotContain("Reason:", transitions[0].Message);
            Assert.Matches("EventId:.+ Reason:.+$", transitions[1].Message);
        }

        [Fact]
        public void AHeartbeatKeepsTheReaderOnline()
        {
            var device = Begin();
            var other = Begin(serial: "OTHER");
            // The states logged so far are counted so that only those the heartbeat adds are
            // compared below.
            var seen = StatesOf(device).Count;
            var seenOther = StatesOf(other).Count;

            Heartbeat();

            // Exactly one new state, Online, must follow the heartbeat for the named reader.
            Assert.Equal(new[] { DeviceState.Online }, StatesOf(device).Skip(seen).Select(s => s.State).ToArray());
            // The heartbeat names the first reader's serial, so it says nothing of the other.
            Assert.Empty(StatesOf(other).Skip(seenOther));
        }

        [Fact]
        public void StoppingThePersistedConnectionRemovesTheReader()
        {
            var device = Begin();

            // The state count is taken after the stop, so the check below covers only what the
            // heartbeat might cause.
            Description.StopPersistedConnection(device.ID);
            var seen = StatesOf(device).Count;
            Heartbeat();

            // Stopping removes the device from the registry, so the later heartbeat for its serial
            // logs no state for it.
            Assert.False(DeviceRegistry.IsRegistered(device.ID));
            Assert.Empty(StatesOf(device).Skip(seen));
        }

        [Fact]
        public void RefreshingTheIntegrationsChildrenRegistersItsReaders()
        {
            var (integration, device, hostLog) = RefreshChildren();

            // The plug-in writes to the console, and the matched line shows the reader added by
            // address, port and device ID with the result True.
            Assert.Matches($@"AddConnectedDevice - device added\? .*:127\.0\.0\.1:{Reader.Port}:{device.ID}:True", hostLog);
            // Only the integration's last state counts: the refresh ends by reporting it Offline
            // with the message "Refresh Done".
            Assert.Equal((DeviceState.Offline, "Refresh Done"), LoggingOracle.DeviceStates.Where(s => s.DeviceId == integration.ID).Select(s => (s.State, s.Message)).Last());
        }

        // The UpgradeFirmware command waits a fixed 110 s after the upload; this runs the upload and record update it rests on.
        [Fact]
        public void AFirmwareUpgradeAfterAChildRefreshRefreshesTheReadersRecord()
        {
            var (integration, device, _) = RefreshChildren();
            // The host's record of the reader names the integration's instance, by which the upgrade finds it.
            device.externalId = integration.InstanceId.ToString();
            // States are counted before the upgrade so that only the Online it causes is checked.
            var seen = StatesOf(device).Count;
            // A three-byte temp file stands in as the firmware image to copy; it is deleted once
            // the copy returns.
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 9, 8, 7 });

            // The reader's details are taken from the device's own system data, the same record
            // the child refresh filled in.
            var hostLog = HostLog(() => InvixiumIntegrationParent.GetInstance().DoCopyFirmwareFiles(device.SystemData.DeserializeItem<InvixiumSystemData>().DeviceData, path));
            File.Delete(path);

            Assert.DoesNotContain("Error DoCopyFirmwareFiles", hostLog);
            Assert.Equal(new[] { DeviceState.Online }, StatesOf(device).Skip(seen).Select(s => s.State).ToArray());
        }

        [Fact]
        public void AReaderWithAnInvalidAddressIsReportedInactiveNotOnline()
        {
            // The last octet, 256, is out of range for IPv4, so the address cannot be reached at
            // all.
            var device = Begin("127.0.0.256");

            // The whole state history must be the single OfflineOrInactive entry; an Online state
            // at any point would fail the test.
            Assert.Equal(new[] { DeviceState.OfflineOrInactive }, StatesOf(device).Select(s => s.State).ToArray());
        }

        [Fact]
        public void AnEventFromAReaderTheIntegrationDoesNotTrackRaisesNoTransition()
        {
            Begin();
            // Transitions are counted after `Begin`, so only the event posted below could add one.
            var seen = LoggingOracle.TransitionEvents.Count;

            using (var listener = Listener(false, out var url))
            {
                listener.OnRalronexEventReceived += ParentHandler<BiometricMessage>("HandleIxmNotification");
                listener.Start();
                // The serial UNKNOWN matches no reader begun by the test, so the parent finds no
                // device for the event.
                Post(url, "<IXM><TransLogData><Id>1</Id><DeviceSerialNumber>UNKNOWN</DeviceSerialNumber><Date>13/12/2026</Date>" +
                    "<Time>10:00:00</Time><Event>12</Event></TransLogData></IXM>");
                RunParent("ProcessPendingTransactions", (object)null);
            }

            Assert.Equal(seen, LoggingOracle.TransitionEvents.Count);
        }

        [Fact]
        public void AHeartbeatWithoutDeviceStatusReportsTheReaderOffline()
        {
            var device = Begin();
            var seen = StatesOf(device).Count;

            // This body has device health but no `DeviceStatus` section, so there is no serial or
            // alarm for the parent to read.
            Heartbeat("{\"DeviceHealth\":{\"BatteryLevel\":\"90\"}}");

            // Exactly one new state follows, and it is Offline, not Online.
            Assert.Equal(new[] { DeviceState.Offline }, StatesOf(device).Skip(seen).Select(s => s.State).ToArray());
        }

        [Fact]
        public void ASilentReaderIsReportedNoData()
        {
            // A connection begun and stopped first: monitoring must start again for the next one.
            var earlier = Begin();
            Description.StopPersistedConnection(earlier.ID);
            // Its connection is already stopped, so it is dropped from `begun` and `Dispose` does
            // not stop it a second time.
            begun.Remove(earlier.ID);
            var device = Begin();

            // The monitor looks once a minute and reports a reader with no heartbeat for 35 s.
            var deadline = DateTime.Now.AddSeconds(100);
            while (DateTime.Now < deadline && !StatesOf(device).Any(s => s.State == DeviceState.No_Data))
                System.Threading.Thread.Sleep(500);

            Assert.Contains(StatesOf(device), s => s.State == DeviceState.No_Data);
        }

        /// <summary>
        /// Each begun connection is stopped before the base clean-up runs.
        /// </summary>
        public override void Dispose()
        {
            begun.ForEach(Description.StopPersistedConnection);
            base.Dispose();
        }

        /// <summary>
        /// For a reader on port 5000, for example, the serial is "SN5000"; the default heartbeat
        /// body and event XML use the same value.
        /// </summary>
        private string Serial => "SN" + Reader.Port;

        /// <summary>The host's RefreshChildDevices on an integration it holds, with the test's reader under it, imported for
        /// a person. Returns what the plug-in logged to the host.</summary>
        private (DeviceInfo, DeviceInfo, string) RefreshChildren()
        {
            // One GUID fills every identifier field of the integration, so any of them the plug-in
            // looks up finds the same device.
            var id = Guid.NewGuid();
            var integration = new DeviceInfo { ID = id, Id = id, Guid = id, InstanceId = id, TerminalUID = id, Name = "Integration",
                DeviceType = DeviceType.Integration, SerializedConfigurationData = SerializeHelper.SerializeItem(new InvixiumSystemData()) };
            // The integration is saved to the shared API session as an integrated device, where
            // the refresh can look it up.
            MemoryApiSession.Shared.Save(new IntegratedDevice { ID = id, InstanceID = id, Name = integration.Name });
            var device = ReaderDevice(configure: d => d.DeviceName = "Reader " + Reader.Port);
            // The system data is deserialized, given a person's unique ID, and serialized back,
            // because the device only holds it as a string.
            var data = SerializeHelper.DeserializeItem<InvixiumSystemData>(device.SystemData);
            data.Person.UniqueId = "P1";
            device.SystemData = SerializeHelper.SerializeItem(data);
            // Setting the parent ID places the reader under the integration being refreshed.
            device.ParentId = id;
            Description.AssignDeviceIntegritiAPI(device, MemoryApiSession.Shared);
            // The reader is listed in `begun`, so `Dispose` stops it even though no connection was
            // begun here.
            begun.Add(device.ID);
            // The host log holds only what was written to the console during
            // `RefreshChildDevices`.
            return (integration, device, HostLog(() => Description.RefreshChildDevices(integration)));
        }

        private static string HostLog(Action action)
        {
            var hostLog = new StringWriter();
            var console = Console.Out;
            // Console output is redirected into the writer for the length of the action.
            Console.SetOut(hostLog);
            try
            {
                action();
            }
            finally
            {
                // The old output is restored in `finally`, so a failing action cannot leave the
                // console redirected for later tests.
                Console.SetOut(console);
            }
            return hostLog.ToString();
        }

        /// <summary>The reader as the host holds it (also among its integrated devices), its API assigned and its
        /// persisted connection begun.</summary>
        private DeviceInfo Begin(string address = "127.0.0.1", string serial = null)
        {
            // Unless told otherwise, the reader sits on loopback and carries `Serial`, so events
            // and heartbeats naming `Serial` match it.
            var device = ReaderDevice(configure: d => { d.DeviceName = "Reader " + Reader.Port; d.ReaderSerial = serial ?? Serial; d.IpAddress = address; });
            // The reader is also saved as an integrated device, as the host would hold it, before
            // its API is assigned and its connection begun.
            MemoryApiSession.Shared.Save(new IntegratedDevice { ID = device.ID, InstanceID = device.InstanceId, Name = device.Name });
            Description.AssignDeviceIntegritiAPI(device, MemoryApiSession.Shared);
            Description.BeginPersistedConnection(device);
            begun.Add(device.ID);
            return device;
        }

        /// <summary>
        /// `ToList` takes a snapshot, so a count taken earlier stays fixed while the oracle keeps
        /// logging, and `Skip(count)` yields only the later states.
        /// </summary>
        private static List<(Guid DeviceId, DeviceState State, string Message)> StatesOf(DeviceInfo device) =>
            LoggingOracle.DeviceStates.Where(s => s.DeviceId == device.ID).ToList();

        /// <summary>A heartbeat through a heartbeat listener joined to the parent as Initialize joins it,
        /// then drained by the parent's heartbeat timer step.</summary>
        private void Heartbeat(string body = null)
        {
            // The `true` flag makes this a heartbeat listener rather than an event listener.
            using (var listener = Listener(true, out var url))
            {
                // The parent's private `HandleHeartBeat` is bound through reflection.
                listener.OnRalronexHeartbeatEventReceived += ParentHandler<PushNotificationHeartBeatData>("HandleHeartBeat");
                listener.Start();
                // The default body carries a `DeviceStatus` with alarm "0" and the first reader's
                // serial, plus a battery level.
                Post(url + "pushheartbeatnotificationevent", body ?? "{\"DeviceStatus\":{\"Alarm\":\"0\",\"SerialNumber\":\"" + Serial + "\"},\"DeviceHealth\":{\"BatteryLevel\":\"90\"}}");
                // `ProcessHeartBeats` is the parent's timer step; running it directly handles the
                // queued heartbeat at once, with no timer wait.
                RunParent("ProcessHeartBeats", (object)null);
            }
        }

        private static InvixiumHttpListener Listener(bool heartbeat, out string url)
        {
            // Binding to port 0 lets the operating system choose a free port; the probe is stopped
            // so the HTTP listener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            // The listener is built with no security; the last argument selects heartbeat or event
            // handling.
            return new InvixiumHttpListener("", new[] { url }, HttpListenerManager.SecurityTypes.None, null, heartbeat);
        }

        private static void Post(string url, string body)
        {
            using (var client = new WebClient())
            {
                client.UploadString(url, "POST", body);
            }
        }

        /// <summary>
        /// The handler is a delegate bound to the parent's single instance, built from a private
        /// instance method found by name.
        /// </summary>
        private static EventHandler<EventArgs<T>> ParentHandler<T>(string name) =>
            (EventHandler<EventArgs<T>>)Delegate.CreateDelegate(typeof(EventHandler<EventArgs<T>>), InvixiumIntegrationParent.Instance,
                typeof(InvixiumIntegrationParent).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance));

        /// <summary>
        /// `RunParent` calls a private parent method by reflection. Callers pass `(object)null` so
        /// `args` becomes a one-element array holding null, matching a method that takes one
        /// parameter, rather than a null array.
        /// </summary>
        private static void RunParent(string name, params object[] args) =>
            typeof(InvixiumIntegrationParent).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(InvixiumIntegrationParent.Instance, args);
    }
}
