namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access, modify device configurations like comports, network, spindrion, relay etc..
    /// </summary>
    public interface IDeviceSettingsParameter
    {
        /// <summary>
        /// Gets and sets the ethernet settings changed flag.
        /// </summary>
        bool HasChangedEthernetSettings
        {
            // The contract defines one independent flag for each settings group. Setting one flag
            // neither implies nor clears any other.
            get;
            // The contract has a public setter, so any caller holding the interface can raise or
            // lower this flag.
            set;
        }

        /// <summary>
        /// Gets and sets the wifi  settings changed flag.
        /// </summary>
        bool HasChangedWifiSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the serial settings changed flag.
        /// </summary>
        bool HasChangedSerailSettings
        {
            // The member name reads "Serail" as written. Renaming it would break every implementer
            // and caller that binds to this name.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the usb settings changed flag.
        /// </summary>
        bool HasChangedUsbAuxSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the wiegand settings changed flag.
        /// </summary>
        bool HasChangedComPortSettings
        {
            // This flag is named for com ports, while its summary speaks of wiegand. Callers must
            // bind to this exact name.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the led settings changed flag.
        /// </summary>
        bool HasChangedLedSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the buzzer settings changed flag.
        /// </summary>
        bool HasChangedBuzzerSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the audio settings changed flag.
        /// </summary>
        bool HasChangedAudioSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device info settings changed flag.
        /// </summary>
        bool HasChangedDeviceInfoSettings
        {
            // This device info flag is separate from the product info and serial number flags
            // below, so each must be set on its own.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the access schedule settings changed flag.
        /// </summary>
        bool HasChangedAccessScheduleSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the holiday schedule settings changed flag.
        /// </summary>
        bool HasChangedHolidayScheduleSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the biometric schedule settings changed flag.
        /// </summary>
        bool HasChangedBiometricScheduleSettings
        {
            // Access, holiday and biometric schedules each have their own flag. Changing one
            // schedule type does not mark the others.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device access rule  settings changed flag.
        /// </summary>
        bool HasChangedDeviceAccessRuleSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the time attendance settings changed flag.
        /// </summary>
        bool HasChangedTimeAndAttendanceSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the antishock config settings changed flag.
        /// </summary>
        bool HasChangedAntiShockConfigSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the finger print sensor settings changed flag.
        /// </summary>
        bool HasChangedFingerPrintSensorSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the proximity sensor  settings changed flag.
        /// </summary>
        bool HasChangedProximitySensorSettings
        {
            // Only plain bool get and set are required here, with no change event, so readers must
            // poll the value.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the external input settings changed flag.
        /// </summary>
        bool HasChangedSPInSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the external output settings changed flag.
        /// </summary>
        bool HasChangedSPOutSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the product info settings  changed flag.
        /// </summary>
        bool HasChangedDeviceProductInfoSettings
        {
            // Product info, serial number and product type are three separate flags. One change
            // may need several of them set.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the tts settings changed flag.
        /// </summary>
        bool HasChangedTTSSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device notification settings changed flag.
        /// </summary>
        bool HasChangedDeviceNotificationSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device serial number setting has changed or not.
        /// </summary>
        bool HasChangedDevcieSerialNo
        {
            // "Devcie" is spelled this way in the member name. Implementers must match it exactly.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device product type setting has changed or not.
        /// </summary>
        bool HasChangedDeviceProductType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the door access control setting has changed or not.
        /// </summary>
        bool HasChangedDoorAccessControlSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the input wiegand format setting has changed or not.
        /// </summary>
        bool HasChangedInputWiegandFormatSettings
        {
            // Input and output wiegand formats are tracked apart. Only the direction that changed
            // needs its flag set.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the output wiegand format setting has changed or not.
        /// </summary>
        bool HasChangedOutputWiegandFormatSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the system notification setting has changed or not.
        /// </summary>
        bool HasChangedSystemNotificationSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the fire alarm setting has changed or not.
        /// </summary>
        bool HasChangedFireAlarmSettings
        {
            // Fire alarm has a flag here, while the alarm value itself is carried by other
            // interfaces.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the ssl settings has changed or not.
        /// </summary>
        bool HasChangedSSLSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device log settings  has changed or not.
        /// </summary>
        bool HasChangedDeviceLogSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device security settings changed or not.
        /// </summary>
        bool HasChangedDeviceSecuritySettings
        {
            // The security flag covers a group that holds a password, yet it is still only a bool.
            // It carries no data of its own.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the wiegand pulse setting has changed or not.
        /// </summary>
        bool HasChangedWiegandPulseSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the timezone setting has changed or not.
        /// </summary>
        bool HasChangedTimeZoneSettings
        {
            // The time zone flag is independent of any clock or date flag. Setting the date alone
            // does not raise it.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the VNC Server setting has changed or not.
        /// </summary>
        bool HasChangedVNCServerSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the SES Update setting has changed or not.
        /// </summary>
        bool HasChangedSESUpdateSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the device Id temperature  setting has changed or not.
        /// </summary>
        bool HasChangedDeviceIdSettings
        {
            // This device Id flag's summary mentions temperature. The member name is what callers
            // actually bind to.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the CSN ByteBit custom Order has changed or not.
        /// </summary>
        bool HasChangedCSNByteBitOrderSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the multi user settings has changed or not.
        /// </summary>
        bool HasChangedMultiUserSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the desfire layout setting has been changed.
        /// </summary>
        bool HasChangedSmartCardLayoutSettings
        {
            // Smart card layout, DESFire, key flag and IClass settings each have a distinct flag
            // and are not one grouped flag.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the DESFire Smart card settings has changed or not.
        /// </summary>
        bool HasChangedDESFireSmartCardSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the SmartCard Key Flag  settings has changed or not.
        /// </summary>
        bool HasChangedSmartCardKeyFlagSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the SRL Match On Server settings has changed or not.
        /// </summary>
        bool HasChangedSRLMatchOnServerSettings
        {
            // SRL match on server is tracked on its own, apart from the SSL and VoIP flags around
            // it.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the VoIP settings has changed or not.
        /// </summary>
        bool HasChangedVOIPSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Bluetooth settings has changed or not.
        /// </summary>
        bool HasChangedBluetoothSettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the display settings has changed or not.
        /// </summary>
        bool HasChangedDisplaySettings
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the customize capacity settings has changed or not.
        /// </summary>
        bool HasChangedCustomizeCapacitySettings
        {
            // Customize capacity has its own flag, matching the two capacity limits in
            // ICustomizeCapacity.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the max settings has changed or not.
        /// </summary>
        bool HasChangedMAX
        {
            // The name "MAX" states no group. Its meaning rests with the implementer, since only a
            // bool is required.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the IClass smartcard settings has changed or not.
        /// </summary>
        bool HasChangedIClassSmartCardSettings
        {
            get;
            set;
        }
    }
}
