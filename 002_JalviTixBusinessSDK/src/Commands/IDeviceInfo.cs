namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access, modify device information stored in devices like hardware details, firmware informaton etc.
    /// </summary>
    public interface IDeviceInfo
    {
        /// <summary>
        /// Gets and sets the device Id.
        /// </summary>
        uint Id { get; set; }

        /// <summary>
        /// Gets and sets the hardware name of device.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets and sets the device communication channel.
        /// </summary>
        int Channel { get; set; }

        /// <summary>
        /// Gets and sets IPv4 address of the device.
        /// </summary>
        string IPAddress { get; set; }

        /// <summary>
        /// Gets and sets netmask of the device.
        /// </summary>
        string Netmask { get; set; }

        /// <summary>
        /// Gets and sets Gateway of the device.
        /// </summary>
        string Gateway { get; set; }

        /// <summary>
        /// Gets and sets DNS1 of the device.
        /// </summary>
        string Dns { get; set; }

        /// <summary>
        /// Gets and sets the  device serial number.
        /// </summary>
        string SerialNo { get; set; }

        /// <summary>
        /// Gets and sets the device MAC address.
        /// </summary>
        string Mac { get; set; }

        /// <summary>
        ///  Gets and sets the device Wi-Fi MAC address.
        /// </summary>
        string WiFiMac { get; set; }

        /// <summary>
        ///  Gets and sets the baud rate of the device.
        /// </summary>
        int BaudRate { get; set; }

        /// <summary>
        /// Gets and sets the firmware version of device.
        /// </summary>
        string FwVersion { get; set; }

        /// <summary>
        /// Gets and sets the sync time of device.
        /// </summary>
        string SyncTime { get; set; }

        /// <summary>
        ///  Gets and sets the number of users that will be supported during identification.
        /// </summary>
        int UserSupportInIdentification { get; set; }

        /// <summary>
        /// Gets and sets the device port address of connectivity.
        /// </summary>
        uint Port { get; set; }

        /// <summary>
        /// Gets and sets the used user record count of device.
        /// </summary>
        int UsedUserRecord { get; set; }

        /// <summary>
        /// Gets and sets IP mode of device.
        /// </summary>
        bool IpMode { get; set; }

        /// <summary>
        /// Gets and sets the max tranlog number of device.
        /// </summary>
        int MaxTranslog { get; set; }

        /// <summary>
        /// Gets and sets the used transaction log count in device.
        /// </summary>
        int UsedTranslog { get; set; }

        /// <summary>
        /// Gets and sets the hardware type of the device.
        /// </summary>
        int ProductEnggCode { get; set; }

        /// <summary>
        /// Gets and sets the device Wi-Fi SSID.
        /// </summary>
        string SSID { get; set; }

        /// <summary>
        /// Gets and sets the device wifi IP address.
        /// </summary>
        string WiFiIPAddress { get; set; }

        /// <summary>
        /// Gets and sets the device wifi NetMask.
        /// </summary>
        string WiFiNetmask { get; set; }

        /// <summary>
        /// Gets and sets the device wifi gateway.
        /// </summary>
        string WiFiGateway { get; set; }

        /// <summary>
        /// Gets and sets the device wifi DNS.
        /// </summary>
        string WiFiDns { get; set; }

        /// <summary>
        /// Gets and sets the device wifi IP mode status.
        /// 1 is Dhcp..false
        /// 2 is StaticIP..true
        /// </summary>
        bool WiFiIpMode { get; set; }

        /// <summary>
        /// Gets and sets the device is device supports wifi or not flag
        /// false if device is not supports wifi..
        /// true if Device is Supporting wifi..
        /// </summary>
        bool IsDeviceSupportWiFi { get; set; }

        /// <summary>
        /// Gets and sets the VPN Status.
        /// true if VPN is Running..false if VPN is Not Running..
        /// </summary>
        bool IsVPNConnected { get; set; }

        /// <summary>
        /// Gets and sets the VPN client IP address.
        /// </summary>
        string VPNIPAddress { get; set; }

        /// <summary>
        ///  Gets and sets the number of users that will be supported during verification.
        /// </summary>
        int UserSupportInVerification { get; set; }

        /// <summary>
        /// Gets and sets the device unread transaction log count.
        /// </summary>
        int UnreadTransactionLogCount { get; set; }

        /// <summary>
        /// Gets and sets the device read transaction log count.
        /// </summary>
        int ReadTransactionLogCount { get; set; }

        /// <summary>
        /// Gets and sets the battery status of device.
        /// true if battery present. else false.
        /// </summary>
        bool IsBatteryPresent { get; set; }

        /// <summary>
        /// Gets and sets the device battery charge percentage.
        /// </summary>
        int BatteryChargePercentage { get; set; }

        /// <summary>
        /// Gets and sets the device access level.
        /// </summary>
        int DeviceAccessMode { get; set; }

        /// <summary>
        /// Gets and sets the keyboard.
        /// </summary>
        string KeyBoard { get; set; }

        /// <summary>
        /// Gets and sets the device user interface language.
        /// </summary>
        string LanguageName { get; set; }

        /// <summary>
        /// Gets and sets the device version type.
        /// Standalone/master/slave
        /// </summary>
        int VersionType { get; set; }

        /// <summary>
        /// Gets and sets the biometric record count.
        /// </summary>
        int BiometricRecordCount { get; set; }

        /// <summary>
        /// Gets and sets unread transaction log with image count.
        /// </summary>
        int UnreadImageTransactionLogCount { get; set; }

        /// <summary>
        /// Gets and sets the transaction log with image capacity.
        /// </summary>
        int ImageTransactionLogCapacity { get; set; }

        /// <summary>
        /// Gets and sets the face records count.
        /// </summary>
        int FaceRecords { get; set; }

        /// <summary>
        /// Gets and sets the biometric capacity.
        /// </summary>
        int BiometricCapacity { get; set; }

        /// <summary>
        /// Gets and sets the face capacity.
        /// </summary>
        int FaceCapacity { get; set; }

        /// <summary>
        /// Gets and sets device mode.
        /// </summary>
        int DeviceMode { get; set; }

        /// <summary>
        /// Gets and sets IP address of gsm.
        /// </summary>
        string GsmIPAddress { get; set; }

        /// <summary>
        /// Gets and sets gateway of gsm.
        /// </summary>
        string GsmGateway { get; set; }

        /// <summary>
        /// Gets and sets dns1 of gsm.
        /// </summary>
        string GsmDNS1 { get; set; }

        /// <summary>
        /// Gets and sets dns2 of gsm.
        /// </summary>
        string GsmDNS2 { get; set; }

        /// <summary>
        /// Gets and sets imei number of device.
        /// </summary>
        string GsmIMEI { get; set; }

        /// <summary>
        /// Gets and sets serial number of GSM.
        /// </summary>
        string GsmSerialNumber { get; set; }

        /// <summary>
        /// Gets and sets phone number of GSM.
        /// </summary>
        string GsmPhoneNumber { get; set; }

        /// <summary>
        /// Gets and sets signal type of GSM.
        /// </summary>
        int? GsmSignalType { get; set; }

        /// <summary>
        /// Gets and sets the status of GSM Data connection.
        /// </summary>
        bool IsGsmDataConnected { get; set; }

        /// <summary>
        /// Gets and sets the status of GSM is supported or not
        /// </summary>
        bool? IsGsmSupported { get; set; }

        /// <summary>
        /// Gets and sets the company name.
        /// </summary>
        string GsmCompanyName { get; set; }

        /// <summary>
        /// Gets and sets the device GSM API name
        /// </summary>
        string GsmAPNName { get; set; }

        /// <summary>
        /// Gets and sets the GSM network type like 2g/3g/4g/5g.
        /// </summary>
        string GsmNetworkType { get; set; }

        /// <summary>
        ///  Gets and sets the Country code.
        /// </summary>
        string GsmCountryCode { get; set; }

        /// <summary>
        /// Gets and sets the SIM status.
        /// </summary>
        string GsmSimState { get; set; }

        /// <summary>
        /// Gets and sets the total transferred data of GSM in current month.
        /// 
        /// </summary>
        string TotalTransferDataCurrentMonth { get; set; }

        /// <summary>
        /// Gets and sets the total received data of GSM in current month.
        /// </summary>
        string TotalReceiveDataCurrentMonth { get; set; }

        /// <summary>
        /// Gets and sets the total data usage of GSM in current month.
        /// 
        /// </summary>
        string TotalDataUsageCurrentMonth { get; set; }

        /// <summary>
        /// Gets and sets the total data usage of GSM.
        /// </summary>
        string TotalDataUsage { get; set; }

        /// <summary>
        /// Gets and sets the face license status of device.
        /// </summary>
        bool FaceLicenseStatus { get; set; }

        /// <summary>
        /// Gets and sets the face algorithm version of device.
        /// </summary>
        string FaceAlgoVersion { get; set; }

        /// <summary>
        /// Gets and sets the status of wether or not Thermal temperature Sensor is connected to the Kiosk or not.
        /// </summary>
        bool IsThermalAttached { get; set; }

        /// <summary>
        ///  Gets and sets the TnA license status of device.
        /// </summary>
        bool TnALicenseStatus { get; set; }

        /// <summary>
        ///  Gets and sets the card records count of device.
        /// </summary>
        int CardRecord { get; set; }

        /// <summary>
        /// Gets and sets the Vital sign license status.
        /// </summary>
        bool VitalLicenseStatus { get; set; }

        /// <summary>
        /// Gets and sets device hardware revision number
        /// </summary>
        int HardwareRevision { get; set; }

        /// <summary>
        /// Gets and sets IsMycroBLE flag for the device
        /// </summary>
        bool IsMycroBLE { get; set; }

        /// <summary>
        /// Gets and sets device secure flag
        /// </summary>
        bool IsSecureFlag { get; set; }
    }
}
