/*
 * Turns a device's TLV-encoded list of changed settings groups into one bool flag per group.
 * Deserialize walks the buffer record by record, takes the first four bytes of each record's
 * payload as a DeviceSettingsParameterPropertyTag value, and sets the flag that value names to
 * true. The record's own tag is read only to move the reader forward and plays no part in choosing
 * the flag. Groups that no record names stay false, so the result reports which groups appear in
 * the buffer and carries no setting values.
 */
using System;
using System.IO;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Flag holder handed out as IDeviceSettingsParameter; within this code its only producer is
    /// Deserialize, and a freshly constructed instance has every flag false.
    /// </summary>
    internal class DeviceSettingsParameter : IDeviceSettingsParameter
    {
        /// <summary>
        /// Each HasChanged flag below defaults to false and is set only by its matching case in
        /// Deserialize; the public setters let other code change them, and Deserialize never sets
        /// one back to false.
        /// </summary>
        public bool HasChangedEthernetSettings
        {
            get; set;
        }

        public bool HasChangedWifiSettings
        {
            get; set;
        }

        /// <summary>
        /// Set by the SerailSettings tag; the spelling matches that tag name, so renaming either
        /// one means editing the switch case as well.
        /// </summary>
        public bool HasChangedSerailSettings
        {
            get; set;
        }

        public bool HasChangedUsbAuxSettings
        {
            get; set;
        }

        public bool HasChangedComPortSettings
        {
            get; set;
        }

        public bool HasChangedLedSettings
        {
            get; set;
        }

        public bool HasChangedBuzzerSettings
        {
            get; set;
        }

        public bool HasChangedAudioSettings
        {
            get; set;
        }

        /// <summary>
        /// Separate from HasChangedDeviceProductInfoSettings; each is set by its own tag,
        /// DeviceInfoSettings and DeviceProductInfoSettings.
        /// </summary>
        public bool HasChangedDeviceInfoSettings
        {
            get; set;
        }

        public bool HasChangedAccessScheduleSettings
        {
            get; set;
        }

        public bool HasChangedHolidayScheduleSettings
        {
            get; set;
        }

        public bool HasChangedBiometricScheduleSettings
        {
            get; set;
        }

        public bool HasChangedDeviceAccessRuleSettings
        {
            get; set;
        }

        public bool HasChangedTimeAndAttendanceSettings
        {
            get; set;
        }

        /// <summary>
        /// Set by the AntishockConfigSettings tag; the capital S in this property name does not
        /// appear in the tag name.
        /// </summary>
        public bool HasChangedAntiShockConfigSettings
        {
            get; set;
        }

        public bool HasChangedFingerPrintSensorSettings
        {
            get; set;
        }

        public bool HasChangedProximitySensorSettings
        {
            get; set;
        }

        public bool HasChangedSPInSettings
        {
            get; set;
        }

        public bool HasChangedSPOutSettings
        {
            get; set;
        }

        public bool HasChangedDeviceProductInfoSettings
        {
            get; set;
        }

        public bool HasChangedTTSSettings
        {
            get; set;
        }

        public bool HasChangedDeviceNotificationSettings
        {
            get; set;
        }

        /// <summary>
        /// Set by the DeviceSerialNo tag despite the spelling here; only the fact that a record
        /// named it is kept, not a serial number, because Deserialize uses no payload bytes past
        /// the fourth.
        /// </summary>
        public bool HasChangedDevcieSerialNo
        {
            get; set;
        }

        public bool HasChangedDeviceProductType
        {
            get; set;
        }

        public bool HasChangedDoorAccessControlSettings
        {
            get; set;
        }

        public bool HasChangedInputWiegandFormatSettings
        {
            get; set;
        }

        public bool HasChangedOutputWiegandFormatSettings
        {
            get; set;
        }

        public bool HasChangedSystemNotificationSettings
        {
            get; set;
        }

        public bool HasChangedFireAlarmSettings
        {
            get; set;
        }

        public bool HasChangedSSLSettings
        {
            get; set;
        }

        public bool HasChangedDeviceLogSettings
        {
            get; set;
        }

        public bool HasChangedDeviceSecuritySettings
        {
            get; set;
        }

        public bool HasChangedWiegandPulseSettings
        {
            get; set;
        }

        public bool HasChangedTimeZoneSettings
        {
            get; set;
        }

        public bool HasChangedVNCServerSettings
        {
            get; set;
        }

        public bool HasChangedSESUpdateSettings
        {
            get; set;
        }

        public bool HasChangedDeviceIdSettings
        {
            get; set;
        }

        public bool HasChangedCSNByteBitOrderSettings
        {
            get; set;
        }

        public bool HasChangedMultiUserSettings
        {
            get; set;
        }

        public bool HasChangedSmartCardLayoutSettings
        {
            get; set;
        }

        public bool HasChangedDESFireSmartCardSettings
        {
            get; set;
        }

        /// <summary>
        /// Set by the tag spelled SmarCardKeySettings, whose name differs from this property's;
        /// search for that tag name when tracing where it is set.
        /// </summary>
        public bool HasChangedSmartCardKeyFlagSettings
        {
            get; set;
        }
        public bool HasChangedSRLMatchOnServerSettings
        {
            get; set;
        }

        public bool HasChangedVOIPSettings
        {
            get; set;
        }

        public bool HasChangedBluetoothSettings
        {
            get; set;
        }

        public bool HasChangedDisplaySettings
        {
            get; set;
        }

        /// <summary>
        /// Set by the tag spelled CustomizeCapactiySettings, so the property and tag names do not
        /// match letter for letter.
        /// </summary>
        public bool HasChangedCustomizeCapacitySettings
        {
            get; set;
        }

        /// <summary>
        /// Set by the MAX tag through the same switch path as every other flag; Deserialize treats
        /// that value like any other member.
        /// </summary>
        public bool HasChangedMAX
        {
            get; set;
        }

        public bool HasChangedIClassSmartCardSettings
        {
            get; set;
        }

        /// <summary>
        /// Reads the buffer as consecutive TLV records until the stream position reaches its
        /// length, then returns a new instance with the named flags set. An empty buffer skips the
        /// loop and returns every flag false. Each record needs a payload of at least four bytes,
        /// since BitConverter.ToInt32 throws on a shorter array.
        /// </summary>
        internal static IDeviceSettingsParameter Deserialize(byte[] buffer)
        {
            // Created before reading so flags accumulate across records; a group named by two
            // records is simply set true twice.
            var deviceSettingsParameter = new DeviceSettingsParameter();
            // The using blocks dispose the reader and stream on every exit, including an exception
            // thrown partway through; the return comes after them, so a throw yields no partly
            // filled instance.
            using (var memStream = new MemoryStream(buffer))
            {
                using (var binReader = new BinaryReader(memStream))
                {
                    // Stops exactly at the end of the buffer; the check runs only between records,
                    // so the loop relies on each record's length field matching its payload and
                    // leaving the position on the next record's tag.
                    while (binReader.BaseStream.Length != binReader.BaseStream.Position)
                    {
                        // The tag value is discarded, but the read must still happen first: it
                        // moves the reader past the tag bytes so the length read that follows
                        // starts at the length field.
                        TLVSerializer.ReadTag(binReader);
                        // This length decides how many bytes ReadPayLoad consumes, which keeps the
                        // next pass aligned on a record start.
                        int payLoadLength = TLVSerializer.ReadPayLoadLength(binReader);
                        // The payload is fetched in full even though only its first four bytes are
                        // used, so a longer payload still leaves the reader at the next record.
                        var data = TLVSerializer.ReadPayLoad(binReader, payLoadLength);

                        // The group identifier comes from the payload, not from the tag: its first
                        // four bytes are decoded as an Int32 in the machine's byte order. For
                        // example, a payload whose first four bytes decode to
                        // (int)DeviceSettingsParameterPropertyTag.WifiSettings reaches the
                        // WifiSettings case below. The enum cast never fails, even for a number no
                        // member has.
                        var propertyTag = (DeviceSettingsParameterPropertyTag)BitConverter.ToInt32(data, 0);

                        // There is no default case, so a value matching no listed member is
                        // skipped without error and the loop moves on to the next record.
                        switch (propertyTag)
                        {
                            // Each case sets exactly one flag and breaks; a new settings group
                            // needs a property, a tag member and a case here, or records naming it
                            // are dropped without notice.
                            case DeviceSettingsParameterPropertyTag.EthernetSettings:
                                deviceSettingsParameter.HasChangedEthernetSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.WifiSettings:
                                deviceSettingsParameter.HasChangedWifiSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.SerailSettings:
                                deviceSettingsParameter.HasChangedSerailSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.UsbAuxSettings:
                                deviceSettingsParameter.HasChangedUsbAuxSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.ComPortSettings:
                                deviceSettingsParameter.HasChangedComPortSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.LedSettings:
                                deviceSettingsParameter.HasChangedLedSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.BuzzerSettings:
                                deviceSettingsParameter.HasChangedBuzzerSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.AudioSettings:
                                deviceSettingsParameter.HasChangedAudioSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.DeviceInfoSettings:
                                deviceSettingsParameter.HasChangedDeviceInfoSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.AccessScheduleSettings:
                                deviceSettingsParameter.HasChangedAccessScheduleSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.HolidayScheduleSettings:
                                deviceSettingsParameter.HasChangedHolidayScheduleSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.BiometricScheduleSettings:
                                deviceSettingsParameter.HasChangedBiometricScheduleSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.DeviceAccessRuleSettings:
                                deviceSettingsParameter.HasChangedDeviceAccessRuleSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.TimeAndAttendanceSettings:
                                deviceSettingsParameter.HasChangedTimeAndAttendanceSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.AntishockConfigSettings:
                                deviceSettingsParameter.HasChangedAntiShockConfigSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.FingerPrintSensorSettings:
                                deviceSettingsParameter.HasChangedFingerPrintSensorSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.ProximitySensorSettings:
                                deviceSettingsParameter.HasChangedProximitySensorSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.SPInSettings:
                                deviceSettingsParameter.HasChangedSPInSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.SPOutSettings:
                                deviceSettingsParameter.HasChangedSPOutSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.DeviceProductInfoSettings:
                                deviceSettingsParameter.HasChangedDeviceProductInfoSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.TTSSettings:
                                deviceSettingsParameter.HasChangedTTSSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.DeviceNotificationSettings:
                                deviceSettingsParameter.HasChangedDeviceNotificationSettings = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.DeviceSerialNo:
                                deviceSettingsParameter.HasChangedDevcieSerialNo = true;
                                break;

                            case DeviceSettingsParameterPropertyTag.DeviceProductType:
                                deviceSettingsParameter.HasChangedDeviceProductType = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.DoorAccessControlSettings:
                                deviceSettingsParameter.HasChangedDoorAccessControlSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.InputWiegandFormatSettings:
                                deviceSettingsParameter.HasChangedInputWiegandFormatSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.OutputWiegandFormatSettings:
                                deviceSettingsParameter.HasChangedOutputWiegandFormatSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.SystemNotificationSettings:
                                deviceSettingsParameter.HasChangedSystemNotificationSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.FireAlarmSettings:
                                deviceSettingsParameter.HasChangedFireAlarmSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.SSLSettings:
                                deviceSettingsParameter.HasChangedSSLSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.DeviceLogSettings:
                                deviceSettingsParameter.HasChangedDeviceLogSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.DeviceSecuritySettings:
                                deviceSettingsParameter.HasChangedDeviceSecuritySettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.WiegandPulseSettings:
                                deviceSettingsParameter.HasChangedWiegandPulseSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.TimeZoneSettings:
                                deviceSettingsParameter.HasChangedTimeZoneSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.VNCServerSettings:
                                deviceSettingsParameter.HasChangedVNCServerSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.SESUpdateSettings:
                                deviceSettingsParameter.HasChangedSESUpdateSettings = true;
                                break;
                            // The tag member is spelled DeviceIDSettings while the property uses
                            // DeviceId; the casing differs between the two names.
                            case DeviceSettingsParameterPropertyTag.DeviceIDSettings:
                                deviceSettingsParameter.HasChangedDeviceIdSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.CSNByteBitOrderSettings:
                                deviceSettingsParameter.HasChangedCSNByteBitOrderSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.MultiUserSettings:
                                deviceSettingsParameter.HasChangedMultiUserSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.SmartCardLayoutSettings:
                                deviceSettingsParameter.HasChangedSmartCardLayoutSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.DESFireSmartCardSettings:
                                deviceSettingsParameter.HasChangedDESFireSmartCardSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.SmarCardKeySettings:
                                deviceSettingsParameter.HasChangedSmartCardKeyFlagSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.SRLMatchOnServerSettings:
                                deviceSettingsParameter.HasChangedSRLMatchOnServerSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.VOIPSettings:
                                deviceSettingsParameter.HasChangedVOIPSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.BluetoothSettings:
                                deviceSettingsParameter.HasChangedBluetoothSettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.DisplaySettings:
                                deviceSettingsParameter.HasChangedDisplaySettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.CustomizeCapactiySettings:
                                deviceSettingsParameter.HasChangedCustomizeCapacitySettings = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.MAX:
                                deviceSettingsParameter.HasChangedMAX = true;
                                break;
                            case DeviceSettingsParameterPropertyTag.IClassSmartCardSettings:
                                deviceSettingsParameter.HasChangedIClassSmartCardSettings = true;
                                break;
                        }
                    }
                }
            }
            // Returned even when no record matched, so an empty or unrecognized buffer gives an
            // object with every flag false rather than null.
            return deviceSettingsParameter;
        }
    }
}
