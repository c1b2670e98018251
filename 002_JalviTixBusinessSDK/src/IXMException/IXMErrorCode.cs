/*
 * Gives names to integer result codes with explicit values, so a numeric code can be cast to
 * IXMErrorCode and compared or printed by name. Most members are negative, a few are small
 * positive numbers, and no two members share a value, so mapping a value back to its name is
 * unambiguous. Members are not in numeric order and the numbering has gaps, so a new entry must be
 * checked against the whole list for clashes, not only against its neighbours.
 */
namespace JalviTix.Business.SDK.IXMException
{
 /// <summary>
 /// The underlying type is int by default, so casting an int with no member, such as -1005, still
 /// yields an IXMErrorCode; its ToString is just "-1005" and Enum.IsDefined returns false for it.
 /// </summary>
 public enum IXMErrorCode
 {
  /// <summary>
  /// This is one of the few positive values, so code that treats only negative numbers as errors
  /// would not see this member as one.
  /// </summary>
  CrcDataVerificationError = 32,
  InvalidMessageError = -1001,
  WrongMessageError = -1002,
  RespCreateError = -1003,
  DataExpectedError = -1004,
  DataInvalidInputError = -1006,
  InvalidFieldValueError = -1009,
  InvalidFieldLengthError = -1010,
  InvalidRequestTypeError = -1011,
  DuplicateWiegandNameError = -1019,
  BiometricDataExceedError = -1020,
  MaxDefaultContactForVOIP = -1021,
  DuplicateForVOIPID = -1022,
  DuplicateJobCodeID = -1023,
  PanelTimeout = -1030,
  /// <summary>
  /// This sits among the -10xx language entries but carries -2024. It is distinct from
  /// DuplicateLanguageID at -1024, so the two compare unequal.
  /// </summary>
  DatabaseLangNotExist = -2024,
  LanguageNotSupported = -1025,
  DuplicateLanguageID = -1024,
  DeviceCurrentLanguage = -4038,
  AntiPassbackEnabled = -4039,
  AntiPassbackFailed = -1026,
  MaxValueReached = -1027,
  DuplicateValue = -1028,
  DeviceDatabaseReadError = -2001,
  DeviceDatabaseMaxUserReachedError = -2010,
  DeviceDatabaseUserIdError = -2012,
  AlgoSaveTemplateError = -2015,
  InvalidUserRecordId = -2020,
  UserNotFound = -2021,
  MaxTransactionLogReachedError = -2022,
  SensorUnknownError = -3001,
  SensorOpenFailedError = -3002,
  SensorTimeoutError = -3003,
  DeviceBusyError = -4001,
  DeviceFailToOpenError = -4003,
  DeviceReadError = -4007,
  DeviceNoDataToWriteError = -4009,
  DeviceInvalidFileIdError = -4014,
  DeviceInvalidFilePacketIdError = -4015,
  DeviceInvalidPacketSizeError = -4016,
  DeviceInvalidFileNameError = -4017,
  DeviceInvalidFileTypeError = -4018,
  DeviceInvalidCurrentPacketIdError = -4019,
  DeviceInvalidFileLengthError = -4023,
  FailToRemoveFile = -4024,
  MaximumAudioFileLimitReached = -4026,
  AudioRecordingFailed = -4027,
  HardwareTestOperationFailed = -4028,
  IXM_ERR_MSG_WIEGAND_IN_USE = -1029,
  EmailAuthenticationFailed = -4029,
  InvalidSMTPHost = -4030,
  InvalidEmailAddress = -4031,
  FailedToSendEmail = -4032,
  /// <summary>
  /// This is listed among -40xx entries yet valued -1018, so a member's position in the list says
  /// nothing about its number.
  /// </summary>
  OnFireAlarmDOSCannotApplyError = -1018,
  DOSAlreadyScheduled = -4034,
  UnableToApplySerialSetting = -4037,
  DeviceInVerificationMode = -4036,
  UserVerifyFailError = -5001,
  UserIdentifyFailError = -5002,
  UserEnrollmentFail = -5003,
  GroupNotDelete = -5004,
  GroupContainsUsers = -5005,            
  GroupDuplicateName = -5006,
  GroupRetrieveInvalidRequest = -5007,
  GroupInvalidForUser = -5008,
  GroupMaxLimit = -5009,
  DuplicateUserID = -5010,
  IxmUserDeniedBYPanel = -5011,
  IdentifyUserDeleteError = -6002,
  FeatureNotSupportedError = -7001,
  FirmwareUpgradeInvalidPackageError = -7002,
  FirmwareUpgradeFailedError = -7003,
  VerificationNotSupported = -7004,
  WiegandMaxLengthError = -1016,
  USBPlugErrorInDevice = -4035,
  InvalidBackupPackageError = -7005,
  DeviceRestoreFailed = -7006,
  DeviceBackupFailed = -7007,
  DeviceDowngrade = -7008,
  InvalidIPAddressError = -8001,
  InvalidGatewayError = -8002,
  InvalidNetmaskError = -8003,
  InvalidDNS1Error = -8004,
  InvalidDNS2Error = -8005,
  InvalidServerPortError = -8006,
  InvalidNetworkError = -8008,
  BusyServerPortError = -8009,
  InvalidIpMode = -8011,
  SslCerfificateFileNotExitError = -9001,
  UnableToSslCertificateFileError = -9002,
  InvalidSslCertificateFilePKCSFormat = -9003,
  SslCertificateFileParseError = -9004,
  SslCertificateFilePartialDataError = -9005,
  SslCertificateAlredyInUse = -9006,

  /// <summary>
  /// Five-digit codes start here, and -10001 down to -11008 still fit easily within int.
  /// </summary>
  CardNotFoundError = -10001,
  ErrorInApplicationID = -10002,
  SmartCardAuthenticationError = -10003,
  FailToWriteSmartCard = -10004,
  FailToReadSmartCard = -10005,
  FailToCreateSmartCard = -10006,
  ErrorInFileID = -10007,
  SmartCardWriteMaxLengthReached = -10008,
  SmartCardRevoked = -10010,
  FailedToFormatSmartCard = -10012,
  InvalidCardFound = -10016,
  SmartCardResetError = -10017,
  InvalidSmartCardLayout = -10018,
  WiFiSetupFail = -8012,
  WiFiConnectFail = -8013,
  BluetoothFail = -8014,
  VOIPFail = -8015,
  VoIPCallRunning = -4033,
  VPNFailToRetrieve = -11001,
  VPNInvalidProfileSetting = -11002,
  VPNCertificateInstallFail = -11003,
  VPNCertificateUninstallFail = -11004,
  VPNCertificateInUse = -11005,
  VPNCertificateFolderNotExist = -11006,
  VPNCertificateNotSupportedError = -11007,
  InvalidVPNCertificateOrPassword = -11008,

  FaceNotDetected = -5013,
  SpoofFace = -5014,
  FaceNotInRange = -5015,
  CameraCaptureTimeOut = -3004,
  LicenseRequiredForCredence = -1031,
  LicenseInvalidForCredence = -1032,
  UserBioCapacityFull = -5016,
  DeleteShiftSchedule = -1033,
  DenyOnWeekOffHoliday = -1034,
  UserNotInShift = -1035,
  OSDPSettingsSavedError = -4040,
  /// <summary>
  /// The value -9999 lies outside the -9001 to -9006 run listed earlier.
  /// </summary>
  SerialConnectionOpenError = -9999,
  HighTemperature = -5017,
  InvalidAuthMode = -1037,

  MaskNotDetected = -5018,
  AccessDeniedByExternalServer = -5019,
  VitalSignsNotInRange = -5020,
  InvalidQRCode = -5021,
  QRCodeExpired = -5022,
  InvalidDeclaration = -5023,
  VitalTimeout = -3005,
  AttestationTimeout = -3006,

  InvalidAttestation = -5025,
  QRCardNotFound = -10021,
  /// <summary>
  /// The values 72, 73, 98 and 99 are positive and far apart, so a switch over these states must
  /// list each one, since no single range covers them.
  /// </summary>
  InactiveCard = 72,
  ExpiredCard = 73,
  LostCard = 98,
  StolenCard = 99,
  DIPResponseTimeOut = -5026,

  /// <summary>
  /// This positive run goes from 101 to 108 and resumes at 110, which leaves 100 and 109 with no
  /// name.
  /// </summary>
  QRCardNotActive = 101,
  QRCardLost = 102,
  QRCardStolen =  103,
  DigitalCardNotActive = 104,
  DigitalCardLost = 105,
  DigitalCardStolen = 106,

  QRCardExpired = 107,
  DigitalCardExpired = 108,

  SPIOAndThreatLevelNotWorkTogether = -4041,
  /// <summary>
  /// This is the last member and has no trailing comma, so add one before appending another member.
  /// </summary>
  JobCodeNotSelected = 110

 }
}
