/*
 * Holds one biometric reader's settings for a property editor, with each property tagged by
 * display name, category, group, description and the model families it is listed for. Nearly all
 * members are plain auto-properties. The exception is the reader pin, which is persisted only as
 * an encrypted string and is decrypted each time it is read. IsPropertyVisible implements
 * IDynamicPropertyVisibility by passing a property name and the model family to
 * SupportedModelsAttribute.IsModelSupported. While the family is still null, ShowAllModelName
 * supplies the fallback. ToString builds a combined label only once the family and the IP address
 * are both known.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.Integration.Interface;
using IR.Util.Translation;
using JalviTix.Business.SDK.Data;
using Invixium.Integration;
using InvixiumBiometricPlugin.Properties;


namespace InvixiumBiometricPlugin
{
    public partial class InvixiumDeviceConfigurationData : IDynamicPropertyVisibility
    {
        /// <summary>
        /// Although this body is empty, the property and field initializers below still run on
        /// every construction. A new instance therefore starts with Port 9734, DeviceSecurityMode
        /// PasswordOnly, ProximitySensorEventAction set to the DoIdentification name,
        /// ProximityLevelOptions High, SelectWiegandOutputCardFormat DefaultCard, and empty
        /// dictionaries and lists. XmlSerializer also needs a public parameterless constructor like
        /// this one to rebuild the object from XML.
        /// </summary>
        public InvixiumDeviceConfigurationData()
        {
        }

        #region Connection
        /// <summary>
        /// This is only a stored flag; nothing in this class copies settings from one device to
        /// another. Its model list includes ShowAlways alongside the five family names, as do
        /// IpAddress and Port. The read-only device details further down list only the family
        /// names.
        /// </summary>
        [IRCategory("Connection")]
        [IRDisplayName("Master Device")]
        [SupportedModels("IsMasterTerminalInDeviceModelType", "ShowAlways,Mycro,Touch3,Rosto,TFace,Titan")]
        [Display(GroupName = "Connection/")]
        [IRDescription("Enable this to make this terminal a master terminal among all models of the same category. All device specific settings are taken from Master and applied across the models of same type. Example: Model Types supported are Rosto, TFace, Titan, Touch3, Mycro. If there are 2 Rosto and 3 Touch3 biometric readers, then one can configure 1 Rosto and 1 Touch3 as master terminal. When clicking on “Refresh Child Devices”, A bulk copy will push configuration from master terminal model int this case 1 Rosto and 1 Touch3 to 2 Rosto devices and 3 Touch3 devices respectively.\nNote:- Only 1 terminal needs to be made a master terminal among all the same model types,else behavior will no be consistent.")]
        public bool IsMasterTerminalInDeviceModelType { get; set; }

        /// <summary>
        /// With AllowEmptyStrings false, RequiredAttribute rejects null, empty and whitespace-only
        /// text, such as a single space. No format is checked, so any non-blank text passes
        /// validation here.
        /// </summary>
        [Required(ErrorMessage = "Device IP Address cannot be empty", AllowEmptyStrings = false)]
        [Display(GroupName = "Connection/")]
        [IRDisplayName("IP Address")]
        [IRCategory("Connection")]
        [IRDescription("The IP Address of the Device to connect to.")]
        [SupportedModels("IpAddress", "ShowAlways,Mycro,Touch3,Rosto,TFace,Titan")]
        public string IpAddress { get; set; }

        /// <summary>
        /// The initializer gives 9734 when no other value is set. There is no Range attribute, so 0
        /// or a negative number passes validation at this level.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [IRDisplayName("Port")]
        [IRCategory("Connection")]
        [IRDescription("TCP Port. Default port is 9734. This value can be configured and changed on the device and the port will need to be opened on the firewall.")]
        [SupportedModels("Port", "ShowAlways,Mycro,Touch3,Rosto,TFace,Titan")]
        public int Port { get; set; } = 9734;

        /// <summary>
        /// ReadOnly(true) only blocks editing in the property editor; the setter stays public, so
        /// code can still write the value. DeviceName is also the first part of the ToString label,
        /// and a null name there turns into empty text.
        /// </summary>
        [ReadOnly(true)]
        [IRDescription("The Model of the Biometric Reader.\r\nThis value must be obtained by Refreshing the Device.")]
        [IRDisplayName("Device Name")]
        [Display(GroupName = "Device Details/")]
        [IRCategory("Device Details")]
        [SupportedModels("DeviceName", "Mycro,Touch3,Rosto,TFace,Titan")]
        public string DeviceName { get; set; }

        /// <summary>
        /// This is kept apart from ModelFamilyName. Only the family name feeds IsPropertyVisible
        /// and ToString, so filling in ModelName alone changes neither visibility nor the label.
        /// </summary>
        [ReadOnly(true)]
        [IRDescription("The Model of the Biometric Reader.\r\nThis value must be obtained by Refreshing the Device.")]
        [IRDisplayName("Model")]
        [Display(GroupName = "Device Details/")]
        [IRCategory("Device Details")]
        [SupportedModels("ModelName", "Mycro,Touch3,Rosto,TFace,Titan")]
        public string ModelName { get; set; }

        /// <summary>
        /// This is the key value of the class. IsPropertyVisible hands it to
        /// SupportedModelsAttribute.IsModelSupported, and ToString returns text only when it is
        /// non-empty. Until it is set it stays null, which sends IsPropertyVisible to
        /// ShowAllModelName. An empty string is not null, so it would be passed on unchanged
        /// instead of falling back.
        /// </summary>
        [ReadOnly(true)]
        [IRDescription("Device Family Category the device model of the Biometric Reader.\r\nThis value must be obtained by Refreshing the Device.")]
        [IRDisplayName("Device Family Category")]
        [Display(GroupName = "Device Details/")]
        [IRCategory("Device Details")]
        [SupportedModels("ModelFamilyName", "Mycro,Touch3,Rosto,TFace,Titan")]
        public string ModelFamilyName { get; set; }

        /// <summary>
        /// The firmware version is held as free text exactly as it is assigned. No version parsing
        /// or comparison takes place in this class.
        /// </summary>
        [ReadOnly(true)]
        [SupportedModels("ReaderFirmware", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRCategory("Device Details")]
        [Display(GroupName = "Device Details/")]
        [IRDisplayName("Firmware Version")]
        [IRDescription("The Firmware Version of the Biometric Reader.\r\nThis value must be obtained by Refreshing the Device.")]
        public string ReaderFirmware { get; set; }

        /// <summary>
        /// The serial number is stored as a plain string with no format or length rule. It is
        /// read-only in the editor like the other device details.
        /// </summary>
        [ReadOnly(true)]
        [IRCategory("Device Details")]
        [Display(GroupName = "Device Details/")]
        [IRDisplayName("Serial Number")]
        [SupportedModels("ReaderSerial", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("The Serial Number of the Biometric Reader.\r\nThis value must be obtained by Refreshing the Device.")]
        public string ReaderSerial { get; set; }

        /// <summary>
        /// Both capacity counts are plain ints with no Range attribute. They stay 0 until some code
        /// assigns them, because no initializer is given.
        /// </summary>
        [ReadOnly(true)]
        [Display(GroupName = "Device Details/")]
        [IRCategory("Device Details")]
        [IRDisplayName("Users Capacity Identification Mode (1:N)")]
        [IRDescription("Users Capacity Identification Mode (1:N)\r\nThis value must be obtained by Refreshing the Device.")]
        [SupportedModels("ReaderCapacityInIdentificationMode", "Mycro,Touch3,Rosto,TFace,Titan")]
        public int ReaderCapacityInIdentificationMode { get; set; }

        /// <summary>
        /// This is the one-to-one counterpart of the capacity above. Nothing here checks how the
        /// two counts relate to each other.
        /// </summary>
        [ReadOnly(true)]
        [Display(GroupName = "Device Details/")]
        [IRCategory("Device Details")]
        [IRDisplayName("Users Capacity Verification Mode (1:1)")]
        [IRDescription("Users Capacity Verification Mode (1:1)\r\nThis value must be obtained by Refreshing the Device.")]
        [SupportedModels("ReaderCapacityInVerificationMode", "Mycro,Touch3,Rosto,TFace,Titan")]
        public int ReaderCapacityInVerificationMode { get; set; }

        /// <summary>
        /// The MAC address is free text; no separator or length rule is applied to it.
        /// </summary>
        [ReadOnly(true)]
        [Display(GroupName = "Device Details/")]
        [IRCategory("Device Details")]
        [IRDisplayName("MAC Address")]
        [IRDescription("The MAC Address of the Biometric Reader.\r\nThis value must be obtained by Refreshing the Device.")]
        [SupportedModels("ReaderMAC", "Mycro,Touch3,Rosto,TFace,Titan")]
        public string ReaderMAC { get; set; }

        /// <summary>
        /// The pin is checked three ways. MinLength 4 and MaxLength 10 count characters, and the
        /// regular expression needs digits only; RegularExpressionAttribute accepts a value only
        /// when the match spans the whole string. For example, 0000 passes, 123 fails on length,
        /// 12a4 fails the pattern, and 12345678901 fails both. Matching is limited to 5 ms.
        /// XmlIgnore keeps the plain pin out of XML, and the Mycro family is left out of its model
        /// list.
        /// </summary>
        [MaxLength(10, ErrorMessage = "Pin must be number between 4 and 10 digits long")]
        [MinLength(4, ErrorMessage = "Pin must be number between 4 and 10 digits long")]
        [RegularExpression(@"^\d{4,10}", ErrorMessage = "Pin must be number between 4 and 10 digits long", MatchTimeoutInMilliseconds = 5)]
        [PasswordPropertyText(true)]
        [XmlIgnore]
        [Display(GroupName = "Device Security/")]
        [IRDisplayName("Device Pin")]
        [IRCategory("Device Security")]
        [SupportedModels("ReaderPassword", "Touch3,Rosto,TFace,Titan")]
        [IRDescription("This is numeric pin and should be of length of 4 to 10. Default is 0000")]
        public string ReaderPassword
        {
            // The getter decrypts EncryptedReaderPassword on every read, so no field of this class
            // holds the plain pin. Any direct change to the encrypted string shows up here at
            // once.
            get => ObjectEncryption.Decrypt(EncryptedReaderPassword);
            // The setter encrypts on every write and replaces the stored ciphertext. The value
            // must be non-null, because ToString is called on it before it is encrypted.
            set => EncryptedReaderPassword = ObjectEncryption.Encrypt(value.ToString());
        }

        /// <summary>
        /// This is the only persisted form of the pin: it has no XmlIgnore, so XML serialization
        /// writes and restores it. Browsable(false) hides the ciphertext from the property editor.
        /// Assigning it directly skips ObjectEncryption.Encrypt, so it expects text that is already
        /// encrypted.
        /// </summary>
        [Browsable(false)]
        public string EncryptedReaderPassword { get; set; }

        /// <summary>
        /// Like the pin, this security flag leaves Mycro out of its model list, as do LockMenu and
        /// DisplayTimeout below.
        /// </summary>
        [Display(GroupName = "Device Security/")]
        [IRDisplayName("Disable App Menu on Device")]
        [IRCategory("Device Security")]
        [SupportedModels("DisableAppMenu", "Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable this to disable app menu on the device, so one needs to enter pin to access the menu. By default app menu is enabled on device.")]
        public bool DisableAppMenu { get; set; }

        /// <summary>
        /// This is independent of DisableAppMenu. The class does not tie the two flags together, so
        /// any combination can be stored.
        /// </summary>
        [Display(GroupName = "Device Security/")]
        [IRDisplayName("Lock Menu on Device")]
        [IRCategory("Device Security")]
        [SupportedModels("LockMenu", "Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable this to lock the app menu on device and to access lock menu has to be disabled. By default lock app menu is disabled on device")]
        public bool LockMenu { get; set; }

        /// <summary>
        /// Range bounds are inclusive, so -1 and 600 both pass and 601 fails. No initializer is
        /// given, so the property starts at 0, which lies inside the range.
        /// </summary>
        [Range(-1, 600)]
        [Display(GroupName = "Device Security/")]
        [IRDisplayName("Display Timeout")]
        [IRCategory("Device Security")]
        [SupportedModels("DisplayTimeout", "Touch3,Rosto,TFace,Titan")]
        [IRDescription("Tells how much time display will stay awake. Default value is 600 seconds (min is -1 and max is 600).")]
        public int DisplayTimeout { get; set; }

        /// <summary>
        /// This starts as PasswordOnly through its initializer and is marked Hidden. Unlike the
        /// settings around it, it carries no SupportedModels attribute, so there is no model list
        /// for it.
        /// </summary>
        [PasswordPropertyText(true)]
        [Display(GroupName = "Device Security/")]
        [IRDisplayName("Device Security Mode")]
        [IRCategory("Device Security")]
        [Visibility(VisLevel.Hidden)]
        [IRDescription("Device Security Mode")]
        public DeviceSecurityModeOptions DeviceSecurityMode { get; set; } = DeviceSecurityModeOptions.PasswordOnly;

        /// <summary>
        /// This has no attributes at all, unlike its neighbours. It has no display name, category,
        /// group or model list, and it is serialized under its own name.
        /// </summary>
        public string WallpaperFileName { get; set; }

        /// <summary>
        /// It is read-only in the editor even though it is a switch, so only code that assigns the
        /// property changes it. It sits in the Device Details display group while its IRCategory is
        /// Device Service Settings.
        /// </summary>
        [ReadOnly(true)]
        [Display(GroupName = "Device Details/")]
        [IRDisplayName("Enable Telnet Settings")]
        [IRCategory("Device Service Settings")]
        [IRDescription("Enable Telnet Settings for service when there is issue in device")]
        [SupportedModels("EnableTelnetSettings", "Mycro,Touch3,Rosto,TFace,Titan")]
        public bool EnableTelnetSettings { get; set; }

        /// <summary>
        /// The folder path is stored as typed. Nothing here checks that the path exists or is well
        /// formed.
        /// </summary>
        [Display(GroupName = "Device Service Configuration/")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [SupportedModels("FolderPathToDownloadDeviceLogs", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDisplayName("FolderPath To Download Device Logs")]
        [IRCategory("Device Service Settings")]
        [IRDescription("Folder Path To Download Device Logs for service when there is issue in device")]
        public string FolderPathToDownloadDeviceLogs { get; set; }
        #endregion

        #region Device Service Settings

        /// <summary>
        /// This is a public field, not a property. XmlSerializer still writes public fields, but
        /// editors built on TypeDescriptor list only properties, so this flag never appears among
        /// the settings. It has no attributes and starts false.
        /// </summary>
        public bool IsApplyConfigurationFromMasterToOtherDevicesOperation;
        #endregion

        #region Camera Settings
        /// <summary>
        /// The camera settings are tagged only for Rosto, TFace and Titan. The one exception is
        /// face detection below, which also lists Touch3. The flash option starts at the first
        /// value of CameraFlashOptions.
        /// </summary>
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Camera Flash Option")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsFlash", "Rosto,TFace,Titan")]
        [IRDescription("Based on the brightness of the room, you can set the LED flashlight to one of the following: ON, OFF, Auto. In the case of a perpetually dark room, users can select “ON” for Flash, to ensure that the face is captured properly. For rooms that have varying levels of darkness throughout the day, “Auto” should be selected.")]
        public CameraFlashOptions CameraSettingsFlash { get; set; }

        /// <summary>
        /// This is the only camera setting whose model list includes Touch3. Moving it into line
        /// with the others would drop it for that family.
        /// </summary>
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Enable Face Detection")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsEnableFaceDetection", "Touch3,Rosto,TFace,Titan")]
        [IRDescription("Select the option to ensure that during authentication, users are asked to show their faces properly. If enabled this is used behind scenes for detection. When enabled even in identification, detection is done with the same captured face even in Identification flow")]
        public bool CameraSettingsEnableFaceDetection { get; set; }

        /// <summary>
        /// This is a separate flag from face detection above. The class does not force one on when
        /// the other is set.
        /// </summary>
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Enable Face Auto Identification")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsEnableFaceIdentification", "Rosto,TFace,Titan")]
        [IRDescription("Enabling Auto Identification will always keep the camera turned on.")]
        public bool CameraSettingsEnableFaceIdentification { get; set; }

        /// <summary>
        /// The live-detection flag is tagged for the same three face families and starts false.
        /// </summary>
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Enable Live Face Detection")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsEnabledLiveFaceDetection", "Rosto,TFace,Titan")]
        [IRDescription("Enabling Live Face Detection will ensure that only a LIVE face is detected and prevents spoof (photograph) face detection.")]
        public bool CameraSettingsEnabledLiveFaceDetection { get; set; }

        /// <summary>
        /// This flag is independent of live detection, so both, either or neither can be stored.
        /// </summary>
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Enable Multiple Face Detection")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsEnabledMultipleFaceDetection", "Rosto,TFace,Titan")]
        [IRDescription("Enable Multiple Face Detection. Enabling Multiple Face Detection will grant access to the user whose face is closest to the camera. If Multiple Face detection is OFF, the Device will not grant access if there are multiple faces in the frame.")]
        public bool CameraSettingsEnabledMultipleFaceDetection { get; set; }

        /// <summary>
        /// The property name and the display text describe different things. Code, the
        /// SupportedModels key and the XML element all use CameraSettingsAutoExposure, so renaming
        /// it changes all three together.
        /// </summary>
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Enable Visual Face Detection help Guide")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsAutoExposure", "Rosto,TFace,Titan")]
        [IRDescription("Enabling Face Capture Guides will display an orange color box on the camera to indicate users need to show their faces within that box only.")]
        public bool CameraSettingsAutoExposure { get; set; }

        /// <summary>
        /// Capture on touch is a plain switch for the three face families.
        /// </summary>
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Enable Capture on Touch")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsCaptureOnTouch", "Rosto,TFace,Titan")]
        [IRDescription("Enabling Capture on Touch will ensure that the camera captures the face on touch.")]
        public bool CameraSettingsCaptureOnTouch { get; set; }

        /// <summary>
        /// This is a plain switch. It is kept apart from ProximitySensorStatus in the presence
        /// settings, and no link between them exists here.
        /// </summary>
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Enable Auto Focus With Presence Detect")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsAutoFocusWithPresenceDetect", "Rosto,TFace,Titan")]
        [IRDescription("Enabling Auto Focus with Presence Detect will ensure that the camera auto-focuses as soon as the presence of a face is detected on it.")]
        public bool CameraSettingsAutoFocusWithPresenceDetect { get; set; }

        /// <summary>
        /// This is nullable, and RangeAttribute treats null as valid, so an unset value passes. Set
        /// values must lie in 1 to 5, so 0 and 6 fail.
        /// </summary>
        [Range(1, 5)]
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Preview Resume Time (sec)")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsPreviewResumeTime", "Rosto,TFace,Titan")]
        [IRDescription("Enter the duration (in seconds) after which the Camera should resume once authentication using other biometric options, such as fingerprint or card is done. The default duration for resuming preview is 5 seconds.. Range is 1 to 5.")]
        public int? CameraSettingsPreviewResumeTime { get; set; }

        /// <summary>
        /// This is also nullable, so null passes validation. A set value is in milliseconds and
        /// must lie in 600 to 5000, so 599 fails and 600 passes.
        /// </summary>
        [Range(600, 5000)]
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Capture Request Wait Time (msec)")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsCaptureRequestWaitTime", "Rosto,TFace,Titan")]
        [IRDescription("Enter the duration (in milliseconds) that the camera should wait before resuming after the face is captured. Range is 600 to 5000.")]
        public int? CameraSettingsCaptureRequestWaitTime { get; set; }

        /// <summary>
        /// This is a plain int rather than nullable like the two timings above. It always holds a
        /// value that Range(1, 100) checks inclusively.
        /// </summary>
        [Range(1, 100)]
        [Display(GroupName = "Camera Settings/")]
        [IRDisplayName("Face Capture Audio Volume")]
        [IRCategory("Camera Settings")]
        [SupportedModels("CameraSettingsShutterVolume", "Rosto,TFace,Titan")]
        [IRDescription("Set the value for face capture audio volume. Range of value is 1 to 100.")]
        public int CameraSettingsShutterVolume { get; set; }
        #endregion

        #region Presence Settings

        /// <summary>
        /// This is hidden from operators but still serialized like any other public property. It is
        /// tagged for the same three face families.
        /// </summary>
        [Display(GroupName = "Presence Settings/")]
        [IRDisplayName("Secugen Sensor Status")]
        [IRCategory("Presence Settings")]
        [SupportedModels("SecugenSensorStatus", "Rosto,TFace,Titan")]
        [IRDescription("Secugen Sensor Status")]
        [Visibility(VisLevel.Hidden)]
        public bool SecugenSensorStatus { get; set; }

        /// <summary>
        /// There is no initializer, so the flag starts false on a new instance.
        /// </summary>
        [Display(GroupName = "Presence Settings/")]
        [IRDisplayName("Proximity Sensor Status")]
        [IRCategory("Presence Settings")]
        [SupportedModels("ProximitySensorStatus", "Rosto,TFace,Titan")]
        [IRDescription("Check this to enable Presence Detection. When presence is detected, the device turns the sensor on and starts capturing an image. Enable the “Presence Detect” feature to detect presence and turn the sensor ON only when a user is detected or else it will turn OFF. Here sensor refers to face or finger sensor. By default this will always be on.")]
        public bool ProximitySensorStatus { get; set; }

        /// <summary>
        /// This is a plain int checked inclusively against 5 to 120 seconds, so 4 fails and 120
        /// passes.
        /// </summary>
        [Range(5, 120)]
        [Display(GroupName = "Presence Settings/")]
        [IRDisplayName("Camera Close out time (sec)")]
        [IRCategory("Presence Settings")]
        [SupportedModels("CameraCloseTimeout", "Rosto,TFace,Titan")]
        [IRDescription("Enter the time duration (5 to 120 seconds) up to which the camera should remain open after a presence is detected. The default timeout duration is 8 seconds. This feature maintains an optimal throughput, particularly during continuous multiple detections.")]
        public int CameraCloseTimeout { get; set; }

        /// <summary>
        /// The value is stored as text rather than as the enum. Its starting value is the name
        /// returned by ProximitySensorActionOptions.DoIdentification.ToString(). Renaming that enum
        /// member would change this default text, and earlier saved names would no longer match it.
        /// </summary>
        [Display(GroupName = "Presence Settings/")]
        [IRDisplayName("Proximity Sensor Event Action")]
        [IRCategory("Presence Settings")]
        [SupportedModels("ProximitySensorEventAction", "Rosto,TFace,Titan")]
        [IRDescription("When presence is detected, Proximity sensor will perform selected action. This action can be “Turn the LCD display On / Active” or “Do Identification” or “Both”. Both is present only in TFace and Titan device models")]
        [ComboBox]
        public string ProximitySensorEventAction { get; set; } = ProximitySensorActionOptions.DoIdentification.ToString();

        /// <summary>
        /// The reason to hide this is to Invixium tema does't give this option, so we giving will make things complex.
        /// </summary>
        [Display(GroupName = "Presence Settings/")]
        [IRDisplayName("Proximity Level Options")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [IRCategory("Presence Settings")]
        [SupportedModels("ProximityLevelOptions", "Rosto,TFace,Titan")]
        [IRDescription("Proximity Level Options, The reason to hide this is to Invixium tema does't give this option, so we giving will make things complex.")]
        public ProximityLevelOptions ProximityLevelOptions { get; set; } = ProximityLevelOptions.High;

        #endregion

        #region Biometric Settings
        /// <summary>
        /// The rule is a free string picked through a combo box, with no list of allowed values in
        /// this class. The model list leaves out Rosto, and the value is null until set.
        /// </summary>
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Finger Biometric Access Rule")]
        [IRCategory("Biometric Settings")]
        [SupportedModels("FingerBiometricAccessRule", "Mycro,Touch3,TFace,Titan")]
        [IRDescription("In finger biometric access rule, Finger Biometric authentication and any addition identification is asked for based on selection. There is combination of Card, Face, finger, pin options in the dropdown menu. By default only finger is selected. In Rosto device model, this dropdown option itself will not be available. In TFace, Titan device models both Face and finger are present. In Touch3 and Mycro only Face option is not present.")]
        [ComboBox]
        public string FingerBiometricAccessRule { get; set; }

        /// <summary>
        /// The card rule is the only access rule listed for all five families. Like the others, it
        /// is a string that is null until chosen.
        /// </summary>
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Card Access Rule")]
        [IRCategory("Biometric Settings")]
        [SupportedModels("CardAccessRule", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("In card access rule, Card authentication and any addition identification is asked for based on selection. There is combination of Card, Face, finger, pin options in the dropdown menu. By default only card is selected. QR-Code behaves as card in Invixium biometric reader. In Rosto device model, there is no finger(biometric) option as this is Face Only device. In TFace, Titan device models both Face and finger are present. In Touch3 and Mycro only Face is not present.")]
        [ComboBox]
        public string CardAccessRule { get; set; }

        /// <summary>
        /// This is shown read-only to operators and is limited to the face families. It is a plain
        /// string like the other rules.
        /// </summary>
        [Visibility(VisLevel.OperatorReadOnly)]
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Id Access Rule")]
        [IRCategory("Biometric Settings")]
        [SupportedModels("IdAccessRule", "Rosto,TFace,Titan")]
        [IRDescription("Id Access Rule")]
        [ComboBox]
        public string IdAccessRule { get; set; }

        /// <summary>
        /// The face rule covers only Rosto, TFace and Titan, so Mycro and Touch3 get no face rule.
        /// </summary>
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Face Access Rule")]
        [IRCategory("Biometric Settings")]
        [SupportedModels("FaceAccessRule", "Rosto,TFace,Titan")]
        [IRDescription("In face access rule, face authentication and any additional identification is asked for based on selection. There is combination of Card, Face, finger, pin options in the dropdown menu. By default only face is selected. This is dropdown option itself is not present in Touch3 and Mycro device models as they are finger biometric oriented. Rosto device model has no finger(biometric) in the menu option. TFace, Titan device models have both face and finger options in the menu.")]
        [ComboBox]
        public string FaceAccessRule { get; set; }

        /// <summary>
        /// This flag is operator read-only and listed for all five families. Nothing in this class
        /// applies it to user settings.
        /// </summary>
        [SupportedModels("EnablePrivateAuthentication", "Mycro,Touch3,Rosto,TFace,Titan")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Enable Private Authentication")]
        [IRCategory("Biometric Settings")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [IRDescription("Enable Private Authentication, Any user specific settings will take priority than the settings on device level.")]
        public bool EnablePrivateAuthentication { get; set; }

        /// <summary>
        /// Bounds 3 and 60 are inclusive. No initializer is given, so a new instance holds 0, and
        /// Range checks whatever value is set.
        /// </summary>
        [Range(3, 60)]
        [SupportedModels("BiometricWaitTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Wait Time (s)")]
        [IRCategory("Biometric Settings")]
        [IRDescription("Edit the amount of time before authentication times out between 3 and 60 seconds. By default, authentication times out after 10 seconds")]
        public int BiometricWaitTime { get; set; }

        /// <summary>
        /// There is no initializer, so the mode starts at the zero value of
        /// BiometricDeviceModeOptions.
        /// </summary>
        [SupportedModels("BiometricDeviceMode", "Mycro,Touch3,Rosto,TFace,Titan")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Biometric Device Mode")]
        [IRCategory("Biometric Settings")]
        [IRDescription("Select either \"Verification\" or \"Identification\". Selecting \"Verification\" will enable card-only authentication. In \"Identification\" mode, the Device will use multiple authentication modes based on its model. By default device is in “Identification mode”.")]
        public BiometricDeviceModeOptions BiometricDeviceMode { get; set; }

        /// <summary>
        /// Finger verify and identify levels are separate values of the same GlobalSecurityLevel
        /// type. Their model lists leave out Rosto, which matches the finger access rule.
        /// </summary>
        [SupportedModels("VerifyFingerSecurityLevel", "Mycro,Touch3,TFace,Titan")]
        [IRDisplayName("Verify Finger Biometric Security Level")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRCategory("Biometric Settings")]
        [IRDescription("Accuracy of user verification can be set to “Low”, “Medium”, “High”, “Very High”, or \"Maximum\". “Medium” is the default accuracy.")]
        public GlobalSecurityLevel VerifyFingerSecurityLevel { get; set; }

        /// <summary>
        /// This can be set independently of the verify level above. Nothing here requires the two
        /// to match.
        /// </summary>
        [SupportedModels("IdentifyFingerSecurityLevel", "Mycro,Touch3,TFace,Titan")]
        [IRDisplayName("Identify Finger Biometric Security Level")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRCategory("Biometric Settings")]
        [IRDescription("Accuracy of user identification can be set to “Low”, “Medium”, “High”, “Very High”, or \"Maximum\". “Medium” is the default accuracy.")]
        public GlobalSecurityLevel IdentifyFingerSecurityLevel { get; set; }

        /// <summary>
        /// This has the narrowest model list in the class: Titan only.
        /// </summary>
        [SupportedModels("SpoofLevel", "Titan")]
        [IRDisplayName("Spoof Level")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRCategory("Biometric Settings")]
        [IRDescription("You can set Spoof Level settings to prevent fake finger authentication. This is present some of the Lumidigm sensor supported devices.")]
        public SpoofLevel SpoofLevel { get; set; }

        /// <summary>
        /// This is a plain switch for all five families. Nothing here changes the access rules when
        /// it is set.
        /// </summary>
        [SupportedModels("DisableBiometricVerification", "Mycro,Touch3,Rosto,TFace,Titan")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Disable Biometric Verification")]
        [IRCategory("Biometric Settings")]
        [IRDescription("If checked, this will disable the Biometric(Finger & Face) verification. All other credentials will be asked as per the access rule set basically card access rule. By default, this setting is unchecked.")]
        public bool DisableBiometricVerification { get; set; }

        /// <summary>
        /// The pin switch leaves Mycro out of its model list, as the pin itself does.
        /// </summary>
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Disable Pin Verification")]
        [IRCategory("Biometric Settings")]
        [SupportedModels("DisablePinVerification", "Touch3,Rosto,TFace,Titan")]
        [IRDescription("If checked, this will disable the Pin verification for user. By default this setting is unchecked. This is option is not present in Mycro device model.")]
        public bool DisablePinVerification { get; set; }

        /// <summary>
        /// This is stored independently of BiometricDeviceMode. Setting it does not change the
        /// mode.
        /// </summary>
        [SupportedModels("DisableIdentification", "Mycro,Touch3,Rosto,TFace,Titan")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRDisplayName("Disable Identification")]
        [IRCategory("Biometric Settings")]
        [IRDescription("If checked, this will disable the Identification when the device is in Identification Mode. By default this setting is unchecked.")]
        public bool DisableIdentification { get; set; }

        /// <summary>
        /// Face levels use FaceSecurityLevel, a different type from the finger GlobalSecurityLevel,
        /// so values cannot be copied straight between the two.
        /// </summary>
        [SupportedModels("FaceVerificationLevel", "Rosto,TFace,Titan")]
        [IRDisplayName("Face Verification Level")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRCategory("Biometric Settings")]
        [IRDescription("Accuracy of user verification can be set to “Low”, “Medium”, “High”, “Very High”, or \"Maximum\". “Medium” is the default accuracy")]
        public FaceSecurityLevel FaceVerificationLevel { get; set; }

        /// <summary>
        /// This is the identification counterpart of FaceVerificationLevel. It is set and stored
        /// separately.
        /// </summary>
        [SupportedModels("FaceIdentificationLevel", "Rosto,TFace,Titan")]
        [IRDisplayName("Face Identification Level")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRCategory("Biometric Settings")]
        [IRDescription("Accuracy of user identification can be set to “Low”, “Medium”, “High”, “Very High”, or \"Maximum\". “Medium” is the default accuracy")]
        public FaceSecurityLevel FaceIdentificationLevel { get; set; }

        /// <summary>
        /// This is hidden and tagged only for TFace and Titan, the two families listed for both
        /// finger and face settings.
        /// </summary>
        [SupportedModels("FaceAuthenticationMode", "TFace,Titan")]
        [IRDisplayName("Face Authentication Mode")]
        [Display(GroupName = "Biometric Configuration/")]
        [IRCategory("Biometric Settings")]
        [Visibility(VisLevel.Hidden)]
        [IRDescription("Face Authentication Level")]
        public FaceAuthenticationMode FaceAuthenticationMode { get; set; }

        #endregion

        #region QR Code Settings
        /// <summary>
        /// Every QR setting lists Touch3, Rosto, TFace and Titan, so none of them is tagged for
        /// Mycro.
        /// </summary>
        [SupportedModels("QrCodeStatus", "Touch3,Rosto,TFace,Titan")]
        [Display(GroupName = "QR Code Settings/")]
        [IRDisplayName("Enable QR Code")]
        [IRCategory("QR Code Settings")]
        [IRDescription("Enable/disable this to turn QR Code Authentication feature ON or Off. Invixium device treats QR Card as any other Card and can be part of Card Access Rule.")]
        public bool QrCodeStatus { get; set; }

        /// <summary>
        /// This is independent of QrCodeStatus. The class stores this switch even when QR is off.
        /// </summary>
        [SupportedModels("QrCodeAutoOn", "Touch3,Rosto,TFace,Titan")]
        [Display(GroupName = "QR Code Settings/")]
        [IRDisplayName("QR Code Auto On")]
        [IRCategory("QR Code Settings")]
        [IRDescription("Enabling this feature will open the camera automatically to scan the QR-Code.")]
        public bool QrCodeAutoOn { get; set; }

        /// <summary>
        /// This is operator read-only and starts false.
        /// </summary>
        [SupportedModels("QrCodeOnlyQRScan", "Touch3,Rosto,TFace,Titan")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [Display(GroupName = "QR Code Settings/")]
        [IRDisplayName("Only QR Scan")]
        [IRCategory("QR Code Settings")]
        [IRDescription("Only QR Scan")]
        public bool QrCodeOnlyQRScan { get; set; }

        /// <summary>
        /// This is read-only in the editor and starts at the zero value of
        /// QRCodeScanningTypeEnumOptions unless code sets it.
        /// </summary>
        [SupportedModels("QrCodeScanningType", "Touch3,Rosto,TFace,Titan")]
        [ReadOnly(true)]
        [Display(GroupName = "QR Code Settings/")]
        [IRDisplayName("QrCode Scan Type")]
        [IRCategory("QR Code Settings")]
        [IRDescription("All invixium biometric device “Normal” QR Code scanning type by default.")]
        public QRCodeScanningTypeEnumOptions QrCodeScanningType { get; set; }

        /// <summary>
        /// The timeout is an int in minutes with no Range attribute, so 0 or a negative number is
        /// accepted here.
        /// </summary>
        [SupportedModels("QrCodeDynamicQRCodeTimeout", "Touch3,Rosto,TFace,Titan")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [Display(GroupName = "QR Code Settings/")]
        [IRDisplayName("Dynamic Qr Code Timeout (minutes)")]
        [IRCategory("QR Code Settings")]
        [IRDescription("Dynamic Qr Code Timeout (minutes)")]
        public int QrCodeDynamicQRCodeTimeout { get; set; }

        #endregion


        #region wiegand Input
        /// <summary>
        /// The Wiegand display groups start with a slash, unlike the other groups in this class,
        /// which end with one.
        /// </summary>
        [Display(GroupName = "/Wiegand Input Settings")]
        [IRDisplayName("Enable Wiegand Input")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Enable Wiegand Input.\n\nThis populated by clicking 'Refresh Device' on this Integrated Device.")]
        [SupportedModels("EnableWiegandInput", "Mycro,Touch3,Rosto,TFace,Titan")]
        public bool EnableWiegandInput { get; set; }
        /// <summary>
        /// This starts at the zero value of WiegandInputPassThruType.
        /// </summary>
        [Display(GroupName = "/Wiegand Input Settings")]
        [IRDisplayName("Select Passthrough Status")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Enable Passthrough Status for Wiegand Input. This populated by clicking 'Refresh Device' on this Integrated Device from the actual device settings.")]
        [SupportedModels("SelectWiegandInputPassthruStatus", "Mycro,Touch3,Rosto,TFace,Titan")]
        public WiegandInputPassThruType SelectWiegandInputPassthruStatus { get; set; }
        /// <summary>
        /// Facility-code checking is stored separately from EnableWiegandInput.
        /// </summary>
        [Display(GroupName = "/Wiegand Input Settings")]
        [IRDisplayName("Enable Verify FacilityCode")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Enable Verify FacilityCode. \nThis populated by clicking 'Refresh Device' on this Integrated Device from the actual device settings.")]
        [SupportedModels("EnableWiegandInputVerifyFacilityCode", "Mycro,Touch3,Rosto,TFace,Titan")]
        public bool EnableWiegandInputVerifyFacilityCode { get; set; }
        /// <summary>
        /// CheckedCombo lets several formats be kept in this single string. The limit of five
        /// formats is not enforced by anything in this class.
        /// </summary>
        [CheckedCombo]
        [Display(GroupName = "/Wiegand Input Settings")]
        [IRDisplayName("List of All Input Card Format")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("List of all available Input Format Cards. Only 5 card formats are supported and device will be able to recognize any of the 5 cards. If more than 5 are selected only first 5 are taken.\nThis dropdown list is populated by clicking 'Refresh Device' on this Integrated Device from the actual device settings.\n This is loaded after initial configuration in IXM web of Invixium where new card formats are configured.")]
        [SupportedModels("SelectWiegandInputCardFormat", "Mycro,Touch3,Rosto,TFace,Titan")]
        public string SelectWiegandInputCardFormat { get; set; }
        #endregion wiegand input

        #region wiegand output
        /// <summary>
        /// Output enable is hidden, while the four output format selectors below stay visible. Each
        /// of them is stored whatever value this flag holds.
        /// </summary>
        [Visibility(VisLevel.Hidden)]
        [Display(GroupName = "/Wiegand Output Settings")]
        [IRDisplayName("Enable Wiegand out")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Enable Wiegand out. This populated by clicking 'Refresh Device' on this Integrated Device.")]
        [SupportedModels("EnableWiegandOutput", "Mycro,Touch3,Rosto,TFace,Titan")]
        public bool EnableWiegandOutput { get; set; }
        /// <summary>
        /// Each of the four outcome formats is a separate string that is null until chosen. None of
        /// them is checked against a list here.
        /// </summary>
        [Display(GroupName = "/Wiegand Output Settings")]
        [IRDisplayName("Select Identification Success Output Card Format")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Select one from the list all available Output Format Cards. This dropdown list is populated by clicking 'Refresh Device' on this Integrated Device.")]
        [SupportedModels("SelectIdentificationSuccessWiegandOutputCardFormat", "Mycro,Touch3,Rosto,TFace,Titan")]
        [ComboBox]
        public string SelectIdentificationSuccessWiegandOutputCardFormat { get; set; }
        /// <summary>
        /// This is the identification-failure format, stored apart from the success format above.
        /// </summary>
        [Display(GroupName = "/Wiegand Output Settings")]
        [IRDisplayName("Select Identification Fail Output Card Format")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Select one from the list all available Output Format Cards. This dropdown list is populated by clicking 'Refresh Device' on this Integrated Device.")]
        [SupportedModels("SelectIdentificationFailWiegandOutputCardFormat", "Mycro,Touch3,Rosto,TFace,Titan")]
        [ComboBox]
        public string SelectIdentificationFailWiegandOutputCardFormat { get; set; }
        /// <summary>
        /// This is the verification-success format, set independently of the identification
        /// formats.
        /// </summary>
        [Display(GroupName = "/Wiegand Output Settings")]
        [IRDisplayName("Select Verification Success Output Card Format")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Select one from the list all available Output Format Cards. This dropdown list is populated by clicking 'Refresh Device' on this Integrated Device.")]
        [SupportedModels("SelectVerificationSuccessWiegandOutputCardFormat", "Mycro,Touch3,Rosto,TFace,Titan")]
        [ComboBox]
        public string SelectVerificationSuccessWiegandOutputCardFormat { get; set; }
        /// <summary>
        /// This is the last of the four outcome format strings. It is also null until chosen.
        /// </summary>
        [Display(GroupName = "/Wiegand Output Settings")]
        [IRDisplayName("Select Verification Fail Output Card Format")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Select one from the list all available Output Format Cards. This dropdown list is populated by clicking 'Refresh Device' on this Integrated Device.")]
        [SupportedModels("SelectVerificationFailWiegandOutputCardFormat", "Mycro,Touch3,Rosto,TFace,Titan")]
        [ComboBox]
        public string SelectVerificationFailWiegandOutputCardFormat { get; set; }
        /// <summary>
        /// The initializer starts this at DefaultCard rather than the enum's zero value.
        /// </summary>
        [Display(GroupName = "/Wiegand Output Settings")]
        [IRDisplayName("Select Output Card Type")]
        [IRCategory("Wiegand Settings")]
        [IRDescription("Select one from the list all available Output Format Cards. Output can be Default card(card is set to default when saving) or ActualCard(SmartCard). Always select smart card.\nThis dropdown list is populated by clicking 'Refresh Device' on this Integrated Device from actual device settings.")]
        [SupportedModels("SelectWiegandOutputCardFormat", "Mycro,Touch3,Rosto,TFace,Titan")]
        public OutputWiegandIDEnumOptions SelectWiegandOutputCardFormat { get; set; } = OutputWiegandIDEnumOptions.DefaultCard;

        #endregion wiegand output

        /// <summary>
        /// Every one of these dictionaries starts empty, so a new instance never holds a null
        /// collection here. They have no display attributes, and their public setters let
        /// deserialization or callers replace them whole.
        /// </summary>
        public XmlDictionary<object, string> KnownInputCards { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> KnownOutputCards { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> KnownIdentificationSuccessOutputFormat { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> KnownIdentificationFailOutputFormat { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> KnownVerificationSuccessOutputFormat { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> KnownVerificationFailOutputFormat { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> MappedProximitySensorOptions { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> MappedBiometricAccessRuleSettingsOptions { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> MappedCardAccessRuleSettingsOptions { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> MappedIdAccessRuleSettingsOptions { get; set; } = new XmlDictionary<object, string>();
        public XmlDictionary<object, string> MappedFaceAccessRuleSettingsOptions { get; set; } = new XmlDictionary<object, string>();
        /// <summary>
        /// This list starts empty. Like the dictionaries above, it carries no display attributes.
        /// </summary>
        public List<WiegandValuesUIStore> WiegandValuesList { get; set; } = new List<WiegandValuesUIStore>();
        /// <summary>
        /// The associated entity ids are a growable list of longs that starts empty. Nothing in
        /// this class checks for duplicate ids.
        /// </summary>
        public List<long> AssociatedEntityIds { get; set; } = new List<long>();

        #region OSDP

        /// <summary>
        /// OSDP settings are listed for all five families.
        /// </summary>
        [Display(GroupName = "OSDP/")]
        [IRDisplayName("Enable OSDP")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPStatus", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable the Open Supervised Device Protocol (OSDP) for communicating access to a Controller.")]
        public bool OSDPStatus { get; set; }

        /// <summary>
        /// The uint type rules out negative addresses. No initializer is given, so the address
        /// starts at 0.
        /// </summary>
        [Display(GroupName = "OSDP/")]
        [IRDisplayName("OSDP Serial Address")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPAddress", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("If readers are daisy chained this value needs to be set to its unique identifier.\r\nDefault value is 127 and if not daisy chained change value to 0.")]
        public uint OSDPAddress { get; set; }

        /// <summary>
        /// This is operator read-only and starts false.
        /// </summary>
        [Display(GroupName = "OSDP/")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [IRDisplayName("OSDP Enable Secure Channel")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPSecureChannelEnabled", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable the Secure Channel for Open Supervised Device Protocol (OSDP) for communicating access to a Controller. This should be disabled if OSDP Crypt Mode in the Integriti Controller is set to None and otherwise enabled.")]
        public bool OSDPSecureChannelEnabled { get; set; }

        /// <summary>
        /// This starts at the zero value of SecureChannelKeyTypeOptions.
        /// </summary>
        [Visibility(VisLevel.OperatorReadOnly)]
        [Display(GroupName = "OSDP/")]
        [IRDisplayName("OSDP Secured Key Type")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPSecureKeyType", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable the Secure Mode for Open Supervised Device Protocol (OSDP) for communicating access to a Controller. Secure Key type.")]
        public SecureChannelKeyTypeOptions OSDPSecureKeyType { get; set; }

        /// <summary>
        /// This is read-only and hidden, like the serial mode, stop bits, parity and secure key
        /// below. None of these five serial values can be edited by operators.
        /// </summary>
        [ReadOnly(true)]
        [Visibility(VisLevel.Hidden)]
        [Display(GroupName = "OSDP/")]
        [IRDisplayName("OSDP Baud Rate")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPBaudRate", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Baud Rate is 115200 & is required for communicating with controller")]
        public IR.Integriti.DbObjects.BaudRate OSDPBaudRate { get; set; }

        /// <summary>
        /// This starts at the zero value of OSDPSerialMode unless code assigns it.
        /// </summary>
        [ReadOnly(true)]
        [Visibility(VisLevel.Hidden)]
        [Display(GroupName = "OSDP/")]
        [IRDisplayName("Serial Mode")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPSerialMode", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Select the Duplex type for the OSDP communication.\r\nBy default Half Duplex is selected.")]
        public OSDPSerialMode OSDPSerialMode { get; set; }

        /// <summary>
        /// This uses the SerialStopBits type and starts at its zero value.
        /// </summary>
        [ReadOnly(true)]
        [Display(GroupName = "OSDP/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP Serial Stopbits")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPStopbits", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Denotes Stop Bit of the Serial Communication. The value has to be same as that of Integriti Controller")]
        public SerialStopBits OSDPStopbits { get; set; }

        /// <summary>
        /// This uses the SerialParity type and starts at its zero value.
        /// </summary>
        [ReadOnly(true)]
        [Display(GroupName = "OSDP/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP Serial Parity")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPSerialParity", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Denotes Parity Bit of the Serial Communication. The value has to be same as that of Integriti Controller")]
        public SerialParity OSDPSerialParity { get; set; }

        /// <summary>
        /// The secure key is held as a plain string and is null until assigned.
        /// </summary>
        [ReadOnly(true)]
        [Visibility(VisLevel.Hidden)]
        [Display(GroupName = "OSDP/")]
        [IRDisplayName("OSDP Secure Key")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPSecureKeyString", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP Secure Key")]
        public string OSDPSecureKeyString { get; set; }

        /// <summary>
        /// This is one of five OSDP switches marked OperatorReadOnly, with 649, 657 and 665
        /// following the same pattern. Each starts false.
        /// </summary>
        [Display(GroupName = "OSDP/")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [IRDisplayName("Enable Biometrics")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPEnableBiometrics", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable indicates Biometric template verification is enabled")]
        public bool OSDPEnableBiometrics { get; set; }

        [Display(GroupName = "OSDP/")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [IRDisplayName("Enable Panel Logs")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPEnablePanelLogs", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable indicates Biometric template verification is enabled")]
        public bool OSDPEnablePanelLogs { get; set; }

        [Display(GroupName = "OSDP/")]
        [IRDisplayName("Enable SmartCard Pass")]
        [IRCategory("OSDP")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [SupportedModels("OSDPEnableSmartCardPassThru", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable indicates Smart Card CSN will be send directly to the Integriti without any action on Device side")]
        public bool OSDPEnableSmartCardPassThru { get; set; }

        [Display(GroupName = "OSDP/")]
        [Visibility(VisLevel.OperatorReadOnly)]
        [IRDisplayName("Enable OSDP Logs")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPEnableLog", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enable OSDP Logs only for support and debugging purpose")]
        public bool OSDPEnableLog { get; set; }

        /// <summary>
        /// The timeout is an int in milliseconds with no Range attribute, and it starts at 0.
        /// </summary>
        [Display(GroupName = "OSDP/")]
        [IRDisplayName("Time Duration tries to connect to Integriti Controller")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPTimeout", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Time Duration tries to connect to Integriti Controller and after this device display shows Access Denied message on LCD panel. Default is 3000 milli seconds")]
        public int OSDPTimeout { get; set; }

        /// <summary>
        /// The property name and the display text differ. Code and XML use OSDPVisitorMode, while
        /// operators see Send Through Card Number.
        /// </summary>
        [Display(GroupName = "OSDP/")]
        [IRDisplayName("Send Through Card Number")]
        [IRCategory("OSDP")]
        [SupportedModels("OSDPVisitorMode", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("Enabling this will send the card details to the Integriti Controller even if the card is not assigned to any employee on the device. Based on response from Integriti Controller the device will display Access Granted or Access Denied")]
        public bool OSDPVisitorMode { get; set; }
        #endregion OSDP

        #region OSDP Event Mapping
        /// <summary>
        /// Four events each get the same five hidden settings: AccessGranted, AccessDenied,
        /// EnterPin and DualAuthentication. Those settings are on colour, off colour, on time, off
        /// time and a display-message switch.
        /// </summary>
        [Display(GroupName = "OSDPEventAccessGranted/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessGranted Event On Color")]
        [IRCategory("OSDPEventAccessGranted")]
        [SupportedModels("OSDPEventAccessGrantedOnColor", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessGranted Event On Color")]
        public OSDPLEDColorOptions OSDPEventAccessGrantedOnColor { get; set; }

        [Display(GroupName = "OSDPEventAccessGranted/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessGranted Event Off Color")]
        [IRCategory("OSDPEventAccessGranted")]
        [SupportedModels("OSDPEventAccessGrantedOffColor", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessGranted Event Off Color")]
        public OSDPLEDColorOptions OSDPEventAccessGrantedOffColor { get; set; }

        /// <summary>
        /// On and off times are ints with no Range attribute, and every one of them starts at 0.
        /// </summary>
        [Display(GroupName = "OSDPEventAccessGranted/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessGranted Event On Time")]
        [IRCategory("OSDPEventAccessGranted")]
        [SupportedModels("OSDPEventAccessGrantedOnTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessGranted Event On Time (msec)")]
        public int OSDPEventAccessGrantedOnTime { get; set; }

        [Display(GroupName = "OSDPEventAccessGranted/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessGranted Event Off Time")]
        [IRCategory("OSDPEventAccessGranted")]
        [SupportedModels("OSDPEventAccessGrantedOffTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessGranted Event Off Time (msec)")]
        public int OSDPEventAccessGrantedOffTime { get; set; }

        /// <summary>
        /// This display-message switch starts false, like its three counterparts for the other
        /// events.
        /// </summary>
        [Display(GroupName = "OSDPEventAccessGranted/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessGranted Event Display Message")]
        [IRCategory("OSDPEventAccessGranted")]
        [SupportedModels("OSDPEventAccessGrantedDisplayMessage", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessGranted Event Display Message")]
        public bool OSDPEventAccessGrantedDisplayMessage { get; set; }

        //AccessDenined
        [Display(GroupName = "OSDPEventAccessDenied/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessDenied Event On Color")]
        [IRCategory("OSDPEventAccessDenied")]
        [SupportedModels("OSDPEventAccessDeniedOnColor", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessDenied Event On Color")]
        public OSDPLEDColorOptions OSDPEventAccessDeniedOnColor { get; set; }

        [Display(GroupName = "OSDPEventAccessDenied/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessDenied Event Off Color")]
        [IRCategory("OSDPEventAccessDenied")]
        [SupportedModels("OSDPEventAccessDeniedOffColor", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessDenied Event Off Color")]
        public OSDPLEDColorOptions OSDPEventAccessDeniedOffColor { get; set; }

        [Display(GroupName = "OSDPEventAccessDenied/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessDenied Event On Time")]
        [IRCategory("OSDPEventAccessDenied")]
        [SupportedModels("OSDPEventAccessDeniedOnTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessDenied Event On Time (msec)")]
        public int OSDPEventAccessDeniedOnTime { get; set; }

        [Display(GroupName = "OSDPEventAccessDenied/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessDenied Event Off Time")]
        [IRCategory("OSDPEventAccessDenied")]
        [SupportedModels("OSDPEventAccessDeniedOffTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessDenied Event Off Time (msec)")]
        public int OSDPEventAccessDeniedOffTime { get; set; }

        [Display(GroupName = "OSDPEventAccessDenied/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP AccessDenied Event Display Message")]
        [IRCategory("OSDPEventAccessDenied")]
        [SupportedModels("OSDPEventAccessDeniedDisplayMessage", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP AccessDenied Event Display Message")]
        public bool OSDPEventAccessDeniedDisplayMessage { get; set; }

        //Enter Pin
        [Display(GroupName = "OSDPEventEnterPin/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP EnterPin Event On Color")]
        [IRCategory("OSDPEventEnterPin")]
        [SupportedModels("OSDPEventEnterPinOnColor", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP EnterPin Event On Color")]
        public OSDPLEDColorOptions OSDPEventEnterPinOnColor { get; set; }

        [Display(GroupName = "OSDPEventEnterPin/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP EnterPin Event Off Color")]
        [IRCategory("OSDPEventEnterPin")]
        [SupportedModels("OSDPEventEnterPinOffColor", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP EnterPin Event Off Color")]
        public OSDPLEDColorOptions OSDPEventEnterPinOffColor { get; set; }

        [Display(GroupName = "OSDPEventEnterPin/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP EnterPin Event On Time")]
        [IRCategory("OSDPEventEnterPin")]
        [SupportedModels("OSDPEventEnterPinOnTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP EnterPin Event On Time (msec)")]
        public int OSDPEventEnterPinOnTime { get; set; }

        [Display(GroupName = "OSDPEventEnterPin/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP EnterPin Event Off Time")]
        [IRCategory("OSDPEventEnterPin")]
        [SupportedModels("OSDPEventEnterPinOffTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP EnterPin Event Off Time (msec)")]
        public int OSDPEventEnterPinOffTime { get; set; }

        [Display(GroupName = "OSDPEventEnterPin/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP EnterPin Event Display Message")]
        [IRCategory("OSDPEventEnterPin")]
        [SupportedModels("OSDPEventEnterPinDisplayMessage", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP EnterPin Event Display Message")]
        public bool OSDPEventEnterPinDisplayMessage { get; set; }

        //Enter DualAuthentication
        [Display(GroupName = "OSDPEventDualAuthentication/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP DualAuthentication Event On Color")]
        [IRCategory("OSDPEventDualAuthentication")]
        [SupportedModels("OSDPEventDualAuthenticationOnColor", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP DualAuthentication Event On Color")]
        public OSDPLEDColorOptions OSDPEventDualAuthenticationOnColor { get; set; }

        [Display(GroupName = "OSDPEventDualAuthentication/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP DualAuthentication Event Off Color")]
        [IRCategory("OSDPEventDualAuthentication")]
        [SupportedModels("OSDPEventDualAuthenticationOffColor", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP DualAuthentication Event Off Color")]
        public OSDPLEDColorOptions OSDPEventDualAuthenticationOffColor { get; set; }

        [Display(GroupName = "OSDPEventDualAuthentication/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP DualAuthentication Event On Time")]
        [IRCategory("OSDPEventDualAuthentication")]
        [SupportedModels("OSDPEventDualAuthenticationOnTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP DualAuthentication Event On Time (msec)")]
        public int OSDPEventDualAuthenticationOnTime { get; set; }

        [Display(GroupName = "OSDPEventDualAuthentication/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP DualAuthentication Event Off Time")]
        [IRCategory("OSDPEventDualAuthentication")]
        [SupportedModels("OSDPEventDualAuthenticationOffTime", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP DualAuthentication Event Off Time (msec)")]
        public int OSDPEventDualAuthenticationOffTime { get; set; }

        [Display(GroupName = "OSDPEventDualAuthentication/")]
        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("OSDP DualAuthentication Event Display Message")]
        [IRCategory("OSDPEventDualAuthentication")]
        [SupportedModels("OSDPEventDualAuthenticationDisplayMessage", "Mycro,Touch3,Rosto,TFace,Titan")]
        [IRDescription("OSDP DualAuthentication Event Display Message")]
        public bool OSDPEventDualAuthenticationDisplayMessage { get; set; }
        #endregion OSDP Event

        /// <summary>
        /// These plain members carry no display attributes or model lists. They are only read and
        /// written through their own accessors.
        /// </summary>
        public int ProductCode { get; set; }
        public bool HasFinger { get; set; }
        public bool HasFace { get; set; }
        /// <summary>
        /// These four timestamps are strings, so this class imposes no date format and does no
        /// parsing.
        /// </summary>
        public string RefreshDeviceDateTimeUpdated { get; set; }
        public string PushDeviceDateTimeUpdated { get; set; }
        public string LastDeviceActiveCheckTime { get; set; }
        public string LastDeviceListUpdate { get; set; }

        // Connection state that the parent reads and nothing here fills in.
        public string comPort { get; set; }
        public string sDKLicense { get; set; }
        public bool TeminateEndpointWhenDeviceOffline { get; set; }
        public bool IsConnectedToServer { get; set; }
        public string ServerAddress { get; set; }
        public NetworkType ActiveNetwork { get; set; }
        public int NetworkLevel { get; set; }
        public int WifiLevel { get; set; }

        // Media and template settings the configurator reads; nothing sends them to the reader.
        public string MediaFileFullPath { get; set; }
        public string BannerMessage { get; set; }
        public string Template { get; set; }

        // Settings the description, the dispatcher and the refresh read and write under these
        // names; nothing sends them to the reader.
        public int SlaveAddress { get; set; }
        public int DeletedIntegritiUsers { get; set; }
        public int ConnectedTerminalUID { get; set; }
        public bool OverrideSerialIP { get; set; }
        public bool WorkOfflineMode { get; set; }
        public string ErrorMessage { get; set; }
        public int CredentialFailuresLogged { get; set; }
        public int BioUseGetValidated { get; set; }
        public int BioUseIdentification { get; set; }
        /// <summary>
        /// This starts at the zero value of InterfaceTypes.DeviceState.
        /// </summary>
        public InterfaceTypes.DeviceState ConnectionStatus { get; set; }
        public string ObjectName { get; set; }
        public string DeviceUsername { get; set; }
        /// <summary>
        /// Both string dictionaries start empty, so no null check is needed on a new instance.
        /// </summary>
        public XmlDictionary<string, string> DeviceUsernamesAndPasswords { get; set; } = new XmlDictionary<string, string>();
        public XmlDictionary<string, string> DevicePasswordsAndTypes { get; set; } = new XmlDictionary<string, string>();
        public string DeviceModel { get; set; }
        public string CardType { get; set; }
        public string CommunicationPassword { get; set; }
        public string DNSAddress { get; set; }
        public string DNSAlternateAddress { get; set; }
        /// <summary>
        /// These four ints have no Range attributes and all start at 0.
        /// </summary>
        public int BioSecurityThreshold { get; set; }
        public int BioSpoofSetting { get; set; }
        public int FarNormal { get; set; }
        public int FarHigh { get; set; }
        public bool IsDhcp { get; set; }

        /// <summary>
        /// This is the fallback used only while ModelFamilyName is null. For the three names held
        /// in PropertyNameDeviceType, PropertyNameModelName and PropertyNameDeviceCategory it
        /// returns ShowInModeMycro. For any other name it returns null, which IsModelSupported then
        /// receives.
        /// </summary>
        private string ShowAllModelName(string propertyName)
        {
            // The == operator on strings compares ordinally and is case-sensitive, so a name that
            // differs only in case takes the null path.
            if (propertyName == PropertyNameDeviceType || propertyName == PropertyNameModelName || propertyName == PropertyNameDeviceCategory)
            {
                return ShowInModeMycro;
            }

            return null;
        }

        /// <summary>
        /// This asks SupportedModelsAttribute.IsModelSupported about one property name against the
        /// current family. The answer changes as soon as ModelFamilyName is filled in.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            // The ?? operator replaces only null. An empty ModelFamilyName is passed as is, and
            // ShowAllModelName is never consulted in that case.
            return SupportedModelsAttribute.IsModelSupported(propertyName, ModelFamilyName ?? ShowAllModelName(propertyName));
        }

        /// <summary>
        /// This gives a short label joining the name, family and address, or empty text when the
        /// device is not yet described.
        /// </summary>
        public override string ToString()
        {
            // Both checks must pass before any text is built, so a known family without an IP
            // address still yields an empty label.
            if (!string.IsNullOrEmpty(ModelFamilyName))
            {
                if (!string.IsNullOrEmpty(IpAddress))
                {
                    // With DeviceName Lobby and ModelFamilyName Rosto, the result is Lobby @ Rosto
                    // followed by @ and the IpAddress text. A null DeviceName concatenates as
                    // empty, so the label would then start with a space and @.
                    return DeviceName + " @ " + ModelFamilyName + " @ " + IpAddress;
                }
            }

            // This returns an empty string, not null or the type name, so callers always get a
            // string they can show.
            return string.Empty;
        }
    }
}
