/*
 * Holds the option lists the plugin uses for device commands and device settings, such as LED
 * colour, serial mode, Wiegand, proximity, QR scanning, time zone and user access rules. Most
 * enums are tagged with a TypeConverter, so component-model conversions go through
 * EnumDescriptionTypeConverter, and most members carry IRDescription text alongside their names.
 * Enums that also carry a JsonConverter attribute are read and written by Newtonsoft.Json through
 * JsonStringToEnumConverter. The rest get Newtonsoft.Json's default handling, which writes
 * numbers, unless the serializer settings add a converter. Every value is explicit, so each
 * integer stays fixed no matter where its member sits.
 */
using IR.Integration.Util;
using IR.Integriti.Integration.Interface;
using IR.Util;
using IR.Util.Translation;
using System;
using System.ComponentModel;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using InvixiumBiometricPlugin.Commands.DeviceCommands;
using Newtonsoft.Json;

namespace InvixiumBiometricPlugin
{
    /// <summary>
    /// Invixium device commands
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum InvixiumCommandType
    {
        /// <summary>
        /// All ten commands carry CommandSupportedDeviceTypes with DeviceType.BiometricReader as
        /// their only device type. PushConfiguration, DeleteAllUsers, DeleteAllLogs, RebootDevice
        /// and FullFactoryReset have no CommandDataType attribute.
        /// </summary>
        [IRDescription("PushConfiguration (Integriti to Device)"), CommandSupportedDeviceTypes(DeviceType.BiometricReader)]
        PushConfiguration = 0,
        /// <summary>
        /// SetTime is the first of five commands that also name a CommandDataType, here
        /// BiometricTimeCommandData from the imported Commands.DeviceCommands namespace. Code that
        /// reads this attribute finds it only on those five members.
        /// </summary>
        [CommandSupportedDeviceTypes(DeviceType.BiometricReader), IRDescription("Set Device Time (Integriti to Device)"), CommandDataType(typeof(BiometricTimeCommandData))]
        SetTime = 1,
        [CommandSupportedDeviceTypes(DeviceType.BiometricReader), IRDescription("Delete All Users (Integriti to Device)")]
        DeleteAllUsers = 2,
        [CommandSupportedDeviceTypes(DeviceType.BiometricReader), IRDescription("Delete All Logs (Integriti to Device)")]
        DeleteAllLogs = 3,
        [IRDescription("Reboot Device (Integriti to Device)"), CommandSupportedDeviceTypes(DeviceType.BiometricReader)]
        RebootDevice = 4,
        /// <summary>
        /// Restoring the configuration (5) and the full factory reset (6) are separate values. Of
        /// the two, only the restore command names a data type.
        /// </summary>
        [CommandDataType(typeof(BiometricDeviceRestoreToDefaultConfigurationCommandData)), CommandSupportedDeviceTypes(DeviceType.BiometricReader), IRDescription("Restore DeviceConfiguration To Default (Integriti to Device)")]
        RestoreDeviceConfigurationToDefault = 5,
        [CommandSupportedDeviceTypes(DeviceType.BiometricReader), IRDescription("Full Factory Reset (Integriti to Device)")]
        FullFactoryReset = 6,
        /// <summary>
        /// The member name is used as it stands. Renaming it would change its ToString text and
        /// what Enum.Parse accepts, while its value 7 would stay the same.
        /// </summary>
        [CommandDataType(typeof(BiometricDeviceTelnetEnableCommandData)), CommandSupportedDeviceTypes(DeviceType.BiometricReader), IRDescription("Enable / Disable Telnet on Device (Integriti to Device)")]
        PushEnableTenetConfiguration = 7,
        [CommandDataType(typeof(BiometricDeviceDownloadDeviceLogsCommandData)), CommandSupportedDeviceTypes(DeviceType.BiometricReader), IRDescription("Download Device Logs (Integriti to Device)")]
        DownloadDeviceLogs = 8,
        /// <summary>
        /// Values 0 to 9 are contiguous, so a cast from any integer in that range lands on a named
        /// command, and Enum.IsDefined rejects anything outside it.
        /// </summary>
        [CommandDataType(typeof(BiometricDeviceUpgradeFirmwareCommandData)), CommandSupportedDeviceTypes(DeviceType.BiometricReader), IRDescription("Upgrade Firmware (Integriti to Device)")]
        UpgradeFirmware = 9
    }

    /// <summary>
    /// None is 0, so a field of this type that is never set reads as None. The JsonConverter
    /// attribute sends this enum through JsonStringToEnumConverter instead of Newtonsoft.Json's
    /// default numeric output.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum OSDPLEDColorOptions
    {
        [IRDescription("None")]
        None = 0,
        /// <summary>
        /// The member name RED differs in case from its description "Red". A name lookup such as
        /// Enum.Parse without ignoreCase needs "RED", while the description text is "Red".
        /// </summary>
        [IRDescription("Red")]
        RED = 1,
        [IRDescription("Green")]
        Green = 2,
        [IRDescription("Yellow")]
        Yellow = 3,
        [IRDescription("Blue")]
        Blue = 4
    }

    /// <summary>
    /// This enum has a TypeConverter but no JsonConverter attribute, so Newtonsoft.Json writes it
    /// as 0 or 1 unless its settings add a string converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum OSDPSerialMode
    {
        [IRDescription("RS232")]
        RS232 = 0,
        [IRDescription("RS485")]
        RS485 = 1
    }

    /// <summary>
    /// No member is 0, yet default(OutputWiegandIDEnumOptions) and any unset field hold 0. That
    /// value matches no name, fails Enum.IsDefined, and is neither DefaultCard nor ActualCard.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum OutputWiegandIDEnumOptions
    {
        [IRDescription("DefaultCard")]
        DefaultCard = 1,
        [IRDescription("ActualCard")]
        ActualCard = 2
    }

    /// <summary>
    /// Levels rise from 1 to 4, so a comparison such as level &gt;= ProximityLevelOptions.Medium
    /// follows the Low-to-VeryHigh scale. As above, 0 has no name.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum ProximityLevelOptions
    {
        [IRDescription("Low")]
        Low = 1,
        [IRDescription("Medium")]
        Medium = 2,
        [IRDescription("High")]
        High = 3,
        /// <summary>
        /// The member name VeryHigh and its two-word description "Very High" differ, so the name
        /// can't be matched against the shown text.
        /// </summary>
        [IRDescription("Very High")]
        VeryHigh = 4
    }

    /// <summary>
    /// Both (3) equals WakeUpLCD | DoIdentification (1 | 2) as a number, but the enum has no
    /// [Flags] attribute, so 3 is just one more named value. An unset field holds the unnamed 0.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum ProximitySensorActionOptions
    {
        /// <summary>
        /// WakeUpLCD is described as "Activate LCD", so the description is not built from the
        /// member name.
        /// </summary>
        [IRDescription("Activate LCD")]
        WakeUpLCD = 1,
        [IRDescription("Do Identification")]
        DoIdentification = 2,
        [IRDescription("Both")]
        Both = 3
    }

    /// <summary>
    /// Values run 0 to 5 and then jump to 7. A cast of 6 gives an unnamed value that Enum.IsDefined
    /// rejects. BOTH is 2, not NORMAL | DYNAMIC (0 | 1 = 1), so bitwise tests can't detect it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum QRCodeScanningTypeEnumOptions
    {
        [IRDescription("Normal")]
        NORMAL = 0,
        [IRDescription("Dynamic")]
        DYNAMIC = 1,
        [IRDescription("Both")]
        BOTH = 2,
        [IRDescription("CUSTOM Riyadh")]
        CUSTOM_Riyadh = 3,
        [IRDescription("Nedap")]
        Nedap = 4,
        [IRDescription("IDC")]
        IDC = 5,
        /// <summary>
        /// Because 6 is skipped, the seven members end at 7, so the highest value is not the member
        /// count minus one.
        /// </summary>
        [IRDescription("Static Json")]
        STATIC_JSON = 7
    }

    /// <summary>
    /// The only member sits at 0, so default(SecureChannelKeyTypeOptions) and any unset field of
    /// this type read as AES128.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [JsonConverter(typeof(JsonStringToEnumConverter))]
    public enum SecureChannelKeyTypeOptions
    {
        [IRDescription("AES128")]
        AES128 = 0
    }

    /// <summary>
    /// SelectTimeZone (0) is the default, and its description is a prompt rather than an offset.
    /// Values 1 to 139 are contiguous. The offset exists only in each description: members run from
    /// UTC-12:00 up to UTC-01:00, then from UTC+14:00 down to UTC+00:00, with Etc_GMT last at 139.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TimeZoneOptions
    {
        [IRDescription("Select UTC TimeZone")]
        SelectTimeZone = 0,
        /// <summary>
        /// Etc_GMT_12 is described as UTC-12:00, while Etc_GMT__12 (53) is described as UTC+12:00.
        /// The single or double underscore tells them apart, and the number in the name does not
        /// give the sign.
        /// </summary>
        [IRDescription("(UTC-12:00) International Date Line West")]
        Etc_GMT_12 = 1,
        [IRDescription("(UTC-11:00) Coordinated Universal Time-11")]
        Etc_GMT_11 = 2,
        [IRDescription("(UTC-10:00) Hawaii")]
        US_Hawaii = 3,
        [IRDescription("(UTC-10:00) Aleutian Islands")]
        US_Aleutian = 4,
        [IRDescription("(UTC-09:30) Marquesas Islands")]
        Pacific_Marquesas = 5,
        /// <summary>
        /// Several members share an offset: Etc_GMT_9 (6) and US_Alaska (7) are both described as
        /// UTC-09:00. An offset alone can't pick a member, although (TimeZoneOptions)6 is always
        /// Etc_GMT_9.
        /// </summary>
        [IRDescription("(UTC-09:00) Coordinated Universal Time-09")]
        Etc_GMT_9 = 6,
        [IRDescription("(UTC-09:00) Alaska")]
        US_Alaska = 7,
        [IRDescription("(UTC-08:00) Pacific Time (US & Canada)")]
        Canada_Pacific = 8,
        [IRDescription("(UTC-08:00) Coordinated Universal Time-08")]
        Etc_GMT_8 = 9,
        [IRDescription("(UTC-08:00) Baja California")]
        America_Tijuana = 10,
        [IRDescription("(UTC-07:00) Mountain Time (US & Canada)")]
        US_Mountain = 11,
        [IRDescription("(UTC-07:00) Chihuahua, La Paz, Mazatlan")]
        America_Chihuahua = 12,
        [IRDescription("(UTC-07:00) Arizona")]
        US_Arizona = 13,
        [IRDescription("(UTC-06:00) Saskatchewan")]
        Canada_Saskatchewan = 14,
        [IRDescription("(UTC-06:00) Guadalajara, Mexico City, Monterrey")]
        America_Mexico_City = 15,
        [IRDescription("(UTC-06:00) Easter Island")]
        Pacific_Easter = 16,
        [IRDescription("(UTC-06:00) Central Time (US & Canada)")]
        US_Central = 17,
        [IRDescription("(UTC-06:00) Central America")]
        America_Guatemala = 18,
        [IRDescription("(UTC-05:00) Turks and Caicos")]
        America_Grand_Turk = 19,
        [IRDescription("(UTC-05:00) Indiana (East)")]
        America_Indianapolis = 20,
        [IRDescription("(UTC-05:00) Havana")]
        America_Havana = 21,
        [IRDescription("(UTC-05:00) Haiti")]
        America_Port__au__Prince = 22,
        [IRDescription("(UTC-05:00) Eastern Time (US & Canada)")]
        US_Eastern = 23,
        [IRDescription("(UTC-05:00) Chetumal")]
        America_Cancun = 24,
        [IRDescription("(UTC-05:00) Bogota, Lima, Quito, Rio Branco")]
        America_Bogota = 25,
        [IRDescription("(UTC-04:00) Santiago")]
        America_Santiago = 26,
        [IRDescription("(UTC-04:00) Georgetown, La Paz, Manaus, San Juan")]
        America_La_Paz = 27,
        [IRDescription("(UTC-04:00) Cuiaba")]
        America_Cuiaba = 28,
        [IRDescription("(UTC-04:00) Caracas")]
        America_Caracas = 29,
        [IRDescription("(UTC-04:00) Atlantic Time (Canada)")]
        Canada_Atlantic = 30,
        [IRDescription("(UTC-04:00) Asuncion")]
        America_Asuncion = 31,
        [IRDescription("(UTC-03:30) Newfoundland")]
        Canada_Newfoundland = 32,
        [IRDescription("(UTC-03:00) Salvador")]
        America_Bahia = 33,
        [IRDescription("(UTC-03:00) Saint Pierre and Miquelon")]
        America_Miquelon = 34,
        [IRDescription("(UTC-03:00) Punta Arenas")]
        America_Punta_Arenas = 35,
        [IRDescription("(UTC-03:00) Montevideo")]
        America_Montevideo = 36,
        [IRDescription("(UTC-03:00) Greenland")]
        America_Godthab = 37,
        [IRDescription("(UTC-03:00) City of Buenos Aires")]
        America_Buenos_Aires = 38,
        [IRDescription("(UTC-03:00) Cayenne, Fortaleza")]
        America_Cayenne = 39,
        [IRDescription("(UTC-03:00) Brasilia")]
        America_Sao_Paulo = 40,
        [IRDescription("(UTC-03:00) Araguaina")]
        America_Araguaina = 41,
        [IRDescription("(UTC-02:00) Mid-Atlantic - Old")]
        Atlantic_South_Georgia = 42,
        [IRDescription("(UTC-02:00) Coordinated Universal Time-02")]
        Etc_GMT_2 = 43,
        [IRDescription("(UTC-01:00) Cabo Verde Is.")]
        Atlantic_Cape_Verde = 44,
        [IRDescription("(UTC-01:00) Azores")]
        Atlantic_Azores = 45,
        /// <summary>
        /// The order wraps here, from Atlantic_Azores (45, UTC-01:00) to Pacific_Kiritimati (46,
        /// UTC+14:00). Sorting by value therefore does not sort by offset.
        /// </summary>
        [IRDescription("(UTC+14:00) Kiritimati Island")]
        Pacific_Kiritimati = 46,
        [IRDescription("(UTC+13:00) Samoa")]
        Pacific_Samoa = 47,
        [IRDescription("(UTC+13:00) Nuku'alofa")]
        Pacific_Tongatapu = 48,
        [IRDescription("(UTC+13:00) Coordinated Universal Time+13")]
        Etc_GMT__13 = 49,
        [IRDescription("(UTC+12:45) Chatham Islands")]
        Pacific_Chatham = 50,
        [IRDescription("(UTC+12:00) Petropavlovsk-Kamchatsky - Old")]
        Asia_Kamchatka = 51,
        [IRDescription("(UTC+12:00) Fiji")]
        Pacific_Fiji = 52,
        [IRDescription("(UTC+12:00) Coordinated Universal Time+12")]
        Etc_GMT__12 = 53,
        [IRDescription("(UTC+12:00) Auckland, Wellington")]
        Pacific_Auckland = 54,
        [IRDescription("(UTC+12:00) Anadyr, Petropavlovsk-Kamchatsky")]
        Asia_Anadyr = 55,
        [IRDescription("(UTC+11:00) Solomon Is., New Caledonia")]
        Pacific_Guadalcanal = 56,
        [IRDescription("(UTC+11:00) Sakhalin")]
        Asia_Sakhalin = 57,
        [IRDescription("(UTC+11:00) Norfolk Island")]
        Pacific_Norfolk = 58,
        [IRDescription("(UTC+11:00) Magadan")]
        Asia_Magadan = 59,
        [IRDescription("(UTC+11:00) Chokurdakh")]
        Asia_Srednekolymsk = 60,
        [IRDescription("(UTC+11:00) Bougainville Island")]
        Pacific_Bougainville = 61,
        [IRDescription("(UTC+10:30) Lord Howe Island")]
        Australia_Lord_Howe = 62,
        [IRDescription("(UTC+10:00) Vladivostok")]
        Asia_Vladivostok = 63,
        [IRDescription("(UTC+10:00) Hobart")]
        Australia_Hobart = 64,
        [IRDescription("(UTC+10:00) Guam, Port Moresby")]
        Pacific_Port_Moresby = 65,
        [IRDescription("(UTC+10:00) Canberra, Melbourne, Sydney")]
        Australia_Sydney = 66,
        [IRDescription("(UTC+10:00) Brisbane")]
        Australia_Brisbane = 67,
        [IRDescription("(UTC+09:30) Darwin")]
        Australia_Darwin = 68,
        [IRDescription("(UTC+09:30) Adelaide")]
        Australia_Adelaide = 69,
        [IRDescription("(UTC+09:00) Yakutsk")]
        Asia_Yakutsk = 70,
        [IRDescription("(UTC+09:00) Seoul")]
        Asia_Seoul = 71,
        [IRDescription("(UTC+09:00) Pyongyang")]
        Asia_Pyongyang = 72,
        [IRDescription("(UTC+09:00) Osaka, Sapporo, Tokyo")]
        Asia_Tokyo = 73,
        [IRDescription("(UTC+09:00) Chita")]
        Asia_Chita = 74,
        [IRDescription("(UTC+08:45) Eucla")]
        Australia_Eucla = 75,
        [IRDescription("(UTC+08:00) Ulaanbaatar")]
        Asia_Ulaanbaatar = 76,
        [IRDescription("(UTC+08:00) Taipei")]
        Asia_Taipei = 77,
        [IRDescription("(UTC+08:00) Perth")]
        Australia_Perth = 78,
        [IRDescription("(UTC+08:00) Kuala Lumpur, Singapore")]
        Asia_Singapore = 79,
        [IRDescription("(UTC+08:00) Irkutsk")]
        Asia_Irkutsk = 80,
        [IRDescription("(UTC+08:00) Beijing, Chongqing, Hong Kong, Urumqi")]
        Asia_Chongqing = 81,
        [IRDescription("(UTC+07:00) Tomsk")]
        Asia_Tomsk = 82,
        [IRDescription("(UTC+07:00) Novosibirsk")]
        Asia_Novosibirsk = 83,
        [IRDescription("(UTC+07:00) Krasnoyarsk")]
        Asia_Krasnoyarsk = 84,
        [IRDescription("(UTC+07:00) Hovd")]
        Asia_Hovd = 85,
        [IRDescription("(UTC+07:00) Barnaul, Gorno-Altaysk")]
        Asia_Barnaul = 86,
        [IRDescription("(UTC+07:00) Bangkok, Hanoi, Jakarta")]
        Asia_Bangkok = 87,
        [IRDescription("(UTC+06:30) Yangon (Rangoon)")]
        Asia_Rangoon = 88,
        [IRDescription("(UTC+06:00) Omsk")]
        Asia_Omsk = 89,
        [IRDescription("(UTC+06:00) Dhaka")]
        Asia_Dhaka = 90,
        [IRDescription("(UTC+06:00) Astana")]
        Asia_Almaty = 91,
        /// <summary>
        /// Not every offset is a whole hour: Kathmandu is +05:45 and Eucla above is +08:45. Turning
        /// a description into hours must keep the minutes.
        /// </summary>
        [IRDescription("(UTC+05:45) Kathmandu")]
        Asia_Katmandu = 92,
        [IRDescription("(UTC+05:30) Sri Jayawardenepura")]
        Asia_Colombo = 93,
        [IRDescription("(UTC+05:30) Chennai, Kolkata, Mumbai, New Delhi")]
        Asia_Calcutta = 94,
        [IRDescription("(UTC+05:00) Qyzylorda")]
        Asia_Qyzylorda = 95,
        [IRDescription("(UTC+05:00) Islamabad, Karachi")]
        Asia_Karachi = 96,
        [IRDescription("(UTC+05:00) Ekaterinburg")]
        Asia_Yekaterinburg = 97,
        [IRDescription("(UTC+05:00) Ashgabat, Tashkent")]
        Asia_Tashkent = 98,
        [IRDescription("(UTC+04:30) Kabul")]
        Asia_Kabul = 99,
        [IRDescription("(UTC+04:00) Yerevan")]
        Asia_Yerevan = 100,
        [IRDescription("(UTC+04:00) Volgograd")]
        Europe_Volgograd = 101,
        [IRDescription("(UTC+04:00) Tbilisi")]
        Asia_Tbilisi = 102,
        [IRDescription("(UTC+04:00) Saratov")]
        Europe_Saratov = 103,
        [IRDescription("(UTC+04:00) Port Louis")]
        Indian_Mauritius = 104,
        [IRDescription("(UTC+04:00) Izhevsk, Samara")]
        Europe_Samara = 105,
        [IRDescription("(UTC+04:00) Baku")]
        Asia_Baku = 106,
        [IRDescription("(UTC+04:00) Astrakhan, Ulyanovsk")]
        Europe_Astrakhan = 107,
        [IRDescription("(UTC+04:00) Abu Dhabi, Muscat")]
        Asia_Dubai = 108,
        [IRDescription("(UTC+03:30) Tehran")]
        Asia_Tehran = 109,
        [IRDescription("(UTC+03:00) Nairobi")]
        Africa_Nairobi = 110,
        [IRDescription("(UTC+03:00) Moscow, St. Petersburg")]
        Europe_Moscow = 111,
        [IRDescription("(UTC+03:00) Minsk")]
        Europe_Minsk = 112,
        [IRDescription("(UTC+03:00) Kuwait, Riyadh")]
        Asia_Riyadh = 113,
        [IRDescription("(UTC+03:00) Istanbul")]
        Europe_Istanbul = 114,
        [IRDescription("(UTC+03:00) Baghdad")]
        Asia_Baghdad = 115,
        [IRDescription("(UTC+02:00) Windhoek")]
        Africa_Windhoek = 116,
        [IRDescription("(UTC+02:00) Tripoli")]
        Africa_Tripoli = 117,
        [IRDescription("(UTC+02:00) Khartoum")]
        Africa_Khartoum = 118,
        [IRDescription("(UTC+02:00) Kaliningrad")]
        Europe_Kaliningrad = 119,
        [IRDescription("(UTC+02:00) Jerusalem")]
        Asia_Jerusalem = 120,
        [IRDescription("(UTC+02:00) Helsinki, Kyiv, Riga, Sofia, Tallinn, Vilnius")]
        Europe_Helsinki = 121,
        [IRDescription("(UTC+02:00) Harare, Pretoria")]
        Africa_Harare = 122,
        [IRDescription("(UTC+02:00) Gaza, Hebron")]
        Asia_Hebron = 123,
        [IRDescription("(UTC+02:00) Damascus")]
        Asia_Damascus = 124,
        [IRDescription("(UTC+02:00) Chisinau")]
        Europe_Chisinau = 125,
        [IRDescription("(UTC+02:00) Cairo")]
        Africa_Cairo = 126,
        [IRDescription("(UTC+02:00) Beirut")]
        Asia_Beirut = 127,
        [IRDescription("(UTC+02:00) Athens, Bucharest")]
        Europe_Bucharest = 128,
        [IRDescription("(UTC+02:00) Amman")]
        Asia_Amman = 129,
        [IRDescription("(UTC+01:00) West Central Africa")]
        Africa_Lagos = 130,
        [IRDescription("(UTC+01:00) Sarajevo, Skopje, Warsaw, Zagreb")]
        Europe_Warsaw = 131,
        [IRDescription("(UTC+01:00) Casablanca")]
        Africa_Casablanca = 132,
        [IRDescription("(UTC+01:00) Brussels, Copenhagen, Madrid, Paris")]
        Europe_Paris = 133,
        [IRDescription("(UTC+01:00) Belgrade, Bratislava, Budapest, Ljubljana, Prague")]
        Europe_Budapest = 134,
        [IRDescription("(UTC+01:00) Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna")]
        Europe_Berlin = 135,
        [IRDescription("(UTC+00:00) Sao Tome")]
        Africa_Sao_Tome = 136,
        [IRDescription("(UTC+00:00) Monrovia, Reykjavik")]
        Atlantic_Reykjavik = 137,
        [IRDescription("(UTC+00:00) Dublin, Edinburgh, Lisbon, London")]
        Europe_London = 138,
        /// <summary>
        /// Etc_GMT's description reads "(UTC)" with no signed hh:mm offset, unlike the
        /// "(UTC+00:00)" entries before it. Parsing that expects a sign and hh:mm does not match
        /// this last member.
        /// </summary>
        [IRDescription("(UTC) Coordinated Universal Time")]
        Etc_GMT = 139
    }

    /// <summary>
    /// Unlike the other TypeConverter-tagged enums in this file, these members carry no
    /// IRDescription attributes. Values are sparse and not declared in numeric order.
    /// Enum.GetValues returns them sorted by value, so CardAndFace (31) and CardAndFaceAndFinger
    /// (32) come last, after FaceAndFingerAndPin (26), even though they are declared after
    /// CardAndPin (13).
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum UserLevelAccessRuleOption
    {
        // Do not change the order of the below settings, else UI will set wrong values
        NONE = 0, // None
        /// <summary>
        /// The values leave unnamed gaps at 3 to 6, 8 to 9, 11 to 12, 14 to 18 and 27 to 30. A cast
        /// from any of those integers gives a value that Enum.IsDefined rejects and that ToString
        /// prints as a bare number.
        /// </summary>
        BiometricsOnly = 1, // Fingerprint Only, Fingerprint and PIN
        BiometricsAndPin = 2,
        CardOnly = 7, // Card only, Fingerprint and Card, Card and PIN
        CardAndBiometrics = 10,
        CardAndPin = 13,
        CardAndFace = 31,
        CardAndFaceAndFinger = 32,
        /// <summary>
        /// Values 19 to 26 form one contiguous block, unlike the card values declared before them.
        /// </summary>
        IdOnly = 19, // ID only, Finger and ID, ID and PIN, Finger, ID and PIN
        IdAndBiometrics = 20,
        IdAndPin = 21,
        IdAndBiometricAndPin = 22,
        FaceOnly = 23, // Face Only, Face and Finger, Face and PIN, Face, Finger and PIN
        FaceAndFinger = 24,
        FaceAndPin = 25,
        FaceAndFingerAndPin = 26
    }

    /// <summary>
    /// This enum shares names and values 0, 1 and 2 with WiegandTypeOptions at the end of the file,
    /// so a cast through int maps each member to its namesake. For example,
    /// (WiegandTypeOptions)(int)WiegandInputFormatType.Custom is WiegandTypeOptions.Custom. The two
    /// types are still distinct and don't convert implicitly.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum WiegandInputFormatType
    {
        /// <summary>
        /// Standard26Bits is 0, so every unset field of this type takes it.
        /// </summary>
        [IRDescription("Default Starndard 26-bit")]
        Standard26Bits = 0,
        [IRDescription("Passthru")]
        Passthru = 1,
        [IRDescription("Custom")]
        Custom = 2
    }

    /// <summary>
    /// None (0) is the default. The two pass-through modes are alternatives rather than bits: 1 and
    /// 2 exist, but no member is 3.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum WiegandInputPassThruType
    {
        [IRDescription("None")]
        None = 0,
        [IRDescription("Wiegand Pass Through")]
        WiegandPassThru = 1,
        [IRDescription("Card Pass Through")]
        CardPassThru = 2
    }

    /// <summary>
    /// This enum carries no TypeConverter, JsonConverter or IRDescription attributes.
    /// Component-model conversion therefore uses the member name, and Newtonsoft.Json by default
    /// writes the number.
    /// </summary>
    public enum WiegandTypeOptions
    {
        /// <summary>
        /// Standard26Bits
        /// </summary>
        Standard26Bits = 0,
        /// <summary>
        /// Passthru
        /// </summary>
        Passthru = 1,
        /// <summary>
        /// Custom
        /// </summary>
        Custom = 2,
    }

}
