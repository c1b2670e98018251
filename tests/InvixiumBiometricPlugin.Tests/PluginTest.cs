// Test helper: each test gets its own reader stand-in on a free 127.0.0.1 port, and the plug-in's
// description as the host gets it (found through IPluginHost, initialised with a host interface).
using System;
using System.Collections.Generic;
using System.Linq;
using IR.Integration.Util;
using IR.Integriti.Integration.Interface;
using IR.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Data;
using Reader;
using Xunit;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

// The SDK's Ethernet connect waits only 1 s for the thread pool under Mono; tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InvixiumBiometricPlugin.Tests
{
    public abstract class PluginTest : IDisposable
    {
        protected readonly ReaderStandIn Reader = new ReaderStandIn { ProductCode = 500 };
        protected readonly InvixiumBiometricPluginDescription Description;

        protected PluginTest()
        {
            Reader.Start(0);
            var host = (IPluginHost)Activator.CreateInstance(typeof(InvixiumBiometricPluginHost).Assembly.GetTypes()
                .Single(t => typeof(IPluginHost).IsAssignableFrom(t) && !t.IsAbstract));
            Description = (InvixiumBiometricPluginDescription)host.GetPluginDescriptors().Single();
            Description.Initialize(new TestHost());
        }

        /// <summary>A reader device record as the host keeps it: one id under each of its names, and the
        /// plug-in's settings pointing at the stand-in.</summary>
        protected DeviceInfo ReaderDevice(int? port = null, Action<InvixiumDeviceConfigurationData> configure = null)
        {
            var settings = new InvixiumSystemData();
            settings.DeviceData.IpAddress = "127.0.0.1";
            settings.DeviceData.Port = port ?? Reader.Port;
            configure?.Invoke(settings.DeviceData);
            var xml = SerializeHelper.SerializeItem(settings);
            var id = Guid.NewGuid();
            return new ExternalReaderDeviceInfo
            {
                ID = id, Id = id, Guid = id, InstanceId = id, TerminalUID = id, Name = "Reader " + Reader.Port,
                DeviceType = DeviceType.Invixium, SerializedConfigurationData = xml, SystemData = xml
            };
        }

        readonly List<NetworkConnection> opened = new List<NetworkConnection>();

        /// <summary>An SDK connection of the test's own to a reader stand-in (the test's one by default), to
        /// read back what the reader holds; closed when the test ends.</summary>
        protected NetworkConnection Sdk(ReaderStandIn reader = null)
        {
            reader = reader ?? Reader;
            var c = new NetworkConnection(new Models.BiometricsSDK.Device
            {
                IPaddress = "127.0.0.1", Port = reader.Port.ToString(), DeviceId = reader.DeviceId, ConnectionType = DeviceConnectionType.Ethernet
            }, 5000, 5000);
            c.OpenConnection();
            opened.Add(c);
            return c;
        }

        public virtual void Dispose()
        {
            opened.ForEach(c => c.Dispose());
            Reader.Stop();
        }

        protected class TestHost : IHostInterface
        {
            public int GetVersionNumber() => 25;
            public string GetSystemIdentifier() => "test";
            public LoggingOracle CreateLog(string name, string systemId) => new LoggingOracle(name);
            public LoggingOracle CreateLog(string name, string systemId, string method) => new LoggingOracle(name);
        }
    }
}
