/*
 * Decodes a device status reply of two TLV records, a 32-bit status word and a UTF-8 serial
 * number, and unpacks bits 0 to 14 of the word into named bool properties. The Status case in
 * Deserialize calls ReadDeviceStatusInfoBitbyBit, which reads each bit through ConvertToBits,
 * GetBit and ConvertToBool.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class DeviceStatus : IDeviceStatus
    {
        public uint Status
        {
            get;
            set;
        }

        public string SerialNo
        {
            get;
            set;
        }
        /// <summary>
        /// These flags are derived from Status in declaration order, from bit 0 for IsDeviceBusy to
        /// bit 14 for DoorOpenTime; bits 15 to 31 are not exposed, and setting Status afterwards
        /// does not refresh them.
        /// </summary>
        public bool IsDeviceBusy { get; set; }
        public bool EnableAntishockAlarm { get; set; }
        public bool EnableFireAlarm { get; set; }
        public bool EnableDoorLongOpen { get; set; }
        public bool EnableDoorForcefullyOpen { get; set; }
        public bool InProcess { get; set; }
        public bool DoorOpenScheduleApply { get; set; }
        public bool FingerPrintSensorError { get; set; }
        public bool FirmwareUpgradeError { get; set; }
        public bool HasSettingsChanged { get; set; }
        public bool Wait { get; set; }
        public bool DeviceOnBattery { get; set; }
        public bool LowBattery { get; set; }
        public bool CriticalBattery { get; set; }
        public bool DoorOpenTime { get; set; }

        /// <summary>
        /// Reads exactly two TLV records, because the reflection loop reads one only when it
        /// reaches the property named Status or SerialNo. Each record's tag, not the loop order,
        /// picks the target, so the two may come in either order; a record with another tag is
        /// consumed and sets nothing, and bytes after the second record are ignored.
        /// </summary>
        internal static IDeviceStatus Deserialize(byte[] buffer)
        {
            var deviceStatus = new DeviceStatus();
            PropertyInfo[] proInfoArray = deviceStatus.GetType().GetProperties();
            using (var memStream = new MemoryStream(buffer))
            {
                using (var binReader = new BinaryReader(memStream))
                {
                    foreach (PropertyInfo p in proInfoArray)
                    {
                        if (p.Name == "Status" || p.Name == "SerialNo")
                        {
                            var tag = TLVSerializer.ReadTag(binReader);
                            int payLoadLength = TLVSerializer.ReadPayLoadLength(binReader);
                            var data = TLVSerializer.ReadPayLoad(binReader, payLoadLength);

                            var propertyTag = (DeviceStatusCommandTag)tag;

                            switch (propertyTag)
                            {
                                case DeviceStatusCommandTag.Status:
                                    // The flags are derived right after the word is stored, so
                                    // within this method they match it.
                                    deviceStatus.Status = BitConverter.ToUInt32(data, 0);
                                    ReadDeviceStatusInfoBitbyBit(deviceStatus);
                                    break;
                                case DeviceStatusCommandTag.SerialNo:
                                    // The whole payload is decoded, so the record's length field
                                    // alone sets the serial number's length.
                                    deviceStatus.SerialNo = Encoding.UTF8.GetString(data);
                                    break;
                            }
                        }
                    }
                }
            }
            return deviceStatus;
        }

        /// <summary>
        /// Example: Status 0x0A05 has bits 0, 2, 9 and 11 set, so IsDeviceBusy, EnableFireAlarm,
        /// HasSettingsChanged and DeviceOnBattery become true and the rest false.
        /// </summary>
        private static void ReadDeviceStatusInfoBitbyBit(DeviceStatus deviceStatus)
        {
            uint uiDeviceStatus = deviceStatus.Status;
            // The cast to int keeps the bit pattern; a word with bit 31 set becomes negative,
            // which ConvertToBits still renders as 32 digits.
            bool isDeviceBusy = ConvertToBool(GetBit((int)uiDeviceStatus, 0));
            deviceStatus.IsDeviceBusy = isDeviceBusy;
            bool enableAntishockAlarm = ConvertToBool(GetBit((int)uiDeviceStatus, 1));
            deviceStatus.EnableAntishockAlarm = enableAntishockAlarm;
            bool enableFireAlarm = ConvertToBool(GetBit((int)uiDeviceStatus, 2));
            deviceStatus.EnableFireAlarm = enableFireAlarm;
            bool enableDoorLongOpen = ConvertToBool(GetBit((int)uiDeviceStatus, 3));
            deviceStatus.EnableDoorLongOpen = enableDoorLongOpen;
            bool enableDoorForcefullyOpen = ConvertToBool(GetBit((int)uiDeviceStatus, 4));
            deviceStatus.EnableDoorForcefullyOpen = enableDoorForcefullyOpen;
            bool inProcess = ConvertToBool(GetBit((int)uiDeviceStatus, 5));
            deviceStatus.InProcess = inProcess;
            bool doorOpenScheduleApply = ConvertToBool(GetBit((int)uiDeviceStatus, 6));
            deviceStatus.DoorOpenScheduleApply = doorOpenScheduleApply;
            bool fingerPrintSensorError = ConvertToBool(GetBit((int)uiDeviceStatus, 7));
            deviceStatus.FingerPrintSensorError = fingerPrintSensorError;
            bool firmwareUpgradeError = ConvertToBool(GetBit((int)uiDeviceStatus, 8));
            deviceStatus.FirmwareUpgradeError = firmwareUpgradeError;
            bool hasSettingsChanged = ConvertToBool(GetBit((int)uiDeviceStatus, 9));
            deviceStatus.HasSettingsChanged = hasSettingsChanged;
            bool wait = ConvertToBool(GetBit((int)uiDeviceStatus, 10));
            deviceStatus.Wait = wait;
            bool deviceOnBattery = ConvertToBool(GetBit((int)uiDeviceStatus, 11));
            deviceStatus.DeviceOnBattery = deviceOnBattery;
            bool lowBattery = ConvertToBool(GetBit((int)uiDeviceStatus, 12));
            deviceStatus.LowBattery = lowBattery;
            bool criticalBattery = ConvertToBool(GetBit((int)uiDeviceStatus, 13));
            deviceStatus.CriticalBattery = criticalBattery;
            bool doorOpenTime = ConvertToBool(GetBit((int)uiDeviceStatus, 14));
            deviceStatus.DoorOpenTime = doorOpenTime;
        }

        #region Device Status Helper Method

        /// <summary>
        /// Produces exactly 32 characters of 0 and 1, most significant bit first: 5 gives "101",
        /// padded with 29 leading zeros. A negative number already comes back 32 long from
        /// Convert.ToString.
        /// </summary>
        private static string ConvertToBits(int sourceData)
        {
            string bin = Convert.ToString(sourceData, 2);
            int intLen = bin.Length;
            if (intLen == 32)
                return bin;
            string st = new string('0', 32 - intLen);

            return st + bin;
        }

        /// <summary>
        /// Counts from the right end of the string, so bit 0 is index 31; subtracting 48, the code
        /// of '0', turns the character into 0 or 1. A bit number outside 0 to 31 returns -1.
        /// </summary>
        private static int GetBit(int i, int bitNum)
        {
            if ((bitNum < 0) || (bitNum > 31))
            { return -1; }
            return (ConvertToBits(i)[31 - bitNum]) - 48;
        }
        /// <summary>
        /// Any nonzero value, including the -1 GetBit returns for an out-of-range bit, becomes
        /// true; only 0 becomes false.
        /// </summary>
        private static bool ConvertToBool(int ch)
        {
            bool resultBool;
            try
            {
                resultBool = Convert.ToBoolean(ch);
                return resultBool;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        #endregion
    }
}
