using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;
using IR.Integriti.DbObjects;
using IR.Integriti.DbObjects.Messages;
using JalviTix.Business.SDK.Commands;
using LogLevel = IR.Logging.LogLevel;
using DeviceInfo = IR.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo;

namespace Invixium.Integration
{
	/// <summary>
	/// Reads, enrols and verifies a user's biometric credentials at one reader. Each credential holds
	/// a BiometricRecordWithMetadata as JSON, the form CredentialSynchroniser reads back when it puts
	/// the user on a reader.
	/// </summary>
	internal static class CredentialSyncService
	{
		/// <summary>
		/// Biometric type of a face record; finger records have other types.
		/// </summary>
		private const int FaceBiometricType = 3;

		/// <summary>
		/// The user's biometrics as the reader holds them now, one credential each. A user the reader
		/// does not know gives none. The list is built before returning, while the connection is open.
		/// </summary>
		public static IEnumerable<ExternalCredentialData> GetUserCredentials(User user, LoggingOracle log, InvixiumDeviceSdkConnection connection, DeviceInfo device, Guid facility)
		{
			IDeviceUserRecord userOnReader = connection.RetrieveUserFromDevice(user.Id.ToString());
			List<ExternalCredentialData> credentials = new List<ExternalCredentialData>();
			foreach (IBiometricRecord record in userOnReader?.ListOfBiometricRecords ?? new List<IBiometricRecord>())
			{
				if (record.BiometricType == FaceBiometricType)
				{
					credentials.Add(BuildFaceCredential(device, connection, null, new EnrollmentRecord(record) { FaceTempateVersion = record.FaceTemplateVersion }, user, facility, log));
				}
				else
				{
					credentials.Add(Describe(new FingerprintCredentialData(), ExternalCredentialType.Fingerprint, connection, new BiometricRecord(record), null, device, user, facility, log));
				}
			}
			log.Write(LogLevel.Debug, $"{nameof(GetUserCredentials)}: user {user.Id} has {credentials.Count} credentials on reader {connection.DeviceIpAddress}");
			return credentials;
		}

		/// <summary>
		/// Enrols a face (face parameters) or the next free finger of the user at the reader and returns
		/// it as a credential. A face enrolment also gives the user a photo when the user has none.
		/// </summary>
		public static ExternalCredentialData GenerateExternalCredential(DeviceInfo device, GenerateExternalCredentialParams parameters, User user, LoggingOracle log, InvixiumDeviceSdkConnection connection, Guid facility)
		{
			string userRecordId = user.Id.ToString();
			GenerateFaceCredentialParams faceParameters = parameters as GenerateFaceCredentialParams;
			IEnrollment enrollment;
			string error;
			if (faceParameters != null)
			{
				(enrollment, error) = connection.ScanFaceForEnrollment(userRecordId);
			}
			else
			{
				IDeviceUserRecord userOnReader = connection.RetrieveUserFromDevice(userRecordId);
				UserRecordIndexForBiometricEnrollment finger = UserRecordIndexForBiometricEnrollment.RigthHandSmallToLeftHandSmall;
				while (finger < UserRecordIndexForBiometricEnrollment.RigthHandLittleToLeftHandLittle
					&& userOnReader?.ListOfBiometricRecords?.Any(record => record.BiometricType != FaceBiometricType && record.BiometricIndex == (int)finger) == true)
				{
					finger++;
				}
				(enrollment, error) = connection.ScanFingerOrFingerVeinForEnrollment(userRecordId, finger);
			}
			if (enrollment == null)
			{
				throw new InvalidOperationException(error);
			}

			EnrollmentRecord enrollmentRecord = new EnrollmentRecord(enrollment);
			BiometricCredentialData credential;
			if (faceParameters != null)
			{
				credential = BuildFaceCredential(device, connection, faceParameters, enrollmentRecord, user, facility, log);
				InvixiumIntegrationParent.GetInstance().SaveEnrollmentPhoto(user, log, connection, device, enrollmentRecord);
			}
			else
			{
				credential = Describe(new FingerprintCredentialData(), ExternalCredentialType.Fingerprint, connection, new BiometricRecord(enrollment), enrollment, device, user, facility, log);
			}
			log.Write(LogLevel.Info, $"{nameof(GenerateExternalCredential)}: {credential.CredentialType} enrolled for user {user.Id} at reader {connection.DeviceIpAddress}");
			return credential;
		}

		/// <summary>
		/// Sends the credential's stored template to the reader, which matches it against the finger
		/// presented there. The SDK's verify request carries no quality, so the required scan quality
		/// is only logged.
		/// </summary>
		public static bool EnrollCredentialRecord(InvixiumDeviceSdkConnection connection, LoggingOracle log, DeviceInfo device, ExternalCredentialData credential, int requiredScanQuality)
		{
			byte[] data = credential.Data ?? InvixiumIntegrationParent.GetInstance().DecryptBytes(credential.EncryptedData, log);
			BiometricRecord template = (data == null) ? null : JsonConvert.DeserializeObject<BiometricRecordWithMetadata>(Encoding.UTF8.GetString(data))?.BiometricRecordDetails;
			if (template == null)
			{
				log.Write(LogLevel.Warning, $"{nameof(EnrollCredentialRecord)}: credential {credential.Id} holds no template");
				return false;
			}
			EnrollmentRecord enrollment = new EnrollmentRecord(template) { Biolength = template.BiometricData?.Length ?? 0 };
			bool verified = connection.VerifyFingerBiometric(enrollment);
			log.Write(LogLevel.Info, $"{nameof(EnrollCredentialRecord)}: credential {credential.Id} verified {verified} at reader {connection.DeviceIpAddress}, required scan quality {requiredScanQuality}");
			return verified;
		}

		/// <summary>
		/// A face credential from an enrolment at the reader, tied to the reader family that can read it.
		/// </summary>
		public static FaceCredentialData BuildFaceCredential(DeviceInfo device, InvixiumDeviceSdkConnection connection, GenerateFaceCredentialParams parameters, EnrollmentRecord enrollment, User user, Guid facility, LoggingOracle log)
		{
			FaceCredentialData credential = Describe(new FaceCredentialData(), ExternalCredentialType.Face, connection, new BiometricRecord(enrollment), enrollment, device, user, facility, log);
			credential.AssociatedReaderType = InvixiumIntegrationParent.GetAssociatedFaceInvixiumBiometricReaders((int)connection.DeviceTypeDetails.Item2);
			return credential;
		}

		/// <summary>
		/// Fills a credential with the template and the reader it came from, as BiometricRecordWithMetadata
		/// JSON, in plain form and encrypted with the integration's key, the form the host keeps.
		/// </summary>
		private static T Describe<T>(T credential, ExternalCredentialType type, InvixiumDeviceSdkConnection connection, BiometricRecord template, IEnrollment enrollment, DeviceInfo device, User user, Guid facility, LoggingOracle log) where T : BiometricCredentialData
		{
			IBasicDevicePropertyIdentifiers identifiers = connection.DevicePropertyIdentifiers;
			BiometricRecordWithMetadata metadata = new BiometricRecordWithMetadata
			{
				DeviceSerialNumber = identifiers?.ReaderSerial,
				Biolength = template.BiometricData?.Length ?? 0,
				IsDuressFinger = template.DuressFinger,
				DeviceTypeCategoryIdentifier = (int)connection.DeviceTypeDetails.Item2,
				DeviceTypeNameIdentifier = connection.DeviceTypeDetails.Item1,
				TimeStampOfRecord = DateTime.Now.ToString("o"),
				BiometricRecordDetails = template,
				imageTypeStored = (int)(enrollment?.ImageType ?? default(JalviTix.Business.SDK.Data.ImageType)),
				imageHeight = enrollment?.ImageHeight ?? 0,
				imageWidth = enrollment?.ImageWidth ?? 0,
				AlgoVersion = template.FaceTemplateVersion,
				DeviceFirmwareVersion = identifiers?.ReaderFirmware
			};
			credential.CredentialType = type;
			credential.Data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(metadata));
			credential.EncryptedData = InvixiumIntegrationParent.GetInstance().EncryptBytes(credential.Data, log);
			credential.Facility = facility;
			credential.UserId = user.Id;
			if (credential is FaceCredentialData face)
			{
				face.DeviceId = device.Guid;
			}
			return credential;
		}
	}
}
