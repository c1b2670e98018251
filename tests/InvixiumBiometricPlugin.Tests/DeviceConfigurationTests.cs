// For each reader family, the family's handler reads the reader's settings into the system data,
// and applying a changed configuration leaves the new values on the reader (read back through the SDK).
using System.Linq;
using Invixium.Integration;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using Reader;
using Xunit;

namespace InvixiumBiometricPlugin.Tests
{
    public class DeviceConfigurationTests : PluginTest
    {
        /// <summary>
        /// The reader the last ReadFamily started. Hold and the checks use it, and Dispose stops
        /// it.
        /// </summary>
        ReaderStandIn reader;
        /// <summary>
        /// Only errors are logged, so the six-family theories stay quiet.
        /// </summary>
        readonly LoggingOracle log = new LoggingOracle("DeviceConfigurationTests") { MinimumLevel = IR.Logging.LogLevel.Error };

        /// <summary>A reader stand-in of the family the product code names (50 Mycro, 90 Touch3, 80 Rosto, 700 TFace,
        /// 500 Titan, 560 TitanV), holding its factory settings or, with hold, the settings below; the family's handler
        /// and connection, and the device data the handler reads from it.</summary>
        (IDeviceConfigurator, InvixiumDeviceSdkConnection, InvixiumDeviceConfigurationData) ReadFamily(int productCode, bool hold = false)
        {
            // The serial carries the product code, so each family's read can be told apart.
            reader = new ReaderStandIn { ProductCode = productCode, SerialNumber = "SN-" + productCode, Firmware = "4.5.6", Mac = "00:11:22:33:44:55" };
            reader.Start(0);
            // Hold runs before the plug-in connects, so the read sees the held settings.
            if (hold) Hold();
            var conn = new InvixiumDeviceSdkConnection(log, "127.0.0.1", reader.Port.ToString(), SDKOperationNames.RefreshDeviceOnActualDevice);
            // The handler is chosen from the family the connection detects, not from productCode
            // directly.
            var handler = DeviceGroupHandlerFactory.CreateHandler(log, conn.DeviceTypeDetails.Item2);
            var systemData = new InvixiumSystemData();
            // ReadSystemInfo fills systemData.DeviceData, which is returned.
            handler.ReadSystemInfo(conn, systemData);
            return (handler, conn, systemData.DeviceData);
        }

        /// <summary>Settings other than the reader's factory ones, and a Wiegand format of its own, for the read to carry.</summary>
        void Hold()
        {
            // A separate SDK connection, closed before the plug-in's connection opens.
            using (var c = Sdk(reader))
            {
                new DisplayManager(c).StoreDisplaySettings(new DisplaySettings { DisplayTimeOut = 45, LockMenuSetting = true });
                // Mode 2 with a password is expected to read back as PasswordWithBiometric.
                new DeviceInfoManager(c).StoreDeviceSecurityMode(new DeviceSecurity { DeviceSecurityMode = (DeviceSecurityMode)2, Password = "1234" });
                // FlashStatus 2 is expected to read back as CameraFlashOptions.Auto.
                new CameraManager(c).StoredCameraConfiguration(new CameraSettings { FlashStatus = 2, FaceDetection = true, ShutterVolume = 7 });
                new SensorConfigurationManager(c).StoreProximitySensorSetting(new SensorSetting { ProximitySensorStatus = true, ProximitySensorEventAction = ProximitySensorAction.DoIdentification, ProximityLevel = (ProximityLevel)3 });
                new BiometricConfigurationManager(c).StoreBiometricConfiguration(new BiometricConfiguration { FingerWaitTime = 20, EnablePrivateAuthentication = true, VerifySecurityLevel = (GlobalSecurityLevel)2 });
                new BarcodeAuthenticationManager(c).StoreBarcodeAuthenticationSettings(new BarcodeAuthentication { Status = true, AutoOn = true, DynamicQRCodeTimeout = 30 });
                var w = new WiegandConfigurationManager(c);
                // The masks are blank 4-byte arrays. Only the format's name is checked after the
                // read.
                w.StoreWiegandFormat(new WiegandValues { Id = 1, NoOfBits = 26, Name = "W26", WiegandType = WiegandType.Custom, IdBitsMask = new byte[4], OddParityMask = new byte[4], EvenParityMask = new byte[4], UserFieldsMask = new byte[4], WiegandSkeleton = new byte[4], FacilityCodeMask = new byte[4], IssueLevelMask = new byte[4] });
                // Input format 1 is enabled with facility-code checking, which the read must carry
                // as both flags.
                w.StoreInputWiegandFormatConfig(new InputWiegandConfiguration { IsWiegandEnabled = 1, InputWiegands = new IInputWiegand[] { new InputWiegand { WiegandId = 1, WiegandInputStatus = true, VerifyFacilityCode = true } } });
                // Output id 2 is expected to read back as OutputWiegandIDEnumOptions.ActualCard.
                w.StoreOutputWiegandFormat(new OutputWiegand { OutputWiegandId = (OutputWiegandID)2 });
                // Only the AccessGranted event's on and off times (300 and 400) are checked after
                // the read.
                new OSDPManager(c).StoredOSDPSettings(new OSDP { Status = true, SecureChannelEnabled = true, SecureKey = new byte[] { 1, 2, 3 }, Timeout = 25,
                    Events = new IOSDPEvents[] { new OSDPEvent { Event = OSDPEvents.AccessGranted, ONColor = (OSDPLEDColor)2, OFFColor = (OSDPLEDColor)1, ONTime = 300, OFFTime = 400 } } });
            }
        }

        [Theory]
        [InlineData(50)] [InlineData(90)] [InlineData(80)] [InlineData(700)] [InlineData(500)] [InlineData(560)]
        public void ReadSystemInfoCarriesWhatTheReaderHolds(int productCode)
        {
            var (handler, conn, d) = ReadFamily(productCode, hold: true);

            Assert.Equal(("SN-" + productCode, "4.5.6", "00:11:22:33:44:55", productCode), (d.ReaderSerial, d.ReaderFirmware, d.ReaderMAC, d.ProductCode));
            Assert.Equal((20, true, (GlobalSecurityLevel)2), (d.BiometricWaitTime, d.EnablePrivateAuthentication, d.VerifyFingerSecurityLevel));
            Assert.Equal((true, true, "W26", OutputWiegandIDEnumOptions.ActualCard), (d.EnableWiegandInput, d.EnableWiegandInputVerifyFacilityCode, d.KnownInputCards.Keys.Single(), d.SelectWiegandOutputCardFormat));
            Assert.Equal((true, 300, 400), (d.OSDPStatus, d.OSDPEventAccessGrantedOnTime, d.OSDPEventAccessGrantedOffTime));
            if (productCode == 50) return; // Mycro reads no display, security, camera, sensor or QR settings
            Assert.Equal((true, 45, DeviceSecurityModeOptions.PasswordWithBiometric), (d.LockMenu, d.DisplayTimeout, d.DeviceSecurityMode));
            Assert.Equal((CameraFlashOptions.Auto, true, 7), (d.CameraSettingsFlash, d.CameraSettingsEnableFaceDetection, d.CameraSettingsShutterVolume));
            Assert.Equal((true, true, 30), (d.QrCodeStatus, d.QrCodeAutoOn, d.QrCodeDynamicQRCodeTimeout));
            if (productCode == 90) return; // Touch3 reads no sensor settings
            Assert.Equal((true, "DoIdentification", ProximityLevelOptions.High), (d.ProximitySensorStatus, d.ProximitySensorEventAction, d.ProximityLevelOptions));
        }

        [Theory]
        [InlineData(50)] [InlineData(90)] [InlineData(80)] [InlineData(700)] [InlineData(500)] [InlineData(560)]
        public void ApplyConfigurationLeavesTheNewValuesOnTheReader(int productCode)
        {
            // No hold, so the reader starts from its factory settings.
            var (handler, conn, d) = ReadFamily(productCode);
            d.BiometricWaitTime = 35; d.EnableWiegandInput = false; d.OSDPTimeout = 40;
            // These are set for every family, even those whose handler skips the camera, sensor or
            // QR groups. The checks below stop early for those.
            d.CameraSettingsFlash = CameraFlashOptions.On; d.ProximityLevelOptions = ProximityLevelOptions.Low; d.QrCodeStatus = false;
            handler.ApplyConfiguration(conn, d);

            // The values are read back through a fresh SDK connection, not the plug-in's.
            using (var c = Sdk(reader))
            {
                Assert.Equal(35, new BiometricConfigurationManager(c).RetrieveBiometricConfiguration().FingerWaitTime);
                // EnableWiegandInput set to false must arrive as IsWiegandEnabled 0.
                Assert.Equal(0, new WiegandConfigurationManager(c).RetrieveInputWiegandFormatConfiguration().IsWiegandEnabled);
                Assert.Equal(40, new OSDPManager(c).RetrieveOSDPSettings().Timeout);
                if (productCode == 50) return; // Mycro applies no camera, sensor or QR settings
                // CameraFlashOptions.On arrives as FlashStatus 1.
                Assert.Equal(1, new CameraManager(c).RetrieveConfiguration().FlashStatus);
                Assert.False(new BarcodeAuthenticationManager(c).RetrieveBarcodeAuthenticationSettings().Status);
                if (productCode == 90) return; // Touch3 applies no sensor settings
                // ProximityLevelOptions.Low arrives as level 1.
                Assert.Equal((ProximityLevel)1, new SensorConfigurationManager(c).RetrieveProximitySensorSetting().ProximityLevel);
            }
        }

        [Fact]
        public void ApplyConfigurationWithNoWiegandInputFormatChosenStillSendsTheWiegandInputSwitch()
        {
            var (handler, conn, d) = ReadFamily(500);
            // With no input format chosen, the enable switch alone must still reach the reader.
            d.EnableWiegandInput = false; d.SelectWiegandInputCardFormat = null;
            handler.ApplyConfiguration(conn, d);

            using (var c = Sdk(reader))
                Assert.Equal(0, new WiegandConfigurationManager(c).RetrieveInputWiegandFormatConfiguration().IsWiegandEnabled);
        }

        public override void Dispose()
        {
            // The reader is null when a test never called ReadFamily.
            reader?.Stop();
            base.Dispose();
        }
    }
}
