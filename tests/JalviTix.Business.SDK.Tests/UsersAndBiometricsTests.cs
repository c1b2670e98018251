/*
 * Tests for users, groups, enrolment, biometric verification and card reads, each run against the
 * reader that ReaderTest starts for the test. The settings managers follow the store, retrieve and
 * AssertSame pattern with Filled values, skipping any property names passed after the retrieved
 * value. The record, group, smart-card and enrolment tests build fixed values by hand and assert
 * chosen fields. The enrolment and card tests first set the bytes the reader will report,
 * Reader.Finger or Reader.Card, and then require the SDK to hand back those same bytes.
 */
using System.Collections.Generic;
using System.Linq;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using Xunit;

namespace JalviTix.Business.SDK.Tests
{
    /// <summary>Users, groups, enrolment, biometrics and cards.</summary>
    public class UsersAndBiometricsTests : ReaderTest
    {
        [Fact]
        public void BiometricConfiguration()
        {
            var m = new BiometricConfigurationManager(Connection); var v = Filled<IBiometricConfiguration>();
            m.StoreBiometricConfiguration(v);
            AssertSame(v, m.RetrieveBiometricConfiguration());
        }

        [Fact]
        public void ProximitySensor()
        {
            var m = new SensorConfigurationManager(Connection); var v = Filled<ISensorSetting>();
            m.StoreProximitySensorSetting(v);
            // SecugenSensorStatus is excluded, so only the other sensor fields must match.
            AssertSame(v, m.RetrieveProximitySensorSetting(), "SecugenSensorStatus");
        }

        [Fact]
        public void MultiUserVerification()
        {
            var m = new MultiUserVerificationManager(Connection); var v = Filled<IMultiUserVerification>();
            m.StoreMultiUserVerificationInformation(v);
            AssertSame(v, m.RetrieveMultiUserVerificationInformation());
        }

        [Fact]
        public void BarcodeAuthentication()
        {
            var m = new BarcodeAuthenticationManager(Connection); var v = Filled<IBarcodeAuthentication>();
            m.StoreBarcodeAuthenticationSettings(v);
            // Both named properties are excluded; every other barcode setting must survive the
            // round trip.
            AssertSame(v, m.RetrieveBarcodeAuthenticationSettings(), "isOnlyQRScanSupport", "IDCKey");
        }

        [Fact]
        public void SmartCardLayout()
        {
            var m = new SmartCardManager(Connection);
            // Three layout bytes and a block count of 3 are set by hand; both must come back
            // unchanged.
            m.StoreSmartCardLayout(new Commands.Implementation.SmartCardSettings { SmartCardLayoutFor1K = new byte[] { 1, 4, 5 }, TotalBlocksFor1KSmartCard = 3 });
            var r = m.RetrieveSmartCardLayout();
            Assert.Equal(new byte[] { 1, 4, 5 }, r.SmartCardLayoutFor1K);
            Assert.Equal(3, r.TotalBlocksFor1KSmartCard);
        }

        [Fact]
        public void UserRecords()
        {
            var m = new UserRecordManager(Connection);
            var user = new DeviceUserRecord { UserRecordId = "U42", FirstName = "Ada", LastName = "Byron", UserType = 1, PinNumber = "4711", AccessSchedule = 2,
                ListOfUserGroup = new List<IGroup> { new Group { GroupId = 300 } }, Cards = new List<ICard> { new Card { CardId = new byte[] { 9, 8 }, CardType = 2 } } };
            // The test requires the returned collection to be empty after saving this one user,
            // who carries one group (300) and one card of type 2.
            Assert.Empty(m.SaveUserRecordListOnDevice(new List<IDeviceUserRecord> { user }));
            var r = m.RetrieveUserRecordById("U42");
            // A single tuple comparison checks all six scalar fields at once, so a failure shows
            // every expected and actual value together.
            Assert.Equal(("U42", "Ada", "Byron", 1, "4711", 2), (r.UserRecordId, r.FirstName, r.LastName, r.UserType, r.PinNumber, r.AccessSchedule));
            // Single throws unless exactly one group and exactly one card came back with the
            // record.
            Assert.Equal((300, 2), (r.ListOfUserGroup.Single().GroupId, r.Cards.Single().CardType));
        }

        [Fact]
        public void Groups()
        {
            var m = new GroupManager(Connection);
            Assert.True(m.CreateGroup(new Group { GroupId = 7, GroupName = "Night shift" }));
            // Single requires exactly one group from RetrieveGroupsByIndex(0, 0), and it must
            // carry the id and name just created.
            var g = m.RetrieveGroupsByIndex(0, 0).Single();
            Assert.Equal((7, "Night shift"), (g.GroupId, g.GroupName));
        }

        [Fact]
        public void EnrolmentAndVerification()
        {
            // Enrolment must return exactly these bytes as BioData, which the next lines then
            // verify.
            Reader.Finger = new byte[] { 0x46, 0x4D, 0x52, 9, 8, 7 };
            var m = new EnrollmentManager(Connection);
            var e = m.StartEnrollment("U42", 1, 1);
            Assert.Equal(Reader.Finger, e.BioData);
            // Verification passes the enrolled bytes with their real length and must succeed.
            Assert.True(m.VerifyBiometricRecord(new VerifyBiometricRecord { SensorType = 1, BiometricRecordLength = e.BioData.Length, BiometricRecords = e.BioData }));
            // Three unrelated bytes must fail verification, so the check is not simply always
            // true.
            Assert.False(m.VerifyBiometricRecord(new VerifyBiometricRecord { SensorType = 1, BiometricRecordLength = 3, BiometricRecords = new byte[] { 1, 2, 3 } }));
        }

        [Fact]
        public void ProxCard()
        {
            Reader.Card = new byte[] { 0x12, 0x34, 0x56, 0x78 };
            // ProxId must equal the four bytes the reader was set to report.
            Assert.Equal(Reader.Card, new ProxCardManager(Connection).ReadProxCard().ProxId);
        }

        [Fact]
        public void Card()
        {
            Reader.Card = new byte[] { 0x04, 0xA1, 0xB2, 0xC3 };
            // CardCSN must equal the four bytes set on the reader just above.
            Assert.Equal(Reader.Card, new CardManager(Connection).ReadCard().CardCSN);
        }
    }
}
