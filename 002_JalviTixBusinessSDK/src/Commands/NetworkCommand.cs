using System;
using System.Collections.Generic;
namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents a collection of the command (opcode) used to get response from device.
    /// </summary>
    internal static class NetworkCommand
    {
        /// <summary>
        /// The none
        /// </summary>
        public const UInt32 None = 0;

        #region Authentication
        /// <summary>
        /// The start enrollment
        /// </summary>
        public const UInt32 StartEnrollment = 0x0001;

        /// <summary>
        /// The verify enrollment
        /// </summary>
        public const UInt32 VerifyEnrollment = 0x0003;

        /// <summary>
        /// The verify enrollment by identifier
        /// </summary>
        public const UInt32 VerifyEnrollmentByID = 0x0004;

        /// <summary>
        /// The delete biometric record
        /// </summary>
        public const UInt32 DeleteBiometricRecord = 0x01F9;
        #endregion

        #region Device Configuration
        /// <summary>
        /// The ethernet network settings
        /// </summary>
        public const UInt32 EthernetNetworkSettings = 0x0065;

        /// <summary>
        /// The serial network settings
        /// </summary>
        public const UInt32 SerialNetworkSettings = 0x0066;

        /// <summary>
        /// The USB aux settings
        /// </summary>
        public const UInt32 USBAuxSettings = 0x0067;		//Store and Retrieve USBAux Settings
        #endregion

        #region SSL
        /// <summary>   
        /// The SSL authentication command
        /// </summary>
        public const UInt32 SslAuthenticationCommand = 0x007F;
        /// <summary>
        /// The SSL certificate retrieve list command
        /// </summary>
        public const UInt32 SslCertificateRetrieveListCommand = 0x0085;
        #endregion 

        #region User Data
        /// <summary>
        /// The verify user record
        /// </summary>
        public const UInt32 VerifyUserRecord = 0x0005;

        /// <summary>
        /// The identify user record
        /// </summary>
        public const UInt32 IdentifyUserRecord = 0x0006;

        /// <summary>
        /// The user record
        /// </summary>
        public const UInt32 UserRecord = 0x0007;

        /// <summary>
        /// The retrieve user record count
        /// </summary>
        public const UInt32 RetrieveUserRecordCount = 0x0008;

        /// <summary>
        /// The retrieve unsynced users
        /// </summary>
        public const UInt32 RetrieveUnsyncedUsers = 0x0009;

        /// <summary>
        /// The retrieve user records as per search
        /// </summary>
        public const UInt32 RetrieveUserRecordsAsPerSearch = 0x01FE;

        /// <summary>
        /// The retrieve user record count as per search
        /// </summary>
        public const UInt32 RetrieveUserRecordCountAsPerSearch = 0x01FF;
        #endregion
        
        #region Schedule
        /// <summary>
        /// The retrieve store access schedule
        /// </summary>
        public const UInt32 RetrieveStoreAccessSchedule = 0x0069;

        /// <summary>
        /// The retrieve store holiday schedule
        /// </summary>
        public const UInt32 RetrieveStoreHolidaySchedule = 0x006A;

        /// <summary>
        /// The retrieve store biometric schedule
        /// </summary>
        public const UInt32 RetrieveStoreBiometricSchedule = 0x006B;

        /// <summary>
        /// The device access rule
        /// </summary>
        public const UInt32 DeviceAccessRule = 0x006C;

        /// <summary>
        /// The retrieve store time and attendance
        /// </summary>
        public const UInt32 RetrieveStoreTimeAndAttendance = 0x006D;
        #endregion 

        #region WiFi
        /// <summary>
        /// The enable disable wi fi status
        /// </summary>
        public const UInt32 EnableDisableWiFiStatus = 0x0087;

        /// <summary>
        /// The retrieve scanned wi fi collection
        /// </summary>
        public const UInt32 RetrieveScannedWiFiCollection = 0x0088;

        /// <summary>
        /// The connect or disconnect wi fi connection
        /// </summary>
        public const UInt32 ConnectOrDisconnectWiFiConnection = 0x0089;

        /// <summary>
        /// The retrieve connected wi fi information
        /// </summary>
        public const UInt32 RetrieveConnectedWiFiInformation = 0x008A;
        #endregion 

        #region Pictures
        /// <summary>
        /// The retrieve list of image files
        /// </summary>
        public const UInt32 RetrieveListOfImageFiles = 0x008C;

        /// <summary>
        /// The display image
        /// </summary>
        public const UInt32 DisplayImage = 0x00CD;
        #endregion

        #region VOIP
        /// <summary>
        /// The VOIP setting
        /// </summary>
        public const UInt32 VOIPSetting = 0x008E;

        /// <summary>
        /// The VOIP contact
        /// </summary>
        public const UInt32 VOIPContact = 0x0091;
        #endregion

        #region bluetooth
        /// <summary>
        /// The bluetooth status
        /// </summary>
        public const UInt32 BluetoothStatus = 0x008F;

        /// <summary>
        /// The bluetooth scanning
        /// </summary>
        public const UInt32 BluetoothScanning = 0x0090;

        /// <summary>
        /// The pair unpair bluetooth
        /// </summary>
        public const UInt32 PairUnpairBluetooth = 0x009A;

        /// <summary>
        /// The bluetooth identification
        /// </summary>
        public const UInt32 BluetoothIdentification = 0x00DA;


        #endregion 

        #region Client Response
        /// <summary>
        /// The retrieve store multi user verification
        /// </summary>
        public const UInt32 RetrieveStoreMultiUserVerification = 0x008B;
        #endregion

        #region Terminal Customization
        /// <summary>
        /// The display settings
        /// </summary>
        public const UInt32 DisplaySettings = 0x0095;

        /// <summary>
        /// The customize t log and template capacity
        /// </summary>
        public const UInt32 CustomizeTLogAndTemplateCapacity = 0x0096;

        /// <summary>
        /// The secure code
        /// </summary>
        public const UInt32 SecureCode = 0x0097;			//Secure Code
        /// <summary>
        /// The email notification
        /// </summary>
        public const UInt32 EmailNotification = 0x0098;
        /// <summary>
        /// The test email notification
        /// </summary>
        public const UInt32 TestEmailNotification = 0x0099;							//Email Notification

        /// <summary>
        /// The display user information settings
        /// </summary>
        public const UInt32 DisplayUserInformationSettings = 0x009C;
        #endregion

        #region General Device Response
        /// <summary>
        /// The device product information
        /// </summary>
        public const UInt32 DeviceProductInfo = 0x0074;
        /// <summary>
        /// The store retrieve device serial no
        /// </summary>
        public const UInt32 StoreRetrieveDeviceSerialNo = 0x0075;
        /// <summary>
        /// The store retrieve device product type
        /// </summary>
        public const UInt32 StoreRetrieveDeviceProductType = 0x0076;

        /// <summary>
        /// The retrieve device information
        /// </summary>
        public const UInt32 RetrieveDeviceInfo = 0x00C9;
        /// <summary>
        /// The device status
        /// </summary>
        public const UInt32 DeviceStatus = 0x00CA;
        /// <summary>
        /// The device changed settings
        /// </summary>
        public const UInt32 DeviceChangedSettings = 0x00CB;
        #endregion

        #region Device Management
        /// <summary>
        /// The device date and time
        /// </summary>
        public const UInt32 DeviceDateAndTime = 0x007E;

        /// <summary>
        /// The store retrieve device security mode
        /// </summary>
        public const UInt32 StoreRetrieveDeviceSecurityMode = 0x0080;
        /// <summary>
        /// The store retrieve device debug log
        /// </summary>
        public const UInt32 StoreRetrieveDeviceDebugLog = 0x0081;
        /// <summary>
        /// The device upgrade
        /// </summary>
        public const UInt32 DeviceUpgrade = 0x0259;
        /// <summary>
        /// The device reboot gracefully
        /// </summary>
        public const UInt32 DeviceRebootGracefully = 0x0083;
        /// <summary>
        /// The device reboot forcefully
        /// </summary>
        public const UInt32 DeviceRebootForcefully = 0x0079;

        /// <summary>
        /// The restore factory defaults
        /// </summary>
        public const UInt32 RestoreFactoryDefaults = 0x007A;
        /// <summary>
        /// The restore factory defaults all data
        /// </summary>
        public const UInt32 RestoreFactoryDefaultsAllData = 0x00D3;

        /// <summary>
        /// The enable disable vnc viewer
        /// </summary>
        public const UInt32 EnableDisableVNCViewer = 0x0086;

        /// <summary>
        /// The device backup setting status
        /// </summary>
        public const UInt32 DeviceBackupSettingStatus = 0x00CF;

        #endregion

        #region Settings
        /// <summary>
        /// The sensor testing
        /// </summary>
        public const UInt32 SensorTesting = 0x012D;				//Retrieve and Store the Sensor
        /// <summary>
        /// The restore sensor settings
        /// </summary>
        public const UInt32 RestoreSensorSettings = 0x012E;
        /// <summary>
        /// The secugen sensor setting
        /// </summary>
        public const UInt32 SecugenSensorSetting = 0x012F;				//Retrieve and Store the Secugen Sensor
        /// <summary>
        /// The proximity sensor setting
        /// </summary>
        public const UInt32 ProximitySensorSetting = 0x0130;				//Retrieve and Store the Proximity Sensor
        /// <summary>
        /// The retrieve automatic on identification mode status
        /// </summary>
        public const UInt32 RetrieveAutoOnIdentificationModeStatus = 0x0131;				//Retrieve
        /// <summary>
        /// The enable spoof detection and store threshold
        /// </summary>
        public const UInt32 EnableSpoofDetectionAndStoreThreshold = 0x0132;				//Retrieve and Store the Spoof Enable and the Threshold value
        /// <summary>
        /// The test hardware utility command
        /// </summary>
        public const UInt32 TestHardwareUtilityCommand = 0x0133;              //IXM Record Localization and Enrollment
        /// <summary>
        /// The take picture
        /// </summary>
        public const UInt32 TakePicture = 0x0137;
        /// <summary>
        /// These three opcodes sit in the same 0x013x block as the sensor and camera commands
        /// above, between TakePicture (0x0137) and SPioModeSetting (0x013F). Their values must stay
        /// distinct from any other opcode that the same dispatcher compares against.
        /// </summary>
        public const UInt32 IRLED = 0x013D;
        public const UInt32 TakePictureIR = 0x013E;
        public const UInt32 SPioModeSetting = 0x013F;
        #endregion

        #region Anti-Passback Command
        /// <summary>
        /// The anti passback command
        /// </summary>
        public const UInt32 AntiPassbackCommand = 0x00A1;         //Store and Retrieve AntiPassback
        /// <summary>
        /// The anti passback forgiveness
        /// </summary>
        public const UInt32 AntiPassbackForgiveness = 0x00A2;     //Store and Retrieve AntiPassback Forgiveness
        /// <summary>
        /// The network security settings
        /// </summary>
        public const UInt32 NetworkSecuritySettings = 0x00A3;			//Store and Retrieve Network Security Settings
        #endregion

        #region Sensor 
        /// <summary>
        /// The get device battery information
        /// </summary>
        public const UInt32 GetDeviceBatteryInfo = 0x0134;
        #endregion

        #region Transaction Log
        /// <summary>
        /// The retrieve all transaction log
        /// </summary>
        public const UInt32 RetrieveAllTransactionLog = 0x0191;
        /// <summary>
        /// The retrieve all un read transaction log
        /// </summary>
        public const UInt32 RetrieveAllUnReadTransactionLog = 0x0192;
        /// <summary>
        /// The retrieve all read transaction log
        /// </summary>
        public const UInt32 RetrieveAllReadTransactionLog = 0x0193;
        /// <summary>
        /// The retrieve datewise transaction log
        /// </summary>
        public const UInt32 RetrieveDatewiseTransactionLog = 0x0194;
        /// <summary>
        /// The retrieve all transaction log count
        /// </summary>
        public const UInt32 RetrieveAllTransactionLogCount = 0x0195;
        /// <summary>
        /// The retrieve all un read transaction log count
        /// </summary>
        public const UInt32 RetrieveAllUnReadTransactionLogCount = 0x0196;
        /// <summary>
        /// The retrieve read transaction log count
        /// </summary>
        public const UInt32 RetrieveReadTransactionLogCount = 0x0197;
        /// <summary>
        /// The retrieve datewise transaction log count
        /// </summary>
        public const UInt32 RetrieveDatewiseTransactionLogCount = 0x0198;
        /// <summary>
        /// The mark read transaction log
        /// </summary>
        public const UInt32 MarkReadTransactionLog = 0x0199;

        /// <summary>
        /// The mark online transaction log
        /// </summary>
        public const UInt32 MarkOnlineTransactionLog = 0x019A;
        /// <summary>
        /// The delete all transaction log
        /// </summary>
        public const UInt32 DeleteAllTransactionLog = 0x019D;
        /// <summary>
        /// The enable disable system notification
        /// </summary>
        public const UInt32 EnableDisableSystemNotification = 0x007D;
        #endregion

        #region Wiegand Command
        /// <summary>
        /// The upload wiegand
        /// </summary>
        public const UInt32 UploadWiegand = 0x02BD;		//Store Wiegand  IXMC Command
        /// <summary>
        /// The retrieve wiegand list
        /// </summary>
        public const UInt32 RetrieveWiegandList = 0x02BE;		//Retrieve Wiegand List
        /// <summary>
        /// The upload input wigand format
        /// </summary>
        public const UInt32 UploadInputWigandFormat = 0x007B;
        /// <summary>
        /// The store retrieve multiple wiegand list
        /// </summary>
        public const UInt32 StoreRetrieveMultipleWiegandList = 0x00A5;
        /// <summary>
        /// The upload output wigand format
        /// </summary>
        public const UInt32 UploadOutputWigandFormat = 0x007C;		//Upload Output Wigand Format - [IXMC Command]
        /// <summary>
        /// The delete wiegand format
        /// </summary>
        public const UInt32 DeleteWiegandFormat = 0x02C0;		//Delete Wiegand List - [IXMC Command]
        /// <summary>
        /// The wiegand pulse setting
        /// </summary>
        public const UInt32 WiegandPulseSetting = 0x0082;
        /// <summary>
        /// The led retrieve and store
        /// </summary>
        public const UInt32 LEDRetrieveAndStore = 0x0068;
        #endregion

        #region Audio Command
        /// <summary>
        /// The start audio
        /// </summary>
        public const UInt32 StartAudio = 0x0321;		//Start Audio
        /// <summary>
        /// The stop audio
        /// </summary>
        public const UInt32 StopAudio = 0x0322;		//Stop Audio
        /// <summary>
        /// The retrieve store audio events
        /// </summary>
        public const UInt32 RetrieveStoreAudioEvents = 0x006E;
        /// <summary>
        /// The retrieve store buzzer
        /// </summary>
        public const UInt32 RetrieveStoreBuzzer = 0x006F;
        /// <summary>
        /// The audio record
        /// </summary>
        public const UInt32 AudioRecord = 0x0324;
        /// <summary>
        /// The retrieve audio files
        /// </summary>
        public const UInt32 RetrieveAudioFiles = 0x0323;
        #endregion

        #region Door Access Command
        /// <summary>
        /// The door access configuration
        /// </summary>
        public const UInt32 DoorAccessConfiguration = 0x0073;
        /// <summary>
        /// The set clear and re enable fire alarm mode
        /// </summary>
        public const UInt32 SetClearAndReEnableFireAlarmMode = 0x0131;
        /// <summary>
        /// The retrieve store door open schedule
        /// </summary>
        public const UInt32 RetrieveStoreDoorOpenSchedule = 0x009B;
        /// <summary>
        /// The door strike power supply
        /// </summary>
        public const UInt32 DoorStrikePowerSupply = 0x00A7;
        /// <summary>
        /// The antishock settings
        /// </summary>
        public const UInt32 AntishockSettings = 0x0132;
        #endregion 

        #region ProxCard   
        /// <summary>
        /// The store prox card mode
        /// </summary>
        public const UInt32 StoreProxCardMode = 0x007D;
        /// <summary>
        /// The read prox card
        /// </summary>
        public const UInt32 ReadProxCard = 0x02BF;
        #endregion

        #region SmartCard
        /// <summary>
        /// The read card
        /// </summary>
        public const UInt32 ReadCard = 0x03A0;
        /// <summary>
        /// The read smart card serial number
        /// </summary>
        public const UInt32 ReadSmartCardSerialNumber = 0x0385;
        /// <summary>
        /// The set smart card order type
        /// </summary>
        public const UInt32 SetSmartCardOrderType = 0x0386;
        /// <summary>
        /// The smart card layout
        /// </summary>
        public const UInt32 SmartCardLayout = 0x0388;
        /// <summary>
        /// The mifare desfire custom layout
        /// </summary>
        public const UInt32 MifareDesfireCustomLayout = 0x03A3;
        /// <summary>
        /// The smart card key
        /// </summary>
        public const UInt32 SmartCardKey = 0x0387;
        /// <summary>
        /// The write on smart card
        /// </summary>
        public const UInt32 WriteOnSmartCard = 0x0389;

        /// <summary>
        /// The secure smart card
        /// </summary>
        public const UInt32 SecureSmartCard = 0x038A;
        /// <summary>
        /// The format DESF ire smart card
        /// </summary>
        public const UInt32 FormatDESFireSmartCard = 0x038B;
        /// <summary>
        /// The DESF ire smart card settings
        /// </summary>
        public const UInt32 DESFireSmartCardSettings = 0x038C;
        /// <summary>
        /// The read smart card
        /// </summary>
        public const UInt32 ReadSmartCard = 0x038D;

        /// <summary>
        /// The revoke smart card
        /// </summary>
        public const UInt32 RevokeSmartCard = 0x038E;
        /// <summary>
        /// The revoke smart card count
        /// </summary>
        public const UInt32 RevokeSmartCardCount = 0x038F;
        /// <summary>
        /// The smart card key settings
        /// </summary>
        public const UInt32 SmartCardKeySettings = 0x0390;
        /// <summary>
        /// The smart card i class settings
        /// </summary>
        public const UInt32 SmartCardIClassSettings = 0x0391;
        /// <summary>
        /// The write smart card apdu data
        /// </summary>
        public const UInt32 WriteSmartCardAPDUData = 0x0392;
        /// <summary>
        /// The smart card preference
        /// </summary>
        public const UInt32 SmartCardPreference = 0x0394;
        /// <summary>
        /// The smart card pacs
        /// </summary>
        public const UInt32 SmartCardPACS = 0x0395;
        /// <summary>
        /// The seos configuration settings
        /// </summary>
        public const UInt32 SEOSConfigSettings = 0x0399;
        /// <summary>
        /// The seos card load key
        /// </summary>
        public const UInt32 SEOSCardLoadKey = 0x039A;
        /// <summary>
        /// The hid disabled
        /// </summary>
        public const UInt32 HIDDisabled = 0x039B;

        /// <summary>
        /// The active RF protocol
        /// </summary>
        public const UInt32 ActiveRFProtocol = 0x03A2;
        /// <summary>
        /// The hid mobile access
        /// </summary>
        public const UInt32 HIDMobileAccess = 0x03A4;
        /// <summary>
        /// The reader configuration SNMP
        /// </summary>
        public const UInt32 ReaderConfigurationSNMP = 0x03A1;
        #endregion

        #region Qr Code
        /// <summary>
        /// The read qr card
        /// </summary>
        public const UInt32 ReadQRCard = 0x039D;
        #endregion

        #region StoreRetrieve
        /// <summary>
        /// The store retrieve file
        /// </summary>
        public const UInt32 StoreRetrieveFile = 0x0078;
        /// <summary>
        /// The store retrieve date and time
        /// </summary>
        public const UInt32 StoreRetrieveDateAndTime = 0x007E;
        /// <summary>
        /// The store retrieve sp input
        /// </summary>
        public const UInt32 StoreRetrieveSPInput = 0x0070;
        
        #endregion

        #region Gainspan
        /// <summary>
        /// The store retrieve sp output
        /// </summary>
        public const UInt32 StoreRetrieveSPOutput = 0x0071;
        #endregion

        #region Device Notification
        /// <summary>
        /// The user notification
        /// </summary>
        public const UInt32 UserNotification = 0x01FA;
        /// <summary>
        /// The device notification
        /// </summary>
        public const UInt32 DeviceNotification = 0x01FB;
        #endregion

        #region Group
        /// <summary>The group</summary>
        public const UInt32 Group = 0x000A;

        /// <summary>The fetch group total</summary>
        public const UInt32 FetchGroupTotal = 0x000B;

        /// <summary>The delete all groups</summary>
        public const UInt32 DeleteAllGroups = 0x000C;

        /// <summary>The delete user using user group</summary>
        public const UInt32 DeleteUserUsingUserGroup = 0x0013;
        #endregion

        /// <summary>The enable disable match on server</summary>
        public const UInt32 EnableDisableMatchOnServer = 0x008D;

        #region VPN command
        /// <summary>The vpn profile settings</summary>
        public const UInt32 VPNProfileSettings = 0x03E9;

        /// <summary>The retrieve vpn connection status</summary>
        public const UInt32 RetrieveVPNConnectionStatus = 0x03EA;

        /// <summary>The retrieve list of user certificate</summary>
        public const UInt32 RetrieveListOfUserCertificate = 0x03EB;

        /// <summary>The retrieve list of ca certificate</summary>
        public const UInt32 RetrieveListOfCACertificate = 0x03EC;

        /// <summary>The install VPN certificate</summary>
        public const UInt32 InstallVPNCertificate = 0x03ED;

        /// <summary>The uninstall VPN certificate</summary>
        public const UInt32 UninstallVPNCertificate = 0x03EE;

        /// <summary>The retrieve list of VPN certificates</summary>
        public const UInt32 RetrieveListOfVPNCertificates = 0x03EF;
        #endregion

        #region Store Retrieve Scoket Message

        /// <summary>The retrieve store job code</summary>
        public const UInt32 RetrieveStoreJobCode = 0x0092;

        /// <summary>The retrieve store language key board setting</summary>
        public const UInt32 RetrieveStoreLanguageKeyBoardSetting = 0x009E;

        /// <summary>The retrieve language resource count</summary>
        public const UInt32 RetrieveLanguageResourceCount = 0x00A0;

        /// <summary>The retrieve store language resources</summary>
        public const UInt32 RetrieveStoreLanguageResources = 0x009F;

        /// <summary>The retrieve store panel feedback configuration</summary>
        public const UInt32 RetrieveStorePanelFeedbackConfiguration = 0x00A4;

        /// <summary>The get beagle IP by serial for IXM tester</summary>
        public const UInt32 GetBeagleIPBySerialForIXMTester = 0x00D2;

        #endregion

        #region new X10 tags

        /// <summary>The store retrieve camera</summary>
        public const UInt32 StoreRetrieveCamera = 0x00A8;

        /// <summary>The store retrieve video settings</summary>
        public const UInt32 StoreRetrieveVideoSettings = 0x00AB;

        /// <summary>The white led</summary>
        public const UInt32 WhiteLED = 0x00A9;

        /// <summary>The camera reset</summary>
        public const UInt32 CameraReset = 0x00AE;

        /// <summary>The ambient sensor</summary>
        public const UInt32 AmbientSensor = 0x00AC;

        /// <summary>The web cloud settings</summary>
        public const UInt32 WebCloudSettings = 0x00AA;

        /// <summary>The shift schedule</summary>
        public const int ShiftSchedule = 0x00BB;

        /// <summary>The shift settings</summary>
        public const int ShiftSettings = 0x00BC;

        /// <summary>
        /// To Retrieve Schedule Respective ID
        /// </summary>
        public const int RetrieveScheduleById = 0x00BD;

        /// <summary>
        /// The shift changer
        /// </summary>
        public const int ShiftChanger = 0x00BF;



        #endregion

        #region New Tag for Credence Validation

        /// <summary>The retrieve machine code for credence</summary>
        public const UInt32 RetrieveMachineCodeForCredence = 0x0204;

        #endregion

        #region Server Url Setting
        /// <summary>
        /// The server URL settings
        /// </summary>
        public const UInt32 ServerURLSettings = 0x00C0;
        #endregion


        #region Store Site 
        /// <summary>
        /// The store site  settings
        /// </summary>
        public const UInt32 StoreSite = 0x00C1;
        #endregion


        #region Capture Image
        /// <summary>
        /// The capture image
        /// </summary>
        public const UInt32 CaptureImage = 0x00B6;
        #endregion

        #region Synergis Settings
        /// <summary>
        /// The store synergis settings
        /// </summary>
        public const UInt32 StoreSynergisSettings = 0x00B7;
        #endregion

        #region GSM 

        #region Fetch
        /// <summary>
        /// The get GSM cellular data status
        /// </summary>
        public const UInt32 GetGsmCellularDataStatus = 0x00B0;

        /// <summary>
        /// The get GSM cellular sim status
        /// </summary>
        public const UInt32 GetGsmCellularSimStatus = 0x00B1;

        /// <summary>
        /// The get GSM cellular mobile APN settings
        /// </summary>
        public const UInt32 GetGsmCellularMobileAPNSettings = 0x00B2;

        /// <summary>
        /// The get GSM cellular setting information
        /// </summary>
        public const UInt32 GetGsmCellularSettingInfo = 0x00B4;
        #endregion
        #endregion

        #region User Sync Data Setting
        /// <summary>
        /// The user synchronize settings
        /// </summary>
        public const UInt32 UserSyncSettings = 0x00B8;
        #endregion


        #region Telnet
        /// <summary>
        /// The telnet settings
        /// </summary>
        public const UInt32 TelnetSettings = 0x00B9;
        #endregion


        #region New tag for X10.1

        /// <summary>
        /// The merge device sensor settings
        /// </summary>
        public const UInt32 MergeDeviceSensorSettings = 0x00A6;
        #endregion

        #region IXM DTMF

        /// <summary>
        /// The dtmf settings
        /// </summary>
        public const UInt32 DTMFSettings = 0x00BA;

        #endregion

        #region Wiegand Module
        /// <summary>
        /// The generate clear fire alarm
        /// </summary>
        public const UInt32 GenerateClearFireAlarm = 0x0138;
        /// <summary>
        /// The external wiegand reader
        /// </summary>
        public const UInt32 ExternalWiegandReader = 0x02C1;
        #endregion

        #region OSDP Server
        /// <summary>
        /// The os device protocol settings
        /// </summary>
        public const UInt32 OSDPSettings = 0x00C3;
        #endregion

        #region Web URL setting
        /// <summary>The web URL settings</summary>
        public const UInt32 WebURLSettings = 0x00D4;

        #endregion 

        #region Protect App Menu
        /// <summary>The protect app menu</summary>
        public const UInt32 ProtectAppMenu = 0x00D6;
        #endregion

        #region Client Enrollment
        /// <summary>The enrollment through image</summary>
        public const UInt32 EnrollmentThroughImage = 0x0012;

        #endregion 


        #region Validate license
        /// <summary>
        /// The validate roc license
        /// </summary>
        public const UInt32 ValidateROCLicense = 0x0208;
        #endregion


        #region X12  Command Tag List

        /// <summary>
        /// The thermal camera
        /// </summary>
        public const UInt32 ThermalCamera = 0x00DB;

        /// <summary>
        /// The thermal image capture
        /// </summary>
        public const UInt32 ThermalImageCapture = 0x013C;

        /// <summary>
        /// The screen cast command
        /// </summary>
        public const UInt32 ScreenCastCommand = 0x0209;

        /// <summary>
        /// The thermal calibration
        /// </summary>
        public const UInt32 ThermalCalibration = 0x00DC;


        /// <summary>
        /// The mask authentication
        /// </summary>
        public const UInt32 MaskAuthentication = 0x00DE;

        /// <summary>
        /// The barcode authentication
        /// </summary>
        public const UInt32 BarcodeAuthentication = 0x00DF;

        /// <summary>
        /// The external server feedback settings
        /// </summary>
        public const UInt32 ExternalServerFeedbackSettings = 0x00E0;

        /// <summary>
        /// This is declared as int, unlike most opcodes here, which are UInt32. Because it is a
        /// non-negative constant, it still converts implicitly to UInt32 where a UInt32 opcode is
        /// expected.
        /// </summary>
        public const int ExternalUSBSettings = 0x013A;

        /// <summary>
        /// This is an int like ExternalUSBSettings. Its value sits in the 0x020x block next to
        /// ScreenCastCommand (0x0209), not next to the other X12 values in the 0x00Dx range.
        /// </summary>
        public const int Touch2Calibration = 0x020A;
        #endregion

        #region Vitals
        /// <summary>
        /// The vital sign authentication
        /// </summary>
        public const int VitalSignAuthentication = 0x00E1;
        /// <summary>
        /// The vital sign license
        /// </summary>
        public const int VitalSignLicense = 0x00E2;
        #endregion

        #region Attestation
        /// <summary>
        /// The attestation setting
        /// </summary>
        public const int AttestationSetting = 0x00E3;
        #endregion

        #region Device Interface
        /// <summary>
        /// The store dip settings
        /// </summary>
        public const UInt32 StoreDIPSettings = 0x00E4;
        #endregion 

        #region Voicecommand

        /// <summary>
        /// The opcode continues the 0x00E0 to 0x00E6 run used by the external-feedback, vitals,
        /// attestation, DIP and Ethernet-speed commands, so a new command in this run must take an
        /// unused value.
        /// </summary>
        public const UInt32 VoiceCommand = 0x00E5;

        #endregion 

        #region Ethernet Speed

        /// <summary>
        /// EthernetSpeedPropertyTag has a single field (tag 1), which carries the payload for this
        /// opcode.
        /// </summary>
        public const UInt32 EthernetSpeed = 0x00E6;
        #endregion

        #region LogNotification

        /// <summary>
        /// Its fields are the tags in DeviceLogNotificationPropertyTag: status, timeout and logging
        /// URL.
        /// </summary>
        public const UInt32 EnableDisableDeviceLogNotification = 0x00E9;
        #endregion

        #region Threatlevel
        /// <summary>
        /// The thread level settings
        /// </summary>
        public const UInt32 ThreatLevelSettings = 0x00C4;
        /// <summary>
        /// The thread level schedule
        /// </summary>
        public const UInt32 ThreatLevelSchedule = 0x00C5; 
        #endregion

        #region IXMC Server

        /// <summary>
        /// The value 0x00D5 lies between WebURLSettings (0x00D4) and ProtectAppMenu (0x00D6), even
        /// though this constant is declared in a separate region.
        /// </summary>
        public const UInt32 EnableDisableDeviceSecureCommunication = 0x00D5;
        #endregion

        #region Smart Store

        /// <summary>
        /// 0x03A6 falls in the 0x03Ax smart-card block, after HIDMobileAccess (0x03A4), even though
        /// this constant is grouped under Smart Store.
        /// </summary>
        public const UInt32 TCSCustomization = 0x03A6;
        /// <summary>
        /// 0x020E is in the same 0x020x block as ScreenCastCommand and Touch2Calibration.
        /// </summary>
        public const UInt32 SmartStoreQRSetting = 0x020E;


        #region Message Mapper

        /// <summary>
        /// Its value is close to the 0x00E5 to 0x00E9 run. 0x00EB is still free only because
        /// nothing else in this class uses it.
        /// </summary>
        public const UInt32 MessageMapperConfiguration = 0x00EB;
        /// <summary>
        /// The fields of the app-list reply are the tags in DeviceAppListPropertyTag, which start
        /// at 9, not 1.
        /// </summary>
        public const UInt32 DeviceAppList = 0x0201;
        #endregion
        #endregion

    }
}
