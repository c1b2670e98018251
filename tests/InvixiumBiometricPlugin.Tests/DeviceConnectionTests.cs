/*
 * Tests for the SDK connection wrapper the plug-in uses for one-off reader jobs. Each test builds
 * a connection to the simulated reader on loopback and calls one operation: reading the device
 * details, storing a user, enrolling a face, reading Wiegand formats or downloading logs. Where
 * the result must be confirmed on the reader, the test opens its own SDK connection through
 * `Sdk()`, so the check does not depend on the connection under test. Connections are collected as
 * they are made and disposed after the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using Xunit;

namespace InvixiumBiometricPlugin.Tests
{
    /// <summary>The reader connection as the plug-in's callers use it: built (it connects and reads the
    /// device details), then one call a job, checked on the reader through an SDK connection of the test's own.</summary>
    public class DeviceConnectionTests : PluginTest
    {
        /// <summary>
        /// Every connection made through `Connect`, kept so that `Dispose` can close each one.
        /// </summary>
        readonly List<IDisposable> opened = new List<IDisposable>();

        /// <summary>
        /// With no port given, the connection goes to the test reader's own port; a different port
        /// lets a test aim at a reader that is not there.
        /// </summary>
        InvixiumDeviceSdkConnection Connect(int? port = null)
        {
            // The constructor takes the port as a string, so the number is converted; building the
            // connection is what connects and reads the device details.
            var c = new InvixiumDeviceSdkConnection(new LoggingOracle("test"), "127.0.0.1", (port ?? Reader.Port).ToString(), SDKOperationNames.ExecuteAction);
            opened.Add(c);
            return c;
        }

        /// <summary>
        /// A new folder under the system temp path, named by a fresh GUID so each call gets an
        /// empty folder of its own; the caller deletes it.
        /// </summary>
        static string TempFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// The test's connections are closed before the base clean-up runs.
        /// </summary>
        public override void Dispose()
        {
            opened.ForEach(c => c.Dispose());
            base.Dispose();
        }

        [Fact]
        public void ConnectReadsTheDeviceDetails()
        {
            var connection = Connect();
            Assert.True(connection.IsDeviceOnline);
            var ids = connection.DevicePropertyIdentifiers;
            Assert.Equal((Reader.SerialNumber, Reader.Firmware, Reader.Mac, Reader.Port), (ids.ReaderSerial, ids.ReaderFirmware, ids.ReaderMAC, ids.Port));
            Assert.Equal((DeviceGroupCategoryName.Titan.ToString(), DeviceGroupCategoryName.Titan), (ids.ModelFamilyName, connection.DeviceTypeDetails.Item2));
            // A reader from the factory has SSL authentication off.
            Assert.False(connection.RetrieveSslAuthenticationStatus());
        }

        [Fact]
        public void UserWithACardIsStoredAndReadBack()
        {
            // The card is built as the plug-in's card type and then cast to `ICard` for the user
            // record's card list.
            var card = new InvixiumCard { CardId = new byte[] { 0x12, 0x34, 0x56 }, CardType = 1, FacilityCode = 17 };
            var user = new DeviceUserRecord { UserRecordId = "42", FirstName = "Ada", Cards = new List<ICard> { card.CastToType() } };
            var connection = Connect();
            Assert.True(connection.AddOrUpdateUserToDevice(user));
            // A count of one, read through a separate SDK connection, shows the user really
            // reached the reader.
            Assert.Equal(1, new UserRecordManager(Sdk()).RetrieveUserRecordCount());
            var back = connection.RetrieveUserFromDevice("42");
            Assert.Equal("Ada", back.FirstName);
            // `Assert.Single` also checks that exactly one card came back, then its ID bytes must
            // match the three stored.
            Assert.Equal(card.CardId, Assert.Single(back.Cards).CardId);
        }

        [Fact]
        public void FaceIsEnrolledFromAnImage()
        {
            // The simulated reader hands back this template for any face it enrols, so the
            // enrolment's bio data can be compared with it.
            Reader.Face = new byte[] { 7, 7, 1, 2 };
            var connection = Connect();
            // The call returns the enrolment and an error string together; on success the error is
            // empty rather than null.
            var (enrollment, error) = connection.ScanFaceForEnrollmentUsingImage("42", new byte[] { 0xFF, 0xD8, 1 }, (int)ImageType.JPEG, 2, 3, connection.DeviceTypeDetails.Item2);
            Assert.Equal("", error);
            Assert.Equal("42", enrollment.UserRecordId);
            Assert.Equal(Reader.Face, enrollment.BioData);
        }

        [Fact]
        public void FaceEnrolmentTheReaderRefusesGivesTheReason()
        {
            // No face is presented: the reader answers with its sensor time-out error.
            var (enrollment, error) = Connect().ScanFaceForEnrollmentUsingImage("42", new byte[] { 1 }, (int)ImageType.JPEG, 1, 1, DeviceGroupCategoryName.Titan);
            Assert.Null(enrollment);
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Fact]
        public void WiegandFormatsAreRead()
        {
            // The format is stored on the reader through the test's own SDK connection, so the
            // read below has to fetch it from the reader.
            new WiegandConfigurationManager(Sdk()).StoreWiegandFormat(new WiegandValues
            {
                WiegandType = WiegandType.Passthru, Id = 5, NoOfBits = 34, Name = "Site34", IdBitsMask = new byte[] { 0x7F, 0xFF, 0xFF, 0xFE }
            });
            // The connection returns input and output formats together; exactly one of them must
            // carry ID 5.
            var format = Assert.Single(Connect().RetrieveAllWiegandCardFormatsInputAndOutput(), f => f.Id == 5);
            // The expected values are cast to `sbyte` and `ushort` so that both tuples have the
            // same element types and compare equal.
            Assert.Equal((WiegandType.Passthru, (sbyte)5, (ushort)34, "Site34"), (format.WiegandType, format.Id, format.NoOfBits, format.Name));
        }

        [Fact]
        public void DeviceLogsTheReaderCannotGiveFail()
        {
            // The reader answers the file request with an error: nothing is written and the download fails.
            var folder = TempFolder();
            try
            {
                // The folder is checked right after the failed download, while it still exists;
                // the `finally` removes it either way.
                Assert.False(Connect().DownloadDeviceLogs(folder, "Door"));
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void AnUnreachableReaderIsNotOnline()
        {
            // The simulated reader is stopped before connecting, so the constructor's connection
            // attempt finds nothing listening.
            Reader.Stop();
            var connection = Connect();
            Assert.False(connection.IsDeviceOnline);
            // Jobs on a connection that is not online fail without reaching the reader.
            Assert.False(connection.AddOrUpdateUserToDevice(new DeviceUserRecord { UserRecordId = "42" }));
        }
    }
}
