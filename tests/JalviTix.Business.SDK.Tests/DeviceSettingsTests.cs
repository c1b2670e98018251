using System.Linq;
using JalviTix.Business.SDK.Commands;
using Xunit;

namespace JalviTix.Business.SDK.Tests
{
    /// <summary>Display, audio, LED and the other device settings: what a manager stores comes back from its retrieve.</summary>
    public class DeviceSettingsTests : ReaderTest
    {
        [Fact]
        public void Display()
        {
            var m = new DisplayManager(Connection); var v = Filled<IDisplaySettings>();
            m.StoreDisplaySettings(v);
            AssertSame(v, m.RetrieveDisplaySettings());
        }

        [Fact]
        public void Audio()
        {
            var m = new AudioConfigurationManager(Connection); var v = Filled<IAudioEventConfiguration>();
            m.StoreAudioConfiguration(v);
            AssertSame(v, m.RetrieveAudioConfiguration());
        }

        [Fact]
        public void Buzzer()
        {
            var m = new BuzzerConfigurationManager(Connection); var v = Filled<IBuzzerConfiguration>();
            m.StoreBuzzerDetails(new[] { v });
            AssertSame(v, m.RetrieveBuzzerInfo().Single());
        }

        [Fact]
        public void Led()
        {
            var m = new LedConfigurationManager(Connection); var v = Filled<ILEDConfiguration>();
            m.StoreLedConfiguration(new[] { v });
            AssertSame(v, m.RetrieveLedConfiguration().Single());
        }

        [Fact]
        public void PanelFeedback()
        {
            var m = new PanelFeedbackManager(Connection); var v = Filled<IPanelFeedbackConfiguration>();
            m.StorePanelFeedbackConfiguration(v);
            AssertSame(v, m.RetrievePanelFeedbackConfiguration());
        }

        [Fact]
        public void Video()
        {
            var m = new VideoSettingsManager(Connection); var v = Filled<IVideoSettings>();
            m.StoredVideoSettings(v);
            AssertSame(v, m.RetrieveVideoSettings());
        }

        [Fact]
        public void VoiceCommand()
        {
            var m = new VoiceCommandManager(Connection); var v = Filled<IVoiceCommand>();
            m.StoreVoiceCommand(v);
            AssertSame(v, m.RetrieveVoiceCommand(), "isTFACE");
        }

        [Fact]
        public void ExternalUsb()
        {
            var m = new ExternalUSBManager(Connection); var v = Filled<IExternalUSB>();
            m.StoreExternalUSBSettings(v);
            AssertSame(v, m.RetrieveExternalUSBSettings(), "IsTFACE");
        }

        [Fact]
        public void DeviceNotification()
        {
            var m = new DeviceNotificationManager(Connection); var v = Filled<IDeviceNotification>();
            m.StoreDeviceNotificationConfiguration(v);
            AssertSame(v, m.RetrieveDeviceNotificationConfiguration());
        }

        [Fact]
        public void MessageMapper()
        {
            var m = new MessageMapperConfigurationManager(Connection); var v = Filled<IMessageMapperConfiguration>();
            m.StoreMessageMapperConfiguration(v);
            AssertSame(v, m.RetrieveMessageMapperConfiguration());
        }

        [Fact]
        public void Localization()
        {
            var m = new LocalizationSettingManager(Connection); var v = Filled<ILocalizationSetting>();
            m.StoreLanguagesandKeyBoards(v);
            AssertSame(v, m.RetrieveLanguagesandKeyBoards(), "LanguageName", "LayourViewStartFrom");
        }

        [Fact]
        public void Camera()
        {
            var m = new CameraManager(Connection); var v = Filled<ICamera>();
            m.StoredCameraConfiguration(v);
            AssertSame(v, m.RetrieveConfiguration());
        }

        [Fact]
        public void Thermal()
        {
            var m = new ThermalSettingsManager(Connection); var v = Filled<IThermalSetting>();
            m.StoreThermalSettings(v);
            AssertSame(v, m.RetrieveThermalSettings());
        }

        [Fact]
        public void Vital()
        {
            var m = new FENLERELVitalSettingManager(Connection); var v = Filled<IIXMVital>();
            m.StoreFENLERELVitalSettings(v);
            AssertSame(v, m.RetrieveFENLERELVitalSettings());
        }

        [Fact]
        public void MaskAuthentication()
        {
            var m = new MaskAuthenticationManager(Connection); var v = Filled<IMaskAuthenticationSettings>();
            m.StoreMaskAuthenticationSettings(v);
            AssertSame(v, m.RetrieveMaskAuthenticationSettings());
        }

        [Fact]
        public void Attestation()
        {
            var m = new AttestationSettingManager(Connection); var v = Filled<IAttestationDetails>();
            m.StoreAttestationDetails(v);
            AssertSame(v, m.RetrieveAttestationDetails());
        }
    }
}
