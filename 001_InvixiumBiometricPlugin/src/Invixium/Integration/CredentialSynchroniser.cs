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
	/// <summary>
	/// Turns user changes from the system into reader user records and pushes them to one reader
	/// connection, raising events on upload or delete.
	/// </summary>
	internal class CredentialSynchroniser : IDisposable
	{
		private InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection _deviceSdkConnection;
		private Guid _facilityCode;
		private readonly IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo _device;
		private readonly IR.Integriti.DbObjects.SerializedIntegritiObjectRef<IR.Integriti.DbObjects.CardTemplate> _faceCardTemplateRef;
		private long? _faceCardFormatNumberToComparePoolFormatCardNumber;
		private IR.Integriti.DbObjects.CardTemplate _faceCardTemplate;
		private readonly IR.Integration.Util.LoggingOracle _loggingOracle;
		private const string ClassName = "InvixiumBiometricExternalCredentialSynchroniser";

		public CredentialSynchroniser(IR.Integration.Util.LoggingOracle invixiumLogger, IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection deviceSdkConnection, IR.Integriti.DbObjects.SerializedIntegritiObjectRef<IR.Integriti.DbObjects.CardTemplate> faceCardTemplateRef, Guid facilityCode)
		{
			this._deviceSdkConnection = deviceSdkConnection;
			this._device = device;
			this._faceCardTemplateRef = faceCardTemplateRef;
			this._loggingOracle = invixiumLogger;
			this._facilityCode = facilityCode;
		}

		/// <summary>
		/// Returns null when there is no connection or no connection info, so these helpers are
		/// safe to call in log lines after Dispose.
		/// </summary>
		private string ConnectionIdentifier()
		{
			if (this._deviceSdkConnection == null)
			{
				return null;
			}
			InvixiumBiometricPlugin.Models.IBasicDevicePropertyIdentifiers identifiers = Sentinel21.GetConnectionInfo(this._deviceSdkConnection);
			return (identifiers == null) ? null : Holder40.Invoke(identifiers);
		}

		private string ConnectionGroupName()
		{
			return (this._deviceSdkConnection == null) ? null : InstanceHolder1262.Get(this._deviceSdkConnection).Item1;
		}

		private DeviceGroupCategoryName? ConnectionCategory()
		{
			return (this._deviceSdkConnection == null) ? null : new DeviceGroupCategoryName?(InstanceHolder1262.Get(this._deviceSdkConnection).Item2);
		}

		private string DeviceLabel()
		{
			string deviceName = UpdateToken.Invoke(this._device);
			string serial = null;
			if (this._deviceSdkConnection != null)
			{
				InvixiumBiometricPlugin.Models.IBasicDevicePropertyIdentifiers identifiers = Sentinel21.GetConnectionInfo(this._deviceSdkConnection);
				if (identifiers != null)
				{
					serial = Sentinel130.Invoke(identifiers);
				}
			}
			// Serial is null when the connection has no info. The IP address is read without a
			// null check.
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
		/// Loads the face card template only when the device's id for it is positive. Errors are
		/// logged and swallowed. The cached format number is only overwritten, never cleared, so a
		/// template without a format keeps the earlier value.
		/// </summary>
		private void RefreshFaceCardTemplate()
		{
			try
			{
				if (Holder129.Invoke(this._device) > 0L)
				{
					using (IR.Integriti.Common.IApiSession session = SelfInstanceHolder108.Invoke(Holder110.Invoke(Holder66.Get())))
					{
						this._faceCardTemplate = session.GetObject<IR.Integriti.DbObjects.CardTemplate>(Holder129.Invoke(this._device));
						if (this._faceCardTemplate != null && InstanceHolder0672.Get(this._faceCardTemplate) != null)
						{
							this._faceCardFormatNumberToComparePoolFormatCardNumber = new long?(SelfInstanceHolder002.Invoke(this._faceCardTemplate));
						}
						InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(2275), new object[]
						{
							StringTable.ReadString(2629),
							StringTable.ReadString(2724),
							(this._faceCardTemplate != null) ? SingletonHolder035.Invoke(this._faceCardTemplate) : null,
							this._faceCardFormatNumberToComparePoolFormatCardNumber,
							this.ConnectionIdentifier(),
							this.ConnectionGroupName(),
							this.ConnectionCategory()
						}));
						return;
					}
				}
				InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(2789), new object[]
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
				InstanceHolder0402.Write(this._loggingOracle, LogLevel.Error, string.Format(StringTable.ReadString(3061), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(2724),
					StringTable.ReadString(2724),
					ex
				}));
			}
		}

		/// <summary>
		/// Returns null for changes that are not user changes, carry no entities, or whose entity
		/// is not a User. Otherwise it returns the result of CreateUserRecord, which may also be
		/// null.
		/// </summary>
		public object ProcessUserChange(IR.Integriti.Integration.IntegritiInterface.EntityChange change)
		{
			IR.Integriti.Integration.IntegritiInterface.UserChange userChange = change as IR.Integriti.Integration.IntegritiInterface.UserChange;
			if (userChange == null)
			{
				return null;
			}
			if (!SelfInstanceHolder036.Invoke(userChange).Any<IR.ORM.DBObject>())
			{
				return null;
			}
			IR.Integriti.DbObjects.User user = NetworkToken.Invoke(change) as IR.Integriti.DbObjects.User;
			if (user == null)
			{
				return null;
			}
			string userInfo = string.Format(StringTable.ReadString(3207), new object[]
			{
				StringTable.ReadString(2629),
				StringTable.ReadString(3509),
				Sentinel022.Invoke(user),
				Holder126.Invoke(user),
				InstanceHolder0842.Invoke(user),
				SelfInstanceHolder036.Invoke(userChange)?.Count,
				this.ConnectionIdentifier(),
				this.ConnectionGroupName(),
				this.ConnectionCategory()
			});
			string changeInfo = string.Format(StringTable.ReadString(3534), new object[]
			{
				IdentifyToken.Invoke(change),
				ZoisiteCollar.Invoke(change),
				Sentinel352.Invoke(change),
				Sentinel47.Invoke(change)
			});
			string entityInfo = string.Format(StringTable.ReadString(3752), YofortierCatch.Invoke(change), Holder26.Invoke(change));
			InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Concat(userInfo, changeInfo, entityInfo));
			return this.CreateUserRecord(user, SelfInstanceHolder036.Invoke(userChange), ZoisiteCollar.Invoke(change), FirmwareToken.Invoke(change));
		}

		/// <summary>
		/// Builds the reader's copy of a user from the changed entities: biometrics matching the
		/// reader, an optionally generated face, and cards. Any exception is logged and yields
		/// null.
		/// </summary>
		private UserRecordLocalCopy CreateUserRecord(IR.Integriti.DbObjects.User user, List<IR.ORM.DBObject> entities, bool isDeleted, string entityId)
		{
			// Reloads the face card template on every call so that the template and its format
			// number reflect current data.
			this.RefreshFaceCardTemplate();
			try
			{
				IR.Integriti.DbObjects.BiometricCredentialData firstCredential = entities.FirstOrDefault(entity => entity is IR.Integriti.DbObjects.BiometricCredentialData) as IR.Integriti.DbObjects.BiometricCredentialData;
				string credentialCardNumber = (firstCredential != null) ? ThemeToken.Get(firstCredential) : null;

				UserRecordLocalCopy userRecord = InstanceHolder0152.Get();
				long userId = Sentinel022.Invoke(user);
				SingletonHolder090.Invoke(userRecord, userId.ToString());
				SingletonHolder049.Invoke(userRecord, Holder126.Invoke(user));
				InstanceHolder0392.Invoke(userRecord, InstanceHolder0842.Invoke(user));
				if (!string.IsNullOrEmpty(Sentinel121.Invoke(user)))
				{
					Sentinel40.Invoke(userRecord, Sentinel121.Invoke(user));
				}
				Sentinel512.Invoke(userRecord, new List<InvixiumCard>());
				InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(3773), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(4071),
					Sentinel022.Invoke(user),
					entities?.Count,
					credentialCardNumber,
					this.ConnectionIdentifier(),
					this.ConnectionGroupName(),
					this.ConnectionCategory()
				}));
				IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo registeredDevice;
				bool isRegistered = DeviceRegistry.devices.TryGetValue(InstanceHolder0892.Invoke(this._device), out registeredDevice);
				List<BiometricRecordWithMetadata> faceRecords = new List<BiometricRecordWithMetadata>();
				List<BiometricRecordWithMetadata> fingerprintRecords = new List<BiometricRecordWithMetadata>();
				IR.Integriti.DbObjects.BiometricCredentialData lastCredentialData = null;
				bool deviceMatchesFaceRecord = false;
				foreach (IR.ORM.DBObject entity in entities)
				{
					IR.Integriti.DbObjects.BiometricCredentialData credentialData = entity as IR.Integriti.DbObjects.BiometricCredentialData;
					if (credentialData != null && OverlayToken.Invoke(credentialData) != null)
					{
						BiometricRecordWithMetadata biometricRecord = null;
						IR.Integriti.DbObjects.ExternalCredentialType credentialType = default(IR.Integriti.DbObjects.ExternalCredentialType);
						IR.Integriti.DbObjects.FingerprintCredentialData fingerprintCredentialRecord = entity as IR.Integriti.DbObjects.FingerprintCredentialData;
						// Fingerprints need both the fingerprint type and the fingerprint entity
						// class. Other credentials of that type are skipped.
						if (Sentinel48.Invoke(credentialData) == IR.Integriti.DbObjects.ExternalCredentialType.Fingerprint && fingerprintCredentialRecord != null)
						{
							biometricRecord = JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(OverlayToken.Invoke(fingerprintCredentialRecord)));
							credentialType = IR.Integriti.DbObjects.ExternalCredentialType.Fingerprint;
							lastCredentialData = fingerprintCredentialRecord;
							InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(4110), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(4071),
								Sentinel022.Invoke(user),
								Sentinel022.Invoke(user),
								this.ConnectionIdentifier(),
								this.ConnectionGroupName(),
								this.ConnectionCategory()
							}));
						}
						else if (Sentinel48.Invoke(credentialData) == IR.Integriti.DbObjects.ExternalCredentialType.Face)
						{
							IR.Integriti.DbObjects.FaceCredentialData credentialRecord = entity as IR.Integriti.DbObjects.FaceCredentialData;
							if (credentialRecord != null)
							{
								byte[] rawData = OverlayToken.Invoke(credentialRecord);
								// Face credentials may hold plain or encrypted data. The encrypted
								// field is decrypted when the plain one is empty.
								if (rawData == null)
								{
									rawData = Holder66.Get().DecryptBytes(Sentinel114.Invoke(credentialRecord), this._loggingOracle);
								}
								biometricRecord = JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(rawData));
								credentialType = IR.Integriti.DbObjects.ExternalCredentialType.Face;
								lastCredentialData = credentialRecord;
								InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(4388), new object[]
								{
									StringTable.ReadString(2629),
									StringTable.ReadString(4071),
									Sentinel022.Invoke(user),
									Sentinel022.Invoke(user),
									this.ConnectionIdentifier(),
									this.ConnectionGroupName(),
									this.ConnectionCategory()
								}));
								int biometricRecordType = BrandToken.Invoke(biometricRecord);
								if (biometricRecordType == (int)InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2)
								{
									deviceMatchesFaceRecord = true;
								}
							}
						}
						InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(4662), new object[]
						{
							StringTable.ReadString(2629),
							StringTable.ReadString(4071),
							Sentinel022.Invoke(user),
							SingletonHolder057.Invoke(userRecord)?.Count,
							biometricRecord
						}));
						// Records whose type equals the reader's category go straight into the
						// user record. The rest are kept per kind so they can be handled after the
						// loop.
						int biometricRecordType2 = BrandToken.Invoke(biometricRecord);
						if (biometricRecordType2 == (int)InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2)
						{
							SingletonHolder057.Invoke(userRecord).Add((biometricRecord != null) ? Holder79.Get(biometricRecord) : null);
							InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(4892), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(4071),
								Sentinel022.Invoke(user),
								SingletonHolder057.Invoke(userRecord)?.Count,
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

				bool generateFace = !deviceMatchesFaceRecord;
				if (generateFace)
				{
					DeviceGroupCategoryName category = InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2;
					// Face generation from the photo only happens for category values 2 to 5
					// inclusive, and only when no stored face record already matched this reader's
					// category.
					generateFace = (int)category >= 2 && (int)category <= 5;
				}
				// The photo path runs only if at least one face record was found whose type
				// differs from the reader's category. Those records come from the faceRecords list
				// filled in the loop.
				if (generateFace && faceRecords.Count > 0)
				{
					InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(5146), new object[]
					{
						StringTable.ReadString(2629),
						StringTable.ReadString(4071),
						InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2,
						(lastCredentialData != null) ? ThemeToken.Get(lastCredentialData) : null
					}));
					IR.Integriti.DbObjects.Photograph photograph = DepartmentToken.Invoke(user);
					byte[] photo = (photograph != null) ? InstanceHolder033.Get(photograph) : null;
					// Needs the user's photo plus a last credential with a card number, because
					// the generated credential copies its card and number from that credential.
					if (photo != null && lastCredentialData != null && ThemeToken.Get(lastCredentialData) != null)
					{
						InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(5474), new object[]
						{
							StringTable.ReadString(2629),
							StringTable.ReadString(4071),
							this._deviceSdkConnection.DeviceIpAddress,
							Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
							InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
							InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2
						}));
						try
						{
							using (MemoryStream photoStream = new MemoryStream(photo))
							{
								using (Image image = Image.FromStream(photoStream))
								{
									string photoUserId = Sentinel022.Invoke(user).ToString();
									// Image.FromStream is used only to read the photo's height and
									// width for the enrolment call. The raw bytes go to the device
									// unchanged.
									ValueTuple<JalviTix.Business.SDK.Commands.IEnrollment, string> enrollment = Holder118.Invoke(this._deviceSdkConnection, photoUserId, photo, 1, image.Height, image.Width, InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2);
									if (enrollment.Item1 != null)
									{
										IR.Integriti.DbObjects.Messages.GenerateFaceCredentialParams faceParams = SharedInstanceHolder58.Get();
										SingletonHolder100.Invoke(faceParams, default(IR.Integriti.DbObjects.FaceModelType));
										IR.Integriti.DbObjects.FaceCredentialData faceCredential = CredentialSyncService.BuildFaceCredential(this._device, this._deviceSdkConnection, faceParams, DiopsideRoller.Get(enrollment.Item1), user, this._facilityCode, this._loggingOracle);
										SingletonHolder059.Invoke(faceCredential, user != null);
										InstanceHolder011.Invoke(faceCredential, ThemeToken.Invoke(lastCredentialData));
										InstanceHolder0442.Invoke(faceCredential, GypsumVat.Invoke(lastCredentialData));
										InstanceHolder095.Invoke(faceCredential, InstanceHolder0892.Invoke(this._device));
										// Facility falls back to the one given at construction
										// when there is no earlier credential.
										DoorToken.Invoke(faceCredential, (lastCredentialData != null) ? Sentinel35.Get(lastCredentialData) : this._facilityCode);
										ListToken.Invoke(faceCredential, SingletonHolder081.Invoke(lastCredentialData));
										SingletonHolder011.Invoke(faceCredential, true);
										IR.Integriti.DbObjects.Card credentialCard = GypsumVat.Invoke(lastCredentialData);
										IEnumerable<IR.Integriti.DbObjects.ExternalCredentialData> faceCredentials = SharedInstanceHolder30.Invoke(credentialCard)
											.Where(data => Sentinel48.Invoke(data) == IR.Integriti.DbObjects.ExternalCredentialType.Face && data is IR.Integriti.DbObjects.FaceCredentialData)
											.Select(data => data);
										List<int> matchedRecordTypes = new List<int>();
										foreach (IR.Integriti.DbObjects.ExternalCredentialData existingCredential in faceCredentials)
										{
											if (OverlayToken.Invoke(existingCredential) != null || Sentinel114.Invoke(existingCredential) != null)
											{
												byte[] existingData = OverlayToken.Invoke(existingCredential);
												if (existingData == null)
												{
													existingData = Holder66.Get().DecryptBytes(Sentinel114.Invoke(existingCredential), this._loggingOracle);
												}
												BiometricRecordWithMetadata existingRecord = JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(existingData));
												if (existingRecord != null)
												{
													if (SingletonHolder098.Get(GadgetRegistry.Invoke(faceCredential), BrandToken.Invoke(existingRecord)))
													{
														matchedRecordTypes.Add(BrandToken.Invoke(existingRecord));
													}
												}
											}
										}
										// The new face credential is stored on the card only when
										// no existing face credential shares its record type and
										// every credential on the card holds data. The enrolment
										// record is still added to the user record either way.
										if (matchedRecordTypes.Count == 0)
										{
											IEnumerable<IR.Integriti.DbObjects.ExternalCredentialData> unloadedCredentials = SharedInstanceHolder30.Invoke(credentialCard)
												.Where(data => OverlayToken.Invoke(data) == null && Sentinel114.Invoke(data) == null);
											bool noUnloadedCredentials = unloadedCredentials != null && unloadedCredentials.Count() == 0;
											if (noUnloadedCredentials)
											{
												// The template is encrypted before the credential is
												// added and the card saved, so stored face data is
												// held in encrypted form.
												InstanceHolder0722.Invoke(faceCredential, Holder66.Get().EncryptBytes(OverlayToken.Invoke(faceCredential), this._loggingOracle));
												SharedInstanceHolder30.Invoke(credentialCard).Add(faceCredential);
												using (IR.Integriti.Common.IApiSession session = SelfInstanceHolder108.Invoke(Holder110.Invoke(Holder66.Get())))
												{
													SingletonHolder037.Invoke(session, credentialCard);
												}
											}
										}
										SingletonHolder057.Invoke(userRecord).Add(Holder109.Get(enrollment.Item1));
									}
									else
									{
										InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(5764), new object[]
										{
											StringTable.ReadString(2629),
											StringTable.ReadString(4071),
											this._deviceSdkConnection.DeviceIpAddress,
											Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
											InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
											InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2
										}));
										string failureMessage = string.Format(StringTable.ReadString(6006), new object[]
										{
											this._deviceSdkConnection.DeviceIpAddress,
											Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
											InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
											InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2
										});
										this.LogAndRaiseEvent(failureMessage, IR.Integriti.Integration.Interface.Transitions.FaceGenerationFailed);
									}
								}
							}
						}
						catch (Exception ex)
						{
							InstanceHolder0402.Write(this._loggingOracle, LogLevel.Error, string.Format(StringTable.ReadString(6198), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(4071),
								this._deviceSdkConnection.DeviceIpAddress,
								Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
								InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
								InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2,
								ex
							}));
						}
					}
					else
					{
						InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, StringTable.ReadString(6594));
					}
				}

				if (fingerprintRecords != null)
				{
					// Fingerprint records are never sent to readers in the Rosto category.
					if (fingerprintRecords.Count > 0 && InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2 != DeviceGroupCategoryName.Rosto)
					{
						foreach (BiometricRecordWithMetadata fingerprintRecord in fingerprintRecords)
						{
							if (((fingerprintRecord != null) ? Holder79.Get(fingerprintRecord) : null) != null)
							{
								SingletonHolder057.Invoke(userRecord).Add(Holder79.Invoke(fingerprintRecord));
							}
						}
					}
				}
				// The card number comes from the first biometric credential among the entities,
				// not the last one used for face generation.
				if (credentialCardNumber != null)
				{
					List<InvixiumCard> credentialCards = new List<InvixiumCard>(1);
					InvixiumCard invixiumCard = PanelToken.Get();
					DensityToken.Invoke(invixiumCard, this.NumberStringToBytes(credentialCardNumber));
					InstanceHolder0112.Invoke(invixiumCard, 0);
					XenonPatch.Invoke(invixiumCard, 1);
					// This card takes the format number read from the face card template in
					// RefreshFaceCardTemplate, which may be null.
					InstanceHolder076.Invoke(invixiumCard, this._faceCardFormatNumberToComparePoolFormatCardNumber);
					SharedInstanceHolder22.Invoke(invixiumCard, default(JalviTix.Business.SDK.Data.CardTechnology));
					credentialCards.Add(invixiumCard);
					Sentinel512.Invoke(userRecord, credentialCards);
				}
				IR.Integriti.DbObjects.CardTemplate cardTemplate = null;
				if (this._faceCardTemplateRef != null)
				{
					using (IR.Integriti.Common.IApiSession session = SelfInstanceHolder108.Invoke(Holder110.Invoke(Holder66.Get())))
					{
						cardTemplate = session.GetObject<IR.Integriti.DbObjects.CardTemplate>(Sentinel242.Invoke(this._faceCardTemplateRef));
						if (((user != null) ? SharedInstanceHolder77.Get(user) : null) != null)
						{
							foreach (IR.Integriti.DbObjects.Card card in SharedInstanceHolder77.Invoke(user))
							{
								// Cards built on the configured face card template are added as
								// QR-technology cards with their own card type value.
								if (Sentinel022.Invoke(InstanceHolder0962.Invoke(card)) == Sentinel022.Invoke(cardTemplate))
								{
									List<InvixiumCard> userCards = InstanceHolder1232.Invoke(userRecord);
									InvixiumCard invixiumCard = PanelToken.Get();
									DensityToken.Invoke(invixiumCard, this.NumberStringToBytes(IvoryHandle.Invoke(card)));
									InstanceHolder0112.Invoke(invixiumCard, 256);
									SharedInstanceHolder22.Invoke(invixiumCard, JalviTix.Business.SDK.Data.CardTechnology.QR);
									userCards.Add(invixiumCard);
									InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(6920), new object[]
									{
										StringTable.ReadString(2629),
										StringTable.ReadString(4071),
										Sentinel022.Invoke(user),
										IvoryHandle.Invoke(card),
										Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
										InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
										InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2
									}));
								}
							}
						}
					}
				}

				List<IR.Integriti.DbObjects.Card> assignedCards = SharedInstanceHolder77.Invoke(user);
				bool hasCards = assignedCards != null && assignedCards.Count > 0;
				if (hasCards)
				{
					foreach (IR.Integriti.DbObjects.Card card2 in SharedInstanceHolder77.Invoke(user))
					{
						// Skips the card already added from the credential card number above, so
						// it is not sent twice.
						if (this._faceCardTemplate == null || Sentinel022.Invoke(this._faceCardTemplate) != Sentinel022.Invoke(InstanceHolder0962.Invoke(card2)) || !(IvoryHandle.Invoke(card2) == credentialCardNumber))
						{
							// Skips cards of the configured template, which the previous block
							// already added.
							if (cardTemplate == null || Sentinel022.Invoke(InstanceHolder0962.Invoke(card2)) != Sentinel022.Invoke(cardTemplate))
							{
								long formatNumber = SelfInstanceHolder002.Invoke(InstanceHolder0962.Invoke(card2));
								List<InvixiumCard> userCards = InstanceHolder1232.Invoke(userRecord);
								InvixiumCard invixiumCard = PanelToken.Get();
								DensityToken.Invoke(invixiumCard, this.NumberStringToBytes(IvoryHandle.Invoke(card2)));
								InstanceHolder0112.Invoke(invixiumCard, 0);
								InstanceHolder076.Invoke(invixiumCard, new long?(formatNumber));
								SharedInstanceHolder22.Invoke(invixiumCard, default(JalviTix.Business.SDK.Data.CardTechnology));
								userCards.Add(invixiumCard);
							}
						}
					}
				}
				string userSummary = string.Format(StringTable.ReadString(7138), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(4071),
					Sentinel022.Invoke(user),
					this.ConnectionIdentifier(),
					this.ConnectionGroupName(),
					this.ConnectionCategory()
				});
				string countSummary = string.Format(StringTable.ReadString(7700), SingletonHolder057.Invoke(userRecord)?.Count, faceRecords?.Count, fingerprintRecords?.Count);
				InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Concat(userSummary, countSummary, string.Format(StringTable.ReadString(7749), isDeleted)));
				// A deleted change still returns the built record, while a live change with no
				// biometrics returns null.
				if (!isDeleted)
				{
					if (SingletonHolder057.Invoke(userRecord)?.Count == 0)
					{
						// Both lists are created above and never null. This means a user record
						// with no biometric records always ends here, removing the user from the
						// reader if present and returning null instead of a record.
						if ((faceRecords != null && (faceRecords.Count == 0 && fingerprintRecords != null && fingerprintRecords.Count == 0)) || (faceRecords != null && faceRecords.Count > 0 || fingerprintRecords != null && fingerprintRecords.Count > 0))
						{
							JalviTix.Business.SDK.Commands.IDeviceUserRecord existingUser = (this._deviceSdkConnection != null) ? Sentinel232.FindUserRecord(this._deviceSdkConnection, Sentinel022.Invoke(user).ToString()) : null;
							if (existingUser != null)
							{
								bool userDeleted = SingletonHolder103.Invoke(this._deviceSdkConnection, Sentinel022.Invoke(user).ToString());
								InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(7764), new object[]
								{
									StringTable.ReadString(2629),
									StringTable.ReadString(4071),
									Sentinel022.Invoke(user),
									this.ConnectionIdentifier(),
									this.ConnectionGroupName(),
									this.ConnectionCategory()
								}));
								if (userDeleted)
								{
									string deviceLabel = this.DeviceLabel();
									InstanceHolder1092.Get(LogLevel.Info, StringTable.ReadString(8357), new object[] { entityId });
									this.LogAndRaiseEvent(string.Concat(new string[]
									{
										StringTable.ReadString(8380),
										entityId,
										StringTable.ReadString(8429),
										Holder126.Invoke(user),
										StringTable.ReadString(8442),
										InstanceHolder0842.Invoke(user),
										StringTable.ReadString(8445),
										deviceLabel
									}), IR.Integriti.Integration.Interface.Transitions.UserDeleted);
								}
							}
							return null;
						}
					}
				}
				InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(8458), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(4071),
					Sentinel022.Invoke(user),
					SingletonHolder057.Invoke(userRecord)?.Count,
					Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
					InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
					InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2
				}));
				return userRecord;
			}
			catch (Exception ex)
			{
				InstanceHolder0402.Write(this._loggingOracle, LogLevel.Error, string.Format(StringTable.ReadString(8686), new object[]
				{
					StringTable.ReadString(2629),
					StringTable.ReadString(4071),
					Sentinel022.Invoke(user),
					StringTable.ReadString(4071),
					ex
				}));
				return null;
			}
		}

		private byte[] NumberStringToBytes(string number)
		{
			// Always returns a 64-byte buffer. A value that fails to parse stays zero, and a value
			// whose byte form is 64 bytes or longer is dropped, so both cases yield 64 zero bytes.
			// Callers cannot tell either case from a real card number.
			byte[] array = new byte[64];
			try
			{
				number = StringTable.ReadString(8850) + number;
				BigInteger bigInteger;
				// The TryParse result is ignored, so a string with non-digit characters parses as
				// zero instead of throwing.
				BigInteger.TryParse(number, out bigInteger);
				// ToByteArray is little-endian two's complement. For example, 258 gives {0x02,
				// 0x01}, and 128 gives {0x80, 0x00} because a sign byte is added. The buffer then
				// holds those bytes first, followed by zero padding.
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
				InstanceHolder0402.Write(this._loggingOracle, LogLevel.Error, string.Format(StringTable.ReadString(3061), new object[]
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
		/// Writes the message to Trace and the log, then raises an information-level event for the
		/// device with the given transition.
		/// </summary>
		private void LogAndRaiseEvent(string message, IR.Integriti.Integration.Interface.Transitions transition)
		{
			Trace.WriteLine(StringTable.ReadString(8920) + message);
			InstanceHolder0402.Write(this._loggingOracle, LogLevel.Info, message);
			Sentinel80.Invoke(this._loggingOracle, message, this._device, SelfInstanceHolder134.Invoke(this._device), transition, IR.Integriti.Integration.Interface.Levels.Information, DateTimeOffset.Now);
		}

		/// <summary>
		/// Produces one result per delete or per user-record upload. Pending items that are neither
		/// a delete nor a UserRecordLocalCopy produce no result.
		/// </summary>
		public IEnumerable<IR.Integriti.Integration.IntegritiInterface.EntitySyncResult> SyncEntities(IEnumerable<IR.Integriti.Integration.IntegritiInterface.PendingEntitySync> pendingSyncs)
		{
			List<IR.Integriti.Integration.IntegritiInterface.EntitySyncResult> list = new List<IR.Integriti.Integration.IntegritiInterface.EntitySyncResult>();
			IR.Integriti.Integration.IntegritiInterface.EntitySyncWarning entitySyncWarning = null;
			// flag is not reset between items. A failed delete or upload leaves it false, so the
			// following upload items skip the upload call and are reported as failed with a
			// warning.
			bool flag = true;
			string syncContextLogLabel = this.DeviceLabel();
			foreach (IR.Integriti.Integration.IntegritiInterface.PendingEntitySync pendingEntitySync in pendingSyncs)
			{
				// The warning is cleared per item so that a result never carries the previous
				// item's warning.
				entitySyncWarning = null;
				if (ZoisiteCollar.Invoke(pendingEntitySync))
				{
					JalviTix.Business.SDK.Commands.IDeviceUserRecord deviceUserRecord = Sentinel232.Invoke(this._deviceSdkConnection, FirmwareToken.Invoke(pendingEntitySync));
					flag = SingletonHolder103.Invoke(this._deviceSdkConnection, FirmwareToken.Invoke(pendingEntitySync));
					InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(8979), new object[]
					{
						StringTable.ReadString(2629),
						StringTable.ReadString(9129),
						Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
						InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
						InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2,
						syncContextLogLabel
					}));
					if (flag)
					{
						InstanceHolder1092.Get(LogLevel.Info, StringTable.ReadString(8357), new object[] { FirmwareToken.Invoke(pendingEntitySync) });
						this.LogAndRaiseEvent(StringTable.ReadString(8380) + FirmwareToken.Invoke(pendingEntitySync) + StringTable.ReadString(8429) + ((deviceUserRecord != null) ? deviceUserRecord.FirstName : null) + StringTable.ReadString(8442) + ((deviceUserRecord != null) ? deviceUserRecord.LastName : null) + StringTable.ReadString(8445) + syncContextLogLabel, IR.Integriti.Integration.Interface.Transitions.UserDeleted);
					}
					else
					{
						IR.Integriti.Integration.IntegritiInterface.EntitySyncWarning deleteWarning = SelfInstanceHolder009.Get();
						SerialToken.Invoke(deleteWarning, Sentinel75.Get(UpdateToken.Invoke(this._device) + StringTable.ReadString(9164)));
						Sentinel77.Invoke(deleteWarning, Sentinel75.Get(StringTable.ReadString(9225) + UpdateToken.Invoke(this._device) + StringTable.ReadString(9260)));
						Sentinel302.Invoke(deleteWarning, IR.Integriti.DbObjects.ErrorType.FailedToUploadDevice);
						entitySyncWarning = deleteWarning;
					}
					IR.Integriti.Integration.IntegritiInterface.EntitySyncResult entitySyncResult = PinToken.Get();
					// The results copy the pending item and its warning so that the caller can
					// match each outcome to its request.
					Holder02.Invoke(entitySyncResult, YofortierCatch.Invoke(pendingEntitySync));
					// A delete with an empty entity id is reported under a fresh random id.
					Sentinel18.Invoke(entitySyncResult, !string.IsNullOrEmpty(FirmwareToken.Invoke(pendingEntitySync)) ? FirmwareToken.Invoke(pendingEntitySync) : Guid.NewGuid().ToString());
					Holder70.Invoke(entitySyncResult, flag);
					XenophyllitePeg.Invoke(entitySyncResult, pendingEntitySync);
					Sentinel117.Invoke(entitySyncResult, entitySyncWarning);
					list.Add(entitySyncResult);
				}
				else
				{
					UserRecordLocalCopy userRecord = Holder32.Invoke(pendingEntitySync) as UserRecordLocalCopy;
					if (userRecord != null)
					{
						if (flag)
						{
							int num = 0;
							int num2 = 0;
							if (((userRecord != null) ? SingletonHolder057.Get(userRecord) : null) != null)
							{
								// Types 1 and 2 are counted together and type 3 separately. The
								// counts are used only for the log lines around the upload.
								IEnumerable<InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricRecord> source = SingletonHolder057.Invoke(userRecord).Where(record =>
								{
									int recordType = ColorToken.Invoke(record);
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
								IEnumerable<InvixiumBiometricPlugin.Models.BiometricsSDK.BiometricRecord> source2 = SingletonHolder057.Invoke(userRecord).Where(record => ColorToken.Invoke(record) == 3);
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
							InvixiumBiometricPlugin.Models.BiometricsSDK.DeviceUserRecord deviceUserRecord2 = Holder82.Get();
							SapphireClip.Invoke(deviceUserRecord2, Sentinel133.Invoke(userRecord));
							MatcherToken.Invoke(deviceUserRecord2, Sentinel10.Invoke(userRecord));
							LanguageToken.Invoke(deviceUserRecord2, SelfInstanceHolder001.Invoke(userRecord));
							InstanceHolder1272.Invoke(deviceUserRecord2, Sentinel162.Invoke(userRecord));
							IEnumerable<JalviTix.Business.SDK.Commands.ICard> source3 = InstanceHolder1232.Invoke(userRecord)
								.Select<InvixiumCard, JalviTix.Business.SDK.Commands.ICard>(card => (card == null) ? null : SingletonHolder117.Get(card));
							List<JalviTix.Business.SDK.Commands.ICard> list3;
							if (source3 == null)
							{
								list3 = null;
							}
							else
							{
								list3 = source3.ToList<JalviTix.Business.SDK.Commands.ICard>();
							}
							// An empty list is sent when there are no cards or biometric records,
							// never null.
							if (list3 == null)
							{
								list3 = new List<JalviTix.Business.SDK.Commands.ICard>();
							}
							WharfNode.Invoke(deviceUserRecord2, list3);
							IEnumerable<JalviTix.Business.SDK.Commands.IBiometricRecord> source4 = SingletonHolder057.Invoke(userRecord)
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
							AccessModeToken.Invoke(deviceUserRecord2, list4);
							InstanceHolder105.Invoke(deviceUserRecord2, SingletonHolder116.Invoke(userRecord));
							Sentinel382.Invoke(deviceUserRecord2, InstanceHolder034.Invoke(userRecord));
							SharedInstanceHolder72.Invoke(deviceUserRecord2, new int?(SingletonHolder064.Invoke(userRecord)));
							InstanceHolder0942.Invoke(deviceUserRecord2, new bool?(true));
							SharedInstanceHolder18.Invoke(deviceUserRecord2, 0);
							InvixiumBiometricPlugin.Models.BiometricsSDK.DeviceUserRecord x = deviceUserRecord2;
							InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(9359), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(9129),
								SelfInstanceHolder001.Invoke(userRecord),
								Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
								InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
								InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2,
								x,
								num,
								num2
							}));
							flag = SingletonHolder109.Invoke(this._deviceSdkConnection, x);
							InstanceHolder0402.Write(this._loggingOracle, LogLevel.Debug, string.Format(StringTable.ReadString(9707), new object[]
							{
								StringTable.ReadString(2629),
								StringTable.ReadString(9129),
								flag,
								SelfInstanceHolder001.Invoke(userRecord),
								Holder40.Invoke(Sentinel21.Invoke(this._deviceSdkConnection)),
								InstanceHolder1262.Invoke(this._deviceSdkConnection).Item1,
								InstanceHolder1262.Invoke(this._deviceSdkConnection).Item2,
								x,
								num,
								num2
							}));
						}
						if (!flag)
						{
							IR.Integriti.Integration.IntegritiInterface.EntitySyncWarning uploadWarning = SelfInstanceHolder009.Get();
							SerialToken.Invoke(uploadWarning, Sentinel75.Get(UpdateToken.Invoke(this._device) + StringTable.ReadString(10091)));
							Sentinel77.Invoke(uploadWarning, Sentinel75.Get(StringTable.ReadString(9225) + UpdateToken.Invoke(this._device) + StringTable.ReadString(10148)));
							Sentinel302.Invoke(uploadWarning, IR.Integriti.DbObjects.ErrorType.FailedToUploadDevice);
							entitySyncWarning = uploadWarning;
						}
						IR.Integriti.Integration.IntegritiInterface.EntitySyncResult entitySyncResult2 = PinToken.Get();
						Holder02.Invoke(entitySyncResult2, YofortierCatch.Invoke(pendingEntitySync));
						Sentinel18.Invoke(entitySyncResult2, SelfInstanceHolder001.Invoke(userRecord));
						Holder70.Invoke(entitySyncResult2, flag);
						XenophyllitePeg.Invoke(entitySyncResult2, pendingEntitySync);
						Sentinel117.Invoke(entitySyncResult2, entitySyncWarning);
						list.Add(entitySyncResult2);
						if (flag)
						{
							this.LogAndRaiseEvent(StringTable.ReadString(10239) + SelfInstanceHolder001.Invoke(userRecord) + StringTable.ReadString(10298) + Sentinel133.Invoke(userRecord) + StringTable.ReadString(10321) + Sentinel10.Invoke(userRecord) + StringTable.ReadString(10342) + syncContextLogLabel, IR.Integriti.Integration.Interface.Transitions.UserUploaded);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Only drops the connection reference. The connection is not closed here, and later calls
		/// that reach DeviceLabel would dereference null.
		/// </summary>
		public void Dispose()
		{
			this._deviceSdkConnection = null;
		}
	}
}
