
/*
 * Turns a numeric status code returned by the device into an IXMSDKException with a readable
 * message, or into null when the code means no error. The single static method casts the raw int
 * to the IXMErrorCode enum and matches it against a switch of named codes. Each match builds a
 * fresh exception whose Message is a fixed English sentence and whose ErrorCode is the untouched
 * input int. Codes with no matching case fall to a default branch that returns a generic exception
 * for any nonzero value. The method never throws the exception itself, so callers decide whether
 * to throw, log or inspect it, and must check for null first.
 */
namespace JalviTix.Business.SDK.IXMException
{
    /// <summary>
    /// This class is used to get exceptions wrt. received error codes
    /// </summary>
    public static class IXMErrorHandler
    {
        /// <summary>
        /// To get the exception from the provided error code
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static IXMSDKException GetExceptionByErrorCode(int errorCode)
        {
            // The cast does no range check, so any int becomes an IXMErrorCode value, even one
            // that no enum member holds. Such unnamed values match no case label and land in the
            // default branch, so the cast itself cannot fail and every int input gets a defined
            // outcome.
            IXMErrorCode code = (IXMErrorCode)errorCode;
            // C# requires each case label in one switch to have a distinct constant value. A new
            // enum member that shares its underlying value with a listed one therefore cannot get
            // its own case without breaking compilation. Because the labels are distinct, the
            // order of the cases has no effect on which message is chosen.
            switch (code)
            {
                // Each case returns at once with a new exception object. Two calls with the same
                // code give two separate instances that can be thrown or changed independently,
                // since nothing is cached or shared between calls.
                case IXMErrorCode.CrcDataVerificationError:
                    // This message holds a newline escape, so its Message text spans two lines
                    // when shown, and single-line logs or labels will show the break. The second
                    // argument is the original int, not the enum value, and the (string, int)
                    // constructor assigns it to ErrorCode.
                    return new IXMSDKException("DataPacket CRC32 Verification failed:\nReceived message is either corrupted or lost. Data Integrity mismatch.", errorCode);
                case IXMErrorCode.InvalidMessageError:
                    return new IXMSDKException("Invalid tag received", errorCode);
                // Callers that need to tell codes apart should test ErrorCode rather than Message.
                // This case and FeatureNotSupportedError further down produce almost the same text
                // for different enum members, and only the stored int separates them.
                case IXMErrorCode.WrongMessageError:
                    return new IXMSDKException("Feature not supported", errorCode);
                // The cases from here to InvalidRequestTypeError only repeat what the device
                // reported about the request it received. This method never inspects the request,
                // so the text is only as accurate as the code that came back.
                case IXMErrorCode.RespCreateError:
                    return new IXMSDKException("Failed to allocate memory", errorCode);
                case IXMErrorCode.DataExpectedError:
                    return new IXMSDKException("Payload not received", errorCode);
                case IXMErrorCode.DataInvalidInputError:
                    return new IXMSDKException("Invalid data received", errorCode);
                case IXMErrorCode.InvalidFieldValueError:
                    return new IXMSDKException("Invalid value received", errorCode);
                case IXMErrorCode.InvalidFieldLengthError:
                    return new IXMSDKException("Invalid length received", errorCode);
                case IXMErrorCode.InvalidRequestTypeError:
                    return new IXMSDKException("Invalid request type", errorCode);
                // The text names a device condition, an active fire alarm, as the reason the DOS
                // settings were refused. A caller showing Message therefore tells the user why the
                // change failed, not merely that the input was bad.
                case IXMErrorCode.OnFireAlarmDOSCannotApplyError:
                    return new IXMSDKException("DOS settings cannot be applied as Fire Alarm is Active", errorCode);
                case IXMErrorCode.DuplicateWiegandNameError:
                    return new IXMSDKException("Name already exist", errorCode);
                // The three DeviceDatabase codes share a prefix but give different texts: a
                // general database error, a full user table and an existing UserID. The last two
                // let a caller tell a capacity limit from a clash on one record.
                case IXMErrorCode.DeviceDatabaseReadError:
                    return new IXMSDKException("Device database error", errorCode);
                case IXMErrorCode.DeviceDatabaseMaxUserReachedError:
                    return new IXMSDKException("Maximum user limit reached in the device database", errorCode);
                case IXMErrorCode.DeviceDatabaseUserIdError:
                    return new IXMSDKException("UserID already exists", errorCode);
                // The enum names and the shown texts differ here. SensorUnknownError reads as a
                // disconnected sensor and SensorOpenFailedError as a general sensor error, so
                // searching logs for the enum name will not find the message text.
                case IXMErrorCode.SensorUnknownError:
                    return new IXMSDKException("Sensor is not connected", errorCode);
                case IXMErrorCode.SensorOpenFailedError:
                    return new IXMSDKException("Sensor error", errorCode);
                case IXMErrorCode.SensorTimeoutError:
                    return new IXMSDKException("Finger capture timeout", errorCode);
                case IXMErrorCode.DeviceBusyError:
                    return new IXMSDKException("Device is busy", errorCode);
                // The file and packet cases that follow each name the check that failed: open,
                // read, write, file ID, packet ID, packet size, name, type or current packet. A
                // caller can point at the faulty part of a transfer without knowing the int
                // values.
                case IXMErrorCode.DeviceFailToOpenError:
                    return new IXMSDKException("Device failed to open file", errorCode);
                case IXMErrorCode.DeviceReadError:
                    return new IXMSDKException("Device failed to read file", errorCode);
                case IXMErrorCode.DeviceNoDataToWriteError:
                    return new IXMSDKException("Device failed to write file", errorCode);
                case IXMErrorCode.DeviceInvalidFileIdError:
                    return new IXMSDKException("Invalid file ID", errorCode);
                case IXMErrorCode.DeviceInvalidFilePacketIdError:
                    return new IXMSDKException("Invalid packet ID", errorCode);
                case IXMErrorCode.DeviceInvalidPacketSizeError:
                    return new IXMSDKException("Invalid packet size", errorCode);
                case IXMErrorCode.DeviceInvalidFileNameError:
                    return new IXMSDKException("Invalid file name", errorCode);
                case IXMErrorCode.DeviceInvalidFileTypeError:
                    return new IXMSDKException("Invalid file type", errorCode);
                case IXMErrorCode.DeviceInvalidCurrentPacketIdError:
                    return new IXMSDKException("Invalid current packet ID", errorCode);
                case IXMErrorCode.DeviceInvalidFileLengthError:
                    return new IXMSDKException("Maximum image capacity reached", errorCode);
                case IXMErrorCode.MaximumAudioFileLimitReached:
                    return new IXMSDKException("Maximum Audio file limit reached", errorCode);
                // The verify, identify and delete-record cases describe the outcome of a biometric
                // operation, not a transport fault. They still come back as exceptions, so a
                // failed match and a broken link reach the caller the same way and differ only in
                // ErrorCode.
                case IXMErrorCode.UserVerifyFailError:
                    return new IXMSDKException("Failed to verify user", errorCode);
                case IXMErrorCode.UserIdentifyFailError:
                    return new IXMSDKException("Failed to identify user", errorCode);
                case IXMErrorCode.IdentifyUserDeleteError:
                    return new IXMSDKException("Failed to delete UserRecord", errorCode);
                case IXMErrorCode.AlgoSaveTemplateError:
                    return new IXMSDKException("Error saving biometric record.", errorCode);
                case IXMErrorCode.InvalidUserRecordId:
                    return new IXMSDKException("Invalid UserRecord Id", errorCode);
                case IXMErrorCode.UserNotFound:
                    return new IXMSDKException("User not found", errorCode);
                case IXMErrorCode.FeatureNotSupportedError:
                    return new IXMSDKException("Feature is not supported", errorCode);
                case IXMErrorCode.VerificationNotSupported:
                    return new IXMSDKException("Verification mode is not supported", errorCode);
                case IXMErrorCode.WiegandMaxLengthError:
                    return new IXMSDKException("Maximum wiegand limit reached", errorCode);
                // The network cases from InvalidIPAddressError to InvalidIpMode each name one
                // setting, such as address, gateway, netmask, either DNS server, port or mode, so
                // a settings screen can tie the failure to a field. BusyServerPortError differs:
                // the port is reported as in use rather than invalid.
                case IXMErrorCode.InvalidIPAddressError:
                    return new IXMSDKException("Invalid IPAddress", errorCode);
                case IXMErrorCode.InvalidGatewayError:
                    return new IXMSDKException("Invalid Gateway Address", errorCode);
                case IXMErrorCode.InvalidNetmaskError:
                    return new IXMSDKException("Invalid Netmask Address", errorCode);
                case IXMErrorCode.InvalidDNS1Error:
                    return new IXMSDKException("Invalid DNS1", errorCode);
                case IXMErrorCode.InvalidDNS2Error:
                    return new IXMSDKException("Invalid DNS2", errorCode);
                case IXMErrorCode.InvalidServerPortError:
                    return new IXMSDKException("Invalid device communication port", errorCode);
                case IXMErrorCode.InvalidNetworkError:
                    return new IXMSDKException("Invalid network parameter", errorCode);
                case IXMErrorCode.BusyServerPortError:
                    return new IXMSDKException("Communication port in use", errorCode);
                case IXMErrorCode.InvalidIpMode:
                    return new IXMSDKException("Invalid network mode", errorCode);
                // The two firmware cases separate a failed upgrade from a package the device
                // rejected. DeviceDowngrade further down adds a third outcome, a refused
                // downgrade, under its own code.
                case IXMErrorCode.FirmwareUpgradeFailedError:
                    return new IXMSDKException("Firmware Upgrade failed", errorCode);
                case IXMErrorCode.FirmwareUpgradeInvalidPackageError:
                    return new IXMSDKException("Invalid Firmware Upgrade package", errorCode);
                // The certificate cases cover a missing file, the wrong PKCS format, an unreadable
                // file, a parse failure that the text links to a wrong password, a missing key or
                // CA part, and a refused delete because the certificate is in use.
                case IXMErrorCode.SslCerfificateFileNotExitError:
                    return new IXMSDKException("Certificate does not exist on device", errorCode);
                case IXMErrorCode.InvalidSslCertificateFilePKCSFormat:
                    return new IXMSDKException("Certificate is not of valid PKCS format", errorCode);
                case IXMErrorCode.UnableToSslCertificateFileError:
                    return new IXMSDKException("Certificate can not be accessed by Device", errorCode);
                case IXMErrorCode.SslCertificateFileParseError:
                    return new IXMSDKException("Certificate can not be read by Device. May be certificate password is wrong.", errorCode);
                case IXMErrorCode.SslCertificateFilePartialDataError:
                    return new IXMSDKException("Certificate does not have one of the private key, public key or CA certificate.", errorCode);
                case IXMErrorCode.SslCertificateAlredyInUse:
                    return new IXMSDKException("Cannot delete certificate, It is in Use.", errorCode);
                case IXMErrorCode.BiometricDataExceedError:
                    return new IXMSDKException("Maximum Biometric User Record limit reached", errorCode);
                case IXMErrorCode.UserEnrollmentFail:
                    return new IXMSDKException("Enrollment Failed", errorCode);
                case IXMErrorCode.WiFiConnectFail:
                    return new IXMSDKException("Failed to Connect Wi-Fi", errorCode);
                case IXMErrorCode.WiFiSetupFail:
                    return new IXMSDKException("Failed to Enable Wi-Fi", errorCode);
                // GroupNotDelete and GroupContainsUsers both report a refused deletion but keep
                // separate codes. ErrorCode therefore tells whether the group still had members,
                // while the other group cases cover duplicate names, range, unknown groups and the
                // group limit.
                case IXMErrorCode.GroupNotDelete:
                    return new IXMSDKException("Unable to delete the group", errorCode);
                case IXMErrorCode.GroupContainsUsers:
                    return new IXMSDKException("Group contains users. Failed to delete.", errorCode);
                case IXMErrorCode.GroupDuplicateName:
                    return new IXMSDKException("Group name already exists", errorCode);
                case IXMErrorCode.GroupRetrieveInvalidRequest:
                    return new IXMSDKException("Out of range group retrieve request", errorCode);
                case IXMErrorCode.GroupInvalidForUser:
                    return new IXMSDKException("Group(s) doesn't exist on device", errorCode);
                case IXMErrorCode.GroupMaxLimit:
                    return new IXMSDKException("Group max limit reached", errorCode);
                case IXMErrorCode.DuplicateUserID:
                    return new IXMSDKException("Duplicate User ID", errorCode);
                case IXMErrorCode.FailToRemoveFile:
                    return new IXMSDKException("Failed to remove File", errorCode);
                // The smart card cases cover finding, authenticating, reading, writing, creating,
                // formatting, resetting and revoking a card, plus application and file ID errors.
                // Each gets its own sentence, so the text says which step of card handling failed.
                case IXMErrorCode.CardNotFoundError:
                    return new IXMSDKException("Card not found", errorCode);
                case IXMErrorCode.ErrorInApplicationID:
                    return new IXMSDKException("Invalid ApplicationID", errorCode);
                case IXMErrorCode.SmartCardAuthenticationError:
                    return new IXMSDKException("Failed to Authenticate Smart Card", errorCode);
                case IXMErrorCode.FailToWriteSmartCard:
                    return new IXMSDKException("Failed to Write data on Smart Card", errorCode);
                case IXMErrorCode.FailToReadSmartCard:
                    return new IXMSDKException("Failed to read Smart Card", errorCode);
                case IXMErrorCode.FailToCreateSmartCard:
                    return new IXMSDKException("Failed to create Smart Card", errorCode);
                case IXMErrorCode.ErrorInFileID:
                    return new IXMSDKException("Invalid FileID", errorCode);
                case IXMErrorCode.SmartCardWriteMaxLengthReached:
                    return new IXMSDKException("Maximum limit reached to write data on Smart Card", errorCode);
                // Bluetooth and VOIP connection failures have separate codes and texts. The VOIP
                // contact and ID cases right after them concern settings rules, a single default
                // contact and unique IDs, rather than a connection.
                case IXMErrorCode.BluetoothFail:
                    return new IXMSDKException("Failed to connect Bluetooth", errorCode);
                case IXMErrorCode.VOIPFail:
                    return new IXMSDKException("Failed to connect VOIP", errorCode);
                case IXMErrorCode.SmartCardRevoked:
                    return new IXMSDKException("Revoked Smart Card", errorCode);
                case IXMErrorCode.FailedToFormatSmartCard:
                    return new IXMSDKException("Failed to Format Smart Card", errorCode);
                case IXMErrorCode.MaxDefaultContactForVOIP:
                    return new IXMSDKException("Only one contact can set as default", errorCode);
                case IXMErrorCode.DuplicateForVOIPID:
                    return new IXMSDKException("VoIP ID should be unique", errorCode);
                case IXMErrorCode.DuplicateJobCodeID:
                    return new IXMSDKException("JobCode ID should be unique", errorCode);
                // The VPN cases cover installing and removing certificates, reading settings,
                // profile validation, the certificate folder, file format and certificate or
                // password errors. The uninstall failure has two codes: one for a certificate in
                // use and one for any other failure.
                case IXMErrorCode.VPNCertificateInstallFail:
                    return new IXMSDKException("VPN Certificate failed to install", errorCode);
                case IXMErrorCode.VPNCertificateInUse:
                    return new IXMSDKException("VPN Certificate in used. Failed to uninstall", errorCode);
                case IXMErrorCode.VPNCertificateUninstallFail:
                    return new IXMSDKException("VPN Certificate failed to uninstall", errorCode);
                case IXMErrorCode.VPNFailToRetrieve:
                    return new IXMSDKException("Failed to Retrive VPNSettings", errorCode);
                case IXMErrorCode.VPNInvalidProfileSetting:
                    return new IXMSDKException("Invalid Profile Setting received.", errorCode);
                case IXMErrorCode.VPNCertificateFolderNotExist:
                    return new IXMSDKException("VPN Folder does not exist", errorCode);
                case IXMErrorCode.VPNCertificateNotSupportedError:
                    // The file types named in this text are part of the message only. This method
                    // never looks at a file name, so the device's code alone decides when this
                    // text appears.
                    return new IXMSDKException("Incorrect format. Only certificate files with (.pfx, .p12, .crt) file types can be uploaded.", errorCode);
                case IXMErrorCode.InvalidVPNCertificateOrPassword:
                    return new IXMSDKException("Invalid VPN Certificate or Password", errorCode);
                case IXMErrorCode.InvalidCardFound:
                    return new IXMSDKException("Invalid Card found", errorCode);
                case IXMErrorCode.HardwareTestOperationFailed:
                    return new IXMSDKException("Hardware Test Operation failed", errorCode);
                case IXMErrorCode.AudioRecordingFailed:
                    return new IXMSDKException("Audio Recording failed", errorCode);
                // After the transaction log limit come the email cases. They separate bad
                // credentials, an invalid SMTP host, a bad address and a failed test send, so a
                // mail settings form can show which entry to correct.
                case IXMErrorCode.MaxTransactionLogReachedError:
                    return new IXMSDKException("Maximum Transaction Log limit reached", errorCode);
                case IXMErrorCode.EmailAuthenticationFailed:
                    return new IXMSDKException("Invalid Email ID or Password", errorCode);
                case IXMErrorCode.InvalidSMTPHost:
                    return new IXMSDKException("Invalid SMTP Server", errorCode);
                case IXMErrorCode.InvalidEmailAddress:
                    return new IXMSDKException("Invalid Email Address", errorCode);
                case IXMErrorCode.FailedToSendEmail:
                    return new IXMSDKException("Failed to send Test Email", errorCode);
                // This message and the DOSAlreadyScheduled one state both the refused action and
                // the blocking condition, a running call or an active door open schedule, so they
                // can be shown to the user without extra context.
                case IXMErrorCode.VoIPCallRunning:
                    return new IXMSDKException("Failed to Save/Reset VoIP Settings. VoIP call is running.", errorCode);
                case IXMErrorCode.DOSAlreadyScheduled:
                    return new IXMSDKException("Failed to enable Door Open Time duration. Door Open Schedule is already activated.", errorCode);
                // The USB and backup cases cover a missing USB device, an invalid backup package
                // and failures to back up or restore device parameters. Each keeps its own code,
                // so a restore that failed can be told apart from a bad package.
                case IXMErrorCode.USBPlugErrorInDevice:
                    return new IXMSDKException("USB is not plugged in to device", errorCode);
                case IXMErrorCode.InvalidBackupPackageError:
                    return new IXMSDKException("Invalid Backup package", errorCode);
                case IXMErrorCode.DeviceRestoreFailed:
                    return new IXMSDKException("Failed to restore Device parameters", errorCode);
                case IXMErrorCode.DeviceBackupFailed:
                    return new IXMSDKException("Failed to take Device Backup", errorCode);
                case IXMErrorCode.SmartCardResetError:
                    return new IXMSDKException("Failed to reset Smart Card", errorCode);
                case IXMErrorCode.InvalidSmartCardLayout:
                    return new IXMSDKException("Invalid Card Layout", errorCode);
                case IXMErrorCode.DeviceInVerificationMode:
                    return new IXMSDKException("Verification mode is set on device", errorCode);
                case IXMErrorCode.UnableToApplySerialSetting:
                    return new IXMSDKException("Secure Relay Box option is selected. Failed to apply settings.", errorCode);
                // The language cases report an unsupported name, a language that does not exist, a
                // refused delete of the current language and a refused translation of the default
                // one. The message text, not the enum name, is what users see.
                case IXMErrorCode.LanguageNotSupported:
                    return new IXMSDKException("Language name is not supported", errorCode);
                case IXMErrorCode.DuplicateLanguageID:
                    return new IXMSDKException("Default language cannot be translated", errorCode);
                case IXMErrorCode.DeviceCurrentLanguage:
                    return new IXMSDKException("Current langugae cannot be deleted", errorCode);
                case IXMErrorCode.DatabaseLangNotExist:
                    return new IXMSDKException("Language does not exist.", errorCode);
                // The two anti-passback cases differ in kind: the first blocks saving settings
                // while the feature is on, and the second reports an access attempt that broke the
                // rule.
                case IXMErrorCode.AntiPassbackEnabled:
                    return new IXMSDKException("Cannot save setting when Anti-Passback feature is enabled", errorCode);
                case IXMErrorCode.AntiPassbackFailed:
                    return new IXMSDKException("Anti-Passback rule violated", errorCode);
                case IXMErrorCode.DeviceDowngrade:
                    return new IXMSDKException("Cannot downgrade firmware package as it is not supported", errorCode);
                case IXMErrorCode.MaxValueReached:
                    return new IXMSDKException("Max value reached", errorCode);
                case IXMErrorCode.DuplicateValue:
                    return new IXMSDKException("Duplicate value not supported", errorCode);
                case IXMErrorCode.IXM_ERR_MSG_WIEGAND_IN_USE:
                    return new IXMSDKException("Cannot delete wiegand format as it is in use", errorCode);
                // PanelTimeout and DIPResponseTimeOut further down both report a timeout, with the
                // texts "Device Time out " and "Panel Response Timeout". ErrorCode is the reliable
                // way to tell them apart.
                case IXMErrorCode.PanelTimeout:
                    return new IXMSDKException("Device Time out ", errorCode);
                case IXMErrorCode.IxmUserDeniedBYPanel:
                    return new IXMSDKException("Access Denied by Panel", errorCode);
                // The face cases cover no face found, a face flagged as spoof, a face out of
                // range, capture timeout and high temperature. The license cases in between report
                // a missing or invalid key rather than a capture problem.
                case IXMErrorCode.FaceNotDetected:
                    return new IXMSDKException("Face not detected", errorCode);
                case IXMErrorCode.SpoofFace:
                    return new IXMSDKException("Spoof Face", errorCode);
                case IXMErrorCode.FaceNotInRange:
                    return new IXMSDKException("Face not in range", errorCode);
                case IXMErrorCode.LicenseRequiredForCredence:
                    return new IXMSDKException("License required", errorCode);
                case IXMErrorCode.CameraCaptureTimeOut:
                    return new IXMSDKException("Face Capture Timeout", errorCode);
                case IXMErrorCode.LicenseInvalidForCredence:
                    return new IXMSDKException("Invalid License Key", errorCode);
                case IXMErrorCode.UserBioCapacityFull:
                    return new IXMSDKException("Finger/FingerVein Template Capacity Reached ", errorCode);
                case IXMErrorCode.HighTemperature:
                    return new IXMSDKException("Face Temperature is High", errorCode);
                // The shift and schedule cases report denial on a week off or holiday, a shift
                // item that cannot be deleted because it is used, and a user outside their shift.
                case IXMErrorCode.DenyOnWeekOffHoliday:
                    return new IXMSDKException("Access denied on Weekoff or holiday", errorCode);
                case IXMErrorCode.DeleteShiftSchedule:
                    return new IXMSDKException("Cannot delete as it is used", errorCode);
                case IXMErrorCode.UserNotInShift:
                    return new IXMSDKException("User not in shift", errorCode);
                // OSDP and serial cases report a settings save blocked by active OSDP and a
                // failure to open the serial link. The authentication and external server cases
                // after them report refused access rather than a hardware fault.
                case IXMErrorCode.OSDPSettingsSavedError:
                    return new IXMSDKException("Cannot save settings. Disable OSDP settings to continue.", errorCode);
                case IXMErrorCode.SerialConnectionOpenError:
                    return new IXMSDKException("Cannot connect to serial device.", errorCode);
                case IXMErrorCode.InvalidAuthMode:
                    return new IXMSDKException("Invalid Authentication Mode", errorCode);
                case IXMErrorCode.AccessDeniedByExternalServer:
                    return new IXMSDKException("Access denied by external server", errorCode);
                // Vital signs, QR code, declaration and attestation cases form one flow of health
                // and entry checks. Range, expiry, invalid answers and timeouts each keep their
                // own code, so a caller can see which stage refused entry.
                case IXMErrorCode.VitalSignsNotInRange:
                    return new IXMSDKException("Vital signs not in range", errorCode);
                case IXMErrorCode.InvalidQRCode:
                    return new IXMSDKException("Invalid QR code", errorCode);
                case IXMErrorCode.QRCodeExpired:
                    return new IXMSDKException("Vital QR code expired", errorCode);
                case IXMErrorCode.InvalidDeclaration:
                    return new IXMSDKException("Invalid User declaration", errorCode);
                case IXMErrorCode.AttestationTimeout:
                    return new IXMSDKException("Attestation Questions Timeout", errorCode);
                case IXMErrorCode.InvalidAttestation:
                    return new IXMSDKException("Invalid Attestation", errorCode);
                case IXMErrorCode.QRCardNotFound:
                    return new IXMSDKException("QR Card not found", errorCode);
                case IXMErrorCode.VitalTimeout:
                    return new IXMSDKException("Vital Measurement capture timeout", errorCode);
                case IXMErrorCode.DIPResponseTimeOut:
                    return new IXMSDKException("Panel Response Timeout", errorCode);
                case IXMErrorCode.SPIOAndThreatLevelNotWorkTogether:
                    return new IXMSDKException("Special Purpose Input and Threat Level with GPIO mode both cannot be enabled together", errorCode);
                // The card status cases come in parallel sets for physical, QR and digital cards:
                // inactive, lost, stolen and expired. Each pair of type and reason has its own
                // code, so both can be read from ErrorCode alone.
                case IXMErrorCode.InactiveCard:
                    return new IXMSDKException("Card not active", errorCode);
                case IXMErrorCode.ExpiredCard:
                    return new IXMSDKException("Card access expired", errorCode);
                case IXMErrorCode.StolenCard:
                    return new IXMSDKException("Stolen Card", errorCode);
                case IXMErrorCode.LostCard:
                    return new IXMSDKException("Lost Card", errorCode);
                case IXMErrorCode.QRCardNotActive:
                    return new IXMSDKException("Inactive QR Card", errorCode);
                case IXMErrorCode.QRCardLost:
                    return new IXMSDKException("Lost QR Card", errorCode);
                case IXMErrorCode.QRCardStolen:
                    return new IXMSDKException("Stolen QR Card", errorCode);
                case IXMErrorCode.DigitalCardNotActive:
                    return new IXMSDKException("Inactive Digital Card", errorCode);
                case IXMErrorCode.DigitalCardLost:
                    return new IXMSDKException("Lost Digital Card", errorCode);
                case IXMErrorCode.DigitalCardStolen:
                    return new IXMSDKException("Stolen Digital Card", errorCode);
                case IXMErrorCode.QRCardExpired:
                    return new IXMSDKException("QR Card Access Expired", errorCode);
                case IXMErrorCode.DigitalCardExpired:
                    return new IXMSDKException("Digital Card Access Expired", errorCode);
                case IXMErrorCode.JobCodeNotSelected:
                    return new IXMSDKException("Job Code not selected", errorCode);
                // Reached by every value with no case label, whether an enum member left out of
                // this switch or an int that no member holds.
                default:
                    // Zero is the only value treated as success here. Any nonzero unknown code
                    // still yields an exception, so an unrecognised failure is never mistaken for
                    // success. Zero reaches this test only if no case above has the value zero.
                    if (errorCode != 0)
                    {
                        // The generic text loses the specific meaning, but ErrorCode still holds
                        // the raw int, so callers can log it. Adding a case for a new code later
                        // changes only the Message callers see, never their ErrorCode.
                        return new IXMSDKException("Unknown error received from the IXM Device", errorCode);
                    }
                    // Null, not an exception, is how the method signals no error. Callers must
                    // test the result before throwing it, because throwing a null reference in C#
                    // raises a NullReferenceException instead.
                    return null;
            }
        }
    }
}
