// The plug-in's member-access proxies: each static class stands for one property get or set, constructor,
// instance call, reader (connection) call or logger call, and forwards to that member; it holds no logic of its own.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.DbObjects.Messages;
using IR.Integriti.Integration.IntegritiInterface;
using IR.Integriti.Integration.Interface;
using IR.ORM;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using LogLevel = IR.Logging.LogLevel;
using Cfg = InvixiumBiometricPlugin.InvixiumDeviceConfigurationData;
using Ids = InvixiumBiometricPlugin.Models.IBasicDevicePropertyIdentifiers;
using Conn = InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection;
using Card = IR.Integriti.DbObjects.Card;

internal static class ConnectionLayerLogger
{
    public static void LogMessage(LoggingOracle logger, LogLevel level, string message) => logger.Log(level, message);
}

internal static class LogProcessor
{
    public static void Log(LoggingOracle logger, LogLevel level, string message) => logger.Log(level, message);
}

internal static partial class Holder94
{
    public static Cfg Invoke(InvixiumSystemData sd) => sd.DeviceData;
    public static Cfg Get(InvixiumSystemData sd) => sd.DeviceData;
}

internal static partial class InstanceHolder0402
{
    public static void Write(LoggingOracle log, LogLevel level, string message) => log.Log(level, message);
    public static void Invoke(LoggingOracle log, LogLevel level, string message) => log.Log(level, message);
}

internal static partial class Sentinel21
{
    public static Ids Invoke(Conn c) => c.DevicePropertyIdentifiers;
    public static Ids Get(Conn c) => c.DevicePropertyIdentifiers;
    public static Ids Write(Conn c) => c.DevicePropertyIdentifiers;
    public static Ids Format(Conn c) => c.DevicePropertyIdentifiers;
    public static Ids GetConnectionInfo(Conn c) => c.DevicePropertyIdentifiers;
}

internal static partial class InstanceHolder1262
{
    public static (string, DeviceGroupCategoryName) Invoke(Conn c) => c.DeviceTypeDetails;
    public static (string, DeviceGroupCategoryName) Get(Conn c) => c.DeviceTypeDetails;
    public static (string, DeviceGroupCategoryName) Write(Conn c) => c.DeviceTypeDetails;
    public static (string, DeviceGroupCategoryName) Resolve(Conn c) => c.DeviceTypeDetails;
}

internal static partial class GateToken
{
    public static string Get(Enum e) => e.GetDescription();
    public static string GetDescription(Enum e) => e.GetDescription();
    public static string Format(Enum e) => e.GetDescription();
}

internal static partial class LicenseToken
{
    public static JalviTix.Business.SDK.NetworkConnection GetContext(Conn c) => c.m_connection;
}

internal static partial class InstanceHolder0532
{
    public static bool? IsSslFeatureEnabled(Conn c) => c.IsDeviceOnline;
    public static bool? Write(Conn c) => c.IsDeviceOnline;
}

internal static partial class Holder33
{
    public static sbyte Get(WiegandValues w) => w.Id;
    public static sbyte Invoke(WiegandValues w) => w.Id;
}

internal static partial class Holder66
{
    public static InvixiumIntegrationParent Call() => InvixiumIntegrationParent.GetInstance();
    public static InvixiumIntegrationParent Get() => InvixiumIntegrationParent.GetInstance();
}

internal static partial class Holder110
{
    public static IApi Invoke(InvixiumIntegrationParent parent) => parent.IntegritiAPI;
}

internal static partial class SelfInstanceHolder108
{
    public static IApiSession Invoke(IApi api) => ApiSessionFactory.Create(api);
}

// ReadSystemInfo: reader identity copied from the connection's identifiers into the device data.
internal static partial class InstanceHolder1112
{
    public static string Invoke(Ids ids) => ids.DeviceName;
    public static string Get(Ids ids) => ids.DeviceName;
}

internal static partial class SharedInstanceHolder36
{
    public static void Invoke(Cfg cfg, string v) => cfg.DeviceName = v;
    public static void Set(Cfg cfg, string v) => cfg.DeviceName = v;
}

internal static partial class Sanbornite
{
    public static string Invoke(Ids ids) => ids.ModelFamilyName;
    public static string Get(Ids ids) => ids.ModelFamilyName;
}

internal static partial class InstanceHolder1192
{
    public static void Invoke(Cfg cfg, string v) => cfg.ModelFamilyName = v;
    public static void Set(Cfg cfg, string v) => cfg.ModelFamilyName = v;
}

internal static partial class Sentinel130
{
    public static string Invoke(Ids ids) => ids.ReaderSerial;
    public static string Get(Ids ids) => ids.ReaderSerial;
}

internal static partial class Holder50
{
    public static void Invoke(Cfg cfg, string v) => cfg.ReaderSerial = v;
    public static void Set(Cfg cfg, string v) => cfg.ReaderSerial = v;
}

internal static partial class SelfInstanceHolder087
{
    public static string Invoke(Ids ids) => ids.ReaderFirmware;
    public static string Get(Ids ids) => ids.ReaderFirmware;
}

internal static partial class InstanceHolder086
{
    public static void Invoke(Cfg cfg, string v) => cfg.ReaderFirmware = v;
    public static void Set(Cfg cfg, string v) => cfg.ReaderFirmware = v;
}

internal static partial class Holder40
{
    public static string Invoke(Ids ids) => ids.ReaderMAC;
    public static string Get(Ids ids) => ids.ReaderMAC;
}

internal static partial class InstanceHolder0792
{
    public static void Invoke(Cfg cfg, string v) => cfg.ReaderMAC = v;
    public static void Set(Cfg cfg, string v) => cfg.ReaderMAC = v;
}

internal static partial class InstanceHolder117
{
    public static int Invoke(Ids ids) => ids.ProductCode;
    public static int Get(Ids ids) => ids.ProductCode;
}

internal static partial class InstanceHolder0272
{
    public static void Invoke(Cfg cfg, int v) => cfg.ProductCode = v;
    public static void Set(Cfg cfg, int v) => cfg.ProductCode = v;
}

internal static partial class SingletonHolder092
{
    public static int Invoke(Ids ids) => ids.Port;
    public static int Get(Ids ids) => ids.Port;
}

internal static partial class InstanceHolder0262
{
    public static void Invoke(Cfg cfg, int v) => cfg.Port = v;
    public static void Set(Cfg cfg, int v) => cfg.Port = v;
}

internal static partial class SingletonHolder046
{
    public static int Invoke(Ids ids) => ids.ReaderCapacityInIdentificationMode;
    public static int Get(Ids ids) => ids.ReaderCapacityInIdentificationMode;
}

internal static partial class BasaltTrough
{
    public static void Invoke(Cfg cfg, int v) => cfg.ReaderCapacityInIdentificationMode = v;
    public static void Set(Cfg cfg, int v) => cfg.ReaderCapacityInIdentificationMode = v;
}

internal static partial class SelfInstanceHolder043
{
    public static string GetDeviceType(Ids ids) => ids.ModelName;
}

internal static partial class InstanceHolder082
{
    public static void Invoke(Cfg cfg, string v) => cfg.ModelName = v;
    public static void Set(Cfg cfg, string v) => cfg.ModelName = v;
}

internal static partial class XanthiteSpar
{
    public static bool Invoke(Ids ids) => ids.HasFinger;
    public static bool Get(Ids ids) => ids.HasFinger;
}

internal static partial class Sentinel73
{
    public static void Invoke(Cfg cfg, bool v) => cfg.HasFinger = v;
    public static void Set(Cfg cfg, bool v) => cfg.HasFinger = v;
}

internal static partial class InstanceHolder019
{
    public static bool Invoke(Ids ids) => ids.HasFace;
    public static bool Get(Ids ids) => ids.HasFace;
}

internal static partial class LeucositeStud
{
    public static void Invoke(Cfg cfg, bool v) => cfg.HasFace = v;
    public static void Set(Cfg cfg, bool v) => cfg.HasFace = v;
}

internal static partial class SelfInstanceHolder007
{
    public static string Invoke(Conn c) => c.DeviceIpAddress;
    public static string Get(Conn c) => c.DeviceIpAddress;
}

internal static partial class SharedInstanceHolder15
{
    public static void Invoke(Cfg cfg, string v) => cfg.IpAddress = v;
    public static void Set(Cfg cfg, string v) => cfg.IpAddress = v;
}

// Access rules: device data read into a new BiometricConfiguration that is stored on the reader.
internal static partial class Sentinel101
{
    public static BiometricConfiguration Create() => new BiometricConfiguration();
}

internal static partial class Holder14
{
    public static void Invoke(BiometricConfiguration m, bool v) => m.AccessScheduleInDuress = v;
    public static void Set(BiometricConfiguration m, bool v) => m.AccessScheduleInDuress = v;
}

internal static partial class SingletonHolder074
{
    public static void Invoke(BiometricConfiguration m, IdAccessRule r) => m.IdAccessRule = r;
}

internal static partial class BorateSpool
{
    public static void Invoke(BiometricConfiguration m, BiometricAccessRule r) => m.BiometricAccessRule = r;
    public static void Set(BiometricConfiguration m, BiometricAccessRule r) => m.BiometricAccessRule = r;
}

internal static partial class InstanceHolder1022
{
    public static void Invoke(BiometricConfiguration m, CardAccessRule r) => m.CardAccessRule = r;
    public static void Set(BiometricConfiguration m, CardAccessRule r) => m.CardAccessRule = r;
}

internal static partial class PalmToken
{
    public static void Invoke(BiometricConfiguration m, bool v) => m.EnablePrivateAuthentication = v;
    public static void Set(BiometricConfiguration m, bool v) => m.EnablePrivateAuthentication = v;
}

internal static partial class SingletonHolder052
{
    public static bool Invoke(Cfg cfg) => cfg.EnablePrivateAuthentication;
    public static bool Get(Cfg cfg) => cfg.EnablePrivateAuthentication;
}

internal static partial class InstanceHolder0682
{
    public static void Invoke(BiometricConfiguration m, int v) => m.FingerWaitTime = v;
    public static void Set(BiometricConfiguration m, int v) => m.FingerWaitTime = v;
}

internal static partial class SelfInstanceHolder094
{
    public static int Invoke(Cfg cfg) => cfg.BiometricWaitTime;
    public static int Get(Cfg cfg) => cfg.BiometricWaitTime;
}

internal static partial class Sentinel131
{
    public static void Invoke(BiometricConfiguration m, BiometricDeviceModeOptions v) => m.DeviceMode = (DeviceMode)v;
    public static void Set(BiometricConfiguration m, BiometricDeviceModeOptions v) => m.DeviceMode = (DeviceMode)v;
}

internal static partial class Holder102
{
    public static BiometricDeviceModeOptions Invoke(Cfg cfg) => cfg.BiometricDeviceMode;
    public static BiometricDeviceModeOptions Get(Cfg cfg) => cfg.BiometricDeviceMode;
}

internal static partial class SelfInstanceHolder132
{
    public static void Invoke(BiometricConfiguration m, GlobalSecurityLevel v) => m.VerifySecurityLevel = v;
    public static void Set(BiometricConfiguration m, GlobalSecurityLevel v) => m.VerifySecurityLevel = v;
}

internal static partial class Sentinel52
{
    public static GlobalSecurityLevel Invoke(Cfg cfg) => cfg.VerifyFingerSecurityLevel;
    public static GlobalSecurityLevel Get(Cfg cfg) => cfg.VerifyFingerSecurityLevel;
}

internal static partial class InstanceHolder113
{
    public static void Invoke(BiometricConfiguration m, GlobalSecurityLevel v) => m.IdentifySecurityLevel = v;
    public static void Set(BiometricConfiguration m, GlobalSecurityLevel v) => m.IdentifySecurityLevel = v;
}

internal static partial class Sentinel202
{
    public static GlobalSecurityLevel Invoke(Cfg cfg) => cfg.IdentifyFingerSecurityLevel;
    public static GlobalSecurityLevel Get(Cfg cfg) => cfg.IdentifyFingerSecurityLevel;
}

internal static partial class AnnealerDock
{
    public static void Invoke(BiometricConfiguration m, bool v) => m.DisableBiometricVerification = v;
    public static void Set(BiometricConfiguration m, bool v) => m.DisableBiometricVerification = v;
}

internal static partial class InstanceHolder0332
{
    public static bool Invoke(Cfg cfg) => cfg.DisableBiometricVerification;
    public static bool Get(Cfg cfg) => cfg.DisableBiometricVerification;
}

internal static partial class SelfInstanceHolder060
{
    public static void Invoke(BiometricConfiguration m, bool v) => m.DisablePinVerification = v;
    public static void Set(BiometricConfiguration m, bool v) => m.DisablePinVerification = v;
}

internal static partial class InstanceHolder023
{
    public static bool Invoke(Cfg cfg) => cfg.DisablePinVerification;
    public static bool Get(Cfg cfg) => cfg.DisablePinVerification;
}

internal static partial class Sentinel042
{
    public static void Invoke(BiometricConfiguration m, bool v) => m.DisableIdentification = v;
}

internal static partial class SelfInstanceHolder123
{
    public static bool Invoke(Cfg cfg) => cfg.DisableIdentification;
}

internal static partial class InstanceHolder1182
{
    public static bool Invoke(Conn c, BiometricConfiguration m) => c.StoreBiometricConfiguration(m);
    public static bool Send(Conn c, BiometricConfiguration m) => c.StoreBiometricConfiguration(m);
}

internal static partial class GroupToken
{
    public static string Invoke(Cfg cfg) => cfg.FingerBiometricAccessRule;
    public static string Get(Cfg cfg) => cfg.FingerBiometricAccessRule;
}

internal static partial class CheckToken
{
    public static string Invoke(Cfg cfg) => cfg.CardAccessRule;
    public static string Get(Cfg cfg) => cfg.CardAccessRule;
}

internal static partial class CableSpool
{
    public static string Invoke(Cfg cfg) => cfg.IdAccessRule;
    public static string Get(Cfg cfg) => cfg.IdAccessRule;
}

// OSDP, Wiegand, QR and camera.
internal static partial class DriftAnchor
{
    public static void Invoke(Cfg cfg, bool v) => cfg.OSDPEnableLog = v;
}

internal static partial class InstanceHolder1052
{
    public static void Invoke(Cfg cfg, bool v) => cfg.OSDPEnableSmartCardPassThru = v;
}

internal static partial class WizardToken
{
    public static void Invoke(Cfg cfg, bool v) => cfg.OSDPEnableBiometrics = v;
}

internal static partial class Sentinel54
{
    public static void Invoke(Cfg cfg, bool v) => cfg.OSDPEnablePanelLogs = v;
}

internal static partial class Holder67
{
    public static bool Invoke(Cfg cfg) => cfg.EnableWiegandInput;
}

internal static partial class TransitionToken
{
    public static BarcodeAuthentication Invoke(Conn c) => c.RetrieveQRCodeAuthentication();
    public static BarcodeAuthentication Get(Conn c) => c.RetrieveQRCodeAuthentication();
}

internal static partial class SelfInstanceHolder047
{
    public static int Invoke(BarcodeAuthentication b) => b.DynamicQRCodeTimeout;
    public static int Get(BarcodeAuthentication b) => b.DynamicQRCodeTimeout;
}

internal static partial class SharedInstanceHolder24
{
    public static CameraSettings Invoke(Conn c) => c.RetrieveCameraSettings();
}

internal static partial class SharedInstanceHolder46
{
    public static InputWiegandConfiguration GetContext(IInputWiegandConfiguration configuration) => new InputWiegandConfiguration(configuration);
}

// Proximity sensor (BiometricDeviceConfigurator.cs, Ralronex .2).
internal static partial class SharedInstanceHolder21 { public static void Write(SensorSetting s, bool v) => s.SecugenSensorStatus = v; }
internal static partial class InstanceHolder1172 { public static bool Write(Cfg cfg) => cfg.SecugenSensorStatus; }
internal static partial class InstanceHolder0472 { public static void Write(SensorSetting s, bool v) => s.ProximitySensorStatus = v; }
internal static partial class SharedInstanceHolder03 { public static bool Write(Cfg cfg) => cfg.ProximitySensorStatus; }
internal static partial class StyleToken { public static void Write(SensorSetting s, ProximityLevelOptions v) => s.ProximityLevel = (ProximityLevel)v; }
internal static partial class OutputToken { public static ProximityLevelOptions Write(Cfg cfg) => cfg.ProximityLevelOptions; }
internal static partial class SingletonHolder084 { public static void Write(SensorSetting s, int v) => s.CameraCloseTimeout = v; }
internal static partial class InstanceHolder005 { public static int Write(Cfg cfg) => cfg.CameraCloseTimeout; }
internal static partial class InstanceHolder013 { public static void Write(SensorSetting s, ProximitySensorAction a) => s.ProximitySensorEventAction = a; }
internal static partial class RelayToken { public static bool Write(Conn c, SensorSetting s) => c.StorePresenceSettings(s); }
internal static partial class Holder23 { public static SensorSetting Invoke(Conn c) => c.RetrievePresenceSettings(); }
internal static partial class SelfInstanceHolder013 { public static bool Invoke(SensorSetting s) => s.SecugenSensorStatus; }
internal static partial class Holder124 { public static void Invoke(Cfg cfg, bool v) => cfg.SecugenSensorStatus = v; }
internal static partial class EpidoteCradle { public static bool Invoke(SensorSetting s) => s.ProximitySensorStatus; }
internal static partial class SharedInstanceHolder57 { public static void Invoke(Cfg cfg, bool v) => cfg.ProximitySensorStatus = v; }
internal static partial class SingletonHolder099 { public static void Invoke(Cfg cfg, XmlDictionary<object, string> v) => cfg.MappedProximitySensorOptions = v; }
internal static partial class Sentinel103 { public static void Invoke(Cfg cfg, string v) => cfg.ProximitySensorEventAction = v; }
internal static partial class Sentinel83 { public static ProximityLevel Invoke(SensorSetting s) => s.ProximityLevel; }
internal static partial class SelfInstanceHolder114 { public static void Invoke(Cfg cfg, ProximityLevel v) => cfg.ProximityLevelOptions = (ProximityLevelOptions)v; }
internal static partial class InstanceHolder0732 { public static int Invoke(SensorSetting s) => s.CameraCloseTimeout; }
internal static partial class InstanceHolder120 { public static void Invoke(Cfg cfg, int v) => cfg.CameraCloseTimeout = v; }

// Camera read into the device data (Ralronex .2).
internal static partial class SharedInstanceHolder52 { public static int? Invoke(CameraSettings cs) => cs.FlashStatus; }
internal static partial class AntiPassbackToken { public static void Invoke(Cfg cfg, CameraFlashOptions v) => cfg.CameraSettingsFlash = v; }
internal static partial class InstanceHolder015 { public static bool? Invoke(CameraSettings cs) => cs.FaceDetection; }
internal static partial class SingletonHolder050 { public static void Invoke(Cfg cfg, bool v) => cfg.CameraSettingsEnableFaceDetection = v; }
internal static partial class Holder57 { public static bool? Invoke(CameraSettings cs) => cs.FaceIdentification; }
internal static partial class InstanceHolder124 { public static void Invoke(Cfg cfg, bool v) => cfg.CameraSettingsEnableFaceIdentification = v; }
internal static partial class InstanceHolder094 { public static bool? Invoke(CameraSettings cs) => cs.LiveFace; }
internal static partial class InstanceHolder1122 { public static void Invoke(Cfg cfg, bool v) => cfg.CameraSettingsEnabledLiveFaceDetection = v; }
internal static partial class MapleHinge { public static bool? Invoke(CameraSettings cs) => cs.MultipleFaceDetection; }
internal static partial class TimeToken { public static void Invoke(Cfg cfg, bool v) => cfg.CameraSettingsEnabledMultipleFaceDetection = v; }
internal static partial class Sentinel152 { public static bool? Invoke(CameraSettings cs) => cs.AutoExposure; }
internal static partial class SelfInstanceHolder116 { public static void Invoke(Cfg cfg, bool v) => cfg.CameraSettingsAutoExposure = v; }
internal static partial class LampToken { public static bool? Invoke(CameraSettings cs) => cs.CaptureOnTouch; }
internal static partial class Holder107 { public static void Invoke(Cfg cfg, bool v) => cfg.CameraSettingsCaptureOnTouch = v; }
internal static partial class AlarmToken { public static bool? Invoke(CameraSettings cs) => cs.AutoFocusWithPresenceDetect; }
internal static partial class Holder116 { public static void Invoke(Cfg cfg, bool v) => cfg.CameraSettingsAutoFocusWithPresenceDetect = v; }
internal static partial class Sentinel312 { public static int? Invoke(CameraSettings cs) => cs.CameraReopenTime; }
internal static partial class InstanceHolder029 { public static void Invoke(Cfg cfg, int? v) => cfg.CameraSettingsPreviewResumeTime = v; }
internal static partial class Holder48 { public static int? Invoke(CameraSettings cs) => cs.CameraContinuousAuthDelay; }
internal static partial class InstanceHolder0972 { public static void Invoke(Cfg cfg, int? v) => cfg.CameraSettingsCaptureRequestWaitTime = v; }
internal static partial class Sentinel62 { public static int? Invoke(CameraSettings cs) => cs.ShutterVolume; }
internal static partial class SelfInstanceHolder045 { public static void Invoke(Cfg cfg, int v) => cfg.CameraSettingsShutterVolume = v; }

// Access rules (BiometricDeviceConfigurator.2).
internal static partial class InstanceHolder1132 { public static void Invoke(BiometricConfiguration m, FaceAccessRule r) => m.FaceAccessRule = r; }
internal static partial class Holder06 { public static SpoofLevel Invoke(Cfg cfg) => cfg.SpoofLevel; }
internal static partial class LindenPort { public static void Invoke(BiometricConfiguration m, SpoofLevel v) => m.SpoofLevel = v; }
internal static partial class InstanceHolder0822 { public static FaceSecurityLevel Invoke(Cfg cfg) => cfg.FaceVerificationLevel; }
internal static partial class ShadowToken { public static void Invoke(BiometricConfiguration m, FaceSecurityLevel v) => m.FaceVerificationLevel = v; }
internal static partial class Sentinel36 { public static FaceSecurityLevel Invoke(Cfg cfg) => cfg.FaceIdentificationLevel; }
internal static partial class SharedInstanceHolder19 { public static void Invoke(BiometricConfiguration m, FaceSecurityLevel v) => m.FaceIdentificationLevel = v; }
internal static partial class IconBuffer { public static FaceAuthenticationMode Invoke(Cfg cfg) => cfg.FaceAuthenticationMode; }
internal static partial class SelfInstanceHolder003 { public static void Invoke(BiometricConfiguration m, FaceAuthenticationMode v) => m.FaceAuthenticationMode = v; }

// DeviceSynchronizer: verification capacity.
internal static partial class PectolitePin { public static int Get(Ids ids) => ids.ReaderCapacityInVerficationMode; }
internal static partial class Sentinel93 { public static void Set(Cfg cfg, int v) => cfg.ReaderCapacityInVerificationMode = v; }

// Camera settings applied to the reader (BiometricDeviceConfigurator.3).
internal static partial class NickelBasin { public static CameraSettings Call() => new CameraSettings(); }
internal static partial class Sentinel392 { public static CameraFlashOptions Invoke(Cfg cfg) => cfg.CameraSettingsFlash; }
internal static partial class SelfInstanceHolder058 { public static void Invoke(CameraSettings s, int? v) => s.FlashStatus = v; }
internal static partial class SingletonHolder024 { public static bool Invoke(Cfg cfg) => cfg.CameraSettingsEnableFaceDetection; }
internal static partial class SingletonHolder122 { public static void Invoke(CameraSettings s, bool? v) => s.FaceDetection = v; }
internal static partial class KyanitePress { public static bool? Call(CameraSettings current) => current.PushNotificationImage; }
internal static partial class InstanceHolder0092 { public static void Invoke(CameraSettings s, bool? v) => s.PushNotificationImage = v; }
internal static partial class SingletonHolder045 { public static bool Invoke(Cfg cfg) => cfg.CameraSettingsEnableFaceIdentification; }
internal static partial class VanthoffiteAxle { public static void Invoke(CameraSettings s, bool? v) => s.FaceIdentification = v; }
internal static partial class Holder72 { public static bool Invoke(Cfg cfg) => cfg.CameraSettingsEnabledLiveFaceDetection; }
internal static partial class SelfInstanceHolder016 { public static void Invoke(CameraSettings s, bool? v) => s.LiveFace = v; }
internal static partial class Holder31 { public static int? Call(CameraSettings current) => current.LivenessLevel; }
internal static partial class SingletonHolder130 { public static void Invoke(CameraSettings s, int? v) => s.LivenessLevel = v; }
internal static partial class Sentinel58 { public static int Invoke(Cfg cfg) => cfg.CameraSettingsShutterVolume; }
internal static partial class SingletonHolder041 { public static void Invoke(CameraSettings s, int? v) => s.ShutterVolume = v; }
internal static partial class Sentinel212 { public static bool Invoke(Cfg cfg) => cfg.CameraSettingsEnabledMultipleFaceDetection; }
internal static partial class SelfInstanceHolder133 { public static void Invoke(CameraSettings s, bool? v) => s.MultipleFaceDetection = v; }
internal static partial class SharedInstanceHolder55 { public static bool Invoke(Cfg cfg) => cfg.CameraSettingsAutoExposure; }
internal static partial class OlivineKey { public static void Invoke(CameraSettings s, bool? v) => s.AutoExposure = v; }
internal static partial class Holder18 { public static void Invoke(CameraSettings s, bool? v) => s.ShortcutIcons = v; }
internal static partial class SingletonHolder051 { public static bool Invoke(Cfg cfg) => cfg.CameraSettingsCaptureOnTouch; }
internal static partial class SharedInstanceHolder70 { public static void Invoke(CameraSettings s, bool? v) => s.CaptureOnTouch = v; }
internal static partial class InstanceHolder100 { public static bool? Call(CameraSettings current) => current.FaceDetectionOnAccessDenied; }
internal static partial class Sentinel27 { public static void Invoke(CameraSettings s, bool? v) => s.FaceDetectionOnAccessDenied = v; }
internal static partial class SelfInstanceHolder105 { public static bool Invoke(Cfg cfg) => cfg.CameraSettingsAutoFocusWithPresenceDetect; }
internal static partial class SelfInstanceHolder020 { public static void Invoke(CameraSettings s, bool? v) => s.FusionLiveness = v; }
internal static partial class SelfInstanceHolder061 { public static bool? Call(CameraSettings current) => current.AutoFocusWithPresenceDetect; }
internal static partial class BannerToken { public static void Invoke(CameraSettings s, bool? v) => s.AutoFocusWithPresenceDetect = v; }
internal static partial class SelfInstanceHolder096 { public static LivenessAlgorithm? Call(CameraSettings current) => current.LivenessAlgorithm; }
internal static partial class InstanceHolder0572 { public static void Invoke(CameraSettings s, LivenessAlgorithm? v) => s.LivenessAlgorithm = v; }
internal static partial class SharedInstanceHolder78 { public static FaceDetectionAlgorithm? Call(CameraSettings current) => current.FaceDetectionAlgorithm; }
internal static partial class Sentinel262 { public static void Invoke(CameraSettings s, FaceDetectionAlgorithm? v) => s.FaceDetectionAlgorithm = v; }
internal static partial class Sentinel59 { public static FaceDetectionMode? Call(CameraSettings current) => current.FaceDetectionMode; }
internal static partial class Holder17 { public static void Invoke(CameraSettings s, FaceDetectionMode? v) => s.FaceDetectionMode = v; }
internal static partial class SingletonHolder089 { public static int? Invoke(Cfg cfg) => cfg.CameraSettingsPreviewResumeTime; }
internal static partial class SingletonHolder071 { public static void Invoke(CameraSettings s, int? v) => s.CameraReopenTime = v; }
internal static partial class CinnabarHub { public static CaptureRequest? Call(CameraSettings current) => current.CaptureRequest; }
internal static partial class SharedInstanceHolder48 { public static void Invoke(CameraSettings s, CaptureRequest? v) => s.CaptureRequest = v; }
internal static partial class Sentinel98 { public static int? Call(Cfg cfg) => cfg.CameraSettingsCaptureRequestWaitTime; }
internal static partial class Sentinel452 { public static void Invoke(CameraSettings s, int? v) => s.CameraContinuousAuthDelay = v; }
internal static partial class DockToken { public static bool Invoke(Conn c, CameraSettings s) => c.StoreCameraSettings(s); }

// QR code settings applied to the reader (BiometricDeviceConfigurator.3).
internal static partial class InstanceHolder0492 { public static BarcodeAuthentication Call() => new BarcodeAuthentication(); }
internal static partial class Sentinel88 { public static bool Invoke(Cfg cfg) => cfg.QrCodeStatus; }
internal static partial class ToolbarToken { public static void Invoke(BarcodeAuthentication b, bool v) => b.Status = v; }
internal static partial class InstanceHolder0172 { public static bool Invoke(Cfg cfg) => cfg.QrCodeAutoOn; }
internal static partial class InstanceHolder081 { public static void Invoke(BarcodeAuthentication b, bool v) => b.AutoOn = v; }
internal static partial class HintToken { public static void Invoke(BarcodeAuthentication b, QRCodeScanningTypeEnum v) => b.ScanningType = v; }
internal static partial class InstanceHolder114 { public static void Invoke(BarcodeAuthentication b, int v) => b.DynamicQRCodeTimeout = v; }
internal static partial class SingletonHolder005 { public static bool Invoke(Cfg cfg) => cfg.QrCodeOnlyQRScan; }
internal static partial class SingletonHolder066 { public static void Invoke(BarcodeAuthentication b, bool v) => b.OnlyQRScan = v; }
internal static partial class EmberSpill { public static void Invoke(BarcodeAuthentication b, bool v) => b.isOnlyQRScanSupport = v; }
internal static partial class SharedInstanceHolder79 { public static string Call(BarcodeAuthentication b) => b.DynamicQREncryptionKey; }
internal static partial class QuarrySlot { public static void Invoke(BarcodeAuthentication b, string v) => b.DynamicQREncryptionKey = v; }
internal static partial class InstanceHolder0362 { public static string Call(BarcodeAuthentication b) => b.IDCKey; }
internal static partial class InstanceHolder0042 { public static void Invoke(BarcodeAuthentication b, string v) => b.IDCKey = v; }
internal static partial class Sentinel74 { public static bool Invoke(Conn c, BarcodeAuthentication b) => c.EnableQRCodeAuthentication(b); }

// Wiegand input settings applied to the reader (BiometricDeviceConfigurator.3).
internal static partial class SingletonHolder060 { public static List<WiegandValues> Invoke(Conn c) => c.RetrieveAllWiegandCardFormatsInputAndOutput(); }
internal static partial class SingletonHolder102 { public static bool Invoke(Cfg cfg) => cfg.EnableWiegandInput; }
internal static partial class SelfInstanceHolder111 { public static string Invoke(Cfg cfg) => cfg.SelectWiegandInputCardFormat; }
internal static partial class Holder29 { public static InputWiegandConfiguration Call() => new InputWiegandConfiguration(); }
internal static partial class SortToken { public static void Invoke(InputWiegandConfiguration c, int v) => c.IsWiegandEnabled = v; }
internal static partial class CardToken { public static WiegandInputPassThruType Invoke(Cfg cfg) => cfg.SelectWiegandInputPassthruStatus; }
internal static partial class InstanceHolder0222 { public static void Invoke(InputWiegandConfiguration c, bool v) => c.CardPassthruStatus = v; }
internal static partial class Holder47 { public static void Invoke(InputWiegandConfiguration c, bool v) => c.WiegandPassthruStatus = v; }
internal static partial class SelfInstanceHolder080 { public static void Invoke(InputWiegandConfiguration c, List<IInputWiegand> v) => c.InputWiegands = v; }
internal static partial class Sentinel37 { public static bool Invoke(Conn c, InputWiegandConfiguration w) => c.StoreInputWiegandFormatConfig(w); }

// Nested matchers (Ralronex .3).
internal static partial class Holder24 { public static ICollection<IInputWiegand> Get(InputWiegandConfiguration c) => c.InputWiegands; }
internal static partial class PaddingToken { public static byte Get(OutputWiegand o) => o.IdentificationPassId; }
internal static partial class InstanceHolder0762 { public static byte Get(OutputWiegand o) => o.IdentificationFailId; }
internal static partial class SingletonHolder058 { public static byte Get(OutputWiegand o) => o.VerificationPassId; }
internal static partial class Sentinel492 { public static byte Get(OutputWiegand o) => o.VerificationFailId; }
internal static partial class SelfInstanceHolder074 { public static ProximitySensorAction Get(SensorSetting s) => s.ProximitySensorEventAction; }
internal static partial class Sentinel342 { public static BiometricAccessRule Get(BiometricConfiguration c) => c.BiometricAccessRule; }
internal static partial class KermesiteRack { public static CardAccessRule Get(BiometricConfiguration c) => c.CardAccessRule; }
internal static partial class SingletonHolder108 { public static IdAccessRule Get(BiometricConfiguration c) => c.IdAccessRule; }
internal static partial class Sentinel113 { public static FaceAccessRule Get(BiometricConfiguration c) => c.FaceAccessRule; }
internal static partial class Sentinel422 { public static string Get(Cfg cfg) => cfg.ProximitySensorEventAction; }
internal static partial class Sentinel282 { public static string Get(Cfg cfg) => cfg.FaceAccessRule; }

// OSDP settings read into the device data (BiometricDeviceConfigurator.6).
internal static partial class Sentinel012 { public static IOSDP Invoke(Conn c) => c.RetrieveOSDPSettings(); }
internal static partial class SelfInstanceHolder112 { public static void Invoke(Cfg cfg, bool v) => cfg.OSDPStatus = v; }
internal static partial class UserToken { public static void Invoke(Cfg cfg, SecureChannelKeyType v) => cfg.OSDPSecureKeyType = (SecureChannelKeyTypeOptions)v; }
internal static partial class SelfInstanceHolder086 { public static void Invoke(Cfg cfg, string v) => cfg.OSDPSecureKeyString = v; }
internal static partial class SingletonHolder056 { public static void Invoke(Cfg cfg, int v) => cfg.OSDPTimeout = v; }
internal static partial class SelfInstanceHolder090 { public static void Invoke(Cfg cfg, bool v) => cfg.OSDPVisitorMode = v; }
internal static partial class Sentinel84
{
    public static void Invoke(Cfg cfg, OSDPLEDColor v) => cfg.OSDPEventAccessGrantedOnColor = (OSDPLEDColorOptions)v;
    public static void Invoke(Cfg cfg, OSDPLEDColorOptions v) => cfg.OSDPEventAccessGrantedOnColor = v;
}
internal static partial class SelfInstanceHolder066
{
    public static void Invoke(Cfg cfg, OSDPLEDColor v) => cfg.OSDPEventAccessGrantedOffColor = (OSDPLEDColorOptions)v;
    public static void Invoke(Cfg cfg, OSDPLEDColorOptions v) => cfg.OSDPEventAccessGrantedOffColor = v;
}
internal static partial class StatusBarToken { public static void Invoke(Cfg cfg, int v) => cfg.OSDPEventAccessGrantedOnTime = v; }
internal static partial class SingletonHolder027 { public static void Invoke(Cfg cfg, int v) => cfg.OSDPEventAccessGrantedOffTime = v; }
internal static partial class AgateSluice { public static void Invoke(Cfg cfg, bool v) => cfg.OSDPEventAccessGrantedDisplayMessage = v; }
internal static partial class DumortieriteFlange
{
    public static void Invoke(Cfg cfg, OSDPLEDColor v) => cfg.OSDPEventAccessDeniedOnColor = (OSDPLEDColorOptions)v;
    public static void Invoke(Cfg cfg, OSDPLEDColorOptions v) => cfg.OSDPEventAccessDeniedOnColor = v;
}
internal static partial class SelfInstanceHolder059
{
    public static void Invoke(Cfg cfg, OSDPLEDColor v) => cfg.OSDPEventAccessDeniedOffColor = (OSDPLEDColorOptions)v;
    public static void Invoke(Cfg cfg, OSDPLEDColorOptions v) => cfg.OSDPEventAccessDeniedOffColor = v;
}
internal static partial class Holder56 { public static void Invoke(Cfg cfg, int v) => cfg.OSDPEventAccessDeniedOnTime = v; }
internal static partial class InstanceHolder080 { public static void Invoke(Cfg cfg, int v) => cfg.OSDPEventAccessDeniedOffTime = v; }
internal static partial class SingletonHolder033 { public static void Invoke(Cfg cfg, bool v) => cfg.OSDPEventAccessDeniedDisplayMessage = v; }
internal static partial class InstanceHolder078
{
    public static void Invoke(Cfg cfg, OSDPLEDColor v) => cfg.OSDPEventEnterPinOnColor = (OSDPLEDColorOptions)v;
    public static void Invoke(Cfg cfg, OSDPLEDColorOptions v) => cfg.OSDPEventEnterPinOnColor = v;
}
internal static partial class InstanceHolder025
{
    public static void Invoke(Cfg cfg, OSDPLEDColor v) => cfg.OSDPEventEnterPinOffColor = (OSDPLEDColorOptions)v;
    public static void Invoke(Cfg cfg, OSDPLEDColorOptions v) => cfg.OSDPEventEnterPinOffColor = v;
}
internal static partial class SharedInstanceHolder32 { public static void Invoke(Cfg cfg, int v) => cfg.OSDPEventEnterPinOnTime = v; }
internal static partial class SelfInstanceHolder027 { public static void Invoke(Cfg cfg, int v) => cfg.OSDPEventEnterPinOffTime = v; }
internal static partial class ZincCradle { public static void Invoke(Cfg cfg, bool v) => cfg.OSDPEventEnterPinDisplayMessage = v; }
internal static partial class Holder21
{
    public static void Invoke(Cfg cfg, OSDPLEDColor v) => cfg.OSDPEventDualAuthenticationOnColor = (OSDPLEDColorOptions)v;
    public static void Invoke(Cfg cfg, OSDPLEDColorOptions v) => cfg.OSDPEventDualAuthenticationOnColor = v;
}
internal static partial class CalibrationToken
{
    public static void Invoke(Cfg cfg, OSDPLEDColor v) => cfg.OSDPEventDualAuthenticationOffColor = (OSDPLEDColorOptions)v;
    public static void Invoke(Cfg cfg, OSDPLEDColorOptions v) => cfg.OSDPEventDualAuthenticationOffColor = v;
}
internal static partial class SelfInstanceHolder050 { public static void Invoke(Cfg cfg, int v) => cfg.OSDPEventDualAuthenticationOnTime = v; }
internal static partial class Sentinel41 { public static void Invoke(Cfg cfg, int v) => cfg.OSDPEventDualAuthenticationOffTime = v; }
internal static partial class Holder93 { public static void Invoke(Cfg cfg, bool v) => cfg.OSDPEventDualAuthenticationDisplayMessage = v; }

// Serial and OSDP settings applied to the reader (BiometricDeviceConfigurator.7).
internal static partial class InstanceHolder0352 { public static void Invoke(Cfg cfg, OSDPSerialMode v) => cfg.OSDPSerialMode = v; }
internal static partial class TulipGrid { public static void Invoke(Cfg cfg, IR.Integriti.DbObjects.BaudRate v) => cfg.OSDPBaudRate = v; }
internal static partial class SelfInstanceHolder021 { public static void Invoke(Cfg cfg, IR.Integriti.DbObjects.SerialParity v) => cfg.OSDPSerialParity = v; }
internal static partial class RoselitePort { public static void Invoke(Cfg cfg, IR.Integriti.DbObjects.SerialStopBits v) => cfg.OSDPStopbits = v; }
internal static partial class SingletonHolder038 { public static bool Invoke(Cfg cfg) => cfg.OSDPStatus; }
internal static partial class InstanceHolder072 { public static bool Invoke(Conn c, uint deviceId, string deviceName, int deviceMode) => c.UpdateDeviceId(deviceId, deviceName, deviceMode); }
internal static partial class InstanceHolder1202 { public static uint Invoke(Cfg cfg) => cfg.OSDPAddress; }
internal static partial class SelfInstanceHolder075 { public static string Invoke(Cfg cfg) => cfg.DeviceName; }
internal static partial class Holder05 { public static long Call(ushort moduleAddress, IR.Integriti.DbObjects.EntityType type, uint index) => Transform.BuildObjectId(moduleAddress, type, index); }
internal static partial class SharedInstanceHolder42 { public static int Invoke(IR.Integriti.DbObjects.Door door) => door.ModuleAddress; }
internal static partial class Holder16 { public static byte[] Call(string key) => Invixium.Integration.BiometricDeviceConfigurator.HexKeyToBytes(key); }
internal static partial class AnimationToken { public static string Invoke(Cfg cfg) => cfg.OSDPSecureKeyString; }
internal static partial class Sentinel28 { public static OSDP Call() => new OSDP(); }
internal static partial class VineHatch { public static void Invoke(OSDP o, bool v) => o.Status = v; }
internal static partial class Sentinel128 { public static bool Invoke(Cfg cfg) => cfg.OSDPSecureChannelEnabled; }
internal static partial class SelfInstanceHolder004 { public static void Invoke(OSDP o, bool v) => o.SecureChannelEnabled = v; }
internal static partial class InstanceHolder044 { public static SecureChannelKeyTypeOptions Invoke(Cfg cfg) => cfg.OSDPSecureKeyType; }
internal static partial class InstanceHolder126 { public static void Invoke(OSDP o, SecureChannelKeyTypeOptions v) => o.SecureKeyType = (SecureChannelKeyType)v; }
internal static partial class SelfInstanceHolder070 { public static void Invoke(OSDP o, byte[] v) => o.SecureKey = v; }
internal static partial class SelfInstanceHolder082 { public static bool Invoke(Cfg cfg) => cfg.OSDPEnableLog; }
internal static partial class Sentinel63 { public static void Invoke(OSDP o, bool v) => o.EnableLog = v; }
internal static partial class TooltipToken { public static bool Invoke(Cfg cfg) => cfg.OSDPEnableSmartCardPassThru; }
internal static partial class Sentinel032 { public static void Invoke(OSDP o, bool v) => o.SmartcardPassthru = v; }
internal static partial class SharedInstanceHolder37 { public static bool Invoke(Cfg cfg) => cfg.OSDPEnableBiometrics; }
internal static partial class Holder53 { public static void Invoke(OSDP o, bool v) => o.EnableBiometrics = v; }
internal static partial class InstanceHolder104 { public static bool Invoke(Cfg cfg) => cfg.OSDPEnablePanelLogs; }
internal static partial class FallbackToken { public static void Invoke(OSDP o, bool v) => o.EnablePanelLogs = v; }
internal static partial class SelfInstanceHolder063 { public static OSDPEvent Call() => new OSDPEvent(); }
internal static partial class Holder35 { public static void Invoke(OSDPEvent e, OSDPEvents v) => e.Event = v; }
internal static partial class SelfInstanceHolder046 { public static void Invoke(OSDPEvent e, OSDPLEDColorOptions v) => e.ONColor = (OSDPLEDColor)v; }
internal static partial class SharedInstanceHolder05 { public static void Invoke(OSDPEvent e, OSDPLEDColorOptions v) => e.OFFColor = (OSDPLEDColor)v; }
internal static partial class InstanceHolder0622 { public static void Invoke(OSDPEvent e, int v) => e.ONTime = v; }
internal static partial class SharedInstanceHolder17 { public static void Invoke(OSDPEvent e, int v) => e.OFFTime = v; }
internal static partial class CoquimbiteDisk { public static void Invoke(OSDPEvent e, bool v) => e.EnableInvixiumMessage = v; }
internal static partial class InstanceHolder065 { public static OSDPLEDColorOptions Invoke(Cfg cfg) => cfg.OSDPEventAccessDeniedOnColor; }
internal static partial class SpruceDial { public static OSDPLEDColorOptions Invoke(Cfg cfg) => cfg.OSDPEventAccessDeniedOffColor; }
internal static partial class SharedInstanceHolder49 { public static int Invoke(Cfg cfg) => cfg.OSDPEventAccessDeniedOnTime; }
internal static partial class Sentinel1010 { public static int Invoke(Cfg cfg) => cfg.OSDPEventAccessDeniedOffTime; }
internal static partial class Sentinel33 { public static bool Invoke(Cfg cfg) => cfg.OSDPEventAccessDeniedDisplayMessage; }
internal static partial class SingletonHolder123 { public static OSDPLEDColorOptions Invoke(Cfg cfg) => cfg.OSDPEventAccessGrantedOnColor; }
internal static partial class Holder73 { public static OSDPLEDColorOptions Invoke(Cfg cfg) => cfg.OSDPEventAccessGrantedOffColor; }
internal static partial class SingletonHolder091 { public static int Invoke(Cfg cfg) => cfg.OSDPEventAccessGrantedOnTime; }
internal static partial class SelfInstanceHolder040 { public static int Invoke(Cfg cfg) => cfg.OSDPEventAccessGrantedOffTime; }
internal static partial class InstanceHolder1252 { public static bool Invoke(Cfg cfg) => cfg.OSDPEventAccessGrantedDisplayMessage; }
internal static partial class SelfInstanceHolder098 { public static OSDPLEDColorOptions Invoke(Cfg cfg) => cfg.OSDPEventEnterPinOnColor; }
internal static partial class InstanceHolder073 { public static OSDPLEDColorOptions Invoke(Cfg cfg) => cfg.OSDPEventEnterPinOffColor; }
internal static partial class InstanceHolder069 { public static int Invoke(Cfg cfg) => cfg.OSDPEventEnterPinOnTime; }
internal static partial class SingletonHolder118 { public static int Invoke(Cfg cfg) => cfg.OSDPEventEnterPinOffTime; }
internal static partial class InstanceHolder0812 { public static bool Invoke(Cfg cfg) => cfg.OSDPEventEnterPinDisplayMessage; }
internal static partial class InstanceHolder130 { public static OSDPLEDColorOptions Invoke(Cfg cfg) => cfg.OSDPEventDualAuthenticationOnColor; }
internal static partial class KnotSpindle { public static OSDPLEDColorOptions Invoke(Cfg cfg) => cfg.OSDPEventDualAuthenticationOffColor; }
internal static partial class SliderToken { public static int Invoke(Cfg cfg) => cfg.OSDPEventDualAuthenticationOnTime; }
internal static partial class Sentinel71 { public static int Invoke(Cfg cfg) => cfg.OSDPEventDualAuthenticationOffTime; }
internal static partial class SharedInstanceHolder73 { public static bool Invoke(Cfg cfg) => cfg.OSDPEventDualAuthenticationDisplayMessage; }
internal static partial class SingletonHolder040 { public static void Invoke(OSDP o, List<IOSDPEvents> v) => o.Events = v; }
internal static partial class InstanceHolder122 { public static int Invoke(Cfg cfg) => cfg.OSDPTimeout; }
internal static partial class InstanceHolder043 { public static void Invoke(OSDP o, int v) => o.Timeout = v; }
internal static partial class Sentinel412 { public static bool Invoke(Cfg cfg) => cfg.OSDPVisitorMode; }
internal static partial class Holder65 { public static void Invoke(OSDP o, bool v) => o.VisitorMode = v; }
internal static partial class InstanceHolder0562 { public static bool Invoke(Conn c, OSDP o) => c.StoredOSDPSettings(o); }

// Rule option tables (BiometricDeviceConfigurator.9).
internal static partial class InstanceHolder009 { public static XmlDictionary<object, string> Create() => new XmlDictionary<object, string>(); }
internal static partial class Sentinel442 { public static XmlDictionary<object, (string, int)> Create() => new XmlDictionary<object, (string, int)>(); }

// Connection state, display and security (BiometricDeviceConfigurator.10).
internal static partial class InstanceHolder0852 { public static void Write(Conn c, bool v) => c.IsDeviceOnline = v; }
internal static partial class InstanceHolder093 { public static DeviceCapabilities Write(Conn c) => c.GetDeviceCapabilities(); }
internal static partial class SelfInstanceHolder093 { public static bool Write(Conn c) => c.RetrieveSslAuthenticationStatus(); }
internal static partial class WeightToken { public static bool Write(Conn c) => c.RetrieveTelnetSettings(); }
// The device data holds no 24-hour clock setting, so there is nothing to copy the value into.
internal static partial class HarborLog { public static void Write(Cfg cfg, bool is24Hr) { } }
internal static partial class InstanceHolder061 { public static bool Write(DisplaySettings ds) => ds.LockMenuSetting; }
internal static partial class InstanceHolder106 { public static void Write(Cfg cfg, bool v) => cfg.LockMenu = v; }
internal static partial class SelfInstanceHolder022 { public static int Write(DisplaySettings ds) => ds.DisplayTimeOut; }
internal static partial class Sentinel23 { public static void Write(Cfg cfg, int v) => cfg.DisplayTimeout = v; }
internal static partial class InstanceHolder0882 { public static DeviceSecurityMode Write(DeviceSecurity s) => s.DeviceSecurityMode; }
internal static partial class Sentinel1210 { public static void Write(Cfg cfg, DeviceSecurityMode v) => cfg.DeviceSecurityMode = (DeviceSecurityModeOptions)v; }

// QR code settings read into the device data (BiometricDeviceConfigurator.14).
internal static partial class ElevationToken { public static bool Get(BarcodeAuthentication b) => b.Status; }
internal static partial class SingletonHolder012 { public static void Set(Cfg cfg, bool v) => cfg.QrCodeStatus = v; }
internal static partial class Sentinel062 { public static bool Get(BarcodeAuthentication b) => b.AutoOn; }
internal static partial class InstanceHolder0052 { public static void Set(Cfg cfg, bool v) => cfg.QrCodeAutoOn = v; }
internal static partial class Sentinel86 { public static bool Get(BarcodeAuthentication b) => b.OnlyQRScan; }
internal static partial class InstanceHolder0212 { public static void Set(Cfg cfg, bool v) => cfg.QrCodeOnlyQRScan = v; }
internal static partial class InstanceHolder0832 { public static QRCodeScanningTypeEnumOptions Get(BarcodeAuthentication b) => (QRCodeScanningTypeEnumOptions)b.ScanningType; }
internal static partial class SelfInstanceHolder031 { public static void Set(Cfg cfg, QRCodeScanningTypeEnumOptions v) => cfg.QrCodeScanningType = v; }
internal static partial class InstanceHolder064 { public static void Set(Cfg cfg, int v) => cfg.QrCodeDynamicQRCodeTimeout = v; }
internal static partial class InstanceHolder1102 { public static Invixium.Integration.BiometricDeviceConfigurator.DelegateCache Create() => new Invixium.Integration.BiometricDeviceConfigurator.DelegateCache(); }

// Wiegand values and inputs (BiometricDeviceConfigurator.15).
internal static partial class SharedInstanceHolder14
{
    public static string Invoke(WiegandValues w) => w.Name;
    public static string Get(WiegandValues w) => w.Name;
}
internal static partial class InstanceHolder132 { public static WiegandValuesUIStore Get(WiegandValues v) => new WiegandValuesUIStore(v); }
internal static partial class InstanceHolder045 { public static WiegandValues Get(WiegandValuesUIStore v) => new WiegandValues(v); }
internal static partial class InstanceHolder048 { public static InputWiegand Get() => new InputWiegand(); }
internal static partial class UnionVault { public static bool Invoke(Cfg cfg) => cfg.EnableWiegandInputVerifyFacilityCode; }
internal static partial class HazelCounter { public static void Invoke(InputWiegand w, bool v) => w.VerifyFacilityCode = v; }
internal static partial class Sentinel04 { public static void Invoke(InputWiegand w, sbyte id) => w.WiegandId = id; }
internal static partial class IolitePanel { public static void Invoke(InputWiegand w, bool v) => w.WiegandInputStatus = v; }
internal static partial class Holder83 { public static string Invoke(Cfg cfg) => cfg.SelectIdentificationSuccessWiegandOutputCardFormat; }
internal static partial class InstanceHolder0552 { public static string Invoke(Cfg cfg) => cfg.SelectIdentificationFailWiegandOutputCardFormat; }
internal static partial class SingletonHolder002 { public static string Invoke(Cfg cfg) => cfg.SelectVerificationSuccessWiegandOutputCardFormat; }
internal static partial class Holder46 { public static string Invoke(Cfg cfg) => cfg.SelectVerificationFailWiegandOutputCardFormat; }
internal static partial class InstanceHolder030 { public static WiegandValues Get(CardFormatDetails f) => f.CardFormatDetail; }

// The device data's Known* tables are the editor's option lists themselves, so there is nothing more to register.
internal static class DeviceConfigurationDataOptionLists
{
    public static void SetAvailableValues(this Cfg cfg, string propertyName, XmlDictionary<object, string> values) { }
}

// Reader connection calls.
internal static partial class Holder118
{
    public static (IEnrollment, string) Invoke(Conn c, string userRecordId, byte[] image, int imageType, int height, int width, DeviceGroupCategoryName category) => c.ScanFaceForEnrollmentUsingImage(userRecordId, image, imageType, height, width, category);
}

internal static partial class Sentinel232
{
    public static IDeviceUserRecord Invoke(Conn c, string userRecordId) => c.RetrieveUserFromDevice(userRecordId);
    public static IDeviceUserRecord FindUserRecord(Conn c, string userRecordId) => c.RetrieveUserFromDevice(userRecordId);
}

internal static partial class SingletonHolder103
{
    public static bool Invoke(Conn c, string userRecordId) => c.DeleteUserFromDevice(userRecordId);
}

internal static partial class SingletonHolder109
{
    public static bool Invoke(Conn c, DeviceUserRecord r) => c.AddOrUpdateUserToDevice(r);
}

// Enrolment results.
internal static partial class DiopsideRoller
{
    public static EnrollmentRecord Get(IEnrollment e) => new EnrollmentRecord(e);
}

internal static partial class Holder109
{
    public static BiometricRecord Get(IEnrollment e) => new BiometricRecord(e);
}

internal static partial class SingletonHolder098
{
    public static bool Get(int associatedReader, int deviceTypeCategoryIdentifier) => InvixiumIntegrationParent.GetDeviceGroupCategoryNameFromAssociatedInvixiumBiometricReaders(associatedReader, deviceTypeCategoryIdentifier);
}

// Logging and events.
internal static partial class InstanceHolder1092
{
    public static void Get(LogLevel level, string format, object[] args) => Trace.WriteLine(string.Format(format, args), level.ToString());
}

internal static partial class Sentinel80
{
    public static void Invoke(LoggingOracle log, string message, DeviceInfo device, object source, Transitions transition, Levels level, DateTimeOffset time) => log.RaiseTransition(message, device, source, transition, level, time);
}

internal static partial class Sentinel75
{
    public static LocalisableMessage Get(string text) => LocalisableMessage.Create(text);
}

// Device description.
internal static partial class UpdateToken
{
    public static string Invoke(DeviceInfo d) => d.Name;
}

internal static partial class Holder129
{
    public static long Invoke(DeviceInfo d) => d.CardTemplateId;
}

internal static partial class InstanceHolder0892
{
    public static Guid Invoke(DeviceInfo d) => d.Guid;
}

internal static partial class SelfInstanceHolder134
{
    public static Guid Invoke(DeviceInfo d) => d.ID;
}

// Host user, cards and templates.
internal static partial class Sentinel022
{
    public static long Invoke(DBObject o) => o.Id;
}

internal static partial class Holder126
{
    public static string Invoke(User u) => u.FirstName;
}

internal static partial class InstanceHolder0842
{
    public static string Invoke(User u) => u.LastName;
}

internal static partial class Sentinel121
{
    public static string Invoke(User u) => u.Pin;
}

internal static partial class DepartmentToken
{
    public static Photograph Invoke(User u) => u.Picture;
}

internal static partial class SharedInstanceHolder77
{
    public static List<Card> Invoke(User u) => u.Cards;
    public static List<Card> Get(User u) => u.Cards;
}

internal static partial class InstanceHolder033
{
    public static byte[] Get(Photograph p) => p.Image;
}

internal static partial class InstanceHolder0962
{
    public static CardTemplate Invoke(Card c) => c.CardTemplate;
}

internal static partial class IvoryHandle
{
    public static string Invoke(Card c) => c.CardNumber;
}

internal static partial class SharedInstanceHolder30
{
    public static List<ExternalCredentialData> Invoke(Card c) => c.ExternalCredentials;
}

internal static partial class SelfInstanceHolder002
{
    public static long Invoke(CardTemplate t) => t.CardFormatNumber;
}

internal static partial class InstanceHolder0672
{
    public static string Get(CardTemplate t) => t.CardFormat;
}

internal static partial class SingletonHolder035
{
    public static string Invoke(CardTemplate t) => t.Name;
}

internal static partial class Sentinel242
{
    public static long Invoke(SerializedIntegritiObjectRef<CardTemplate> r) => r.Id;
}

internal static partial class SingletonHolder037
{
    public static void Invoke(IApiSession s, Card c) => s.Save(c);
}

// Host credentials.
internal static partial class OverlayToken
{
    public static byte[] Invoke(ExternalCredentialData c) => c.Data;
}

internal static partial class Sentinel114
{
    public static byte[] Invoke(ExternalCredentialData c) => c.EncryptedData;
}

internal static partial class Sentinel48
{
    public static ExternalCredentialType Invoke(ExternalCredentialData c) => c.CredentialType;
}

internal static partial class ThemeToken
{
    public static string Get(BiometricCredentialData c) => c.CardNumber;
    public static string Invoke(BiometricCredentialData c) => c.CardNumber;
}

internal static partial class GypsumVat
{
    public static Card Invoke(BiometricCredentialData c) => c.Card;
}

internal static partial class Sentinel35
{
    public static Guid Get(BiometricCredentialData c) => c.Facility;
}

internal static partial class SingletonHolder081
{
    public static long Invoke(BiometricCredentialData c) => c.UserId;
}

internal static partial class GadgetRegistry
{
    public static int Invoke(FaceCredentialData c) => c.AssociatedReaderType;
}

internal static partial class SingletonHolder059
{
    public static void Invoke(FaceCredentialData c, bool v) => c.HasUser = v;
}

internal static partial class InstanceHolder011
{
    public static void Invoke(FaceCredentialData c, string v) => c.CardNumber = v;
}

internal static partial class InstanceHolder0442
{
    public static void Invoke(FaceCredentialData c, Card v) => c.Card = v;
}

internal static partial class InstanceHolder095
{
    public static void Invoke(FaceCredentialData c, Guid v) => c.DeviceId = v;
}

internal static partial class DoorToken
{
    public static void Invoke(FaceCredentialData c, Guid v) => c.Facility = v;
}

internal static partial class ListToken
{
    public static void Invoke(FaceCredentialData c, long v) => c.UserId = v;
}

internal static partial class SingletonHolder011
{
    public static void Invoke(FaceCredentialData c, bool v) => c.Generated = v;
}

internal static partial class InstanceHolder0722
{
    public static void Invoke(FaceCredentialData c, byte[] v) => c.EncryptedData = v;
}

internal static partial class SharedInstanceHolder58
{
    public static GenerateFaceCredentialParams Get() => new GenerateFaceCredentialParams();
}

internal static partial class SingletonHolder100
{
    public static void Invoke(GenerateFaceCredentialParams p, FaceModelType v) => p.FaceModelType = v;
}

// Host changes and sync results.
internal static partial class NetworkToken
{
    public static object Invoke(EntityChange c) => c.Entity;
}

internal static partial class SelfInstanceHolder036
{
    public static List<DBObject> Invoke(UserChange c) => c.Entities;
}

internal static partial class ZoisiteCollar
{
    public static bool Invoke(EntityChange c) => c.IsDeleted;
    public static bool Invoke(PendingEntitySync p) => p.IsDeleted;
}

internal static partial class FirmwareToken
{
    public static string Invoke(EntityChange c) => c.ThirdPartyId;
    public static string Invoke(PendingEntitySync p) => p.ThirdPartyId;
}

internal static partial class YofortierCatch
{
    public static long Invoke(EntityChange c) => c.EntityId;
    public static long Invoke(PendingEntitySync p) => p.EntityId;
}

internal static partial class IdentifyToken
{
    public static string Invoke(EntityChange c) => c.ChangeType;
}

internal static partial class Sentinel352
{
    public static Type Invoke(EntityChange c) => c.EntityType;
}

internal static partial class Sentinel47
{
    public static DateTime Invoke(EntityChange c) => c.TimeStamp;
}

internal static partial class Holder26
{
    public static string Invoke(EntityChange c) => c.EntityName;
}

internal static partial class Holder32
{
    public static object Invoke(PendingEntitySync p) => p.DTO;
}

internal static partial class PinToken
{
    public static EntitySyncResult Get() => new EntitySyncResult();
}

internal static partial class Holder02
{
    public static void Invoke(EntitySyncResult r, long v) => r.EntityId = v;
}

internal static partial class Sentinel18
{
    public static void Invoke(EntitySyncResult r, string v) => r.ThirdPartyId = v;
}

internal static partial class Holder70
{
    public static void Invoke(EntitySyncResult r, bool v) => r.Success = v;
}

internal static partial class XenophyllitePeg
{
    public static void Invoke(EntitySyncResult r, PendingEntitySync v) => r.PendingEntitySync = v;
}

internal static partial class Sentinel117
{
    public static void Invoke(EntitySyncResult r, EntitySyncWarning v) => r.Warning = v;
}

internal static partial class SelfInstanceHolder009
{
    public static EntitySyncWarning Get() => new EntitySyncWarning();
}

internal static partial class SerialToken
{
    public static void Invoke(EntitySyncWarning w, LocalisableMessage v) => w.Message = v;
}

internal static partial class Sentinel77
{
    public static void Invoke(EntitySyncWarning w, LocalisableMessage v) => w.Details = v;
}

internal static partial class Sentinel302
{
    public static void Invoke(EntitySyncWarning w, ErrorType v) => w.ErrorType = v;
}

// The reader's copy of a user.
internal static partial class InstanceHolder0152
{
    public static UserRecordLocalCopy Get() => new UserRecordLocalCopy();
}

internal static partial class SingletonHolder090
{
    public static void Invoke(UserRecordLocalCopy u, string v) => u.Identifier = v;
}

internal static partial class SingletonHolder049
{
    public static void Invoke(UserRecordLocalCopy u, string v) => u.FirstName = v;
}

internal static partial class InstanceHolder0392
{
    public static void Invoke(UserRecordLocalCopy u, string v) => u.LastName = v;
}

internal static partial class Sentinel40
{
    public static void Invoke(UserRecordLocalCopy u, string v) => u.PinNumber = v;
}

internal static partial class Sentinel512
{
    public static void Invoke(UserRecordLocalCopy u, List<InvixiumCard> v) => u.Cards = v;
}

internal static partial class SingletonHolder057
{
    public static List<BiometricRecord> Invoke(UserRecordLocalCopy u) => u.AllBiometricRecords;
    public static List<BiometricRecord> Get(UserRecordLocalCopy u) => u.AllBiometricRecords;
}

internal static partial class InstanceHolder1232
{
    public static List<InvixiumCard> Invoke(UserRecordLocalCopy u) => u.Cards;
}

internal static partial class SelfInstanceHolder001
{
    public static string Invoke(UserRecordLocalCopy u) => u.Identifier;
}

internal static partial class Sentinel133
{
    public static string Invoke(UserRecordLocalCopy u) => u.FirstName;
}

internal static partial class Sentinel10
{
    public static string Invoke(UserRecordLocalCopy u) => u.LastName;
}

internal static partial class Sentinel162
{
    public static string Invoke(UserRecordLocalCopy u) => u.PinNumber;
}

internal static partial class SingletonHolder116
{
    public static int Invoke(UserRecordLocalCopy u) => u.AccessSchedule;
}

internal static partial class InstanceHolder034
{
    public static int Invoke(UserRecordLocalCopy u) => u.AccessRule;
}

internal static partial class SingletonHolder064
{
    public static int Invoke(UserRecordLocalCopy u) => u.DoorTimeout;
}

internal static partial class BrandToken
{
    public static int Invoke(BiometricRecordWithMetadata r) => r.DeviceTypeCategoryIdentifier;
}

internal static partial class Holder79
{
    public static BiometricRecord Get(BiometricRecordWithMetadata r) => r.BiometricRecordDetails;
    public static BiometricRecord Invoke(BiometricRecordWithMetadata r) => r.BiometricRecordDetails;
}

internal static partial class ColorToken
{
    public static int Invoke(BiometricRecord r) => r.BiometricType;
}

// Cards and the user record sent to the reader.
internal static partial class PanelToken
{
    public static InvixiumCard Get() => new InvixiumCard();
}

internal static partial class DensityToken
{
    public static void Invoke(InvixiumCard c, byte[] v) => c.CardId = v;
}

internal static partial class InstanceHolder0112
{
    public static void Invoke(InvixiumCard c, int v) => c.CardType = v;
}

internal static partial class XenonPatch
{
    public static void Invoke(InvixiumCard c, int v) => c.CardPriority = v;
}

internal static partial class InstanceHolder076
{
    public static void Invoke(InvixiumCard c, long? v) => c.FacilityCode = v;
}

internal static partial class SharedInstanceHolder22
{
    public static void Invoke(InvixiumCard c, CardTechnology v) => c.CardTechnology = v;
}

internal static partial class SingletonHolder117
{
    public static ICard Get(InvixiumCard c) => c.CastToType();
}

internal static partial class Holder82
{
    public static DeviceUserRecord Get() => new DeviceUserRecord();
}

internal static partial class SapphireClip
{
    public static void Invoke(DeviceUserRecord r, string v) => r.FirstName = v;
}

internal static partial class MatcherToken
{
    public static void Invoke(DeviceUserRecord r, string v) => r.LastName = v;
}

internal static partial class LanguageToken
{
    public static void Invoke(DeviceUserRecord r, string v) => r.UserRecordId = v;
}

internal static partial class InstanceHolder1272
{
    public static void Invoke(DeviceUserRecord r, string v) => r.PinNumber = v;
}

internal static partial class WharfNode
{
    public static void Invoke(DeviceUserRecord r, List<ICard> v) => r.Cards = v;
}

internal static partial class AccessModeToken
{
    public static void Invoke(DeviceUserRecord r, List<IBiometricRecord> v) => r.ListOfBiometricRecords = v;
}

internal static partial class InstanceHolder105
{
    public static void Invoke(DeviceUserRecord r, int v) => r.AccessSchedule = v;
}

internal static partial class Sentinel382
{
    public static void Invoke(DeviceUserRecord r, int v) => r.AccessRule = v;
}

internal static partial class SharedInstanceHolder72
{
    public static void Invoke(DeviceUserRecord r, int? v) => r.DoorTimeout = v;
}

internal static partial class InstanceHolder0942
{
    public static void Invoke(DeviceUserRecord r, bool? v) => r.Overwrite = v;
}

internal static partial class SharedInstanceHolder18
{
    public static void Invoke(DeviceUserRecord r, int v) => r.UserType = v;
}
