/*
 * Defines the shared vocabulary of the device SDK: enumerations for device settings, access rules,
 * hardware events, card types and transaction-log codes, plus one static class of bit-flag
 * constants. Apart from ResponseType, every type here is an enum with no methods. Each enum's
 * integer values carry its meaning, whether they are set explicitly or numbered implicitly from
 * the previous member. Some members carry System.ComponentModel.Description strings, which
 * reflection-based lookups can read instead of the member name. Several enums repeat names with
 * different numbers, so converting between them needs a name-based map rather than a cast.
 */
namespace JalviTix.Business.SDK.Data
{
    /// <summary>
    /// Values 0 to 3 are explicit, and each Description string is the same as the member name, so
    /// reading the attribute gives the same text as ToString(). MasterKeyEncryption uses the same
    /// four numbers, so a cast between the two keeps the member.
    /// </summary>
    public enum ApplicationKeyEncryption
    {
        [System.ComponentModel.Description("DESFIRE_ENCRYPTION_DES")]
        DESFIRE_ENCRYPTION_DES = 0,
        [System.ComponentModel.Description("DESFIRE_ENCRYPTION_2K3DES")]
        DESFIRE_ENCRYPTION_2K3DES = 1,
        [System.ComponentModel.Description("DESFIRE_ENCRYPTION_3K3DES")]
        DESFIRE_ENCRYPTION_3K3DES = 2,
        [System.ComponentModel.Description("DESFIRE_ENCRYPTION_AES128")]
        DESFIRE_ENCRYPTION_AES128 = 3



    }

    /// <summary>
    /// SOFT is 0 and HARD is 1 here, but AttestationRule puts NONE first, so SOFT is 1 and HARD is
    /// 2 there. Casting between the two enums shifts the meaning by one.
    /// </summary>
    public enum AttestationAuthenticationMode
    {
        SOFT,
        HARD
    }
    public enum AttestationMeasureMode
    {
        BOTH,
        MOBILE_QR,
        DEVICE_FACE
    }
    public enum AttestationMode
    {
        NORMAL,
        INTELLIGENT
    }
    
    /// <summary>
    /// NONE is 0, SOFT is 1 and HARD is 2, the same layout as VitalSignRule, so a zero-initialized
    /// field means no rule.
    /// </summary>
    public enum AttestationRule
    {
        NONE, SOFT, HARD
    }
    /// <summary>
    /// AttestationDone is 1 and AttestationPending is 2, so numeric order does not put pending
    /// before done. VitalStatus uses the same numbers.
    /// </summary>
    public enum AttestationStatus
    {
        None = 0,
        AttestationDone = 1,
        AttestationPending = 2
    }
    /// <summary>
    /// Numbering starts at 1, so default(AudioEvent), which is 0, matches no member. Implicit
    /// numbering runs UserNotFound = 18 through InvalidAttestation = 26. BuzzerEvent shares values
    /// 1 to 18, but LEDEvent diverges after UserNotFound: BatteryAlert is 22 here and 19 in
    /// LEDEvent.
    /// </summary>
    public enum AudioEvent
    {
        Idlestatus = 1,
        SystemUp,
        PlaceFinger,
        RemoveCredentials,
        AccessGrant,
        AccessDenied,
        InProcess,
        Error,
        FireAlarm,
        AntishockAlarm,
        DoorOpenForce,
        DoorOpenLong,
        DoorOpenSchedule,
        ClearAlarm,
        ShowCard,
        PresenceDetect,
        Wait,
        UserNotFound,
        VoIPOutGoing,
        VoIPIncoming,
        VoIPWaitCall,
        BatteryAlert,
        ShowFace,
        HighTemperature,
        MaskNotDetected,
        InvalidAttestation
    }

    /// <summary>
    /// Low through Maximum map to 0 through 4. EnrollmentQuality, FaceSecurityLevel,
    /// GlobalSecurityLevel, IdentifySecurityLevel and BluetoothData use the same 0-to-4 scale, so a
    /// zero default is Low.
    /// </summary>
    public enum AuthenticationQuality
    {
        Low, Medium, High, VeryHigh, Maximum
    }

    public enum AuthenticationRule
    {
        None,
        AllowOnFail, // Soft
        DenyOnFail //Hard
    }

    /// <summary>
    /// Negative values report a device condition or status error, and 0 and above report a backup
    /// outcome. Implicit numbering makes USBMemorySuccess 1, DeviceMemoryFull 2, USBMemoryFull 3
    /// and USBNotPlugged 4, so a test of value &gt;= 0 includes the failure outcomes.
    /// </summary>
    public enum BackupStatus
    {
        DeviceBusy = -3,
        DeviceOffline = -2,
        ErrorInBackupStatus = -1,
        MemorySuccess = 0,
        USBMemorySuccess,
        DeviceMemoryFull,
        USBMemoryFull,
        USBNotPlugged
    }

    /// <summary>
    /// Numbering starts at 1, so a zero-initialized BatteryStatus holds no named state.
    /// </summary>
    public enum BatteryStatus
    {
        /// <summary>
        /// Battery Status: Full
        /// </summary>
        Full = 1,
        /// <summary>
        /// Battery Status: Charging
        /// </summary>
        Charging = 2,
        /// <summary>
        /// Battery Status: Discharging
        /// </summary>
        Discharging = 3,
        /// <summary>
        /// Battery Status: Low
        /// </summary>
        Low = 4,
        /// <summary>
        /// Battery Status: Critical
        /// </summary>
        Critical = 5
    }

    /// <summary>
    /// The value is an ordinal, not the rate itself. BR2400 is 1, counting up so BR9600 is 3 and
    /// BR230400 is 8. Code that needs bits per second must map the member, and 0 matches no member.
    /// </summary>
    public enum BaudRate
    {
        BR2400 = 1,
        BR4800,
        BR9600,
        BR19200,
        BR38400,
        BR57600,
        BR115200,
        BR230400
    }

    /// <summary>
    /// NONE is 0, and the four combinations run 1 to 4 in order of added factors.
    /// </summary>
    public enum BiometricAccessRule
    {
        NONE,
        BiometricsOnly,        // bio
        BiometricsAndPin,      // bio + pin
        BiometricsAndFace,     // bio + face
        BiometricsAndFaceAndPin// bio + face + pin
    };

    public enum BluetoothData
    {
        LOW, MEDIUM, HIGH, VERYHIGH, MAXIMUM
    }

    /// <summary>
    /// Values 1 to 18 line up name for name with AudioEvent and LEDEvent. This enum stops at
    /// UserNotFound = 18.
    /// </summary>
    public enum BuzzerEvent
    {
        Idlestatus = 1,
        SystemUp,
        PlaceFinger,
        RemoveCredentials,
        AccessGrant,
        AccessDenied,
        InProcess,
        Error,
        FireAlarm,
        AntishockAlarm,
        DoorOpenForce,
        DoorOpenLong,
        DoorOpenSchedule,
        ClearAlarm,
        ShowCard,
        PresenceDetect,
        Wait,
        UserNotFound

    }

    public enum BuzzerMode
    {
        None,
        Low,
        Medium,
        High
    }

    /// <summary>
    /// Implicit values run Authentication = 0 to WithOutFaceDetection = 5.
    /// </summary>
    public enum CameraCaptureRequest
    {
        Authentication,
        Enrollment,
        Face,
        BlackBody,
        FaceDetection,
        /// <summary>
        /// new enhancement without face detection
        /// </summary>
        WithOutFaceDetection
    }
    public enum CaptureRequest
    {
        Authentication,
        Preview,
        PreviewWithFace
    }
    /// <summary>
    /// NONE is 0 and CardOnly through CardAndFaceAndFingerAndPin run 1 to 8. IdAccessRule has the
    /// same order and numbers, so equal values name the same factor combination with card swapped
    /// for id.
    /// </summary>
    public enum CardAccessRule
    {
        NONE,
        /// <summary>
        /// card only(1:1)
        /// </summary>
        CardOnly,
        /// <summary>
        /// card + bio
        /// </summary>
        CardAndBiometrics,              
        /// <summary>
        /// card + pin
        /// </summary>
        CardAndPin,                     
        /// <summary>
        /// card + bio + pin
        /// </summary>
        CardAndBiometricsAndPin,        
        /// <summary>
        /// card + face
        /// </summary>
        CardAndFace,                    
        /// <summary>
        /// card + face + finger
        /// </summary>
        CardAndFaceAndFinger,           
        /// <summary>
        /// card + face + pin
        /// </summary>
        CardAndFaceAndPin,             
        CardAndFaceAndFingerAndPin      // card + face + finger + pin
    }
    /// <summary>
    /// Stolen has no initializer and follows Lost, so it is 3.
    /// </summary>
    public enum CardStatus
    {
        Active = 0,
        InActive = 1,
        Lost = 2,
        Stolen

    }
    /// <summary>
    /// None is -1, so default(CardTechnology), which is 0, is Smart rather than None. Values 0 to 4
    /// are explicit.
    /// </summary>
    public enum CardTechnology
    {
        None = -1,
        Smart = 0,
        Prox = 1,
        QR = 2,
        Digital = 3,
        DynamicQR = 4
    }

    public enum DIPMessageEvents
    {
        /// <summary>
        /// card has been authenticated
        /// </summary>
        DIPMessageNotifyAccessGranted = 0,
        /// <summary>
        /// card has been rejected
        /// </summary>
        DIPMessageNotifyAccessDenied = 1
    }
    public enum DTMFEventsEnum
    {
        DoorOpen = 0,
        ClearAlarm = 1
    }
    /// <summary>
    /// The values are 0, 1 and 3, so 2 matches no member. Each Description string equals the member
    /// name.
    /// </summary>
    public enum DataCommunicationMode
    {
        [System.ComponentModel.Description("DESFIRE_COMMUNICATION_PLAIN")]
        DESFIRE_COMMUNICATION_PLAIN = 0,
        [System.ComponentModel.Description("DESFIRE_COMMUNICATION_MAC")]
        DESFIRE_COMMUNICATION_MAC = 1,
        [System.ComponentModel.Description("DESFIRE_COMMUNICATION_ENCY")]
        DESFIRE_COMMUNICATION_ENCY = 3
    }

    /// <summary>
    /// Implicit values run NONE = 0 to PINonlystrict = 14. For the four biometric rules the strict
    /// form is the plain form plus 7, for example BiometricAndPIN 2 and BiometricsPINstrict 9.
    /// Card, CardAndPIN and PIN do not follow that offset: Card 7 maps to Cardonlystrict 12 and PIN
    /// 6 maps to PINonlystrict 14.
    /// </summary>
    public enum DeviceAccessRule
    {
        NONE,
        Biometric,                      // bio
        BiometricAndPIN,                // bio + pin
        BiometricAndCard,               // bio + card
        BiometricAndCardAndPIN,         // bio + card + pin
        CardAndPIN,                     // card + pin
        PIN,                            // pin
        Card,                           // card
        Biometricsonlystrict,           // Bio Only Strict
        BiometricsPINstrict,            // Bio + PIN Strict
        CardBiometricsstrict,           // Card + Bio Strict
        CardBiometricsPINstrict,        // Card + Bio + PIN Strict
        Cardonlystrict,                 // Card Only Strict
        CardPINstrict,                  // Card + PIN Strict
        PINonlystrict                   // PIN Only Strict
    };

    /// <summary>
    /// Secure variants are not a fixed offset from the plain ones. WiFi 4, VPN 6 and Cellular 8
    /// each pair with the next number, but Ethernet 1 plus 1 is Serial, and EthernetSecure is 3.
    /// </summary>
    public enum DeviceConnectionType
    {
        None = 0,
        Ethernet = 1,
        Serial = 2,
        EthernetSecure = 3,
        WiFi = 4,
        WiFiSecure = 5,
        VPN = 6,
        VPNSecure = 7,
        Cellular=8,
        CellularSecure=9
    }
    public enum DeviceDebugLogType
    {
        DebugLog = 0,
        ErrorLog = 1
    }
    public enum DeviceMode
    {
        Verify = 0,
        Identify = 1
    }
    /// <summary>
    /// None is 1, so a zero default holds no named authority. UserId is 2 and UserGroupId is 3.
    /// </summary>
    public enum DeviceSecurityAuthority
    {
        None = 1,
        UserId,
        UserGroupId,

    }
    /// <summary>
    /// Values run PasswordOnly = 1 to FaceWithPassword = 5, and 0 is unnamed.
    /// </summary>
    public enum DeviceSecurityMode
    {
        PasswordOnly = 1,
        PasswordWithBiometric,
        BiometricOnly,
        FaceOnly,
        FaceWithPassword

    }
    public enum DoorController
    {
        Device = 0,
        SecureRelayBox = 1
    }
    public enum DoorReaderStatusType
    {
        NormallyConnected,
        NormallyOpen
    }
    public enum DoorType
    {
        ManualOpen = 0,
        ElectricOpen = 1
    }

    public enum EmailNotificationEvent
    {
        BatteryDischarging,
        CriticalBattery,
        Duress,
        AccessDenied,
        AntiShock,
        FireAlarm
    }

    public enum EmailSecurityType
    {
        None = 0,
        StartTLS,
        SSL
    }
    public enum EnrollmentQuality
    {
        Low,
        Medium,
        High,
        VeryHigh,
        Maximum
    }
    public enum EntryOrder
    {
        Descending,
        Ascending
    }
    /// <summary>
    /// Auto is 0, MBPS_10 is 1 and MBPS_100 is 2, so the value is not the speed in megabits.
    /// </summary>
    public enum EthernetSpeed
    {
        Auto = 0,
        MBPS_10,
        MBPS_100,
    }
    public enum ExternalWiegandReaderMode
    {
        Extended,
        Legacy
    }
    public enum FaceAccessRule
    {
        NONE,
        FaceOnly,               // face Only
        FaceAndFinger,          // face + finger
        FaceAndPin,             // face + pin
        FaceAndFingerAndPin     // face + finger + pin
    };

    public enum FaceAccessories
    {
        NONE,
        MASK,
        GLASS
    };
    public enum FaceAuthenticationMode
    {
        Fast,
        Normal
    };
    public enum FaceDetectionAlgorithm
    {
        Hardware,
        AI,
        DirectSunLight
    };
    public enum FaceDetectionMode
    {
        Soft,
        Strict
    };
    public enum FaceSecurityLevel
    {
        Low,
        Medium,
        High,
        VeryHigh,
        Maximum
    };

    /// <summary>
    /// NotAvailable is -1, Spoof 0, Live 1 and Unknown 2, while EnrollFromImage jumps to 5, leaving
    /// 3 and 4 unnamed. NotAvailable and Unknown carry no Description attribute, so an attribute
    /// lookup finds none for them.
    /// </summary>
    public enum FaceTypes
    {
        NotAvailable = -1,
        [System.ComponentModel.Description("Enrollment_FaceLabel_Spoof")]
        Spoof = 0,
        [System.ComponentModel.Description("Enrollment_FaceLabel_Live")]
        Live,
        Unknown,
        [System.ComponentModel.Description("Common_Label_Image")]
        EnrollFromImage = 5
    }

    /// <summary>
    /// Low through VeryHigh are 0 to 3, whereas ProximityLevel uses the same four names at 1 to 4.
    /// </summary>
    public enum FingerSensitivity
    {
        Low,
        Medium,
        High,
        VeryHigh
    }
    /// <summary>
    /// FKey1 is 1 and each later key counts up, so the value equals the key number, with FKey16 at
    /// 16.
    /// </summary>
    public enum FunctionKey
    {
        FKey1 = 1,
        FKey2,
        FKey3,
        FKey4,
        FKey5,
        FKey6,
        FKey7,
        FKey8,
        FKey9,
        FKey10,
        FKey11,
        FKey12,
        FKey13,
        FKey14,
        FKey15,
        FKey16
    }
    public enum GlassStatus
    {
        None,
        GlassDetected,
        GlassNotDetected
    }
    public enum GlobalSecurityLevel
    {
        Low, Medium, High, VeryHigh, Maximum
    }
    
    /// <summary>
    /// MYCRO_SENSE_TOUCH is 0 and MERGE is 1.
    /// </summary>
    public enum HardwareTestTarget
    {
        MYCRO_SENSE_TOUCH = 0, MERGE
    }
    /// <summary>
    /// Values are explicit from 1 to 22, then 24, 25, 30 and 31, so 23 and 26 to 29 match no
    /// member.
    /// </summary>
    public enum HardwareTestType
    {
        LCD = 1,
        TOUCH_SCREEN = 2,
        PROXIMITY = 3,
        PANEL_FEEDBACK = 4,
        RESET_BUTTON = 5,
        SPI_1 = 6,
        SPI_2 = 7,
        SPI_3 = 8,
        SPO_1 = 9,
        SPO_2 = 10,
        SPO_3 = 11,
        RLY_NC = 12,
        RLY_NO = 13,
        DOOR_FIRE_IO = 14,
        DOOR_OUT_IO = 15,
        DOOR_STATUS_IO = 16,
        DOOR_REX_IO = 17,
        WIEGAND_IN = 18,
        ACP_LED_1 = 19,
        ACP_LED_2 = 20,
        SERIAL = 21,
        RS485 = 22,
        TEMPER = 24,
        WIEGAND_OUT_ON_DEVICE = 25,
        USB_1_AND_2_ON_DEVICE = 30,
        RTC_Battery = 31
    }

    public enum IPMode
    {
        Static = 0,
        DHCP
    }

    public enum IXMVitalAuthenticationMode
    {
        Soft = 0,
        Hard
    }
    /// <summary>
    /// Layout and numbers mirror CardAccessRule, with NONE at 0 and IddAndFaceAndFingerAndPin at 8.
    /// </summary>
    public enum IdAccessRule
    {
        NONE,
        /// <summary>
        /// PID only(1:1)
        /// </summary>
        IdOnly,
        IdAndBiometrics,            // Id + bio
        IdAndPin,                   // Id + pin
        IdAndBiometricAndPin,       // Id + bio + pin
        IdAndFace,                  // Id + face
        IdAndFaceAndFinger,         // Id + face + finger
        IdAndFaceAndPin,            // Id + face + pin
        IddAndFaceAndFingerAndPin   // Id + face + finger + pin

    }

    public enum IdentifySecurityLevel
    {
        Low,
        Medium,
        High,
        VeryHigh,
        Maximum
    }

    public enum ImageFileTypeEnum
    {
        WallPaperAndTA = 0,
        UserImageList,
        FaceEnrollImageList
    }
    public enum ImageMode
    {
        Normal = 0,
        Dry
    }
    /// <summary>
    /// RAW is 0, JPEG 1 and BGR 3, so 2 is unnamed.
    /// </summary>
    public enum ImageType
    {
        RAW,
        JPEG,
        BGR = 3
    }
    /// <summary>
    /// Implicit values run None = 0 to InvLicense = 14. Inserting a member in the middle renumbers
    /// every member after it.
    /// </summary>
    public enum IxmFileType
    {
        None = 0,
        Image,
        Audio,
        Firmware,
        DeviceDebugLog,
        DeviceParameter,
        SSLCertificate,
        VPNCertificate,
        UserImage,
        DeviceBackUpRestoreWipe,
        DeviceBackUpRestoreWipeViaUSB,
        TransactionLogMedia,
        FaceEnrollImage,
        ROCLicense,
        InvLicense
    }
    /// <summary>
    /// Red 1 to Magenta 6. OSDPLEDColor lists Green before Yellow, so Yellow is 2 here but 3 there,
    /// and a cast from this enum turns Yellow into Green.
    /// </summary>
    public enum LEDColor
    {
        None = 0,
        Red,
        Yellow,
        Green,
        Cyan,
        Blue,
        Magenta
    }

    public enum LEDDrivingMode
    {
        Low,
        High
    }
    /// <summary>
    /// Shares values 1 to 18 with AudioEvent, then runs BatteryAlert = 19 to InvalidAttestation =
    /// 23. The same names sit three lower than in AudioEvent.
    /// </summary>
    public enum LEDEvent
    {
        Idlestatus = 1,
        SystemUp,
        PlaceFinger,
        RemoveCredentials,
        AccessGrant,
        AccessDenied,
        InProcess,
        Error,
        FireAlarm,
        AntishockAlarm,
        DoorOpenForce,
        DoorOpenLong,
        DoorOpenSchedule,
        ClearAlarm,
        ShowCard,
        PresenceDetect,
        Wait,
        UserNotFound,
        BatteryAlert,
        ShowFace,
        HighTemperature,
        MaskNotDetected,
        InvalidAttestation
    }

    public enum LicenseModules
    {
        Reports = 1,
        Localization = 2
    }
    public enum LivenessAlgorithm
    {
        AI = 0,
        FaceFeatures,
        PatternDetection
    };
    public enum MaskAuthenticationMode
    {
        Soft = 0,
        Hard
    }
    public enum MaskStatus
    {
        None,
        MaskDetected,
        MaskNotDetected
    }
    /// <summary>
    /// Identical numbers and Description strings to ApplicationKeyEncryption.
    /// </summary>
    public enum MasterKeyEncryption
    {
        [System.ComponentModel.Description("DESFIRE_ENCRYPTION_DES")]
        DESFIRE_ENCRYPTION_DES = 0,
        [System.ComponentModel.Description("DESFIRE_ENCRYPTION_2K3DES")]
        DESFIRE_ENCRYPTION_2K3DES = 1,
        [System.ComponentModel.Description("DESFIRE_ENCRYPTION_3K3DES")]
        DESFIRE_ENCRYPTION_3K3DES = 2,
        [System.ComponentModel.Description("DESFIRE_ENCRYPTION_AES128")]
        DESFIRE_ENCRYPTION_AES128 = 3


    }
    /// <summary>
    /// Same members and values as AttestationMeasureMode, BOTH = 0 to DEVICE_FACE = 2.
    /// </summary>
    public enum MeasureMode
    {
        BOTH,
        MOBILE_QR,
        DEVICE_FACE
    }

    public enum MifareDesfireLayoutMode
    {
        Soft,
        Strict
    }
    public enum MultiUserType
    {
        None,
        Any,
        Group,
        User
    }
    /// <summary>
    /// Values start at 1, so 0 is unnamed. AccessGranted's Description is a spaced phrase while the
    /// others are underscore-separated identifiers.
    /// </summary>
    public enum OSDPEvents
    {
        [System.ComponentModel.Description("Access Granted")]
        AccessGranted = 1,
        [System.ComponentModel.Description("AccessDenied_DBField_AudioEvent")]
        AccessDenied = 2,
        [System.ComponentModel.Description("OSDP_Event_EnterPIN")]
        EnterPin = 3,
        [System.ComponentModel.Description("OSDP_Event_DualAuthentication")]
        DualAuthentication = 4,
    }

    /// <summary>
    /// None 0, RED 1, Green 2, Yellow 3, Blue 4, with no Cyan or Magenta, so LEDColor values above
    /// 5 have no counterpart here.
    /// </summary>
    public enum OSDPLEDColor
    {
        None = 0,
        RED,
        Green,
        Yellow,
        Blue
    }

    public enum OutputWiegandID
    {
        UserId = 0,
        ProxCardId,
        SmartCardId
    }
    public enum PanelFeedbackEvent
    {
        None,
        AuthSuccess,
        AuthFail,
        GetPIN,
        DoorOpen,
        DoorClose,
        RestartDevice,
        ReleaseAlarm
    }

    public enum ParityBit
    {
        None,
        Odd,
        Even
    }

    /// <summary>
    /// Three is 0, so a zero-initialized field selects the 26-bit mode.
    /// </summary>
    public enum ProxCardMode
    {
        /// <summary>
        /// 26 bits
        /// </summary>
        Three = 0,
        /// <summary>
        /// 32 bits
        /// </summary>
        Five = 1,
    }
    /// <summary>
    /// Starts at 1, so Low is 1 and VeryHigh is 4, and 0 is unnamed.
    /// </summary>
    public enum ProximityLevel
    {
        Low = 1,
        Medium,
        High,
        VeryHigh
    }
    public enum ProximitySensorAction
    {
        WakeUpLCD = 1,
        DoIdentification,
        Both
    }
    /// <summary>
    /// Values 0 to 5 are contiguous, and STATIC_JSON is 7, leaving 6 unnamed.
    /// </summary>
    public enum QRCodeScanningTypeEnum
    {
        NORMAL = 0,
        DYNAMIC = 1,
        BOTH = 2,
        CUSTOM_Riyadh = 3,
        Nedap = 4,
        IDC = 5,
        STATIC_JSON = 7
    }
    public enum RequestToExitMode
    {
        PushButton,
        MotionDetector,
        None
    }
    /// <summary>
    /// Bit-flag constants that fit an int. The low 16 bits hold Acknowlage (bit 0) and Response
    /// (bit 1), and the high half holds Store (0x00010000) and Retrieve (0x00020000). Combined
    /// names are just ORs of these, so a value can be tested with bitwise AND.
    /// </summary>
    static class ResponseType
    {
        public const int None = 0x0000;
        public const int Acknowlage = 0x0001;
        public const int Response = 0x0002;
        /// <summary>
        /// 0x0001 | 0x0002 gives 0x0003.
        /// </summary>
        public const int AcknowAndResponse = Acknowlage | Response;
        public const int Store = 0x00010000;
        public const int Retrieve = 0x00020000;
        /// <summary>
        /// 0x00010000 | 0x00020000 gives 0x00030000. A test such as (v &amp; Store) != 0 is
        /// therefore true for Restore as well as Store, so telling them apart needs (v &amp;
        /// Restore) == Store.
        /// </summary>
        public const int Restore = Store | Retrieve;
        public const int StoreWithAcknowlage = Acknowlage | Store;
        public const int StoreWithResponse = Response | Store;
        /// <summary>
        /// 0x0001 | 0x0002 | 0x00010000 gives 0x00010003.
        /// </summary>
        public const int StoreWithAcknowlageAndResponse = Acknowlage | Response | Store;
        public const int RetrieveWithAcknowlage = Acknowlage | Retrieve;
        public const int RetrieveWithResponse = Response | Retrieve;
        public const int RetrieveWithAcknowlageAndResponse = Acknowlage | Response | Retrieve;
        public const int RestoreWithAcknowlage = Acknowlage | Restore;
        public const int RestoreWithResponse = Response | Restore;
        public const int RestoreWithAcknowlageAndResponse = Acknowlage | Response | Restore;
        /// <summary>
        /// 0x00040002 carries the Response bit plus 0x00040000, a high bit that none of the named
        /// flags use. Masking with Store or Retrieve gives 0.
        /// </summary>
        public const int StoreFileInfo = 0x00040002;
        /// <summary>
        /// 0x00050002 is 0x00040000 | Store | Response, so (v &amp; Store) != 0 is true for it,
        /// while (v &amp; Retrieve) is 0.
        /// </summary>
        public const int RetrieveFileInfo = 0x00050002;
    }
    public enum SPIOLineOne
    {
        Input,
        Output
    }
    public enum SPIOLineTwo
    {
        Input,
        Output
    }
    public enum SPIOTrigger
    {
        FallingEdge,
        RisingEdge
    }
    public enum SPInputEvent
    {
        None,
        ReleaseAlarm,
        RestartDevice,
        VOIPCallReception,
        DoorOpen,
        CameraOpen
    }

    public enum SPOutPinStatus
    {
        Low,
        High
    }
    public enum SPOutputEvent
    {
        None,
        AuthenticationSuccess,
        AuthenticationFail,
        AntishockOn,
        DoorOpen,
        DoorClose,
        ForcedOpenDoor,
        HoldOpenDoor,
        DuressFinger,
        DeviceBootUp,
        DoorBellPress,
        FireAlarm,
        HighTemperatureDetected,
        MaskNotDetected,
        VitalsNotInRange,
        InvalidAttestation
    }

    public enum ScreenCastResolution
    {
        Resolution_1280x720
    }
    public enum SecureChannelKeyType
    {
        AES128
    }
    public enum SerialMode
    {
        RS232,
        RS485
    }
    /// <summary>
    /// KeyA is 0x0A (10) and KeyB is 0x0B (11), so 0 is unnamed.
    /// </summary>
    public enum SmartCardKeyType
    {
        KeyA = 0x0A,
        KeyB = 0x0B,
    }
    public enum SmartCardOrderType
    {
        MIFARE_CLASSIC_1K_4K = 0,
        MIFARE_DESFIRE = 1,
        PREFERENCE_14443B = 2,
        HID_ICLASS = 3,
        HID_PROX = 4,
    }
    /// <summary>
    /// Values are explicit hex codes with gaps. PROXCARD, at 0x100 (256), is the only member that
    /// does not fit in one byte.
    /// </summary>
    public enum SmartCardType
    {
        /// <summary>
        /// 6 Bytes data length
        /// </summary>
        MiFare1K = 0x08,
        /// <summary>
        /// 6 Bytes data length
        /// </summary>
        MiFare4K = 0x18,
        DESFire = 0x20,
        /// <summary>
        /// 4 Bytes data length
        /// </summary>
        iCLASS16K = 0x30,
        /// <summary>
        /// 4 Bytes data length
        /// </summary>
        iCLASS32K = 0x31,
        SEOS = 0x82,
        PROXCARD = 0x100,
    }
    public enum SmartcardHFProtocol
    {
        Both,
        Mifare,
        iCLASS
    }
    public enum SmartcardOrder
    {
        LSB,
        MSB
    }


    public enum SmartcardRFProtocol
    {
        Both,
        SmartCard,
        ProxCard
    }
    /// <summary>
    /// Disable is 0, so Low is 1 here, one above Low in the 0-based quality enums.
    /// </summary>
    public enum SpoofLevel
    {
        Disable, Low, Medium, High, VeryHigh
    }
    public enum SpoofThreshold
    {
        FirstLevel = 1,
        SecondLevel,
        ThirdLevel
    }
    public enum StopBits
    {
        OneBit,
        TwoBits
    }
    public enum TemperatureUnit
    {
        Celsius = 0,
        Farenheit
    }

    /// <summary>
    /// Test_Lcd 1, Test_Lcd_Touch 2, Test_PanelFeedback 4 and Test_ResetSwitch 5 match the numbers
    /// of LCD, TOUCH_SCREEN, PANEL_FEEDBACK and RESET_BUTTON in HardwareTestType. Value 3 is
    /// skipped.
    /// </summary>
    public enum TestUitlityEnumeration
    {
        Test_Lcd = 1,
        Test_Lcd_Touch,
        Test_PanelFeedback = 4,
        Test_ResetSwitch

    }
    public enum ThermalAuthenticationMode
    {
        SoftAuthMode = 0,
        HardAuthMode = 1
    }
    public enum ThermalCalibrationType
    {
        /// <summary>
        /// valid for Thermopile sensor
        /// </summary>
        Manual = 0,
        /// <summary>
        /// valid for thermal camera sensor
        /// </summary>
        Face,
        /// <summary>
        /// valid for thermal camera sensor
        /// </summary>
        BlackBody
    }
    public enum ThermalCameraSensitivity
    {
        Low,
        High
    }
    public enum ThreatLevelMode
    {
        Static,
        ScheduleBase,
        GPIOBase
    }
    public enum TimeAndAttendanceAuthMode
    {
        All = 0,
        Face = 1,
        EmployeeId = 2,
        QR = 3
    }
    public enum TimeAndAttendanceMode
    {
        Normal = 0,
        Extended = 1
    }

    public enum TimeAndAttendanceModeType
    {
        Manual = 1,
        ManualFixed,
        FixedByDevice
    }
    /// <summary>
    /// Explicit values skip 3, 6, 24, 26, 33, 41 and 46 to 48, so those numbers match no event.
    /// </summary>
    public enum TransactionLogEvent
    {
        EnrollmentStoreRecord = 1,
        EnrollmentSuccess = 2,
        EnrollmentFail = 4,
        EnrollmentUpdateRecord = 5,
        EnrollmentDeleteRecord = 7,
        SmartCardStore = 8,
        SmartCardDelete = 9,
        SmartCardReset = 10,
        VerifyDuress = 11,
        VerifySuccess = 12,
        VerifyFail = 13,
        IdentifyFail = 14,
        IdentifySuccess = 15,
        IdentifyDuress = 16,
        SPIOInput0 = 17,
        SPIOInput1 = 18,
        SPIOInput2 = 19,
        DoorExit = 20,
        DoorOpen = 21,
        DoorClose = 22,
        DoorForceOpen = 23,
        DoorOpenLog = 25,
        DoorExpireDOS = 27,
        SystemBoot = 28,
        SystemReboot = 29,
        SystemDefault = 30,
        SystemFirmware = 31,
        SystemAdminLogin = 32,
        SystemTransactionLogMax = 34,
        SystemDeleteAllUserRecord = 35,
        AlarmCleardAntishock = 36,
        AlarmDetectedAntishock = 37,
        AlarmClearedFire = 38,
        AlarmDetectedFire = 39,
        AlarmClearedDoorOpen = 40,
        AntishockEnable = 42,
        AntishockDisable = 43,
        FireAlarmEnable = 44,
        FireAlarmDisable = 45,
        DoorStartDOS = 49,
        MultiUserInvalid = 50,
        MultiUserDuplicate = 51,
        /// <summary>
        /// From here the members have no initializer and count on from MultiUserDuplicate = 51:
        /// SmartCardSecure is 52, BatteryCharging 54 and SystemBackup 60. Adding or reordering a
        /// member in this run renumbers every implicit member after it.
        /// </summary>
        SmartCardSecure,
        SmartCardRevoke,
        /// <summary>
        /// indicates battery is charging
        /// </summary>
        BatteryCharging,
        /// <summary>
        /// indicates battery is discharging
        /// </summary>
        BatteryDischarging,
        /// <summary>
        /// battery is low to alert admin to charge the device
        /// </summary>
        LowBattery,
        /// <summary>
        /// battery is in critical level to alert the admin to urgently 
        /// charge the device or else the device can shut down
        /// </summary>
        CriticalBattery,
        /// <summary>
        /// to indicate the door is open longer than the configured limit
        /// </summary>
        DoorOpenTimeStart,
        /// <summary>
        /// actucal time expire event
        /// </summary>
        DoorOpenTimeExpire,
        SystemBackup,
        SystemRestore,
        /// <summary>
        /// TLogs max capacity changed
        /// </summary>
        TLogsMaxCapacityChanged,
        VoIPIncomingCall,
        VoIPOutgoingCall,
        VoIPCallStarted,
        VoIPCallAccepted,
        VoIPCallEnded,
        VoIPRingerVolumeChanged,
        VoIPSpeakerVolumeChanged,
        VoIPMicrophoneMuted,
        VoIPMicrophoneUnmuted,
        /// <summary>
        /// VoIPCallDuration ends the implicit run at 72. The explicit 74 that follows leaves 73
        /// unnamed, and FirmwareFile = 76 leaves 75 unnamed.
        /// </summary>
        VoIPCallDuration,
        /// <summary>
        /// to audit the device image log limit is saved
        /// </summary>
        TLogsMaxImageCapacity = 74,
        /// <summary>
        /// to audit device firmware version update land in device or provisioning service
        /// </summary>
        FirmwareFile = 76,
        SecondScreening = 77,

        /// <summary>
        /// 5001 sits far outside the 1-to-77 range of the other events.
        /// </summary>
        IXMMobileAPPScreening = 5001
    }

    /// <summary>
    /// Categories run 1 to 11 explicitly, and 0 is unnamed.
    /// </summary>
    public enum TransactionLogEventType
    {
        Enrollment = 1,
        Authentication = 2,
        Settings = 3,
        SmartCard = 4,
        SPIO = 5,
        Alarm = 6,
        Fire = 7,
        Antishock = 8,
        TimeAndAttendance = 9,
        System = 10,
        Door = 11
    }

    /// <summary>
    /// One field mixes card technologies, reset sources, triggers and feature markers. Implicit
    /// numbering gives ProxExternal 9, DTMFTriggered 10, SEOS 11 and DOTManualReset 12, then Mask
    /// 15 to Attestation 18. DynamicQRCard is set to 20, leaving 19 unnamed.
    /// </summary>
    public enum TransactionLogReserveField1
    {
        //Card Technology
        ReserveField1_Enum_Prox = 1,
        ReserveField1_Enum_MIFARE1K = 2,
        ReserveField1_Enum_MIFARE2K = 3,
        ReserveField1_Enum_MIFAREDESFIRE = 4,
        ReserveField1_Enum_FactoryDefaultReset = 5,
        ReserveField1_Enum_FactoryDefaultCommand = 6,
        ReserveField1_Enum_iCALSS16K = 7,
        ReserveField1_Enum_iCALSS32K = 8,
        //Card Events
        ReserveField1_Enum_ProxExternal,
        ReserveField1_Enum_DTMFTriggered,
        ReserveField1_Enum_SEOS,
        ReserveField1_Enum_DOTManualReset,
        /// <summary>
        /// The explicit 13 and 14 equal what implicit numbering would give, so they pin the later
        /// members even if earlier ones change.
        /// </summary>
        ReserveField1_Enum_CardTypeDigital = 13,
        //Thermal
        ReserveField1_Enum_Thermal = 14,
        //Mask
        ReserveField1_Enum_Mask,
        //Vital
        ReserveField1_Enum_Vital,
        //card types (QR , Digital)
        ReserveField1_Enum_CardTypeQR,
        //attestation
        ReserveField1_Enum_Attestation,
        //Dynamic QR Card
        ReserveField1_Enum_DynamicQRCard = 20
    }
    public enum USBAuxOptions
    {
        Disable = 0,
        AUX = 1,
        HID = 2,
        MassStorage = 3
    }
    /// <summary>
    /// USER is 0, so a zero-initialized UserType is USER.
    /// </summary>
    public enum UserType
    {
        USER,
        ADMIN,
        VIP,
        VISITOR
    }
    public enum VPNType
    {
        PPTP,
        L2TPIPSecPSK,
        L2TPIPSecRSA,
        IPSecXauthPSK,
        IPSecXauthRSA,
        IPSecXauthHybrid
    }
    /// <summary>
    /// Low to Maximum are 0 to 4, followed by Password 5 and None 6. None is not the zero default;
    /// a zero-initialized value is Low.
    /// </summary>
    public enum VerifySecurityLevel
    {
        Low, Medium, High, VeryHigh, Maximum, Password, None
    }
    public enum VideoStreamFormat
    {
        MJPEG = 0,
        H264 = 1
    }
    /// <summary>
    /// The leading underscore lets a name begin with a digit-like label. Values run _320x240 = 0 to
    /// _768X1024 = 4.
    /// </summary>
    public enum VideoStreamResolution
    {
        _320x240,
        _640x480,
        _1280x720,
        _720X980,
        _768X1024
    }
    public enum VideoStreamingProtocol
    {
        Http = 0,
        RTSP
    }
    /// <summary>
    /// Sunday to Saturday are 0 to 6, the same numbers as System.DayOfWeek, so those convert by
    /// cast. WEEK_DAYS_EVERYDAY = 7 has no DayOfWeek counterpart.
    /// </summary>
    public enum VisitDay
    {
        WEEK_DAYS_SUNDAY = 0,
        WEEK_DAYS_MONDAY = 1,
        WEEK_DAYS_TUESDAY = 2,
        WEEK_DAYS_WEDNESDAY = 3,
        WEEK_DAYS_THURSEDAY = 4,
        WEEK_DAYS_FRIDAY = 5,
        WEEK_DAYS_SATURDAY = 6,
        WEEK_DAYS_EVERYDAY = 7
    }

    /// <summary>
    /// Values 0 to 5 are explicit, and 0 means no signal has been received yet.
    /// </summary>
    public enum VitalSignData
    {
        // Sensor yet to send the signals to the Provider Algorithm
        VITAL_SIGN_NONE = 0,                
        // Data related to Heart Rate
        VITAL_SIGN_HEART_RATE = 1,          
        // Data related to SPo2
        VITAL_SIGN_OXYZEN_SATURATION = 2,   
        // Data related to Respiration Rate
        VITAL_SIGN_RESPIRATION_RATE = 3,    
        // Data related to Stress Level
        VITAL_SIGN_STRESS_LEVEL = 4,        
        // Data related to HRV 
        VITAL_SIGN_HRV_SDNN = 5,            
    }

    public enum VitalSignRule
    {
        NONE, SOFT, HARD
    }
    public enum VitalStatus
    {
        None = 0,
        VitalDone = 1,
        VitalPending = 2
    }
    /// <summary>
    /// No is 0 and Yes is 1, so a zero default reads as No.
    /// </summary>
    public enum VoiceCommandActionsEnum
    {
        No = 0,
        Yes = 1
    }
    public enum VoiceCommandFeaturesEnum
    {
        Attendance_Questions,
        Vitals_Measurements
    }
    /// <summary>
    /// Implicit values 0 to 6 match System.DayOfWeek, so a cast converts between the two.
    /// </summary>
    public enum WeekDay
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }

    /// <summary>
    /// TKIP is 1 and CCMP is 2, so a zero default names no encryption type.
    /// </summary>
    public enum WiFiEncryptionType
    {
        TKIP = 1,
        CCMP = 2
    }

    /// <summary>
    /// Values run DeviceId = 1 to DeviceName = 3, and 0 is unnamed.
    /// </summary>
    public enum WiegandIdBitValue
    {
        DeviceId = 1,
        DeviceSerialNumber = 2,
        DeviceName = 3
    }

    /// <summary>
    /// Standard26Bits is 0, so a zero-initialized field selects it.
    /// </summary>
    public enum WiegandType
    {
        Standard26Bits = 0,
        Passthru = 1,
        Custom = 2
    }
}
