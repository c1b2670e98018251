/*
 * Turns a user change from the host system into a UserRecordLocalCopy for one biometric reader,
 * then writes such records to the reader or removes them from it through the device SDK
 * connection. ProcessUserChange filters the change and passes the user and its attached entities
 * to CreateUserRecord. That method decodes stored face and fingerprint records, may enroll a face
 * from the user's photograph, and builds the card list. SyncEntities later takes pending syncs,
 * deletes or uploads each user on the device, and returns a result per handled entry. Every method
 * shares the connection, device and card template state, and RefreshFaceCardTemplate runs at the
 * start of each record build.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using Newtonsoft.Json;
using BiometricRecordWithMetadata = InvixiumBiometricPlugin.BiometricRecordWithMetadata;
using DeviceGroupCategoryName = InvixiumBiometricPlugin.Models.DeviceGroupCategoryName;
using InvixiumCard = InvixiumBiometricPlugin.Models.BiometricsSDK.InvixiumCard;
using LogLevel = IR.Logging.LogLevel;
using UserRecordLocalCopy = InvixiumBiometricPlugin.Models.UserRecordLocalCopy;

namespace Invixium.Integration
{
	internal class CredentialSynchroniser : IDisposable
	{
		/// <summary>
		/// Not readonly so that Dispose can clear it. ConnectionIdentifier, ConnectionGroupName and
		/// ConnectionCategory tolerate null here, but the other members dereference it directly.
		/// </summary>
		private InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection _deviceSdkConnection;
		/// <summary>
		/// Passed to BuildFaceCredential when a face credential is generated from a user's
		/// photograph.
		/// </summary>
		private Guid _facilityCode;
		private readonly IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo _device;
		/// <summary>
		/// Reference to the card template whose cards go to the device as QR cards;
		/// CreateUserRecord looks it up again by Id on every call.
		/// </summary>
		private readonly IR.Integriti.DbObjects.SerializedIntegritiObjectRef<IR.Integriti.DbObjects.CardTemplate> _faceCardTemplateRef;
		/// <summary>
		/// Card format number of the device's own card template. RefreshFaceCardTemplate sets it
		/// only when that template has a card format and never clears it, so a value from an
		/// earlier refresh persists. It becomes the facility code of the credential card.
		/// </summary>
		private long? _faceCardFormatNumberToComparePoolFormatCardNumber;
		/// <summary>
		/// The device's card template as last loaded. Together with the credential card number it
		/// lets the final card loop skip a card that was already added as the credential card.
		/// </summary>
		private IR.Integriti.DbObjects.CardTemplate _faceCardTemplate;
		private readonly IR.Integration.Util.LoggingOracle _loggingOracle;
		private const string ClassName = "InvixiumBiometricExternalCredentialSynchroniser";

		/// <summary>
		/// Only stores its arguments; no device or database access happens until a method is
		/// called.
		/// </summary>
		public CredentialSynchroniser(IR.Integration.Util.LoggingOracle invixiumLogger, IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection, IR.Integriti.DbObjects.SerializedIntegritiObjectRef<IR.Integriti.DbObjects.CardTemplate> faceCardTemplateRef, Guid facilityCode)
		{
			this._deviceSdkConnection = deviceSdkConnection;
			this._device = device;
			this._faceCardTemplateRef = faceCardTemplateRef;
			this._loggingOracle = invixiumLogger;
			this._facilityCode = facilityCode;
		}

		/// <summary>
		/// Returns the reader MAC, or null when the connection or its identifiers are absent; it is
		/// used only as a log field.
		/// </summary>
		private string ConnectionIdentifier()
		{
			if (this._deviceSdkConnection == null)
			{
				return null;
			}
			InvixiumBiometricPlugin.Models.IBasicDevicePropertyIdentifiers identifiers = this._deviceSdkConnection.DevicePropertyIdentifiers;
			return (identifiers == null) ? null : identifiers.ReaderMAC;
		}

		/// <summary>
		/// Group name is the first item of DeviceTypeDetails and category the second; both return
		/// null once Dispose has cleared the connection.
		/// </summary>
		private string ConnectionGroupName()
		{
			return (this._deviceSdkConnection == null) ? null : this._deviceSdkConnection.DeviceTypeDetails.Item1;
		}

		private DeviceGroupCategoryName? ConnectionCategory()
		{
			return (this._deviceSdkConnection == null) ? null : new DeviceGroupCategoryName?(this._deviceSdkConnection.DeviceTypeDetails.Item2);
		}

		/// <summary>
		/// Builds the device description used in event text by joining table strings with the
		/// device name, reader serial and IP address. A missing serial stays null, which
		/// string.Concat renders as empty.
		/// </summary>
		private string DeviceLabel()
		{
			string deviceName = this._device.Name;
			string serial = null;
			if (this._deviceSdkConnection != null)
			{
				InvixiumBiometricPlugin.Models.IBasicDevicePropertyIdentifiers identifiers = this._deviceSdkConnection.DevicePropertyIdentifiers;
				if (identifiers != null)
				{
					serial = identifiers.ReaderSerial;
				}
			}
			return string.Concat(new string[]
			{
				StringTable.ReadString(8290),
				deviceName,
				StringTable.ReadString(8319),
				serial,
				StringTable.ReadString(8334),
				this._deviceSdkConnection.DeviceIpAddress
			});
		}

		/// <summary>
		/// Reloads the device's card template through a fresh API session. A CardTemplateId of zero
		/// or less skips the load and only logs. Any exception is logged and swallowed, so a failed
		/// refresh leaves the earlier template fields in place.
		/// </summary>
		private void RefreshFaceCardTemplate()
		{
			try
			{
				if (this._device.CardTemplateId > 0L)
				{
					using (IR.Integriti.Common.IApiSession session = IR.Integration.Util.ApiSessionFactory.Create(InvixiumBiometricPlugin.InvixiumIntegrationParent.GetInstance().IntegritiAPI))
					{
						this._faceCardTemplate = session.GetObject<IR.Integriti.DbObjects.CardTemplate>(this._device.CardTemplateId);
						// Only a template with a card format updates the stored format number; a
						// template without one keeps the earlier value.
						if (this._faceCardTemplate != null && this._faceCardTemplate.CardFormat != null)
						{
							this._faceCardFormatNumberToComparePoolFormatCardNumber = new long?(this._faceCardTemplate.CardFormatNumber);
						}
						this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(2275), new object[]
						{
							StringTable.ReadString(2629),
							StringTable.ReadString(2724),
							(this._faceCardTemplate != null) ? this._faceCardTemplate.Name : null,
							this._faceCardFormatNumberToComparePoolFormatCardNumber,
							this.ConnectionIdentifier(),
							this.ConnectionGroupName(),
							this.ConnectionCategory()
						}));
						// Leaving here skips the second log entry below, which is reached only
						// when CardTemplateId is not positive.
						return;
					}
				}
				this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(2789), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(2724),
					this.ConnectionIdentifier(),
					this.ConnectionGroupName(),
					this.ConnectionCategory()
				}));
			}
			catch (Exception ex)
			{
				this._loggingOracle.Log(LogLevel.Error, string.Format(StringTable.ReadString(3061), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(2724),
					StringTable.ReadString(2724),
					ex
				}));
			}
		}

		/// <summary>
		/// Returns null unless the change is a UserChange with at least one attached entity and its
		/// main entity is a User. Otherwise it returns what CreateUserRecord gives: a
		/// UserRecordLocalCopy, the type SyncEntities reads from a pending sync's DTO, or null.
		/// </summary>
		public object ProcessUserChange(IR.Integriti.Integration.IntegritiInterface.EntityChange change)
		{
			IR.Integriti.Integration.IntegritiInterface.UserChange userChange = change as IR.Integriti.Integration.IntegritiInterface.UserChange;
			if (userChange == null)
			{
				return null;
			}
			if (!userChange.Entities.Any<IR.ORM.DBObject>())
			{
				return null;
			}
			IR.Integriti.DbObjects.User user = change.Entity as IR.Integriti.DbObjects.User;
			if (user == null)
			{
				return null;
			}
			// User, change and entity details are formatted separately and joined into a single
			// debug entry.
			string userInfo = string.Format(StringTable.ReadString(3207), new object[]
			{
				StringTable.ReadString(2629),
				StringTable.ReadString(3509),
				user.Id,
				user.FirstName,
				user.LastName,
				userChange.Entities?.Count,
				this.ConnectionIdentifier(),
				this.ConnectionGroupName(),
				this.ConnectionCategory()
			});
			string changeInfo = string.Format(StringTable.ReadString(3534), new object[]
			{
				change.ChangeType,
				change.IsDeleted,
				change.EntityType,
				change.TimeStamp
			});
			string entityInfo = string.Format(StringTable.ReadString(3752), change.EntityId, change.EntityName);
			this._loggingOracle.Log(LogLevel.Debug, string.Concat(userInfo, changeInfo, entityInfo));
			// The change's ThirdPartyId is passed on as the id shown in deletion event text.
			return this.CreateUserRecord(user, userChange.Entities, change.IsDeleted, change.ThirdPartyId);
		}

		/// <summary>
		/// Builds the device copy of a user in fixed stages: decode stored biometric credentials,
		/// possibly generate a face from the photograph, add fingerprints, assemble cards, then
		/// either return the record or delete the user from the device. Any exception in these
		/// stages is logged and yields null.
		/// </summary>
		private UserRecordLocalCopy CreateUserRecord(IR.Integriti.DbObjects.User user, List<IR.ORM.DBObject> entities, bool isDeleted, string entityId)
		{
			// Must run first, because the credential card's facility code and the skip test in the
			// final card loop read the fields it sets.
			this.RefreshFaceCardTemplate();
			try
			{
				// Card number of the first BiometricCredentialData in the list, or null. This one
				// number becomes the first card sent to the device.
				IR.Integriti.DbObjects.BiometricCredentialData firstCredential = entities.FirstOrDefault(entity => entity is IR.Integriti.DbObjects.BiometricCredentialData) as IR.Integriti.DbObjects.BiometricCredentialData;
				string credentialCardNumber = (firstCredential != null) ? firstCredential.CardNumber : null;

				UserRecordLocalCopy userRecord = new UserRecordLocalCopy();
				long userId = user.Id;
				userRecord.Identifier = userId.ToString();
				userRecord.FirstName = user.FirstName;
				userRecord.LastName = user.LastName;
				// An empty PIN leaves PinNumber at its default instead of writing an empty string.
				if (!string.IsNullOrEmpty(user.Pin))
				{
					userRecord.PinNumber = user.Pin;
				}
				// Starts empty so that later stages can append to it; the credential card stage
				// replaces it with a new list before any appends.
				userRecord.Cards = new List<InvixiumCard>();
				this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(3773), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(4071),
					user.Id,
					entities?.Count,
					credentialCardNumber,
					this.ConnectionIdentifier(),
					this.ConnectionGroupName(),
					this.ConnectionCategory()
				}));
				IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo registeredDevice;
				bool isRegistered = DeviceRegistry.devices.TryGetValue(this._device.Guid, out registeredDevice);
				// Face and fingerprint records made for another device category are parked here.
				// Parked faces can trigger photo enrollment, and parked fingerprints may still be
				// uploaded later.
				List<BiometricRecordWithMetadata> faceRecords = new List<BiometricRecordWithMetadata>();
				List<BiometricRecordWithMetadata> fingerprintRecords = new List<BiometricRecordWithMetadata>();
				// Last face or fingerprint credential seen in the loop. A generated face
				// credential copies its card, card number, facility and user id.
				IR.Integriti.DbObjects.BiometricCredentialData lastCredentialData = null;
				// Set when any stored face record already targets this device's category; this
				// suppresses photo enrollment.
				bool deviceMatchesFaceRecord = false;
				foreach (IR.ORM.DBObject entity in entities)
				{
					IR.Integriti.DbObjects.BiometricCredentialData credentialData = entity as IR.Integriti.DbObjects.BiometricCredentialData;
					// Entities that are not biometric credentials, or that have no plain Data, are
					// skipped entirely.
					if (credentialData != null && credentialData.Data != null)
					{
						BiometricRecordWithMetadata biometricRecord = null;
						IR.Integriti.DbObjects.ExternalCredentialType credentialType = default(IR.Integriti.DbObjects.ExternalCredentialType);
						IR.Integriti.DbObjects.FingerprintCredentialData fingerprintCredentialRecord = entity as IR.Integriti.DbObjects.FingerprintCredentialData;
						// Fingerprint data is read from the Data bytes as UTF-8 JSON.
						if (credentialData.CredentialType == IR.Integriti.DbObjects.ExternalCredentialType.Fingerprint && fingerprintCredentialRecord != null)
						{
							biometricRecord = JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(fingerprintCredentialRecord.Data));
							credentialType = IR.Integriti.DbObjects.ExternalCredentialType.Fingerprint;
							lastCredentialData = fingerprintCredentialRecord;
							this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(4110), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(4071),
								user.Id,
								user.Id,
								this.ConnectionIdentifier(),
								this.ConnectionGroupName(),
								this.ConnectionCategory()
							}));
						}
						else if (credentialData.CredentialType == IR.Integriti.DbObjects.ExternalCredentialType.Face)
						{
							IR.Integriti.DbObjects.FaceCredentialData credentialRecord = entity as IR.Integriti.DbObjects.FaceCredentialData;
							if (credentialRecord != null)
							{
								byte[] rawData = credentialRecord.Data;
								if (rawData == null)
								{
									rawData = InvixiumBiometricPlugin.InvixiumIntegrationParent.GetInstance().DecryptBytes(credentialRecord.EncryptedData, this._loggingOracle);
								}
								biometricRecord = JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(rawData));
								credentialType = IR.Integriti.DbObjects.ExternalCredentialType.Face;
								lastCredentialData = credentialRecord;
								this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(4388), new object[]
								{
									StringTable.ReadString(2629),
									StringTable.ReadString(4071),
									user.Id,
									user.Id,
									this.ConnectionIdentifier(),
									this.ConnectionGroupName(),
									this.ConnectionCategory()
								}));
								int biometricRecordType = biometricRecord.DeviceTypeCategoryIdentifier;
								if (biometricRecordType == (int)this._deviceSdkConnection.DeviceTypeDetails.Item2)
								{
									deviceMatchesFaceRecord = true;
								}
							}
						}
						this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(4662), new object[]
						{
							StringTable.ReadString(2629),
							StringTable.ReadString(4071),
							user.Id,
							userRecord.AllBiometricRecords?.Count,
							biometricRecord
						}));
						// A record whose DeviceTypeCategoryIdentifier equals this device's
						// category value goes straight into the upload list; otherwise it is
						// parked by credential type. For example, on a device whose category casts
						// to 3, a face record with identifier 3 is uploaded as is, while
						// identifier 4 sends it to faceRecords.
						int biometricRecordType2 = biometricRecord.DeviceTypeCategoryIdentifier;
						if (biometricRecordType2 == (int)this._deviceSdkConnection.DeviceTypeDetails.Item2)
						{
							userRecord.AllBiometricRecords.Add((biometricRecord != null) ? biometricRecord.BiometricRecordDetails : null);
							this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(4892), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(4071),
								user.Id,
								userRecord.AllBiometricRecords?.Count,
								biometricRecord
							}));
						}
						else if (biometricRecord != null && credentialType == IR.Integriti.DbObjects.ExternalCredentialType.Face)
						{
							faceRecords.Add(biometricRecord);
						}
						else if (biometricRecord != null && credentialType == IR.Integriti.DbObjects.ExternalCredentialType.Fingerprint)
						{
							fingerprintRecords.Add(biometricRecord);
						}
					}
				}

				// Photo enrollment is considered only when no stored face fits this device and the
				// category value lies between 2 and 5 inclusive. For example, category value 3
				// with only a mismatched face record continues below, while value 1 does not.
				bool generateFace = !deviceMatchesFaceRecord;
				if (generateFace)
				{
					DeviceGroupCategoryName category = this._deviceSdkConnection.DeviceTypeDetails.Item2;
					generateFace = (int)category >= 2 && (int)category <= 5;
				}
				// At least one parked face record is required, so a user with no stored face at
				// all never gets one generated here.
				if (generateFace && faceRecords.Count > 0)
				{
					this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(5146), new object[]
					{
						StringTable.ReadString(2629),
						StringTable.ReadString(4071),
						this._deviceSdkConnection.DeviceTypeDetails.Item2,
						(lastCredentialData != null) ? lastCredentialData.CardNumber : null
					}));
					IR.Integriti.DbObjects.Photograph photograph = user.Picture;
					byte[] photo = (photograph != null) ? photograph.Image : null;
					// A photograph and a card number on the last credential are both needed,
					// because the generated credential is attached to that card.
					if (photo != null && lastCredentialData != null && lastCredentialData.CardNumber != null)
					{
						this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(5474), new object[]
						{
							StringTable.ReadString(2629),
							StringTable.ReadString(4071),
							this._deviceSdkConnection.DeviceIpAddress,
							this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
							this._deviceSdkConnection.DeviceTypeDetails.Item1,
							this._deviceSdkConnection.DeviceTypeDetails.Item2
						}));
						try
						{
							// The photo is decoded only to read its height and width; the raw
							// bytes go to the SDK unchanged.
							using (MemoryStream photoStream = new MemoryStream(photo))
							{
								using (Image image = Image.FromStream(photoStream))
								{
									string photoUserId = user.Id.ToString();
									// Item1 holds the enrollment; null means the device produced
									// no face template, which the else branch reports.
									ValueTuple<JalviTix.Business.SDK.Commands.IEnrollment, string> enrollment = this._deviceSdkConnection.ScanFaceForEnrollmentUsingImage(photoUserId, photo, 1, image.Height, image.Width, this._deviceSdkConnection.DeviceTypeDetails.Item2);
									if (enrollment.Item1 != null)
									{
										IR.Integriti.DbObjects.Messages.GenerateFaceCredentialParams faceParams = new IR.Integriti.DbObjects.Messages.GenerateFaceCredentialParams();
										faceParams.FaceModelType = default(IR.Integriti.DbObjects.FaceModelType);
										// The fields set after BuildFaceCredential tie the new
										// credential to this device and to the card, user and
										// facility of the last stored credential.
										IR.Integriti.DbObjects.FaceCredentialData faceCredential = CredentialSyncService.BuildFaceCredential(this._device, this._deviceSdkConnection, faceParams, new InvixiumBiometricPlugin.Models.BiometricsSDK.EnrollmentRecord(enrollment.Item1), user, this._facilityCode, this._loggingOracle);
										faceCredential.HasUser = user != null;
										faceCredential.CardNumber = lastCredentialData.CardNumber;
										faceCredential.Card = lastCredentialData.Card;
										faceCredential.DeviceId = this._device.Guid;
										faceCredential.Facility = (lastCredentialData != null) ? lastCredentialData.Facility : this._facilityCode;
										faceCredential.UserId = lastCredentialData.UserId;
										faceCredential.Generated = true;
										IR.Integriti.DbObjects.Card credentialCard = lastCredentialData.Card;
										// Existing face credentials on that card, which are
										// decoded below to check whether one already suits this
										// reader type.
										IEnumerable<IR.Integriti.DbObjects.ExternalCredentialData> faceCredentials = credentialCard.ExternalCredentials
											.Where(data => data.CredentialType == IR.Integriti.DbObjects.ExternalCredentialType.Face && data is IR.Integriti.DbObjects.FaceCredentialData)
											.Select(data => data);
										List<int> matchedRecordTypes = new List<int>();
										foreach (IR.Integriti.DbObjects.ExternalCredentialData existingCredential in faceCredentials)
										{
											// Credentials with neither data form are skipped;
											// encrypted ones are decrypted before JSON decoding.
											if (existingCredential.Data != null || existingCredential.EncryptedData != null)
											{
												byte[] existingData = existingCredential.Data;
												if (existingData == null)
												{
													existingData = InvixiumBiometricPlugin.InvixiumIntegrationParent.GetInstance().DecryptBytes(existingCredential.EncryptedData, this._loggingOracle);
												}
												BiometricRecordWithMetadata existingRecord = JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(existingData));
												if (existingRecord != null)
												{
													// A match means the card already holds a face for a
													// compatible reader, so the new credential is not
													// stored.
													if (InvixiumBiometricPlugin.InvixiumIntegrationParent.GetDeviceGroupCategoryNameFromAssociatedInvixiumBiometricReaders(faceCredential.AssociatedReaderType, existingRecord.DeviceTypeCategoryIdentifier))
													{
														matchedRecordTypes.Add(existingRecord.DeviceTypeCategoryIdentifier);
													}
												}
											}
										}
										// The credential is stored only when nothing compatible
										// exists and every external credential on the card has
										// some data loaded. It is then encrypted, appended to the
										// card and saved through a new session.
										if (matchedRecordTypes.Count == 0)
										{
											IEnumerable<IR.Integriti.DbObjects.ExternalCredentialData> unloadedCredentials = credentialCard.ExternalCredentials
												.Where(data => data.Data == null && data.EncryptedData == null);
											bool noUnloadedCredentials = unloadedCredentials != null && unloadedCredentials.Count() == 0;
											if (noUnloadedCredentials)
											{
												faceCredential.EncryptedData = InvixiumBiometricPlugin.InvixiumIntegrationParent.GetInstance().EncryptBytes(faceCredential.Data, this._loggingOracle);
												credentialCard.ExternalCredentials.Add(faceCredential);
												using (IR.Integriti.Common.IApiSession session = IR.Integration.Util.ApiSessionFactory.Create(InvixiumBiometricPlugin.InvixiumIntegrationParent.GetInstance().IntegritiAPI))
												{
													session.Save(credentialCard);
												}
											}
										}
										// The enrollment is uploaded with this user whether or not
										// the credential was saved to the card.
										userRecord.AllBiometricRecords.Add(new InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricRecord(enrollment.Item1));
									}
									else
									{
										this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(5764), new object[]
										{
											StringTable.ReadString(2629),
											StringTable.ReadString(4071),
											this._deviceSdkConnection.DeviceIpAddress,
											this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
											this._deviceSdkConnection.DeviceTypeDetails.Item1,
											this._deviceSdkConnection.DeviceTypeDetails.Item2
										}));
										string failureMessage = string.Format(StringTable.ReadString(6006), new object[]
										{
											this._deviceSdkConnection.DeviceIpAddress,
											this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
											this._deviceSdkConnection.DeviceTypeDetails.Item1,
											this._deviceSdkConnection.DeviceTypeDetails.Item2
										});
										// The failure is also raised as a FaceGenerationFailed
										// transition, so it shows up as an event and not only in
										// the log.
										this.LogAndRaiseEvent(failureMessage, IR.Integriti.Integration.Interface.Transitions.FaceGenerationFailed);
									}
								}
							}
						}
						catch (Exception ex)
						{
							// Errors in decoding, enrollment or saving are logged here, and the
							// build continues without a generated face.
							this._loggingOracle.Log(LogLevel.Error, string.Format(StringTable.ReadString(6198), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(4071),
								this._deviceSdkConnection.DeviceIpAddress,
								this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
								this._deviceSdkConnection.DeviceTypeDetails.Item1,
								this._deviceSdkConnection.DeviceTypeDetails.Item2,
								ex
							}));
						}
					}
					else
					{
						// Reached when there is no photograph or no card number to attach a
						// generated face to.
						this._loggingOracle.Log(LogLevel.Debug, StringTable.ReadString(6594));
					}
				}

				if (fingerprintRecords != null)
				{
					// Parked fingerprint records, although made for another category, are still
					// uploaded unless this device is a Rosto. Records without details are dropped.
					if (fingerprintRecords.Count > 0 && this._deviceSdkConnection.DeviceTypeDetails.Item2 != DeviceGroupCategoryName.Rosto)
					{
						foreach (BiometricRecordWithMetadata fingerprintRecord in fingerprintRecords)
						{
							if (((fingerprintRecord != null) ? fingerprintRecord.BiometricRecordDetails : null) != null)
							{
								userRecord.AllBiometricRecords.Add(fingerprintRecord.BiometricRecordDetails);
							}
						}
					}
				}
				// The credential card goes first, with priority 1, type 0 and the face template's
				// format number (possibly null) as its facility code. Its list replaces the empty
				// one, which is why this stage must come before the two loops that append.
				if (credentialCardNumber != null)
				{
					List<InvixiumCard> credentialCards = new List<InvixiumCard>(1);
					InvixiumCard invixiumCard = new InvixiumCard();
					invixiumCard.CardId = this.NumberStringToBytes(credentialCardNumber);
					invixiumCard.CardType = 0;
					invixiumCard.CardPriority = 1;
					invixiumCard.FacilityCode = this._faceCardFormatNumberToComparePoolFormatCardNumber;
					invixiumCard.CardTechnology = default(JalviTix.Business.SDK.Data.CardTechnology);
					credentialCards.Add(invixiumCard);
					userRecord.Cards = credentialCards;
				}
				IR.Integriti.DbObjects.CardTemplate cardTemplate = null;
				// Fetched by Id through its own session on every call; user cards on this template
				// are appended after the credential card.
				if (this._faceCardTemplateRef != null)
				{
					using (IR.Integriti.Common.IApiSession session = IR.Integration.Util.ApiSessionFactory.Create(InvixiumBiometricPlugin.InvixiumIntegrationParent.GetInstance().IntegritiAPI))
					{
						cardTemplate = session.GetObject<IR.Integriti.DbObjects.CardTemplate>(this._faceCardTemplateRef.Id);
						if (((user != null) ? user.Cards : null) != null)
						{
							foreach (IR.Integriti.DbObjects.Card card in user.Cards)
							{
								// Cards built on the configured face card template are added as
								// QR-technology cards with their own card type value.
								if (card.CardTemplate.Id == cardTemplate.Id)
								{
									List<InvixiumCard> userCards = userRecord.Cards;
									InvixiumCard invixiumCard = new InvixiumCard();
									invixiumCard.CardId = this.NumberStringToBytes(card.CardNumber);
									invixiumCard.CardType = 256;
									invixiumCard.CardTechnology = JalviTix.Business.SDK.Data.CardTechnology.QR;
									userCards.Add(invixiumCard);
									this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(6920), new object[]
									{
										StringTable.ReadString(2629),
										StringTable.ReadString(4071),
										user.Id,
										card.CardNumber,
										this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
										this._deviceSdkConnection.DeviceTypeDetails.Item1,
										this._deviceSdkConnection.DeviceTypeDetails.Item2
									}));
								}
							}
						}
					}
				}

				// Each remaining card is appended with type 0 and its own template's format number
				// as facility code. The loop skips the credential card (same number on the
				// device's template) and cards on the QR template. For example, with credential
				// number "42" on the device template, card "42" is skipped, while card "77" on
				// another template with format number 7 gets facility code 7.
				List<IR.Integriti.DbObjects.Card> assignedCards = user.Cards;
				bool hasCards = assignedCards != null && assignedCards.Count > 0;
				if (hasCards)
				{
					foreach (IR.Integriti.DbObjects.Card card2 in user.Cards)
					{
						if (this._faceCardTemplate == null || this._faceCardTemplate.Id != card2.CardTemplate.Id || !(card2.CardNumber == credentialCardNumber))
						{
							if (cardTemplate == null || card2.CardTemplate.Id != cardTemplate.Id)
							{
								long formatNumber = card2.CardTemplate.CardFormatNumber;
								List<InvixiumCard> userCards = userRecord.Cards;
								InvixiumCard invixiumCard = new InvixiumCard();
								invixiumCard.CardId = this.NumberStringToBytes(card2.CardNumber);
								invixiumCard.CardType = 0;
								invixiumCard.FacilityCode = new long?(formatNumber);
								invixiumCard.CardTechnology = default(JalviTix.Business.SDK.Data.CardTechnology);
								userCards.Add(invixiumCard);
							}
						}
					}
				}
				string userSummary = string.Format(StringTable.ReadString(7138), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(4071),
					user.Id,
					this.ConnectionIdentifier(),
					this.ConnectionGroupName(),
					this.ConnectionCategory()
				});
				string countSummary = string.Format(StringTable.ReadString(7700), userRecord.AllBiometricRecords?.Count, faceRecords?.Count, fingerprintRecords?.Count);
				this._loggingOracle.Log(LogLevel.Debug, string.Concat(userSummary, countSummary, string.Format(StringTable.ReadString(7749), isDeleted)));
				// A user that is not deleted and ends with no biometric records is removed from
				// the device, and null is returned. Both parked lists are created above and never
				// null, so the inner test is true in every case. A deleted change skips this step
				// and returns the record.
				if (!isDeleted)
				{
					if (userRecord.AllBiometricRecords?.Count == 0)
					{
						if ((faceRecords != null && (faceRecords.Count == 0 && fingerprintRecords != null && fingerprintRecords.Count == 0)) || (faceRecords != null && faceRecords.Count > 0 || fingerprintRecords != null && fingerprintRecords.Count > 0))
						{
							// The delete is attempted only if the device reports the user as
							// present. A true result raises UserDeleted with the user's names and
							// the device label.
							JalviTix.Business.SDK.Commands.IDeviceUserRecord existingUser = (this._deviceSdkConnection != null) ? this._deviceSdkConnection.RetrieveUserFromDevice(user.Id.ToString()) : null;
							if (existingUser != null)
							{
								bool userDeleted = this._deviceSdkConnection.DeleteUserFromDevice(user.Id.ToString());
								this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(7764), new object[]
								{
									StringTable.ReadString(2629),
									StringTable.ReadString(4071),
									user.Id,
									this.ConnectionIdentifier(),
									this.ConnectionGroupName(),
									this.ConnectionCategory()
								}));
								if (userDeleted)
								{
									string deviceLabel = this.DeviceLabel();
									Trace.WriteLine(string.Format(StringTable.ReadString(8357), new object[] { entityId }), LogLevel.Info.ToString());
									this.LogAndRaiseEvent(string.Concat(new string[]
									{
										StringTable.ReadString(8380),
										entityId,
										StringTable.ReadString(8429),
										user.FirstName,
										StringTable.ReadString(8442),
										user.LastName,
										StringTable.ReadString(8445),
										deviceLabel
									}), IR.Integriti.Integration.Interface.Transitions.UserDeleted);
								}
							}
							// Returns null whether or not the user existed or the delete
							// succeeded, so this change yields no record to sync.
							return null;
						}
					}
				}
				this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(8458), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(4071),
					user.Id,
					userRecord.AllBiometricRecords?.Count,
					this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
					this._deviceSdkConnection.DeviceTypeDetails.Item1,
					this._deviceSdkConnection.DeviceTypeDetails.Item2
				}));
				return userRecord;
			}
			catch (Exception ex)
			{
				// Any exception above, including failed JSON decoding or a null decoded record,
				// ends here with a log entry and a null result.
				this._loggingOracle.Log(LogLevel.Error, string.Format(StringTable.ReadString(8686), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(4071),
					user.Id,
					StringTable.ReadString(4071),
					ex
				}));
				return null;
			}
		}

		/// <summary>
		/// Converts a card number string into the 64-byte little-endian two's-complement form used
		/// for card ids, after prefixing a table string. A failed TryParse leaves the value at
		/// zero. A value needing 64 or more bytes leaves the array all zero. For example, 1000
		/// (0x3E8) gives E8 03 and then 62 zeros, and 200 gives C8 00 because of the sign byte.
		/// </summary>
		private byte[] NumberStringToBytes(string number)
		{
			byte[] array = new byte[64];
			try
			{
				number = StringTable.ReadString(8850) + number;
				BigInteger bigInteger;
				BigInteger.TryParse(number, out bigInteger);
				if (bigInteger.ToByteArray().Length < 64)
				{
					byte[] array2 = bigInteger.ToByteArray();
					for (int i = 0; i < array.Length; i++)
					{
						if (i < array2.Length)
						{
							array[i] = array2[i];
						}
						else
						{
							array[i] = 0;
						}
					}
				}
			}
			catch (Exception ex)
			{
				this._loggingOracle.Log(LogLevel.Error, string.Format(StringTable.ReadString(3061), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(8853),
					StringTable.ReadString(8853),
					ex
				}));
			}
			return array;
		}

		/// <summary>
		/// Writes the message to Trace and to the plugin log, then raises it on this device as an
		/// information-level transition stamped with the current time.
		/// </summary>
		private void LogAndRaiseEvent(string message, IR.Integriti.Integration.Interface.Transitions transition)
		{
			Trace.WriteLine(StringTable.ReadString(8920) + message);
			this._loggingOracle.Log(LogLevel.Info, message);
			this._loggingOracle.RaiseTransition(message, this._device, this._device.ID, transition, IR.Integriti.Integration.Interface.Levels.Information, DateTimeOffset.Now);
		}

		/// <summary>
		/// Applies pending syncs in input order and returns a result for each delete and for each
		/// upload whose DTO is a UserRecordLocalCopy; other entries get no result. flag holds the
		/// last device call's outcome and is not reset per entry. After a failed delete or upload,
		/// later uploads are therefore skipped and reported as failed with a warning.
		/// </summary>
		public IEnumerable<IR.Integriti.Integration.IntegritiInterface.EntitySyncResult> SyncEntities(IEnumerable<IR.Integriti.Integration.IntegritiInterface.PendingEntitySync> pendingSyncs)
		{
			List<IR.Integriti.Integration.IntegritiInterface.EntitySyncResult> list = new List<IR.Integriti.Integration.IntegritiInterface.EntitySyncResult>();
			IR.Integriti.Integration.IntegritiInterface.EntitySyncWarning entitySyncWarning = null;
			bool flag = true;
			// Computed once and reused in every event and log entry of this batch.
			string syncContextLogLabel = this.DeviceLabel();
			foreach (IR.Integriti.Integration.IntegritiInterface.PendingEntitySync pendingEntitySync in pendingSyncs)
			{
				// The warning is cleared for each entry, unlike flag.
				entitySyncWarning = null;
				if (pendingEntitySync.IsDeleted)
				{
					// The user is fetched before deletion only so that the event can name them; a
					// null record leaves the names empty.
					JalviTix.Business.SDK.Commands.IDeviceUserRecord deviceUserRecord = this._deviceSdkConnection.RetrieveUserFromDevice(pendingEntitySync.ThirdPartyId);
					flag = this._deviceSdkConnection.DeleteUserFromDevice(pendingEntitySync.ThirdPartyId);
					this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(8979), new object[]
					{
						StringTable.ReadString(2629),
						StringTable.ReadString(9129),
						this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
						this._deviceSdkConnection.DeviceTypeDetails.Item1,
						this._deviceSdkConnection.DeviceTypeDetails.Item2,
						syncContextLogLabel
					}));
					if (flag)
					{
						Trace.WriteLine(string.Format(StringTable.ReadString(8357), new object[] { pendingEntitySync.ThirdPartyId }), LogLevel.Info.ToString());
						this.LogAndRaiseEvent(StringTable.ReadString(8380) + pendingEntitySync.ThirdPartyId + StringTable.ReadString(8429) + ((deviceUserRecord != null) ? deviceUserRecord.FirstName : null) + StringTable.ReadString(8442) + ((deviceUserRecord != null) ? deviceUserRecord.LastName : null) + StringTable.ReadString(8445) + syncContextLogLabel, IR.Integriti.Integration.Interface.Transitions.UserDeleted);
					}
					else
					{
						// A failed delete produces a FailedToUploadDevice warning and Success
						// false, and flag stays false for the entries that follow.
						IR.Integriti.Integration.IntegritiInterface.EntitySyncWarning deleteWarning = new IR.Integriti.Integration.IntegritiInterface.EntitySyncWarning();
						deleteWarning.Message = IR.Integration.Util.LocalisableMessage.Create(this._device.Name + StringTable.ReadString(9164));
						deleteWarning.Details = IR.Integration.Util.LocalisableMessage.Create(StringTable.ReadString(9225) + this._device.Name + StringTable.ReadString(9260));
						deleteWarning.ErrorType = IR.Integriti.DbObjects.ErrorType.FailedToUploadDevice;
						entitySyncWarning = deleteWarning;
					}
					IR.Integriti.Integration.IntegritiInterface.EntitySyncResult entitySyncResult = new IR.Integriti.Integration.IntegritiInterface.EntitySyncResult();
					entitySyncResult.EntityId = pendingEntitySync.EntityId;
					// An empty ThirdPartyId is replaced in the result by a new random Guid string.
					entitySyncResult.ThirdPartyId = !string.IsNullOrEmpty(pendingEntitySync.ThirdPartyId) ? pendingEntitySync.ThirdPartyId : Guid.NewGuid().ToString();
					entitySyncResult.Success = flag;
					entitySyncResult.PendingEntitySync = pendingEntitySync;
					entitySyncResult.Warning = entitySyncWarning;
					list.Add(entitySyncResult);
				}
				else
				{
					// An entry whose DTO is not a UserRecordLocalCopy produces no result at all.
					UserRecordLocalCopy userRecord = pendingEntitySync.DTO as UserRecordLocalCopy;
					if (userRecord != null)
					{
						if (flag)
						{
							// num counts records of biometric type 1 or 2 and num2 counts type 3;
							// both appear only in the logs.
							int num = 0;
							int num2 = 0;
							if (((userRecord != null) ? userRecord.AllBiometricRecords : null) != null)
							{
								IEnumerable<InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricRecord> source = userRecord.AllBiometricRecords.Where(record =>
								{
									int recordType = record.BiometricType;
									return recordType == 1 || recordType == 2;
								});
								int num3;
								if (source == null)
								{
									num3 = 0;
								}
								else
								{
									num3 = source.Count<InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricRecord>();
								}
								num = num3;
								IEnumerable<InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricRecord> source2 = userRecord.AllBiometricRecords.Where(record => record.BiometricType == 3);
								int num4;
								if (source2 == null)
								{
									num4 = 0;
								}
								else
								{
									num4 = source2.Count<InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricRecord>();
								}
								num2 = num4;
							}
							InvixiumBiometricPlugin.Models.BiometricsSDK.DeviceUserRecord deviceUserRecord2 = new InvixiumBiometricPlugin.Models.BiometricsSDK.DeviceUserRecord();
							deviceUserRecord2.FirstName = userRecord.FirstName;
							deviceUserRecord2.LastName = userRecord.LastName;
							deviceUserRecord2.UserRecordId = userRecord.Identifier;
							deviceUserRecord2.PinNumber = userRecord.PinNumber;
							// Cards and biometric records are converted to the SDK interface
							// types, with null elements kept as null entries.
							IEnumerable<JalviTix.Business.SDK.Commands.ICard> source3 = userRecord.Cards
								.Select<InvixiumCard, JalviTix.Business.SDK.Commands.ICard>(card => (card == null) ? null : card.CastToType());
							List<JalviTix.Business.SDK.Commands.ICard> list3;
							if (source3 == null)
							{
								list3 = null;
							}
							else
							{
								list3 = source3.ToList<JalviTix.Business.SDK.Commands.ICard>();
							}
							if (list3 == null)
							{
								list3 = new List<JalviTix.Business.SDK.Commands.ICard>();
							}
							deviceUserRecord2.Cards = list3;
							IEnumerable<JalviTix.Business.SDK.Commands.IBiometricRecord> source4 = userRecord.AllBiometricRecords
								.Select<InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricRecord, JalviTix.Business.SDK.Commands.IBiometricRecord>(record => record?.AsBiometricRecord());
							List<JalviTix.Business.SDK.Commands.IBiometricRecord> list4;
							if (source4 == null)
							{
								list4 = null;
							}
							else
							{
								list4 = source4.ToList<JalviTix.Business.SDK.Commands.IBiometricRecord>();
							}
							if (list4 == null)
							{
								list4 = new List<JalviTix.Business.SDK.Commands.IBiometricRecord>();
							}
							deviceUserRecord2.ListOfBiometricRecords = list4;
							deviceUserRecord2.AccessSchedule = userRecord.AccessSchedule;
							deviceUserRecord2.AccessRule = userRecord.AccessRule;
							deviceUserRecord2.DoorTimeout = new int?(userRecord.DoorTimeout);
							// Overwrite is requested as true for every upload, and UserType is
							// fixed at 0; the schedule, rule and timeout come from the local copy.
							deviceUserRecord2.Overwrite = new bool?(true);
							deviceUserRecord2.UserType = 0;
							InvixiumBiometricPlugin.Models.BiometricsSDK.DeviceUserRecord x = deviceUserRecord2;
							this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(9359), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(9129),
								userRecord.Identifier,
								this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
								this._deviceSdkConnection.DeviceTypeDetails.Item1,
								this._deviceSdkConnection.DeviceTypeDetails.Item2,
								x,
								num,
								num2
							}));
							// The SDK result becomes flag, which decides the warning, the Success
							// value and the UserUploaded event below.
							flag = this._deviceSdkConnection.AddOrUpdateUserToDevice(x);
							this._loggingOracle.Log(LogLevel.Debug, string.Format(StringTable.ReadString(9707), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(9129),
								flag,
								userRecord.Identifier,
								this._deviceSdkConnection.DevicePropertyIdentifiers.ReaderMAC,
								this._deviceSdkConnection.DeviceTypeDetails.Item1,
								this._deviceSdkConnection.DeviceTypeDetails.Item2,
								x,
								num,
								num2
							}));
						}
						if (!flag)
						{
							IR.Integriti.Integration.IntegritiInterface.EntitySyncWarning uploadWarning = new IR.Integriti.Integration.IntegritiInterface.EntitySyncWarning();
							uploadWarning.Message = IR.Integration.Util.LocalisableMessage.Create(this._device.Name + StringTable.ReadString(10091));
							uploadWarning.Details = IR.Integration.Util.LocalisableMessage.Create(StringTable.ReadString(9225) + this._device.Name + StringTable.ReadString(10148));
							uploadWarning.ErrorType = IR.Integriti.DbObjects.ErrorType.FailedToUploadDevice;
							entitySyncWarning = uploadWarning;
						}
						IR.Integriti.Integration.IntegritiInterface.EntitySyncResult entitySyncResult2 = new IR.Integriti.Integration.IntegritiInterface.EntitySyncResult();
						entitySyncResult2.EntityId = pendingEntitySync.EntityId;
						// The result's ThirdPartyId is Identifier, the same user Id string that
						// CreateUserRecord uses when deleting from the device.
						entitySyncResult2.ThirdPartyId = userRecord.Identifier;
						entitySyncResult2.Success = flag;
						entitySyncResult2.PendingEntitySync = pendingEntitySync;
						entitySyncResult2.Warning = entitySyncWarning;
						list.Add(entitySyncResult2);
						if (flag)
						{
							this.LogAndRaiseEvent(StringTable.ReadString(10239) + userRecord.Identifier + StringTable.ReadString(10298) + userRecord.FirstName + StringTable.ReadString(10321) + userRecord.LastName + StringTable.ReadString(10342) + syncContextLogLabel, IR.Integriti.Integration.Interface.Transitions.UserUploaded);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Only drops the connection reference; it does not close or dispose the connection object.
		/// </summary>
		public void Dispose()
		{
			this._deviceSdkConnection = null;
		}
	}
}
