/*
 * Names the packet codes the SDK managers send, as consts and enums whose values are copied at
 * compile time from NetworkCommand or Data.ResponseType, with a few literals. Only the numbers of
 * these members travel in a packet, so members of different enums that have equal values mean the
 * same thing there. Every member taken from Data.ResponseType.Store has that one value wherever it
 * sits, and likewise for Retrieve, Restore and the three WithResponse words, so members can be
 * converted between enums by value.
 */
using JalviTix.Business.SDK.Commands;

namespace JalviTix.Business.SDK
{
    // Command ids (sent in the packet's TagId) and operation words (sent in its ResponseType), as the
    // managers name them. Command ids come from NetworkCommand; operation words from Data.ResponseType.
    // A value written as a literal is not named in either table and is a best guess.

    /// <summary>
    /// Command ids and operation words of the configuration managers.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Because these copy Data.ResponseType directly, ORW_Store, IXMActionEnum.IXM_SET,
        /// OperationType.Store and the other Store members are one number under different names,
        /// and a packet carries the same word whichever one a manager uses.
        /// </summary>
        public const uint ORW_Store = Data.ResponseType.Store;
        public const uint ORW_Retrieve = Data.ResponseType.Retrieve;
        public const uint ORW_Restore = Data.ResponseType.Restore;
        /// <summary>
        /// ORW_Set is the StoreWithResponse word, not Store, so a request built with it differs on
        /// the wire from one built with ORW_Store.
        /// </summary>
        public const uint ORW_Set = Data.ResponseType.StoreWithResponse;
        /// <summary>
        /// A bitwise OR that combines two words in one value; it equals Store plus Retrieve only
        /// when the two share no set bit.
        /// </summary>
        public const uint ORW_RetrieveStore = Data.ResponseType.Store | Data.ResponseType.Retrieve;
        public const uint ORW_GetWithArrayOfVeriableLength = Data.ResponseType.RetrieveWithResponse;

        /// <summary>
        /// Each id copies a NetworkCommand constant under the manager's own name, and the names do
        /// not always match. For example, Bluetooth, Health and Search map to BluetoothStatus,
        /// PairUnpairBluetooth and BluetoothScanning, so to trace an id, search for the right-hand
        /// name.
        /// </summary>
        public const uint ConfigurationAmbientSensor = NetworkCommand.AmbientSensor;
        public const uint ConfigurationBarcodeAuthentication = NetworkCommand.BarcodeAuthentication;
        public const uint ConfigurationBluetooth = NetworkCommand.BluetoothStatus;
        public const uint ConfigurationBluetoothHealth = NetworkCommand.PairUnpairBluetooth;
        public const uint ConfigurationBluetoothIdentification = NetworkCommand.BluetoothIdentification;
        public const uint ConfigurationBluetoothSearch = NetworkCommand.BluetoothScanning;
        public const uint ConfigurationDataAnitpassback = NetworkCommand.AntiPassbackCommand;
        public const uint ConfigurationForgiveAntiPassback = NetworkCommand.AntiPassbackForgiveness;
        public const uint ConfigurationDataAttestationSetting = NetworkCommand.AttestationSetting;
        public const uint ConfigurationDataAudioConfiguration = NetworkCommand.RetrieveStoreAudioEvents;
        public const uint ConfigurationDataBuzzer = NetworkCommand.RetrieveStoreBuzzer;
        public const uint ConfigurationMessageMapper = NetworkCommand.MessageMapperConfiguration;
        public const uint AudioPlay = NetworkCommand.StartAudio;
        public const uint AudioStop = NetworkCommand.StopAudio;
        public const uint AudioFiles = NetworkCommand.RetrieveAudioFiles;
    }

    /// <summary>
    /// Packet kind carried in the PacketId header field.
    /// </summary>
    internal enum DataPacketType : uint
    {
        /// <summary>
        /// Data is 0, so default(DataPacketType) and any zeroed header read as a data packet; a new
        /// member given 0 would share that meaning.
        /// </summary>
        Data = 0
    }

    internal partial class DataPacket
    {
        /// <summary>
        /// Command ids of the group, image and hardware test requests.
        /// </summary>
        internal static class COMMAND_TYPE
        {
            /// <summary>
            /// Nested in the partial DataPacket, these are read as DataPacket.COMMAND_TYPE.X. As
            /// consts they are inlined at each use, so a caller picks up a change here only when it
            /// is recompiled.
            /// </summary>
            public const uint DELETE_GROUP_BY_GROUPID = NetworkCommand.Group;
            public const uint RETRIEVE_GROUP_COUNT = NetworkCommand.FetchGroupTotal;
            public const uint DELETE_ALL_GROUPS = NetworkCommand.DeleteAllGroups;
            public const uint DELETE_DEVICE_GROUP_BY_GROUPID = NetworkCommand.DeleteUserUsingUserGroup;
            public const uint RETRIEVE_IMAGE_LIST = NetworkCommand.RetrieveListOfImageFiles;
            public const uint DISPLAY_IMAGE = NetworkCommand.DisplayImage;
            public const uint GET_BEAGLE_IP_BY_VALUE = NetworkCommand.GetBeagleIPBySerialForIXMTester;
            public const uint HARDWARE_TEST = NetworkCommand.TestHardwareUtilityCommand;
        }

        /// <summary>
        /// Operation words of the group, image and hardware test requests.
        /// </summary>
        internal static class DATA_TYPE
        {
            /// <summary>
            /// These share values with ORW_Set (StoreWithResponse) and
            /// ORW_GetWithArrayOfVeriableLength (RetrieveWithResponse) above, so group and
            /// configuration requests send equal words for those operations.
            /// </summary>
            public const uint NO_OPERATION = Data.ResponseType.None;
            public const uint GROUP_EDIT_DATA = Data.ResponseType.StoreWithResponse;
            public const uint RETRIEVE_RESPONSE = Data.ResponseType.RetrieveWithResponse;
            public const uint GROUP_DATA = Data.ResponseType.RestoreWithResponse;
        }
    }

    /// <summary>
    /// Casting a member to uint yields its NetworkCommand id unchanged, since the enum is
    /// uint-backed like the constants it copies.
    /// </summary>
    internal enum IXMCommand : uint
    {
        AccessScheduleCommands = NetworkCommand.RetrieveStoreAccessSchedule,
        BasicAccessCommands = NetworkCommand.DoorAccessConfiguration,
        DoorAccessConfigurationCommands = NetworkCommand.SetClearAndReEnableFireAlarmMode,
        DoorStrikePowerCommands = NetworkCommand.DoorStrikePowerSupply,
        BiometricConfigurationCommands = NetworkCommand.EnableSpoofDetectionAndStoreThreshold,
        ExtendedAccessCommands = NetworkCommand.StoreRetrieveFile,
        LicenseCommands = NetworkCommand.ValidateROCLicense
    }

    /// <summary>
    /// Operation words and, for the Door* and FileSessionIdResp members, TLV tags (those must fit in a byte).
    /// </summary>
    internal enum IXMTLVCommands : uint
    {
        /// <summary>
        /// Many members share one value, so Enum.ToString, Enum.GetName or a debugger may show any
        /// one of the names with that value, not necessarily the one written in code. Compare
        /// members by value rather than by their text; Enum.Parse by name still finds the right
        /// number.
        /// </summary>
        AccessScheduleConfigStore = Data.ResponseType.Store,
        AccessScheduleConfigRetrieve = Data.ResponseType.Retrieve,
        AccessScheduleConfigRestoreDefaults = Data.ResponseType.Restore,
        DoorAccessConfigStore = Data.ResponseType.Store,
        DoorAccessConfigRetrieve = Data.ResponseType.Retrieve,
        DoorAccessConfigRestoreDefaults = Data.ResponseType.Restore,
        DSPConfigStore = Data.ResponseType.Store,
        DSPConfigRetrieve = Data.ResponseType.Retrieve,
        DSPConfigRestoreDefaults = Data.ResponseType.Restore,
        FingerPrintConfigStore = Data.ResponseType.Store,
        FingerPrintConfigRetrieve = Data.ResponseType.Retrieve,
        FingerPrintConfigRestoreDefaults = Data.ResponseType.Restore,
        FileStore = Data.ResponseType.Store,
        FileRetrievelLowLevel = Data.ResponseType.Retrieve,
        FileDelete = Data.ResponseType.Restore,
        FileStoreInfo = Data.ResponseType.StoreFileInfo,
        FileRetrieveInfoLowLevel = Data.ResponseType.RetrieveFileInfo,
        /// <summary>
        /// ValidateROCLicenseCmd is the plain Store word, equal in value to every *ConfigStore
        /// member above.
        /// </summary>
        ValidateROCLicenseCmd = Data.ResponseType.Store,

        /// <summary>
        /// From here on the members are TLV tags, cast from PropertyTag enum members, so changing a
        /// PropertyTag member's value changes the tag written here. A tag can also equal an
        /// operation word above, which widens the name ambiguity of ToString.
        /// </summary>
        FileSessionIdResp = (uint)Commands.PropertyTag.IxmFilePropertyTag.SessionId,
        DoorAccessIsDisabledConfig = (uint)Commands.PropertyTag.DoorAccessConfigurationPropertyTag.Status,
        DoorOpenConfigMinutes = 0x02,
        DoorOpenConfigSeconds = 0x03,
        DoorIsDisabledInFireAlarmMode = (uint)Commands.PropertyTag.DoorAccessConfigurationPropertyTag.EnableFireAlarmMode,
        DoorClearFireAlarmAndEnable = (uint)Commands.PropertyTag.DoorAccessConfigurationPropertyTag.ClearAndReEnable,
        ClearDoorForceAlarmReq = (uint)Commands.PropertyTag.DoorAccessConfigurationPropertyTag.DoorForceOpenClearAlarm
    }

    internal enum TransportNetworkCommands : uint
    {
        /// <summary>
        /// Member names differ from their NetworkCommand sources (UsbAux for USBAuxSettings,
        /// GSMDataUsage for GetGsmCellularSettingInfo), so tracing a packet back here means
        /// searching for the source name.
        /// </summary>
        NetworkEthernet = NetworkCommand.EthernetNetworkSettings,
        RetrieveNetworkSerialSetting = NetworkCommand.SerialNetworkSettings,
        UsbAux = NetworkCommand.USBAuxSettings,
        Notification = NetworkCommand.EnableDisableSystemNotification,
        SslAuthentication = NetworkCommand.SslAuthenticationCommand,
        SslAuthenticationCertificateList = NetworkCommand.SslCertificateRetrieveListCommand,
        WiFiCommunication = NetworkCommand.EnableDisableWiFiStatus,
        WiFiNetworks = NetworkCommand.RetrieveScannedWiFiCollection,
        ConnectWiFi = NetworkCommand.ConnectOrDisconnectWiFiConnection,
        ConnectedWiFiInformation = NetworkCommand.RetrieveConnectedWiFiInformation,
        GSMCellularData = NetworkCommand.GetGsmCellularDataStatus,
        GSMCellular = NetworkCommand.GetGsmCellularSimStatus,
        GSMCellularMobileSettings = NetworkCommand.GetGsmCellularMobileAPNSettings,
        GSMDataUsage = NetworkCommand.GetGsmCellularSettingInfo,
        NetworkEthernetSpeed = NetworkCommand.EthernetSpeed,
        DeviceLogNotification = NetworkCommand.EnableDisableDeviceLogNotification
    }

    /// <summary>
    /// This enum has one member. default(TransportCommand) is 0, which names no member unless the
    /// EnableDisableMatchOnServer id is itself 0.
    /// </summary>
    internal enum TransportCommand : uint
    {
        MatchOnServer = NetworkCommand.EnableDisableMatchOnServer
    }

    /// <summary>
    /// RequestClasses has no base type, so it is int-backed, as is RequestOperations. Its (int)
    /// casts are constant conversions checked at compile time, so an id outside the int range stops
    /// the build. Putting a member into a uint field needs an explicit cast.
    /// </summary>
    internal enum RequestClasses
    {
        IXM_CLASS_SCHEDULE = NetworkCommand.ShiftSchedule,
        IXM_CLASS_SHIFT = NetworkCommand.ShiftSettings,
        IXM_CLASS_SCHEDULE_SHIFT = NetworkCommand.RetrieveScheduleById,
        IXM_CLASS_SHIFT_CHANGE = NetworkCommand.ShiftChanger,
        IXM_CLASS_SERVER_URL = (int)NetworkCommand.ServerURLSettings,
        IXM_CLASS_THERMAL_SETTING = (int)NetworkCommand.ThermalCamera,
        IXM_CLASS_THERMAL_CALIBRATION_SETTING = (int)NetworkCommand.ThermalCalibration,
        IXM_CLASS_CUSTOM_SERVER_FEEDBACK = (int)NetworkCommand.ExternalServerFeedbackSettings,
        IXM_CLASS_DIP_SETTING = (int)NetworkCommand.StoreDIPSettings,
        IXM_CLASS_SMARTSTOREQR_SETTING = (int)NetworkCommand.SmartStoreQRSetting,
        IXM_CLASS_CARDSETTING = (int)NetworkCommand.ReadCard
    }

    internal enum RequestOperations
    {
        IXM_WRITE = Data.ResponseType.Store,
        IXM_READ = Data.ResponseType.Retrieve,
        IXM_RESTORE = Data.ResponseType.Restore
    }

    /// <summary>
    /// Each name copies one NetworkCommand id. SEND_TEST_EMAIL and EMAILSETTINGS are separate ids,
    /// so a test mail request is its own command, not the settings command with another operation
    /// word.
    /// </summary>
    internal enum IXMCommandEnum : uint
    {
        EMAILSETTINGS = NetworkCommand.EmailNotification,
        SEND_TEST_EMAIL = NetworkCommand.TestEmailNotification,
        DO_SCHEDULE = NetworkCommand.RetrieveStoreDoorOpenSchedule,
        VIDEO = NetworkCommand.StoreRetrieveVideoSettings,
        IXMSYNERGIS = NetworkCommand.StoreSynergisSettings,
        USER_SYNCHRONIZATION = NetworkCommand.UserSyncSettings,
        THREAT_LEVEL = NetworkCommand.ThreatLevelSettings,
        THREAT_LEVEL_SCHEDULE = NetworkCommand.ThreatLevelSchedule,
        HOST_LICENSE = NetworkCommand.RetrieveMachineCodeForCredence
    }

    /// <summary>
    /// IXM_SET, IXM_GET and IXM_RESTORE equal OperationType.Store, Retrieve and RestoreDefaults in
    /// value. A cast through uint from one enum to the other therefore keeps the meaning, for
    /// example IXM_GET to OperationType.Retrieve.
    /// </summary>
    internal enum IXMActionEnum : uint
    {
        IXM_SET = Data.ResponseType.Store,
        IXM_GET = Data.ResponseType.Retrieve,
        IXM_RESTORE = Data.ResponseType.Restore
    }

    /// <summary>
    /// InputWiegand and OutputWiegand use the format upload ids while Wiegand uses UploadWiegand,
    /// so these are separate NetworkCommand members despite their overlapping names.
    /// </summary>
    internal enum CommandGroup : uint
    {
        InputWiegand = NetworkCommand.UploadInputWigandFormat,
        OutputWiegand = NetworkCommand.UploadOutputWigandFormat,
        WiegandPulseSetting = NetworkCommand.WiegandPulseSetting,
        InputWiegandConfiguration = NetworkCommand.StoreRetrieveMultipleWiegandList,
        WhiteLEDLight = NetworkCommand.WhiteLED,
        WebServer = NetworkCommand.WebURLSettings,
        Wiegand = NetworkCommand.UploadWiegand,
        WiegandCollection = NetworkCommand.RetrieveWiegandList,
        DeleteWiegand = NetworkCommand.DeleteWiegandFormat,
        VPNSetting = NetworkCommand.VPNProfileSettings,
        VPNStatus = NetworkCommand.RetrieveVPNConnectionStatus,
        VPNUserCertificateList = NetworkCommand.RetrieveListOfUserCertificate,
        VPNCACertificateList = NetworkCommand.RetrieveListOfCACertificate,
        VPNInstallCertificate = NetworkCommand.InstallVPNCertificate,
        VPNUninstallCertificate = NetworkCommand.UninstallVPNCertificate,
        VPNCertificateList = NetworkCommand.RetrieveListOfVPNCertificates
    }

    /// <summary>
    /// GET_ALL is RetrieveWithResponse, the same word as ORW_GetWithArrayOfVeriableLength and
    /// DATA_TYPE.RETRIEVE_RESPONSE; SET, GET and RESTORE are the plain words.
    /// </summary>
    internal enum DataPacketOperationType : uint
    {
        SET = Data.ResponseType.Store,
        GET = Data.ResponseType.Retrieve,
        RESTORE = Data.ResponseType.Restore,
        GET_ALL = Data.ResponseType.RetrieveWithResponse
    }

    /// <summary>
    /// Ids for smart card, DESFire, iClass, SEOS, QR and reader settings. The last member is a
    /// literal rather than a NetworkCommand id, so a change to NetworkCommand does not reach it.
    /// </summary>
    internal enum SmartCardCommand : uint
    {
        SmartCardSerialNumberRead = NetworkCommand.ReadSmartCardSerialNumber,
        SmartCardSerialNumberSet = NetworkCommand.SetSmartCardOrderType,
        SmartCardKeySet = NetworkCommand.SmartCardKey,
        CustomLayoutSet = NetworkCommand.SmartCardLayout,
        SmartCardWrite = NetworkCommand.WriteOnSmartCard,
        SmartCardSecure = NetworkCommand.SecureSmartCard,
        DESFireWrite = NetworkCommand.FormatDESFireSmartCard,
        DESFireSet = NetworkCommand.DESFireSmartCardSettings,
        SmartCardRead = NetworkCommand.ReadSmartCard,
        SmartCardSerialNumberRevoke = NetworkCommand.RevokeSmartCard,
        SmartCardSerialNumberRevokeCount = NetworkCommand.RevokeSmartCardCount,
        SmartCardCommandSet = NetworkCommand.SmartCardKeySettings,
        IClassSet = NetworkCommand.SmartCardIClassSettings,
        SmartCardPreferencessSet = NetworkCommand.SmartCardPreference,
        SmartCardPACSSet = NetworkCommand.SmartCardPACS,
        SEOSConfigSet = NetworkCommand.SEOSConfigSettings,
        SEOSCardLoadKeySet = NetworkCommand.SEOSCardLoadKey,
        SmartCardDisableSet = NetworkCommand.HIDDisabled,
        QRCardRead = NetworkCommand.ReadQRCard,
        ReaderConfigurationSet = NetworkCommand.ReaderConfigurationSNMP,
        SmartCardRFProtocolSet = NetworkCommand.ActiveRFProtocol,
        MifareDesfireCustomLayoutSet = NetworkCommand.MifareDesfireCustomLayout,
        HIDMobileAccessSet = NetworkCommand.HIDMobileAccess,
        MiFAREClassicCustomConfigurationSet = 0x03A5
    }

    /// <summary>
    /// Reboot_Forcefully and Strict_Reboot take the forceful and graceful reboot ids.
    /// Factory_Restore and Factory_Reset take RestoreFactoryDefaults and
    /// RestoreFactoryDefaultsAllData, so neither pair is interchangeable.
    /// </summary>
    internal enum CommnadTagID : uint
    {
        Model_Name = NetworkCommand.StoreRetrieveDeviceProductType,
        Reboot_Forcefully = NetworkCommand.DeviceRebootForcefully,
        Factory_Restore = NetworkCommand.RestoreFactoryDefaults,
        Security_Management = NetworkCommand.StoreRetrieveDeviceSecurityMode,
        Debug_Log = NetworkCommand.StoreRetrieveDeviceDebugLog,
        Strict_Reboot = NetworkCommand.DeviceRebootGracefully,
        VNC_Settings = NetworkCommand.EnableDisableVNCViewer,
        Max_Capacity_Setting = NetworkCommand.CustomizeTLogAndTemplateCapacity,
        Telnet_Settings = NetworkCommand.TelnetSettings,
        Received_Device_Info = NetworkCommand.RetrieveDeviceInfo,
        Device_Status = NetworkCommand.DeviceStatus,
        Memory_Status = NetworkCommand.DeviceBackupSettingStatus,
        Factory_Reset = NetworkCommand.RestoreFactoryDefaultsAllData,
        AppMenu_Status = NetworkCommand.ProtectAppMenu,
        Battery_Indication = NetworkCommand.GetDeviceBatteryInfo,
        App_List = NetworkCommand.DeviceAppList,
        Upgrade_Packet = NetworkCommand.DeviceUpgrade
    }

    /// <summary>
    /// DeviceProductType equals CommnadTagID.Model_Name, DeviceInfo equals Received_Device_Info,
    /// and HardwareTestingPerformCommand equals DataPacket.COMMAND_TYPE.HARDWARE_TEST. Tester and
    /// management requests for these therefore carry the same id.
    /// </summary>
    internal enum TestUtilityCommandCode : uint
    {
        DeviceProductInfo = NetworkCommand.DeviceProductInfo,
        DeviceProductType = NetworkCommand.StoreRetrieveDeviceProductType,
        SecureCode = NetworkCommand.SecureCode,
        DeviceInfo = NetworkCommand.RetrieveDeviceInfo,
        HardwareTestingPerformCommand = NetworkCommand.TestHardwareUtilityCommand,
        RecordedAudioFile = NetworkCommand.AudioRecord,
        SmartCardAPDUData = NetworkCommand.WriteSmartCardAPDUData,
        RetrieveRTCStatus = NetworkCommand.StoreRetrieveDateAndTime
    }

    /// <summary>
    /// RestoreDefaults carries the Restore word, the same number as IXM_RESTORE and every
    /// *RestoreDefaults member of IXMTLVCommands.
    /// </summary>
    internal enum OperationType : uint
    {
        Store = Data.ResponseType.Store,
        Retrieve = Data.ResponseType.Retrieve,
        RestoreDefaults = Data.ResponseType.Restore
    }

    internal enum SPCommandCode : uint
    {
        TimeAttendanceMode = NetworkCommand.RetrieveStoreTimeAndAttendance,
        SPInput = NetworkCommand.StoreRetrieveSPInput,
        SPOutput = NetworkCommand.StoreRetrieveSPOutput,
        SPIOMode = NetworkCommand.SPioModeSetting
    }

    /// <summary>
    /// Each of the four queries has a record id and a count id: GetAllRecords with
    /// GetAllRecordCount, GetUnReadRecords with GetUnReadRecordCount, GetReadRecords with
    /// GetReadRecordCount, and GetDateTimeWiseRecords with GetDateTimeWiseRecordCount.
    /// </summary>
    internal enum TransactionLogCommandCode : uint
    {
        GetAllRecords = NetworkCommand.RetrieveAllTransactionLog,
        GetUnReadRecords = NetworkCommand.RetrieveAllUnReadTransactionLog,
        GetReadRecords = NetworkCommand.RetrieveAllReadTransactionLog,
        GetDateTimeWiseRecords = NetworkCommand.RetrieveDatewiseTransactionLog,
        GetAllRecordCount = NetworkCommand.RetrieveAllTransactionLogCount,
        GetUnReadRecordCount = NetworkCommand.RetrieveAllUnReadTransactionLogCount,
        GetReadRecordCount = NetworkCommand.RetrieveReadTransactionLogCount,
        GetDateTimeWiseRecordCount = NetworkCommand.RetrieveDatewiseTransactionLogCount,
        MarkReadRecords = NetworkCommand.MarkReadTransactionLog,
        DeleteAllRecords = NetworkCommand.DeleteAllTransactionLog
    }

    /// <summary>
    /// Command ids of the enrollment, sensor, panel feedback, network security and prox card managers.
    /// Not the same as the operation flags of Data.ResponseType.
    /// </summary>
    internal enum ResponseType : uint
    {
        StartEnrollment = NetworkCommand.StartEnrollment,
        VerifyBiometricRecord = NetworkCommand.VerifyEnrollment,
        VerifyBiometricNoLogin = NetworkCommand.VerifyEnrollmentByID,
        User = NetworkCommand.UserRecord,
        StartEnrollmentUsingImage = NetworkCommand.EnrollmentThroughImage,
        NetworkSecurity = NetworkCommand.NetworkSecuritySettings,
        PanelFeedback = NetworkCommand.RetrieveStorePanelFeedbackConfiguration,
        MergeDeviceSensorSetting = NetworkCommand.MergeDeviceSensorSettings,
        SensorSettings = NetworkCommand.SensorTesting,
        SecugenSensorStatus = NetworkCommand.SecugenSensorSetting,
        ProximitySensorSetting = NetworkCommand.ProximitySensorSetting,
        CaptureThermalImage = NetworkCommand.ThermalImageCapture,
        ProxCard = NetworkCommand.ReadProxCard,
        CaptureFingerprint = 0x0137
    }

    /// <summary>
    /// Operation words that go with the command ids of <see cref="ResponseType"/>.
    /// </summary>
    internal enum CommandCode : uint
    {
        StoreNetworkSecurity = Data.ResponseType.Store,
        StorePanelFeedback = Data.ResponseType.Store,
        StoreSecugenSensorStatus = Data.ResponseType.Store,
        StoreProximitySensorSetting = Data.ResponseType.Store,
        StoreMergeDeviceSensorSetting = Data.ResponseType.Store,
        RetrieveNetworkSecurity = Data.ResponseType.Retrieve,
        RetrievePanelFeedback = Data.ResponseType.Retrieve,
        RetrieveSecugenSensorStatus = Data.ResponseType.Retrieve,
        RetrieveProximitySensorSetting = Data.ResponseType.Retrieve,
        RetrieveMergeDeviceSensorSetting = Data.ResponseType.Retrieve,
        RestoreNetworkSecurity = Data.ResponseType.Restore,
        RestorePanelFeedback = Data.ResponseType.Restore,
        RestoreSecugenSensorStatus = Data.ResponseType.Restore,
        RestoreProximitySensorSetting = Data.ResponseType.Restore,
        RestoreMergeDeviceSensorSetting = Data.ResponseType.Restore,
        RestoreSensorSettings = Data.ResponseType.Restore,
        StartEnrollment = Data.ResponseType.Store,
        StartEnrollmentUsingImage = Data.ResponseType.Store,
        VerifyBiometricRecord = Data.ResponseType.Retrieve,
        VerifyBiometricNoLogin = Data.ResponseType.Retrieve,
        DeleteBiometricRecords = Data.ResponseType.Restore,
        CaptureFingerprint = Data.ResponseType.Retrieve,
        CaptureThermalImage = Data.ResponseType.Retrieve,
        ReadProxCard = Data.ResponseType.Retrieve
    }
}

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Read is the Retrieve word under another name, so IXMActionEnum.IXM_GET cast through uint to
    /// Operation gives Operation.Read.
    /// </summary>
    internal enum Operation : uint
    {
        Store = Data.ResponseType.Store,
        Read = Data.ResponseType.Retrieve,
        Restore = Data.ResponseType.Restore
    }

    internal enum Command : uint
    {
        LED = NetworkCommand.LEDRetrieveAndStore,
        RetrieveHolidaySchedule = NetworkCommand.RetrieveStoreHolidaySchedule,
        RetrieveBiometricSchedule = NetworkCommand.RetrieveStoreBiometricSchedule,
        MUV = NetworkCommand.RetrieveStoreMultiUserVerification,
        JobcodeSettings = NetworkCommand.RetrieveStoreJobCode,
        DisplaySettings = NetworkCommand.DisplaySettings,
        DisplayUserInformationSettings = NetworkCommand.DisplayUserInformationSettings,
        Localization = NetworkCommand.RetrieveStoreLanguageKeyBoardSetting,
        RetrieveLanguageResources = NetworkCommand.RetrieveStoreLanguageResources,
        RetrieveLanguageResourceCount = NetworkCommand.RetrieveLanguageResourceCount,
        ScreenCast = NetworkCommand.ScreenCastCommand
    }

    /// <summary>
    /// The first three members repeat Operation. The *LastRecord members are the WithResponse
    /// words, equal in value to ORW_Set, ORW_GetWithArrayOfVeriableLength and DATA_TYPE.GROUP_DATA.
    /// </summary>
    internal enum ApplicationLayerCommnunicationControlByteCommand : uint
    {
        Store = Data.ResponseType.Store,
        Retrieve = Data.ResponseType.Retrieve,
        Restore = Data.ResponseType.Restore,
        StoreLastRecord = Data.ResponseType.StoreWithResponse,
        RetrieveLastRecord = Data.ResponseType.RetrieveWithResponse,
        DeleteLastRecord = Data.ResponseType.RestoreWithResponse
    }

    /// <summary>
    /// Image list kinds; same values as Data.ImageFileTypeEnum.
    /// </summary>
    internal enum ImageFileType : uint
    {
        /// <summary>
        /// The values are cast from Data.ImageFileTypeEnum, so casting a member back through uint
        /// to Data.ImageFileTypeEnum gives the member it came from.
        /// </summary>
        IMAGE_DEFAULT = (uint)Data.ImageFileTypeEnum.WallPaperAndTA,
        IMAGE_USER = (uint)Data.ImageFileTypeEnum.UserImageList,
        IMAGE_FACE_ENROLL = (uint)Data.ImageFileTypeEnum.FaceEnrollImageList
    }
}
