/*
 * Defines int-backed enumerations of property tags, one per device feature area: schedules,
 * biometrics, cards, camera, door access, enrollment, network, GSM data and others. Each enum
 * numbers its own members independently, so the same number recurs across enums (Status = 1
 * appears in several), and a value has a meaning only together with the enum it belongs to.
 * Converting a tag to or from a raw number needs an explicit cast. Casting a number that no member
 * carries gives an unnamed value rather than an error, so the gaps in the numbering below matter
 * when values are compared or printed.
 */
using System;
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    /// <summary>
    /// The configuration-level tags take 1 to 3, and the per-schedule tags in
    /// AccessSchedulePropertyTag continue from 4 to 8, so the two sets never share a number.
    /// </summary>
    internal enum AccessScheduleConfigurationPropertyTag
    {
        IsEnableScheduleStatus = 0x0001,
        ToleranceTime = 0x0002,
        AccessSchedules = 0x0003,
    }
    internal enum AccessSchedulePropertyTag
    {
        ScheduleNo = 0x0004,
        ScheduleStatus = 0x0005,
        ScheduleName = 0x0006,
        HolidayScheduleNo = 0x0007,
        ScheduleDurations = 0x0008,
    }

    internal enum ActiveRFProtocolPropertyTag
    {
        ActiveRFProtocol = 0x0001,
    }

    internal enum AmbientSensorPropertyTag
    {
        SensorValue = 0x0001,
    }
    /// <summary>
    /// Values run from 1 to 9 with no gaps; the forgiveness window is split into separate hour and
    /// minute tags for its start and its end.
    /// </summary>
    internal enum AntiPassbackPropertyTag
    {
        Status = 0x0001,
        Mode = 0x0002,
        RepeatTransactionDelay = 0x0003,
        ForgivenessStatus = 0x0004,
        ForgivenessStartHour = 0x0005,
        ForgivenessStartMinute = 0x0006,
        ForgivenessEndHour = 0x0007,
        ForgivenessEndMinute = 0x0008,
        AnitpassbackDuressStatus = 0x0009,
    }

    internal enum AntishockPropertyTag
    {
        /// <summary>
        /// Written in decimal while the other members use hex; both forms give the same int, so 1
        /// equals 0x0001.
        /// </summary>
        ClearAndReEnable = 1,
        EnableAntishock = 0x0002,
        EraseDatabase = 0x0003,
        DisableBiometric = 0x0004,
        SendWiegand = 0x0005,
        EnableAudioAlert = 0x0006,
        EnableLEDAlert = 0x0007,
        AntishockLevel = 0x0008,
    }

    /// <summary>
    /// Decimal and hex literals are mixed here, but the values run from 1 to 20 with no gaps: AQId
    /// = 5 follows Answer = 0x0004, and MeasureMode = 10 follows Mode = 0x0009.
    /// </summary>
    internal enum AttestationSettingPropertyTag
    {
        Status = 0x0001,
        QuestionsAnswerList = 0x0002,
        Question = 0x0003,
        Answer = 0x0004,
        AQId = 5,
        Wiegand = 0x0006,
        DuressStatus = 0x0007,
        CaptureImage = 0x0008,
        Mode = 0x0009,
        MeasureMode = 10,
        AQMode = 11,
        QRCodeValidTime = 12,
        DataLogging = 13,
        CustomMsgForInvalidAttestation = 14,
        CustomMsgForInvalidAttestationDisplayTimeout = 15,
        AttestationOnAuthenticationFailOrVisitor = 16,
        CustomMsgForVisitor = 17,
        CustomVisitorMsgTimeout = 18,
        CustomMsgForVisitorWithInvalidAttestation = 19,
        AttestationResponseTimeout = 20
    }


    internal enum AudioTag
    {
        /// <summary>
        /// A member may share its enum's name in C#, so this one is written AudioTag.AudioTag. No
        /// member carries 2 or 10, so casting either number gives an unnamed value.
        /// </summary>
        AudioTag = 0x0001,
        AudioEvent = 0x0003,
        AudioFile = 0x0004,
        EnableTextToSpeech = 0x0005,
        TextToPlay = 0x0006,
        Volume = 0x0007,
        Voice = 0x0008,
        AudioFileList = 9,
        UploadedFileSize = 11,
        UploadFreeSpace = 12,
    }

    internal enum BarcodeAuthenticationPropertyTag
    {
        Status = 0x0001,
        AutoOn = 0x0002,
        ScanningType = 0x0003,
        DynamicQRCodeTimeout = 0x0004,
        DynamicQREncryptionKey = 0x0005,
        QR_READ_ONLY = 6,
        IDCube_Key = 7,
    }

    /// <summary>
    /// Only 2, 3, 6, 11, 13 and 14 are defined. The value 0, which is default(BatteryPropertyTag),
    /// has no name.
    /// </summary>
    internal enum BatteryPropertyTag
    {
        IsBatteryPresent = 0x0002,
        BatteryStatus = 0x0003,
        ChargePercentage = 0x0006,
        BatteryType = 11,
        ChargedAtPresentInmAh = 13,
        BatteryCapacity = 14, //in mAh
    }

    /// <summary>
    /// The values run from 1 to 0x0012 and then 0x0014; no member carries 0x0013.
    /// </summary>
    internal enum BiometricConfigurationPropertyTag
    {
        AccessScheduleWhenDuress = 0x0001,
        IdAccessRule = 0x0002,
        BiometricAccessRule = 0x0003,
        CardAccessRule = 0x0004,
        EnablePrivateAuthentication = 0x0005,
        NoOfUsers = 0x0006,
        MultiuserWaitTime = 0x0007,
        FingerWaitTime = 0x0008,
        DeviceMode = 0x0009,
        VerifySecurityLevel = 0x000A,
        IdentifySecurityLevel = 0x000B,
        SpoofLevel = 0x000C,
        DisableBiometricVerification = 0x000D,
        DisablePinVerification = 0x000E,
        DisableIdentification = 0x000F,
        FaceAccessRule = 0x0010,
        /// <summary>
        /// Declared ahead of FaceVerificationLevel even though its value is larger (0x0012 = 18
        /// against 0x0011 = 17). Only the numeric value matters, so reordering these lines changes
        /// nothing.
        /// </summary>
        FaceIdentificationLevel = 0x0012,
        FaceVerificationLevel = 0x0011,
        FaceAuthenticationMode=0x0014,
    }

    internal enum BiometricRecordPropertyTag
    {
        /// <summary>
        /// Because None is 0, default(BiometricRecordPropertyTag) and an uninitialised field of
        /// this type both read as None.
        /// </summary>
        None = 0x0000,
        TemplateIndex = 0x0001,
        DuressFinger = 0x0002,
        SensorType = 0x0003,
        BiometricType = 0x0004,
        TemplateData = 0x0005
    }
    /// <summary>
    /// Uses 1 and 2, and the matching BiometricSchedulePropertyTag starts at 3, so configuration
    /// and per-day schedule tags do not overlap.
    /// </summary>
    internal enum BiometricScheduleConfigurationPropertyTag
    {
        BiometricStatus = 0x0001,
        BiometricSchedules = 0x0002,
    }
    internal enum BiometricSchedulePropertyTag
    {
        /// <summary>
        /// The names and values from 3 to 0x000B are the same as in DoorOpenSchedulePropertyTag.
        /// Each day carries two start–end windows, each made of hour and minute tags.
        /// </summary>
        WeekDay = 0x0003,
        FirstScheduleStartHr = 0x0004,
        FirstScheduleStartMinute = 0x0005,
        FirstScheduleEndHr = 0x0006,
        FirstScheduleEndMinute = 0x0007,
        SecondScheduleStartHr = 0x0008,
        SecondScheduleStartMinute = 0x0009,
        SecondScheduleEndHr = 0x000A,
        SecondScheduleEndMinute = 0x000B,
    }
    internal enum BluetoothIdentificationPropertyTag
    {
        BluetoothStatus = 0x0001,
        SiteCode = 0x0002,
        IssueLevel = 0x0003,
        DetectionRange = 0x0004,
        DigitalCardKey = 0x0005,
    }
    internal enum BluetoothSettingsPropertyTag
    {
        /// <summary>
        /// No member carries 4. BluetoothStatus is 5 here but 1 in
        /// BluetoothIdentificationPropertyTag.
        /// </summary>
        BluetoothMainTag = 0x0001,
        BluetoothName = 0x0002,
        BluetoothID = 0x0003,
        BluetoothStatus = 0x0005,
        IsBluetoothPaired = 0x0006,
    }
    internal enum BuzzerPropertyTag
    {
        /// <summary>
        /// Values run from 1 to 0x000D with no gaps. The three modes, three durations and three
        /// intervals sit in runs of three: 4–6, 7–9 and 10–12.
        /// </summary>
        BuzzerTag = 0x0001,
        BuzzerStatus = 0x0002,
        BuzzerEvent = 0x0003,
        BuzzerModeOne = 0x0004,
        BuzzerModeTwo = 0x0005,
        BuzzerModeThree = 0x0006,
        BuzzerDurationOne = 0x0007,
        BuzzerDurationTwo = 0x0008,
        BuzzerDurationThree = 0x0009,
        BuzzerIntervalOne = 0x000A,
        BuzzerIntervalTwo = 0x000B,
        BuzzerIntervalThree = 0x000C,
        BuzzerCounter = 0x000D,
    }
    internal enum CameraCapturePropertyTag
    {
        /// <summary>
        /// Values 1 to 5 are followed by CameraRequestType = 12, and nothing lies between them.
        /// </summary>
        CaptureRequest = 1,
        NotifyDevice = 2,
        ThermalCalibrationTest = 0x0003,
        CaptureTemperature = 0x0004,
        CaptureUtilityRequest = 0x0005,
        CameraRequestType = 12,
    }
    internal enum CameraRequestTag
    {
        /// <summary>
        /// Defines only 1, 2 and 4; casting 3 gives an unnamed value.
        /// </summary>
        CaptureRequest = 1,
        LCDNotification = 2,
        CaptureRAWImage = 4,
    }

    internal enum CameraTag
    {
        /// <summary>
        /// The declaration order differs from the numeric order: LivenessAlgorithm = 10 comes after
        /// 13, and CaptureRequest = 18 comes after 0x0014 = 20. The defined values are 1 to 15, 17
        /// to 21 and nothing else, because 16 is unused.
        /// </summary>
        Status = 0x0001,
        FaceAuth = 2,
        PushNotificationImage = 0x0003,
        FaceIdentification = 0x0004,
        LiveFace = 0x0005,
        LivenessLevel = 0x0006,
        ShutterVolume = 0x0007,
        MultipleFaceDetection = 0x0008,
        AutoExposure = 0x0009,
        ShortcutIcons = 11,
        CaptureOnTouch = 12,
        AuthenticationOnAccessDenied = 13,
        LivenessAlgorithm = 10,
        FaceDetectionAlgorithm = 14,
        FaceDetectionMode = 0x000F,
        AutoFocusWithPresenceDetect = 0x0011,
        CameraReopenTime=0x0013,
        CameraContinuousAuthDelay = 0x0014,
        CaptureRequest = 18,
        FusionLiveness = 21,
    }

    internal enum CardDetailsPropertyTag
    {
        CardType = 1,
        CardCSN = 2,
        FacilityCode = 3,
        IssueLevel = 4,
    }

    internal enum CardPropertyTag
    {
        /// <summary>
        /// Starts at 0x0041 = 65 and runs through 0x0049 = 73. It then jumps to 81, 82 and 83 (0x51
        /// to 0x53), which leaves 74 to 80 undefined.
        /// </summary>
        CardId = 0x0041,
        CardType = 0x0042,
        CardStatus = 0x0043,
        CardStartDate = 0x0044,
        CardEndDate = 0x0045,
        FacilityCode = 0x0046,
        IssueLevel = 0x0047,
        Pin = 0x0048,
        CardPriority=0x0049,
        CardStartTime = 81,
        CardEndTime = 82,
        CardTechnology = 83,
    }

    internal enum ClockPropertyTag
    {
        /// <summary>
        /// 4 is undefined, and NTPStatus (6) is declared before NTPUrl (5).
        /// </summary>
        Date = 0x0001,
        Time = 0x0002,
        TimeZone = 0x0003,
        NTPStatus=0x0006,
        NTPUrl = 0x0005,
        SyncIXMWebStatus =0x0007,
    }
    internal enum CloudSettingsTag
    {
        CloudStatus=0x0001,
        CloudUrl=0x0002,
        Port=0x0003,
        SSLStatus=0x0004,
        DefaultCertificate=0x0005,
        SelectedCertificate=0x0006,
        CertificatePassword = 0x0007,
    }


    internal enum CredenceLicencsePropertyTag
    {
        /// <summary>
        /// Zero is named None, so default(CredenceLicencsePropertyTag) reads as None. The other
        /// values run from 1 to 4.
        /// </summary>
        None = 0x0000,
        MachineID = 0x0001,
        LicenseStatus = 0x0002,
        LicenseKey = 0x0003,
        LicenseKeySize = 0x0004

    }
    

        internal enum CustomizeCapacityPropertyTag
    {
        /// <summary>
        /// Signature = 1 is listed last, and 2 to 5 are undefined. Password,
        /// MaxTransactionLogCapacity and MaxVerifyTemplateCapactiy use 6, 7 and 8, the same numbers
        /// that DeviceProductInfoPropertyTag gives to Password, MaxTransactionLog and
        /// MaxUserTemplateInVerification.
        /// </summary>
        Password = 0x0006,
        MaxTransactionLogCapacity = 0x0007,
        MaxVerifyTemplateCapactiy = 0x0008,
        Signature = 0x0001,
    }
    /// <summary>
    /// Represents a collection of the DIP property tag.
    /// </summary>
    public enum DIPPropertyTag
    {
        /// <summary>
        /// This enum is public while most enums here are internal. It is therefore visible outside
        /// the assembly, and renaming or renumbering its members changes that visible surface.
        /// Values run from 1 to 0x000F with no gaps.
        /// </summary>
        EnableDIP=0x0001,
        SSLStatus = 0x0002,
        ServerPort=0x0003,
        ServerIP=0x0004,
        InterfaceNameType=0x0005,
        InterfaceVersion=0x0006,
        InterfaceNameVersion=0x0007,
        Channel=0x0008,
        DebugLevel=0x0009,
        Timeout=0x000A,
        VisitorMode=0x000B,
        EnablePrefix=0x000C,
        PrefixFkey1=0x000D,
        PrefixFkey2=0x000E,
        PrefixFkeyOther=0x000F,        
    }


    internal enum DTMFTag
    {
        DTMFEvents=0x0001,
        Status=0x0002,
        Code=0x0003,
        Event=0x0004,
        WiegandStatus =0x0005,
    }

    internal enum DeviceAppListPropertyTag
    {
        /// <summary>
        /// Starts at 9. AppList = 9 and AppId = 0x000A repeat the numbers of the same-named members
        /// of DeviceSecurityPropertyTag.
        /// </summary>
        AppList=0x0009,
        AppId=0x000A,
        AppName=0x000B,
        AppErrorCode=0x000C,
    }
    internal enum DeviceDebugLogPropertyTag
    {
        /// <summary>Status</summary>
        LogStatus = 0x0002,
    }
    internal enum DeviceInfoCommandTag
    {
        /// <summary>
        /// Hex and decimal are mixed, so check the numeric value before adding a member. For
        /// example, ReadTransactionLogCount = 32 is 0x20 and sits right before IsBatteryPresent =
        /// 0x0021. The values run without gaps from 1 to 0x002C, then 48, 50 to 64, 66 to 76 and
        /// 0x004E. Nothing carries 45 to 47, 49 or 65.
        /// </summary>
        Id = 0x0001,
        Name = 0x0002,
        DevSerialNo = 0x0003,
        FwVersion = 0x0004,
        Channel = 0x0005,
        IpMode = 0x0006,
        Port = 0x0007,
        BaudRate = 0x0008,
        IpAddress = 0x0009,
        Netmask = 0x000A,
        Gateway = 0x000B,
        Dns = 0x000C,
        Mac = 0x000D,
        WiFiMac = 0x000E,
        SyncTime = 0x000F,
        UserSupportInIdentification = 0x0010,
        UsedUr = 0x0011,
        MaxTranslog = 0x0012,
        UsedTranslog = 0x0013,
        ProductEnggCode = 0x0014,
        SSID = 0x0015,
        WiFiIPAdderss = 0x0016,
        WiFiNetmask = 0x0017,
        WiFiGateway = 0x0018,
        WiFiDns = 0x0019,
        WiFiIpMode = 0x001A,
        IsDeviceSupportWiFi = 0x001B,
        IsVPNConnected = 0x001C,
        VPNIPAddress = 0x001D,
        UserSupportInVerification = 0x001E,
        UnreadTransactionLogCount = 0x001F,
        ReadTransactionLogCount = 32,
        IsBatteryPresent = 0x0021,
        BatteryChargePercentage = 0x0022,
        DeviceAccessMode = 0x0023,
        DeviceKeyBoardName = 0x0024,
        DeviceLanguageName = 0x0025,
        VersionType = 0x0026,
        BiometricRecordCount = 0x0027,
        UnreadImageTransactionLogCount = 0x0028,
        ImageTransactionLogCapacity = 0x0029,
        /// <summary>
        /// FaceRecords = 42 (0x2A) and BiometricCapacity = 43 (0x2B) run on from
        /// ImageTransactionLogCapacity = 0x0029, which is why FaceCapacity is 0x002C.
        /// </summary>
        FaceRecords = 42,
        BiometricCapacity = 43,
        FaceCapacity = 0x002C,
        DeviceMode = 48,
        GsmIPAddress = 50,
        GsmGW = 51,
        GsmDNS1 = 52,
        GsmDNS2 = 53,
        GsmIMEI = 54,
        GsmSerialNumber = 55,
        GsmPhoneNumber = 56,
        GsmSignalType = 0x0039,
        IsGsmDataConnected = 0x003A,
        IsGsmSupported = 0x003B,
        GsmCompanyName = 0x003C,
        GsmAPNName = 0x003D,
        GsmNetworkType = 0x003E,
        GsmCountryCode = 0x003F,
        GsmSimState = 64,
        TotalTransferDataCurrentMonth = 66,
        TotalReceiveDataCurrentMonth = 67,
        TotalDataUsageCurrentMonth = 68,
        TotalDataUsage = 69,
        FaceLicenseStatus = 0x0046,
        FaceAlgoVersion = 71,
        IsThermalAttached = 72,
        TnALicenseStatus = 73,
        CardRecord = 74,
        VitalLicenseStatus = 0x004B,
        HardwareRevision = 76,
        IsMycroBLE=0x004D,
        IsSecureFlag=0x004E,
    }

    internal enum DeviceLogNotificationPropertyTag
    {
        NotificationStatus = 0x0001,
        TimeOut=0x0002,
        LoggingURL=0x0003
    }

    internal enum DeviceNotificationPropertyTag
    {
        Status = 1,
        NotifyMessage = 2,
        Image = 3,
        AudioFile = 4,
        Volume = 5,
    }

    internal enum DeviceProductInfoPropertyTag
    {
        /// <summary>
        /// DeviceMode = 48 matches DeviceInfoCommandTag.DeviceMode. Value 4 is undefined.
        /// </summary>
        DeviceId = 0x0001,
        DeviceName = 0x0002,
        DeviceSerialNo = 0x0003,
        ProductType = 5,
        Password = 0x0006,
        MaxTransactionLog = 0x0007,
        MaxUserTemplateInVerification=0x0008,
        MaCAddress=0x0009,
        DeviceMode = 48,
    }

    internal enum DeviceSecurityPropertyTag
    {
        /// <summary>
        /// Values run from 1 to 0x000A with no gaps.
        /// </summary>
        SecurityMode = 0x0001,
        Password = 0x0002,
        TimeOut = 0x0003,
        UserBasedAccessList = 0x0004,
        SettingNo = 0x0005,
        UserId = 0x0006,
        UserGroupId = 0x0007,
        PIN = 0x0008,
        AppList = 0x0009,
        AppId = 0x000A,
    }

    internal enum DeviceSettingsParameterPropertyTag
    {
        /// <summary>
        /// This is the only enum here that starts at 0, so
        /// default(DeviceSettingsParameterPropertyTag) is EthernetSettings. Values rise by one up
        /// to 48.
        /// </summary>
        EthernetSettings = 0,
        WifiSettings = 1,
        SerailSettings = 2,
        UsbAuxSettings = 3,
        ComPortSettings = 4,
        LedSettings = 5,
        BuzzerSettings = 6,
        AudioSettings = 7,
        DeviceInfoSettings = 8,
        AccessScheduleSettings = 9,
        HolidayScheduleSettings = 10,
        BiometricScheduleSettings = 11,
        DeviceAccessRuleSettings = 12,
        TimeAndAttendanceSettings = 13,
        AntishockConfigSettings = 14,
        FingerPrintSensorSettings = 15,
        ProximitySensorSettings = 16,
        SPInSettings = 17,
        SPOutSettings = 18,
        DeviceProductInfoSettings = 19,
        TTSSettings = 20,
        DeviceNotificationSettings = 21,
        DeviceSerialNo = 22,
        DeviceProductType = 23,
        DoorAccessControlSettings = 24,
        InputWiegandFormatSettings = 25,
        OutputWiegandFormatSettings = 26,
        SystemNotificationSettings = 27,
        FireAlarmSettings = 28,
        SSLSettings = 29,
        DeviceLogSettings = 30,
        DeviceSecuritySettings = 31,
        WiegandPulseSettings = 32,
        TimeZoneSettings = 33,
        VNCServerSettings = 34,
        SESUpdateSettings = 35,
        DeviceIDSettings = 36,
        CSNByteBitOrderSettings = 37,
        MultiUserSettings = 38,
        SmartCardLayoutSettings = 39,
        DESFireSmartCardSettings = 40,
        SmarCardKeySettings = 41,
        SRLMatchOnServerSettings = 42,
        VOIPSettings = 43,
        BluetoothSettings = 44,
        DisplaySettings = 45,
        CustomizeCapactiySettings = 46,
        /// <summary>
        /// MAX is 47, which is below IClassSmartCardSettings = 48, so MAX is not the largest
        /// member. A range check of the form value &lt; MAX leaves out both 47 and 48.
        /// </summary>
        MAX =47,
        IClassSmartCardSettings=48,
    }

    internal enum DeviceStatusCommandTag
    {
        Status = 0x0001,
        SerialNo = 2
    }

    internal enum DisplaySettingsPropertyTag
    {
        DisplayTimeOut = 1,
        WallpaperFileName = 0x0002,
        LockMenuSettings=5,
    }

    internal enum DisplayUserInformationPropertyTag
    {
        DisplayImage = 4,
        EmployeeId = 0x0005,
        FirstName = 6,
        LastName = 0x0007,
    }

    internal enum DoorAccessConfigurationPropertyTag
    {
        /// <summary>
        /// The value 0x0011 is undefined; LogDoorEvent is written in decimal as 18 (0x12).
        /// </summary>
        Status = 0x0001,
        DoorUnlockDuration = 0x0002,
        DoorHeldOpen = 0x0003,
        RequestToExitTime = 0x0004,
        EgressTimeout = 0x0005,
        AlramCondition = 0x0006,
        EnableFireAlarmMode = 0x0007,
        DoorOpenSchedule = 0x0008,
        ClearAndReEnable = 0x0009,
        RequestToExitMode = 0x000A,
        RequestToExitSwitchType = 0x000B,
        DoorOpenType = 0x000C,
        DoorReaderStatusType = 0x000D,
        RelayType = 0x000E,
        DoorForceOpenClearAlarm = 0x000F,
        DoorAccessController=0x0010,
        LogDoorEvent = 18,
    }

   
    internal enum DoorOpenScheduleConfigurationPropertyTag
    {
        /// <summary>
        /// The three-digit hex 0x001 is the same int as 0x0001. Per-day tags in
        /// DoorOpenSchedulePropertyTag start at 3, above these two values.
        /// </summary>
        DoorOpenStatus = 0x001,
        DoorOpenSchedules = 0x002,
    }
    internal enum DoorOpenSchedulePropertyTag
    {
        WeekDay = 0x0003,
        FirstScheduleStartHr = 0x0004,
        FirstScheduleStartMinute = 0x0005,
        FirstScheduleEndHr = 0x0006,
        FirstScheduleEndMinute = 0x0007,
        SecondScheduleStartHr = 0x0008,
        SecondScheduleStartMinute = 0x0009,
        SecondScheduleEndHr = 0x000A,
        SecondScheduleEndMinute = 0x000B,
    }
    internal enum DoorStrikePowerTag
    {
        Status = 0x0001,
        Mode = 0x0002,
    }

    internal enum EmailNotoficationPropertyTag
    {
        /// <summary>
        /// Values run from 1 to 0x000F with no gaps; EmailEventMainTag takes the highest value,
        /// 0x000F.
        /// </summary>
        UserID=0x0001,
        Password = 0x0002,
        ToAddress=0x0003,
        CCAddress=0x0004,
        BCCAddress=0x0005,
        Subject=0x0006,
        Body=0x0007,
        FromAddress=0x0008,
        SmtpServer=0x0009,
        SmtpPortNumber=0x000A,
        IsAuthenticationRequire=0x000B,
        EmailSecurity=0x000C,
        EmailEvent=0x000D,
        EmailEventStatus=0x000E,
        EmailEventMainTag=0x000F,

    }
    internal enum EnrollmentPropertyTag
    {
        /// <summary>
        /// None = 0 serves as the default value. The values run from 0 to 9, then 12 and 13, then
        /// 0x000F to 0x0018, then JPEG_Image. Nothing carries 10, 11, 14 or 25 to 33.
        /// </summary>
        None = 0x0000,
        UserRecordId = 0x0001,
        BioLength = 0x0002,
        BioData = 0x0003,
        Quality = 4,
        ImageLength = 0x0005,
        Image = 0x0006,
        SensorType = 0x0007,
        BiometricType = 0x0008,
        UserRecordIndex = 0x0009,
        ImageWidth = 12,
        ImageHeight = 13,
        BioFaceLiveness = 0x000F,
        FaceIOD=0x0010,
        UserUpdateFlag=0x0011,
        ImageType = 18,
        IsThermalRequired=0x0013,
        FaceTemperature=0x0014,
        AmbientTemperature=0x0015,
        FaceTempateVersion=0x0016,
        MaskStatus=0x0017,
        GlassStatus=0x0018,
        /// <summary>
        /// 0x0022 is 34, well past the preceding 0x0018 = 24.
        /// </summary>
        JPEG_Image = 0x0022
    }
    internal enum EthernetNetworkSettingPropertyTag
    {
        IpMode = 0x0001,
        IpAddress = 0x0002,
        Port = 0x0003,
        Gateway = 0x0004,
        Netmask = 0x0005,
        Dns1 = 0x0006,
        Dns2 = 0x0007,
        MacAddress = 0x0008,
    }

    internal enum EthernetSpeedPropertyTag
    {
        EthernetSpeed = 0x0001,
    }
    internal enum ExternalReaderTags
    {
        Status = 0x0001,
        Mode = 0x0002
    }
  
    internal enum ExternalServerFeedbackSettingsPropertyTag
    {
        /// <summary>
        /// Status = 1 is declared after 2 to 4; the values still cover 1 to 5 without gaps.
        /// </summary>
        IPAddress = 0x0002,
        Port = 0x0003,
        TimeOut = 0x0004,
        Status = 0x0001,
        OfflineAuthentication = 0x0005
    }

    public enum ExternalUSBPropertyTag
    {
        /// <summary>
        /// Public like DIPPropertyTag, with only 1 and 2 defined.
        /// </summary>
        USB_1 = 0x0001,
        USB_2 = 0x0002,
       

    }
    internal enum FireAlarmTags
    {
        FireAlarmStatus = 0x0001
    }

    internal enum FirmwareUpgradePropertyTag
    {
        FirmwareVersion = 0x0001,
        FirmwareDownloadURL = 0x0002,
        Checksum = 0x0003,
        SHAChecksum = 4,
    }

   

    internal enum FirmwareUpgradeSchedulePropertyTag
    {
        IsSchedule = 1,
        ScheduleDate = 0x0002,
        ScheduleTime = 0x0003,
    }
    internal enum GSMDataUsagePropertyTag
    {
        /// <summary>
        /// These members use upper-case underscore names, unlike the rest of the file. Values are
        /// 3, 5, 6 and then 16 to 37, with 4, 7 to 15 and 27 undefined.
        /// </summary>
        IXM_TAG_GSM_CELLULAR_APN_NAME = 3,
        IXM_TAG_GSM_CELLULAR_APN_MCC = 5,
        IXM_TAG_GSM_CELLULAR_APN_MNC = 6,
        IXM_TAG_GSM_CELLULAR_GSM_IP = 16,                                                                                               //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_GW = 17,                                                                                               //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_DNS1 = 18,                                                                                             //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_DNS2 = 19,                                                                                             //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_IMEI_NUMBER = 20,                                                                                      //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_SIM_SERIAL_NUMBER = 21,                                                                                //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_PHONE_NUMBER = 22,                                                                                     //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_SIGNAL = 23,                                                                                           //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_DATA_CONNECTED = 24,                                                                                   //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_SUPPORTED = 25,                                                                                        //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_COMPANY_NAME = 26,                                                                                     //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_NETWORK_TYPE = 28,                                                                                     //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_COUNTRY = 29,                                                                                          //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_SIM_STATE = 30,                                                                                        //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_SUBNET_MASK = 31,                                                                                      //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_RX_PACKET = 32,                                                                                        //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_TX_PACKET = 33,                                                                                        //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_RX_BYTES_MB = 34,                                                                                      //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_TX_BYTES_MB = 35,                                                                                      //Retrive Only
        IXM_TAG_GSM_CELLULAR_GSM_TOTAL_BYTES_MB = 36,                                                                                   //Retrive Only
        /// <summary>
        /// The highest value, 37, is the last member and carries no trailing comment.
        /// </summary>
        IXM_TAG_GSM_CELLULAR_GSM_TOTAL_BYTES_MB_FROM_START = 37

    }
}
