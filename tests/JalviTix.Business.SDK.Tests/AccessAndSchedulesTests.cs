using System.Linq;
using JalviTix.Business.SDK.Commands;
using Xunit;

namespace JalviTix.Business.SDK.Tests
{
    /// <summary>Schedules, door access, Wiegand, OSDP and I/O: what a manager stores comes back from its retrieve.</summary>
    public class AccessAndSchedulesTests : ReaderTest
    {
        [Fact]
        public void AccessSchedule()
        {
            var m = new AccessScheduleManager(Connection); var v = Filled<IAccessScheduleConfiguration>();
            m.StoreAccessSchedule(v);
            AssertSame(v, m.RetrieveAccessSchedule());
        }

        [Fact]
        public void HolidaySchedule()
        {
            var m = new HolidayScheduleManager(Connection); var v = Filled<IHolidayScheduleConfiguration>();
            m.StoreHolidaySchedules(new[] { v });
            AssertSame(v, m.RetrieveHolidaySchedules().Single());
        }

        [Fact]
        public void BiometricSchedule()
        {
            var m = new BiometricScheduleManager(Connection); var v = Filled<IBiometricScheduleConfiguration>();
            m.StoreBiometricSchedule(v);
            AssertSame(v, m.RetrieveBiometricSchedule());
        }

        [Fact]
        public void DoorAccess()
        {
            var m = new DoorAccessConfigurationManager(Connection); var v = Filled<IDoorAccessConfiguration>();
            m.StoreDoorAccessConfiguration(v);
            AssertSame(v, m.RetrieveDoorAccessConfiguration(), "EnableFireAlarmMode", "DoorOpenSchedule", "ClearAlarm");
        }

        [Fact]
        public void DoorOpenSchedule()
        {
            var m = new DoorOpenScheduleManager(Connection); var v = Filled<IDoorOpenScheduleConfiguration>();
            m.StoreDoorOpenSchedule(v);
            AssertSame(v, m.RetrieveDoorOpenSchedule());
        }

        [Fact]
        public void AntiPassback()
        {
            var m = new AntiPassbackManager(Connection); var v = Filled<IAntiPassback>();
            m.StoreAntiPassback(v);
            AssertSame(v, m.RetrieveAntiPassback());
        }

        [Fact]
        public void Antishock()
        {
            var m = new AntishockConfigurationManager(Connection); var v = Filled<IAntishock>();
            m.StoreAntishockSettings(v);
            AssertSame(v, m.RetrieveAntishockSettings());
        }

        [Fact]
        public void ThreatLevel()
        {
            var m = new ThreatLevelSettingsManager(Connection); var v = Filled<IThreatLevelSettings>();
            m.StoreThreatLevelSettings(v);
            AssertSame(v, m.RetrieveThreatLevelSettings());
        }

        [Fact]
        public void TimeAndAttendance()
        {
            var m = new TimeAndAttendanceManager(Connection); var v = Filled<ITimeAndAttendanceConfiguration>();
            m.StoreTimeAttendanceSettings(v);
            AssertSame(v, m.RetrieveTimeAttendanceSettings(), "StartTime", "EndTime", "CommunicationUrl", "CheckOutResetHours", "BreakOutResetHours");
        }

        [Fact]
        public void JobCodes()
        {
            var m = new JobCodeManager(Connection); var v = Filled<IJobcodeSettings>();
            m.StoreJobCodes(v);
            AssertSame(v, m.RetrieveJobCodes());
        }

        [Fact]
        public void Shifts()
        {
            var m = new DeviceShiftManager(Connection); var v = Filled<IShift>();
            m.SaveShiftOnDevice(new[] { v });
            AssertSame(v, m.RetrieveShifts().Single(), "ErrorCode");
        }

        [Fact]
        public void WiegandOutput()
        {
            var m = new WiegandConfigurationManager(Connection); var v = Filled<IOutputWiegand>();
            m.StoreOutputWiegandFormat(v);
            AssertSame(v, m.RetrieveOutputWiegandFormat());
        }

        [Fact]
        public void Osdp()
        {
            var m = new OSDPManager(Connection); var v = Filled<IOSDP>();
            m.StoredOSDPSettings(v);
            AssertSame(v, m.RetrieveOSDPSettings(), "SerialMode", "BaudRate", "ParityBit", "StopBit", "SecureKeyString", "CONSIDER_PERMANENT_LED_FOR_AUTH");
        }

        [Fact]
        public void ExternalReader()
        {
            var m = new ExternalReaderManager(Connection); var v = Filled<IExternalReader>();
            m.StoreExternalReaderSettings(v);
            AssertSame(v, m.RetrieveExternalReaderSettings());
        }

        [Fact]
        public void SpInput()
        {
            var m = new SPIOConfigurationManager(Connection); var v = Filled<ISPInput>();
            m.StoreSPInputSettings(v);
            AssertSame(v, m.RetrieveSPInputSettings());
        }
    }
}
