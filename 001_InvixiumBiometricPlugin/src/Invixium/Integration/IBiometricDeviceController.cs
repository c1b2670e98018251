using InvixiumBiometricPlugin.Models;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using System.Collections.Generic;

namespace Invixium.Integration
{
    /// <summary>
    /// Interface for biometric device functionality
    /// </summary>
    internal interface IBiometricDeviceController
    {
        /// <summary>
        /// Check if this is a Rosto device
        /// </summary>
        bool IsThisRostoDevice { get; }

        /// <summary>
        /// Device property identifiers getter/setter
        /// </summary>
        IBasicDevicePropertyIdentifiers DevicePropertyIdentifiers { get; set; }

        #region Device Connection

        /// <summary>
        /// Connect to device
        /// </summary>
        /// <param name="ipAddress">Device IP address</param>
        /// <param name="port">Device port</param>
        /// <param name="isHttps">Use HTTPS</param>
        /// <param name="sslCertificateSubjectName">SSL certificate name</param>
        /// <returns>Success status</returns>
        bool ConnectToDevice(string ipAddress = null, string port = null, bool isHttps = false, string sslCertificateSubjectName = null);
        
        /// <summary>
        /// Disconnect from device
        /// </summary>
        /// <returns>Success status</returns>
        bool DisconnectFromDevice();

        #endregion

        #region Device Information

        /// <summary>
        /// Get device details
        /// </summary>
        /// <param name="isCallToCheckDeviceOnline">Check if device is online</param>
        /// <returns>Device information</returns>
        IDeviceInfo GetDeviceDetails(bool isCallToCheckDeviceOnline = false);

        /// <summary>
        /// Update device ID and name
        /// </summary>
        /// <param name="deviceId">New device ID</param>
        /// <param name="deviceName">New device name</param>
        /// <param name="deviceMode">Device mode</param>
        /// <returns>Success status</returns>
        bool UpdateDeviceId(uint deviceId, string deviceName, int deviceMode);

        #endregion

        #region Network Settings

        /// <summary>
        /// Get Ethernet network settings
        /// </summary>
        /// <returns>Ethernet network settings</returns>
        IEthernetNetworkSetting GetEthernetNetworkSettings();

        /// <summary>
        /// Update Ethernet network settings
        /// </summary>
        /// <param name="deviceIpAddress">Device IP address</param>
        /// <param name="subnetMaskIp">Subnet mask</param>
        /// <param name="gatewayIp">Gateway IP</param>
        /// <param name="dns1Ip">Primary DNS</param>
        /// <param name="dns2Ip">Secondary DNS</param>
        /// <param name="port">Port number</param>
        /// <param name="isStaticIpMode">Use static IP</param>
        /// <returns>Success status</returns>
        bool UpdateEthernetNetworkSettings(string deviceIpAddress, string subnetMaskIp, string gatewayIp,
            string dns1Ip, string dns2Ip, uint? port, bool? isStaticIpMode);

        /// <summary>
        /// Restore Ethernet network settings
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreEthernetNetworkSettings();

        /// <summary>
        /// Get serial network settings
        /// </summary>
        /// <returns>Serial network settings</returns>
        ISerialNetworkSetting GetSerialNetworkSettings();

        /// <summary>
        /// Update serial network settings
        /// </summary>
        /// <param name="baudRate">Baud rate</param>
        /// <param name="parityBit">Parity bit</param>
        /// <param name="stopBits">Stop bits</param>
        /// <param name="isSerialModeRS232">Use RS232 mode</param>
        /// <returns>Success status</returns>
        bool UpdateSerialNetworkSettings(BaudRate? baudRate, ParityBit? parityBit, StopBits? stopBits, bool? isSerialModeRS232);

        /// <summary>
        /// Restore serial network settings
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreSerialNetworkSettings();

        #endregion

        #region User Management

        /// <summary>
        /// Add or update user to device
        /// </summary>
        /// <param name="userRecord">User record</param>
        /// <returns>Success status</returns>
        bool AddOrUpdateUserToDevice(IDeviceUserRecord userRecord);

        /// <summary>
        /// Delete user from device
        /// </summary>
        /// <param name="userRecordId">User record ID</param>
        /// <returns>Success status</returns>
        bool DeleteUserFromDevice(string userRecordId);

        /// <summary>
        /// Delete all users from device
        /// </summary>
        /// <param name="userRecordIdList">List of user record IDs</param>
        /// <returns>Success status</returns>
        bool DeleteAllUserFromDevice(List<string> userRecordIdList);

        #endregion

        #region Biometric Enrollment

        /// <summary>
        /// Get device capabilities
        /// </summary>
        /// <returns>Device capabilities</returns>
        DeviceCapabilities GetDeviceCapabilities();

        /// <summary>
        /// Scan face for enrollment
        /// </summary>
        /// <param name="userRecordId">User record ID</param>
        /// <returns>Enrollment data and result message</returns>
        (IEnrollment, string) ScanFaceForEnrollment(string userRecordId);

        /// <summary>
        /// Scan face for enrollment using image
        /// </summary>
        /// <param name="userRecordId">User record ID</param>
        /// <param name="imageData">Image data</param>
        /// <param name="imageTypeStored">Image type</param>
        /// <param name="imageHeight">Image height</param>
        /// <param name="imageWidth">Image width</param>
        /// <param name="deviceGroupCategoryName">Device group category</param>
        /// <returns>Enrollment data and result message</returns>
        (IEnrollment, string) ScanFaceForEnrollmentUsingImage(string userRecordId, byte[] imageData,
            int imageTypeStored, int imageHeight, int imageWidth, DeviceGroupCategoryName deviceGroupCategoryName);

        /// <summary>
        /// Remove face biometric of user from device
        /// </summary>
        /// <param name="userRecordId">User record ID</param>
        /// <returns>Success status</returns>
        bool RemoveFaceBiometricOfUserFromDevice(string userRecordId);

        /// <summary>
        /// Scan finger or finger vein for enrollment
        /// </summary>
        /// <param name="userRecordId">User record ID</param>
        /// <param name="fingerIdentifierNumber">Finger identifier number</param>
        /// <returns>Enrollment data and result message</returns>
        (IEnrollment, string) ScanFingerOrFingerVeinForEnrollment(string userRecordId, 
            UserRecordIndexForBiometricEnrollment fingerIdentifierNumber);

        /// <summary>
        /// Remove finger biometric of user from device
        /// </summary>
        /// <param name="userRecordId">User record ID</param>
        /// <param name="userRecordFingerIndex">User record finger index</param>
        /// <returns>Success status</returns>
        bool RemoveFingerBiometricOfUserFromDevice(string userRecordId, UserRecordIndexForBiometricEnrollment userRecordFingerIndex);

        /// <summary>
        /// Remove all finger biometric of user from device
        /// </summary>
        /// <param name="userRecordId">User record ID</param>
        /// <returns>Success status</returns>
        bool RemoveAllFingerBiometricOfUserFromDevice(string userRecordId);

        /// <summary>
        /// Remove all user biometrics from device
        /// </summary>
        /// <param name="userRecordId">User record ID</param>
        /// <returns>Success status</returns>
        bool RemoveAllUserBiometrics(string userRecordId);

        /// <summary>
        /// Verify finger biometric
        /// </summary>
        /// <param name="enrollmentData">Enrollment data</param>
        /// <returns>Success status</returns>
        bool VerifyFingerBiometric(IEnrollment enrollmentData);

        #endregion

        #region Wiegand Configuration

        /// <summary>
        /// Retrieve all Wiegand card formats (input and output)
        /// </summary>
        /// <returns>List of Wiegand values</returns>
        List<InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues> RetrieveAllWiegandCardFormatsInputAndOutput();

        /// <summary>
        /// Retrieve only input Wiegand configuration
        /// </summary>
        /// <returns>Input Wiegand configuration</returns>
        InvixiumBiometricPlugin.Models.BiometricsSDK.InputWiegandConfiguration RetrieveOnlyInputWiegandConfiguration();

        /// <summary>
        /// Retrieve only input Wiegand card formats
        /// </summary>
        /// <returns>Input Wiegand format</returns>
        InvixiumBiometricPlugin.Models.BiometricsSDK.InputWiegand RetrieveOnlyInputWiegandCardFormats();

        /// <summary>
        /// Retrieve only output Wiegand card formats
        /// </summary>
        /// <returns>Output Wiegand format</returns>
        InvixiumBiometricPlugin.Models.BiometricsSDK.OutputWiegand RetrieveOnlyOutputWiegandCardFormats();

        /// <summary>
        /// Restore input Wiegand card formats
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreInputWiegandCardFormats();

        /// <summary>
        /// Restore output Wiegand card formats
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreOutputWiegandCardFormats();

        /// <summary>
        /// Add Wiegand card format support from Quavotra
        /// </summary>
        /// <param name="wiegandName">Wiegand name</param>
        /// <param name="wiegandType">Wiegand type</param>
        /// <param name="totalBits">Total bits</param>
        /// <param name="startPosition">Start position</param>
        /// <param name="endPosition">End position</param>
        /// <returns>Success status</returns>
        bool AddWeigandCardFormatSupportFromIntegriti(string wiegandName, WiegandType wiegandType,
            ushort totalBits, byte startPosition, byte endPosition);

        /// <summary>
        /// Add Wiegand card format support from Quavotra using Wiegand values
        /// </summary>
        /// <param name="wiegandValues">Wiegand values</param>
        /// <returns>Success status</returns>
        bool AddWeigandCardFormatSupportFromIntegriti(InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues wiegandValues);

        /// <summary>
        /// Save output Wiegand card format
        /// </summary>
        /// <param name="wiegandOutput">Output Wiegand configuration</param>
        /// <returns>Success status</returns>
        bool SaveOutputWiegandCardFormat(InvixiumBiometricPlugin.Models.BiometricsSDK.OutputWiegand wiegandOutput);

        /// <summary>
        /// Store input Wiegand card format
        /// </summary>
        /// <param name="wiegandInput">Input Wiegand format</param>
        /// <returns>Success status</returns>
        bool StoreInputWiegandCardFormat(InvixiumBiometricPlugin.Models.BiometricsSDK.InputWiegand wiegandInput);

        #endregion

        #region System Notification

        /// <summary>
        /// Retrieve system notification settings
        /// </summary>
        /// <param name="bypassOnlineCheck">Bypass online check</param>
        /// <returns>System notification</returns>
        ISystemNotification RetrieveSystemNotification(bool bypassOnlineCheck = false);

        /// <summary>
        /// Restore system notification settings
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreSystemNotification();

        /// <summary>
        /// Store system notification settings
        /// </summary>
        /// <param name="notification">System notification</param>
        /// <returns>Success status</returns>
        bool StoreSystemNotification(InvixiumBiometricPlugin.Models.BiometricsSDK.SystemNotification notification);

        #endregion

        #region Factory Reset

        /// <summary>
        /// Restore to full factory defaults
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreToFullFactoryDefaults();

        /// <summary>
        /// Factory reset
        /// </summary>
        /// <returns>Success status</returns>
        bool FactoryReset();

        #endregion

        #region Biometric Configuration

        /// <summary>
        /// Store biometric configuration
        /// </summary>
        /// <param name="biometricConfiguration">Biometric configuration</param>
        /// <returns>Success status</returns>
        bool StoreBiometricConfiguration(IBiometricConfiguration biometricConfiguration);

        /// <summary>
        /// Retrieve biometric configuration
        /// </summary>
        /// <returns>Biometric configuration</returns>
        InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricConfiguration RetrieveBiometricConfiguration();

        /// <summary>
        /// Restore biometric configuration
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreBiometricConfiguration();

        #endregion

        #region SSL Configuration

        /// <summary>
        /// Enable SSL authentication
        /// </summary>
        /// <param name="enableSSL">Enable SSL</param>
        /// <param name="certificateName">Certificate name</param>
        /// <param name="password">Certificate password</param>
        /// <param name="useDefaultCert">Use default certificate</param>
        /// <returns>Success status</returns>
        bool EnableSslAuthentication(bool enableSSL, string certificateName, string password, bool useDefaultCert);

        /// <summary>
        /// Retrieve SSL authentication status
        /// </summary>
        /// <returns>SSL authentication status</returns>
        bool RetrieveSslAuthenticationStatus();

        /// <summary>
        /// Retrieve SSL certificate list
        /// </summary>
        /// <returns>List of certificate names</returns>
        List<string> RetrieveSslCertificateList();

        /// <summary>
        /// Retrieve currently used SSL certificate
        /// </summary>
        /// <param name="isDefaultCertificate">Is default certificate</param>
        /// <returns>Certificate name</returns>
        string RetrieveCurrentlyUsedSslCertificate(bool isDefaultCertificate);

        /// <summary>
        /// Restore default SSL certificate
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreDefaultSslCertificate();

        #endregion

        #region Image Management

        /// <summary>
        /// Get image from enrolled data
        /// </summary>
        /// <param name="enrollmentData">Enrollment data</param>
        /// <returns>Bitmap image</returns>
        System.Drawing.Bitmap GetImageFromEnrolledData(IEnrollment enrollmentData);

        #endregion

        #region OSDP Configuration

        /// <summary>
        /// Store OSDP settings
        /// </summary>
        /// <param name="osdp">OSDP settings</param>
        /// <returns>Success status</returns>
        bool StoredOSDPSettings(InvixiumBiometricPlugin.Models.BiometricsSDK.OSDP osdp);

        /// <summary>
        /// Retrieve OSDP settings
        /// </summary>
        /// <returns>OSDP settings</returns>
        IOSDP RetrieveOSDPSettings();

        /// <summary>
        /// Restore OSDP settings
        /// </summary>
        /// <returns>Success status</returns>
        bool RestoreOSDPSettings();

        #endregion

        #region Time Management

        /// <summary>
        /// Store clock settings
        /// </summary>
        /// <param name="clock">Clock settings</param>
        /// <returns>Success status</returns>
        bool StoreClockSettings(InvixiumBiometricPlugin.Models.BiometricsSDK.Clock clock);

        /// <summary>
        /// Retrieve date and time
        /// </summary>
        /// <returns>Clock information</returns>
        IClock RetrieveDateTime();

        #endregion

        #region Application Menu

        /// <summary>
        /// Disable application menu
        /// </summary>
        /// <param name="disableAppMenuOnDevice">Disable app menu</param>
        /// <returns>Success status</returns>
        bool DisableAppMenu(bool disableAppMenuOnDevice);

        /// <summary>
        /// Retrieve disable app menu status
        /// </summary>
        /// <returns>App menu status</returns>
        bool RetrieveDisableAppMenu();

        /// <summary>
        /// Change display menu settings
        /// </summary>
        /// <param name="enableLockMenu">Enable lock menu</param>
        /// <param name="displayTimeout">Display timeout</param>
        /// <param name="wallpaperFileName">Wallpaper filename</param>
        /// <returns>Success status</returns>
        bool ChangeDisplayMenuSettings(bool enableLockMenu, int displayTimeout, string wallpaperFileName);

        /// <summary>
        /// Change display menu settings (without wallpaper)
        /// </summary>
        /// <param name="enableLockMenu">Enable lock menu</param>
        /// <param name="displayTimeout">Display timeout</param>
        /// <returns>Success status</returns>
        bool ChangeDisplayMenuSettings(bool enableLockMenu, int displayTimeout);

        /// <summary>
        /// Change display menu settings (basic)
        /// </summary>
        /// <param name="enableLockMenu">Enable lock menu</param>
        /// <returns>Success status</returns>
        bool ChangeDisplayMenuSettings(bool enableLockMenu);

        /// <summary>
        /// Retrieve display menu settings
        /// </summary>
        /// <returns>Display settings</returns>
        InvixiumBiometricPlugin.Models.BiometricsSDK.DisplaySettings RetrieveDisplayMenuSettings();

        #endregion

        #region Telnet Settings

        /// <summary>
        /// Enable Telnet settings
        /// </summary>
        /// <param name="enableTelnet">Enable Telnet</param>
        /// <returns>Success status</returns>
        bool EnableTelnetSettings(bool enableTelnet);

        /// <summary>
        /// Retrieve Telnet settings
        /// </summary>
        /// <returns>Telnet status</returns>
        bool RetrieveTelnetSettings();

        #endregion

        #region Logging

        /// <summary>
        /// Download device logs
        /// </summary>
        /// <param name="fileDownloadPath">File download path</param>
        /// <param name="deviceName">Device name</param>
        /// <returns>Success status</returns>
        bool DownloadDeviceLogs(string fileDownloadPath, string deviceName = "");

        #endregion

        #region Barcode Authentication

        /// <summary>
        /// Retrieve QR code authentication settings
        /// </summary>
        /// <returns>Barcode authentication settings</returns>
        InvixiumBiometricPlugin.Models.BiometricsSDK.BarcodeAuthentication RetrieveQRCodeAuthentication();

        /// <summary>
        /// Enable QR code authentication
        /// </summary>
        /// <param name="barcodeAuthenticationSettings">Barcode authentication settings</param>
        /// <returns>Success status</returns>
        bool EnableQRCodeAuthentication(IBarcodeAuthentication barcodeAuthenticationSettings);

        #endregion

        #region System Control

        /// <summary>
        /// Delete all transaction logs
        /// </summary>
        /// <returns>Success status</returns>
        bool DeleteAllTransactionLogs();

        /// <summary>
        /// Reboot device forcefully
        /// </summary>
        /// <returns>Success status</returns>
        bool RebootDeviceForcefully();

        /// <summary>
        /// Reboot device gracefully
        /// </summary>
        /// <returns>Success status</returns>
        bool RebootDeviceGracefully();

        #endregion

        #region Device Security

        /// <summary>
        /// Retrieve device security mode
        /// </summary>
        /// <returns>Device security status</returns>
        InvixiumBiometricPlugin.Models.BiometricsSDK.DeviceSecurity RetrieveDeviceSecurityMode();

        /// <summary>
        /// Store device security mode
        /// </summary>
        /// <param name="newPassword">New password</param>
        /// <returns>Success status</returns>
        bool StoreDeviceSecurityMode(string newPassword);

        /// <summary>
        /// Reset IXM Web URL
        /// </summary>
        /// <returns>Success status</returns>
        bool ResetIXMWebUrl();

        /// <summary>
        /// Set IXM Web URL
        /// </summary>
        /// <param name="inputUrl">Input URL</param>
        /// <returns>Success status</returns>
        bool SetIXMWebUrl(string inputUrl);

        /// <summary>
        /// Retrieve IXM Web URL
        /// </summary>
        /// <returns>IXM Web URL</returns>
        string RetrieveIXMWebUrl();

        #endregion
    }
}
