using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integriti.DbObjects;
using IR.ORM;
using IR.Integriti.DbObjects.Messages;
using IR.Integriti.Integration.IntegritiInterface;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using Newtonsoft.Json;
using Reader;
using Xunit;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

namespace InvixiumBiometricPlugin.Tests
{
    /// <summary>Credential jobs as the host calls them: sync (13), current credentials (15), enrol (16), verify (17).</summary>
    public class CredentialTests : PluginTest
    {
        static readonly byte[] Template = { 0x46, 0x4D, 0x52, 1, 2, 3, 4 };
        /// <summary>
        /// Shared by every test in the class. `NewUser` pre-increments it, so the first user gets
        /// id 901, then 902, and so on for the rest of the run.
        /// </summary>
        static long nextUser = 900;

        /// <summary>
        /// The name and PIN here are the values the first test expects to read back as FirstName,
        /// LastName and PinNumber.
        /// </summary>
        static User NewUser() => new User { Id = ++nextUser, FirstName = "Ada", LastName = "Byron", Pin = "4711" };

        /// <summary>A credential holding a template as the plug-in stores it (BiometricRecordWithMetadata JSON).</summary>
        static T Credential<T>(ExternalCredentialType type, int category, int biometricType, byte[] data) where T : BiometricCredentialData, new()
        {
            // `category` becomes `DeviceTypeCategoryIdentifier`, which the face tests vary (2 or
            // 4) to choose how a face is treated. `BiometricIndex` is always 1 for hand-built
            // credentials.
            var metadata = new BiometricRecordWithMetadata
            {
                DeviceTypeCategoryIdentifier = category,
                BiometricRecordDetails = new BiometricRecord { BiometricIndex = 1, BiometricType = biometricType, SensorType = 1, BiometricData = data }
            };
            // Tests that read a credential back reverse this encoding: they decode the bytes as
            // UTF-8, then deserialize the JSON.
            return new T { CredentialType = type, CardNumber = "123", Data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(metadata)) };
        }

        /// <summary>The host's two steps for one user change: ConvertToDTO, then SyncEntityChanges with the DTO.</summary>
        EntitySyncResult Sync(DeviceInfo device, User user, bool deleted = false, string thirdPartyId = null, params DBObject[] entities)
        {
            // The user comes first in `Entities`, followed by any credentials passed in. With no
            // extra entities, only the user is listed.
            var change = new UserChange { Entity = user, EntityId = user.Id, IsDeleted = deleted, ThirdPartyId = thirdPartyId, Entities = new List<DBObject> { user }.Concat(entities).ToList() };
            var dto = Description.ConvertToDTO(device, change, new Dictionary<long, string>());
            // `EntityId`, `IsDeleted` and `ThirdPartyId` are repeated here so the second step sees
            // the same values the DTO was built from.
            var pending = new PendingEntitySync { EntityId = user.Id, IsDeleted = deleted, ThirdPartyId = thirdPartyId, DTO = dto };
            // `Single` fails the test unless exactly one result comes back for the one pending
            // change.
            return Description.SyncEntityChanges(device, new[] { pending }, new Dictionary<long, string>()).Single();
        }

        /// <summary>
        /// Returns null when the reader does not hold the user, so tests can assert absence with
        /// `Assert.Null`.
        /// </summary>
        IDeviceUserRecord OnReader(ReaderStandIn reader, long userId)
        {
            // The SDK gives an empty record for a user the reader does not hold.
            var user = new UserRecordManager(Sdk(reader)).RetrieveUserRecordById(userId.ToString());
            return string.IsNullOrEmpty(user.UserRecordId) ? null : user;
        }

        ExternalCredentialData Enrol(User user)
        {
            Reader.Finger = Template;
            return Description.GenerateCredential(ReaderDevice(), new GenerateExternalCredentialParams(), user, null).ExternalCredentials.Single();
        }

        [Fact]
        public void SyncedUserArrivesWithPinCardAndFingerprint()
        {
            var user = NewUser();
            user.Cards.Add(new Card { CardNumber = "555", CardTemplate = new CardTemplate { CardFormatNumber = 3 } });
            // The user carries card 555, and the credential list holds one fingerprint using the
            // shared template.
            var result = Sync(ReaderDevice(), user, false, null, Credential<FingerprintCredentialData>(ExternalCredentialType.Fingerprint, 2, 1, Template));

            Assert.True(result.Success);
            var r = OnReader(Reader, user.Id);
            Assert.Equal(("Ada", "Byron", "4711"), (r.FirstName, r.LastName, r.PinNumber));
            // The card arrives; its number is built with a hidden prefix, so it is not asserted.
            Assert.Equal(2, r.Cards.Count);
            Assert.Equal(Template, r.ListOfBiometricRecords.Single().BiometricData);
        }

        [Fact]
        public void DeletedUserIsGoneFromReader()
        {
            var user = NewUser();
            var device = ReaderDevice();
            var added = Sync(device, user, false, null, Credential<FingerprintCredentialData>(ExternalCredentialType.Fingerprint, 2, 1, Template));
            Assert.NotNull(OnReader(Reader, user.Id));

            // The delete passes the `ThirdPartyId` returned by the add, which links the host's
            // user to the reader record.
            Assert.True(Sync(device, user, true, added.ThirdPartyId).Success);
            Assert.Null(OnReader(Reader, user.Id));
        }

        [Fact]
        public void PhotoGivesFaceOnFaceReader()
        {
            var faceReader = new ReaderStandIn { ProductCode = 700, Face = new byte[] { 7, 7, 7 } };
            faceReader.Start(0);
            try
            {
                var user = NewUser();
                using (var image = new Bitmap(4, 3))
                using (var png = new MemoryStream())
                {
                    image.Save(png, ImageFormat.Png);
                    user.Picture = new Photograph { Image = png.ToArray() };
                }
                // A face enrolled at a reader of another family (Titan) cannot be used by the face reader as it is.
                var otherFace = Credential<FaceCredentialData>(ExternalCredentialType.Face, 2, 3, new byte[] { 1, 1 });
                otherFace.Card = new Card { CardNumber = "123" };

                Assert.True(Sync(ReaderDevice(faceReader.Port), user, false, null, otherFace).Success);
                var face = OnReader(faceReader, user.Id).ListOfBiometricRecords.Single();
                Assert.Equal(3, face.BiometricType);
                Assert.Equal(faceReader.Face, face.BiometricData);
            }
            finally { faceReader.Stop(); }
        }

        [Fact]
        public void EnrolledCredentialIsPutBackByLaterSync()
        {
            var user = NewUser();
            // Enrolment only captures the finger: the reader still has no record for the user
            // until the later sync stores it.
            var credential = Enrol(user);
            Assert.Equal(ExternalCredentialType.Fingerprint, credential.CredentialType);
            Assert.Null(OnReader(Reader, user.Id));

            Assert.True(Sync(ReaderDevice(), user, false, null, credential).Success);
            Assert.Equal(Template, OnReader(Reader, user.Id).ListOfBiometricRecords.Single().BiometricData);
        }

        [Fact]
        public void VerifyAnswersForEnrolledCredentialOnly()
        {
            var enrolled = Enrol(NewUser());
            var other = Credential<FingerprintCredentialData>(ExternalCredentialType.Fingerprint, 2, 1, new byte[] { 9, 9, 9 });

            // The enrolled credential matches what the reader captured. A credential holding {9,
            // 9, 9} does not, so only the first call returns true.
            Assert.True(Description.VerifyCredential(ReaderDevice(), enrolled, 50));
            Assert.False(Description.VerifyCredential(ReaderDevice(), other, 50));
        }

        [Fact]
        public void CurrentCredentialsAreWhatTheReaderHolds()
        {
            var user = NewUser();
            var device = ReaderDevice();
            // Before any sync the reader holds nothing for this user, so the result is empty
            // rather than null.
            Assert.Empty(Description.GetCurrentCredentials(device, user, null));

            Sync(device, user, false, null, Credential<FingerprintCredentialData>(ExternalCredentialType.Fingerprint, 2, 1, Template));
            var held = Description.GetCurrentCredentials(device, user, null).Single();
            Assert.Equal(ExternalCredentialType.Fingerprint, held.CredentialType);
            // The held credential carries the same JSON shape as a synced one, so the template
            // round-trips unchanged.
            Assert.Equal(Template, JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(held.Data)).BiometricRecordDetails.BiometricData);
        }

        [Fact]
        public void NextEnrolmentTakesNextFreeFinger()
        {
            var user = NewUser();
            var first = Enrol(user);
            // Storing the first finger on the reader is what makes its index taken. The second
            // enrolment must then report that index plus one.
            Sync(ReaderDevice(), user, false, null, first);

            var second = Enrol(user);
            int Index(ExternalCredentialData c) => JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(c.Data)).BiometricRecordDetails.BiometricIndex;
            Assert.Equal(Index(first) + 1, Index(second));
        }

        [Fact]
        public void EnrolmentWithNoFingerPresentedFails()
        {
            // `Reader.Finger` is never set in this test, so capture has nothing to return and
            // enrolment throws.
            Assert.Throws<InvalidOperationException>(() => Description.GenerateCredential(ReaderDevice(), new GenerateExternalCredentialParams(), NewUser(), null));
        }

        [Fact]
        public void RostoReaderGetsNoFingerprints()
        {
            var rosto = new ReaderStandIn { ProductCode = 80 };
            rosto.Start(0);
            try
            {
                var user = NewUser();
                // Category 4 is the Rosto family: this face goes to the reader as it is.
                Sync(ReaderDevice(rosto.Port), user, false, null, Credential<FaceCredentialData>(ExternalCredentialType.Face, 4, 3, new byte[] { 5, 5 }),
                    Credential<FingerprintCredentialData>(ExternalCredentialType.Fingerprint, 2, 1, Template));
                Assert.Equal(3, OnReader(rosto, user.Id).ListOfBiometricRecords.Single().BiometricType);
            }
            finally { rosto.Stop(); }
        }

        [Fact]
        public void UserLeftWithoutBiometricsIsRemovedFromReader()
        {
            var user = NewUser();
            var device = ReaderDevice();
            Sync(device, user, false, null, Credential<FingerprintCredentialData>(ExternalCredentialType.Fingerprint, 2, 1, Template));

            // `ConvertToDTO` alone returns null when the user has no credentials left. The next
            // assert shows that the call has already removed the user from the reader, without
            // `SyncEntityChanges`.
            Assert.Null(Description.ConvertToDTO(device, new UserChange { Entity = user, EntityId = user.Id, Entities = new List<DBObject> { user } }, new Dictionary<long, string>()));
            Assert.Null(OnReader(Reader, user.Id));
        }
    }
}
