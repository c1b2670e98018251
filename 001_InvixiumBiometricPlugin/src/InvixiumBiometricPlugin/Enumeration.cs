/*
 * Defines the option sets the plugin uses for device access rules, face detection, camera flash,
 * reader communication, connection type, door direction and device security mode. Every enum here
 * is bound to EnumDescriptionTypeConverter, and every member except those of
 * DeviceSecurityModeOptions carries an IRDescription label. Three enums also name
 * JsonStringToEnumConverter for Newtonsoft.Json. The numbers are set by hand on every member, so
 * reordering members does not change their stored values.
 */
using IR.Integration.Util;
using IR.Util;
using IR.Util.Translation;
using Newtonsoft.Json;
using System.ComponentModel;

namespace InvixiumBiometricPlugin
{
    /// <summary>
    /// NONE is 0, so a field of this type that is never assigned reads as "Rule is not set". The
    /// other eight values count up from 1 as Card is combined with finger, pin and face, ending at
    /// 8 for all four together.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CardAccessRuleOptions
    {
        [IRDescription("Rule is not set")]
        NONE = 0,
        [IRDescription("Card Only")]
        CardOnly = 1,
        [IRDescription("Card + Finger")]
        CardAndBiometrics = 2,
        [IRDescription("Card + Pin")]
        CardAndPin = 3,
        [IRDescription("Card + Finger + Pin")]
        CardAndBiometricsAndPin = 4,
        [IRDescription("Card + Face")]
        CardAndFace = 5,
        [IRDescription("Card + Face + Finger")]
        CardAndFaceAndFinger = 6,
        [IRDescription("Card + Face + Pin")]
        CardAndFaceAndPin = 7,
        [IRDescription("Card + Face + Finger + Pin")]
        CardAndFaceAndFingerAndPin = 8
    }

    /// <summary>
    /// The numbering matches CardAccessRuleOptions step for step with Id in place of Card: 6 is Id
    /// + Face + Finger here and Card + Face + Finger there. The labels say "Biometrics" or
    /// "Biometric" where the card rules say "Finger".
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IdAccessRuleOptions
    {
        [IRDescription("Rule is not set")]
        NONE = 0,
        [IRDescription("Id only")]
        IdOnly = 1,
        [IRDescription("Id + Biometrics")]
        IdAndBiometrics = 2,
        [IRDescription("Id + Pin")]
        IdAndPin = 3,
        [IRDescription("Id + Biometrics + Pin")]
        IdAndBiometricAndPin = 4,
        [IRDescription("Id + Face")]
        IdAndFace = 5,
        [IRDescription("Id + Face + Biometric")]
        IdAndFaceAndFinger = 6,
        [IRDescription("Id + Face + Pin")]
        IdAndFaceAndPin = 7,
        [IRDescription("Id + Face + Biometric + Pin")]
        IddAndFaceAndFingerAndPin = 8
    }

    /// <summary>
    /// Only five values, 0 to 4. NONE again sits at 0 so the default means no rule.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum BiometricAccessRuleOptions
    {
        [IRDescription("Rule is not set")]
        NONE = 0,
        [IRDescription("Finger Only")]
        BiometricsOnly = 1,
        [IRDescription("Finger + Pin")]
        BiometricsAndPin = 2,
        [IRDescription("Finger + Face")]
        BiometricsAndFace = 3,
        [IRDescription("Finger + Face + Pin")]
        BiometricsAndFaceAndPin = 4
    }

    /// <summary>
    /// Mirrors BiometricAccessRuleOptions with face as the base factor. The same number gives a
    /// different combination: 3 here is Face + Pin, but 3 in the biometric set is Finger + Face.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum FaceAccessRuleOptions
    {
        [IRDescription("Rule is not set")]
        NONE = 0,
        [IRDescription("Face Only")]
        FaceOnly = 1,
        [IRDescription("Face + Finger")]
        FaceAndFinger = 2,
        [IRDescription("Face + Pin")]
        FaceAndPin = 3,
        [IRDescription("Face + Finger + Pin")]
        FaceAndFingerAndPin = 4
    }

    /// <summary>
    /// Along with CameraFlashOptions and ConnectionType, this enum names JsonStringToEnumConverter
    /// for Newtonsoft.Json. The other enums in this file use Newtonsoft's default enum handling,
    /// which writes the number.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum FaceDetectionModeOptions
    {
        [IRDescription("Soft")]
        Soft = 0,
        [IRDescription("Strict")]
        Strict = 1
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum BiometricDeviceModeOptions
    {
        [IRDescription("Verify")]
        Verify = 0,
        [IRDescription("Identify")]
        Identify = 1
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum CameraFlashOptions
    {
        [IRDescription("Off")]
        Off = 0,
        [IRDescription("On")]
        On = 1,
        [IRDescription("Auto")]
        Auto = 2
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CommunicationType
    {
        [IRDescription("Wiegand")]
        Wiegand = 0,
        [IRDescription("OSDP")]
        OSDP = 1
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum ConnectionType
    {
        [IRDescription("TCP")]
        TCP = 0,
        [IRDescription("TLS")]
        TLS = 1
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DeviceModeOptionForAccess
    {
        [IRDescription("Both")]
        Both = 0,
        [IRDescription("Entry")]
        Entry = 1,
        [IRDescription("Exit")]
        Exit = 2
    }

    /// <summary>
    /// No member is 0 and none has an IRDescription label. A default-initialized field of this type
    /// therefore holds 0, which is not one of the named values.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DeviceSecurityModeOptions
    {
        PasswordOnly = 1,
        PasswordWithBiometric = 2,
        BiometricOnly = 3,
        FaceOnly = 4,
        FaceWithPassword = 5

    }
}
