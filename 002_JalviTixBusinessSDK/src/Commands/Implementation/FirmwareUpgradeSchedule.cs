/*
 * Serializes a firmware upgrade schedule as TLV entries: the IsSchedule flag is always written,
 * and the scheduled moment only when it is later than DateTime.MinValue.
 */
using System;
using System.IO;
using System.Linq;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class FirmwareUpgradeSchedule : IFirmwareUpgradeSchedule
    {
        public bool IsSchedule { get; set; }
        public DateTime ScheduleDateTime { get; set; }

        public static byte[] Serialize(IFirmwareUpgradeSchedule obj)
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                TLVSerializer.WriteTLV(writer, (byte)FirmwareUpgradeSchedulePropertyTag.IsSchedule, obj.IsSchedule);
                // An unset DateTime equals MinValue, so no date or time is written for it.
                // Otherwise the date and a whole-second time of day go out as separate entries, so
                // 09:15:42.500 is sent as 09:15:42.
                if (obj.ScheduleDateTime > DateTime.MinValue)
                {
                    TLVSerializer.WriteTLV(writer, (byte)FirmwareUpgradeSchedulePropertyTag.ScheduleDate, obj.ScheduleDateTime);
                    TLVSerializer.WriteTLV(writer, (byte)FirmwareUpgradeSchedulePropertyTag.ScheduleTime, new TimeSpan(obj.ScheduleDateTime.Hour, obj.ScheduleDateTime.Minute, obj.ScheduleDateTime.Second));
                }
                return memoryStream.ToArray();
            }
        }
    }
}
