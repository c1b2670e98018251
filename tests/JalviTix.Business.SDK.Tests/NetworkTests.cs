/*
 * Round-trip tests for network, communication and security settings, each run against the fresh
 * reader and open connection that ReaderTest sets up per test. Most tests build one manager, store
 * a Filled value, retrieve it and hand both to AssertSame. Filled gives each writable property a
 * distinct non-default value, so a field that is dropped or swapped between store and retrieve
 * shows up as a mismatch. Names passed after the retrieved value are left out of the comparison.
 * Cloud, WebUrl and ServerUrl pass plain arguments instead and check only chosen values.
 */
using JalviTix.Business.SDK.Commands;
using Xunit;

namespace JalviTix.Business.SDK.Tests
{
    /// <summary>Network, communication and security settings: what a manager stores comes back from its retrieve.</summary>
    public class NetworkTests : ReaderTest
    {
        [Fact]
        public void EthernetNetwork()
        {
            // Filled resets its counter on each call, so values are the same on every run. The
            // root object uses n = 2, so its first simple property gets 3, for example the string
            // "v3", and the next gets "v4"; bools are always true.
            var m = new NetworkConfigurationManager(Connection); var v = Filled<IEthernetNetworkSetting>();
            m.StoreEthernetNetworkSettings(v);
            AssertSame(v, m.RetrieveEthernetNetworkSettings());
        }

        [Fact]
        public void NetworkSecurity()
        {
            var m = new NetworkSecuritySettingsManager(Connection); var v = Filled<INetworkSecuritySettings>();
            m.StoreNetworkSecurity(v);
            AssertSame(v, m.RetrieveNetworkSecurity());
        }

        [Fact]
        public void SecureCommunication()
        {
            var m = new DeviceSecureCommunicationSettingsManager(Connection); var v = Filled<ISecureCommunication>();
            m.StoreDeviceSecureCommunicationSettings(v);
            AssertSame(v, m.RetrieveDeviceSecureCommunicationSettings());
        }

        [Fact]
        public void VpnProfile()
        {
            var m = new VPNConfigurationManager(Connection); var v = Filled<IVPNProfileSetting>();
            m.StoreVPNProfileSettings(v);
            // These four properties are excluded, so only the remaining VPN profile fields must
            // come back equal.
            AssertSame(v, m.RetrieveVPNProfileSettings(), "IsVPNConnected", "VPNIPAddress", "CertificateFileName", "CertificatePassword");
        }

        [Fact]
        public void Cloud()
        {
            var m = new CloudSettingsManager(Connection);
            // This method takes separate arguments rather than a settings object. Only the URL and
            // port are asserted afterwards, so the booleans, certificate and password arguments go
            // unchecked here.
            m.StoredCloudSettings(true, "cloud.example", 8443, true, false, "cert", "pw");
            var r = m.RetrieveCloudSettings();
            Assert.Equal("cloud.example", r.CloudUrl);
            Assert.Equal(8443, r.Port);
        }

        [Fact]
        public void WebUrl()
        {
            var m = new WebURLManager(Connection);
            // The URL read back must equal the saved string exactly, character for character.
            m.SaveWebUrl("http://127.0.0.1/push");
            Assert.Equal("http://127.0.0.1/push", m.RetrieveWEBUrl());
        }

        [Fact]
        public void ServerUrl()
        {
            var m = new ServerUrlManager(Connection);
            m.SaveServerUrl("http://127.0.0.1/server");
            Assert.Equal("http://127.0.0.1/server", m.RetrieveServerUrl());
        }

        [Fact]
        public void ExternalServerFeedback()
        {
            var m = new ExternalServerFeedbackManager(Connection); var v = Filled<IExternalServerFeedbackSettings>();
            m.StoredExternalServerFeedbackSettings(v);
            AssertSame(v, m.RetrieveExternalServerFeedbackSettings());
        }

        [Fact]
        public void UserSync()
        {
            var m = new UserSyncSettingsManager(Connection); var v = Filled<IUserSyncSettings>();
            m.StoredUserSyncSettings(v);
            AssertSame(v, m.RetrieveUserSyncSettings());
        }

        [Fact]
        public void EmailNotification()
        {
            var m = new EmailNotificationSettingsManager(Connection); var v = Filled<IEmailNotificationSettings>();
            m.StoreEmailNotificationSettings(v);
            AssertSame(v, m.RetrieveEmailNotificationSettings());
        }

        [Fact]
        public void BluetoothIdentification()
        {
            var m = new BluetoothManager(Connection); var v = Filled<IBluetoothIdentification>();
            m.StoreBluetoothIdentificationDetails(v);
            AssertSame(v, m.RetrieveBluetoothIdentificationInfo());
        }

        [Fact]
        public void Voip()
        {
            var m = new VOIPConfigurationManager(Connection); var v = Filled<IVOIPSetting>();
            m.StoreVoipSettings(v);
            // Registered is excluded from the comparison; every other VOIP field must come back
            // equal.
            AssertSame(v, m.RetrieveVoipSettings(), "Registered");
        }
    }
}
