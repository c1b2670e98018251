using System;
using JalviTix.Business.SDK.Commands.Implementation;
using Xunit;

namespace JalviTix.Business.SDK.Tests
{
    /// <summary>Device information, clock and factory utilities.</summary>
    public class DeviceAndSystemTests : ReaderTest
    {
        [Fact]
        public void DeviceInfo()
        {
            Reader.SerialNumber = "RDR4242"; Reader.Firmware = "2.3.4"; Reader.ModelName = "Front door"; Reader.ProductCode = 17;
            var info = new DeviceInfoManager(Connection).GetDeviceInfoByIP();
            Assert.Equal(Reader.DeviceId, info.Id);
            Assert.Equal("RDR4242", info.SerialNo);
            Assert.Equal("2.3.4", info.FwVersion);
            Assert.Equal("Front door", info.Name);
            Assert.Equal(Reader.Mac, info.Mac);
            Assert.Equal((uint)Reader.Port, info.Port);
            Assert.Equal("127.0.0.1", info.IPAddress);
            Assert.Equal(17, info.ProductEnggCode);
        }

        [Fact]
        public void Clock()
        {
            var m = new ClockManager(Connection);
            m.StoreDateTime(new Clock { DateTime = new DateTime(2023, 11, 28, 14, 5, 9), NTPStatus = 1, SyncIXMWebStatus = 1, NTPUrl = "pool.ntp.example" });
            var r = m.RetrieveDateTime();
            Assert.Equal(new DateTime(2023, 11, 28, 14, 5, 9), r.DateTime);
            Assert.Equal(1, r.NTPStatus);
            Assert.Equal(1u, r.SyncIXMWebStatus);
            Assert.Equal("pool.ntp.example", r.NTPUrl);
        }

        [Fact]
        public void TestUtilitySerialNumber()
        {
            var m = new TestUtilityManager(Connection);
            m.StoreDeviceSerialNumber("SN-000777", 1234, "00:11:22:33:44:55");
            Assert.Equal("SN-000777", m.RetrieveDeviceSerialNumber());
        }
    }
}
