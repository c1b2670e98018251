using System.Net;
using System.Net.Sockets;
using JalviTix.Business.SDK.IXMException;
using Xunit;

namespace JalviTix.Business.SDK.Tests
{
    /// <summary>The rules the managers rest on: device errors, refused connections, long TLV values.</summary>
    public class ErrorPathTests : ReaderTest
    {
        [Fact]
        public void DeviceErrorCodeBecomesSdkException()
        {
            // No finger on the sensor: the reader answers the enrolment with its sensor time-out code.
            var ex = Assert.Throws<IXMSDKException>(() => new EnrollmentManager(Connection).StartEnrollment("U1", 1, 1));
            Assert.Equal(-3003, ex.ErrorCode);
        }

        [Fact]
        public void RefusedConnection()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Assert.Throws<IXMSDKException>(() => Connect(port).OpenConnection());
        }

        [Fact]
        public void ValueLongerThan0x7FBytes()
        {
            var url = "http://127.0.0.1/" + new string('p', 300);
            var m = new WebURLManager(Connection);
            m.SaveWebUrl(url);
            Assert.Equal(url, m.RetrieveWEBUrl());
        }
    }
}
