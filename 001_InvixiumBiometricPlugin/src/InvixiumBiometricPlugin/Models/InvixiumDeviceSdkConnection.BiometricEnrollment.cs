/*
 * Drives biometric enrollment, deletion and verification on a connected device through the SDK
 * enrollment manager, and also switches SSL authentication through the network configuration
 * manager. The enrollment methods return a tuple of the SDK enrollment and an error text, which is
 * empty on success and holds the exception message on failure. The removal and verification
 * methods return the SDK's bool result, and they log any exception and return false. Most methods
 * first look the user up with RetrieveUserFromDevice. The deletion methods turn the chosen
 * biometric indexes into a packed byte array for a DeleteBiometricRecordCommand. The
 * enrollmentManager and networkConfigurationManager fields are built from m_connection on first
 * use by the face enrollment and SSL methods; the other methods use enrollmentManager as it
 * already stands.
 */
using Invixium.Integration;
using IR.Integration.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Linq;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
        /// <summary>
        /// Starts a face enrollment from an image the caller supplies, rather than from a live scan
        /// on the device. An offline device gets no SDK call and returns a null enrollment with a
        /// fixed error text.
        /// </summary>
        public (IEnrollment, string) ScanFaceForEnrollmentUsingImage(string userRecordId, byte[] imageData, int imageTypeStored, 
            int imageHeight, int imageWidth, DeviceGroupCategoryName deviceGroupCategoryName)
        {
            logger.info($"{logBuilder} Start {nameof(ScanFaceForEnrollmentUsingImage)}.");
            try
            {
                if (IsDeviceOnline != true)
                {
                    return (null, "device not logged in");
                }

                // The manager is created once here and kept in the field, so later calls in this
                // class reuse the same instance on the same connection.
                if (enrollmentManager == null)
                {
                    enrollmentManager = new EnrollmentManager(m_connection);
                }

                ImageEnrollment imageEnrollment = new ImageEnrollment();
                imageEnrollment.UserRecordId = userRecordId;
                imageEnrollment.UserRecordIndex = 0;
                imageEnrollment.BiometricType = 3;
                imageEnrollment.Image = imageData;
                // The integer is cast straight to ImageType with no range check, so the caller
                // must pass a value that matches that enum.
                imageEnrollment.ImageType = (ImageType)imageTypeStored;
                imageEnrollment.ImageHeight = imageHeight;
                imageEnrollment.ImageWidth = imageWidth;

                // The duplicate query is set only for the TFace group; for others the
                // enrollment keeps whatever default the request has.
                if (deviceGroupCategoryName == DeviceGroupCategoryName.TFace)
                {
                    // A user already found on the device marks the enrollment as an update; a
                    // lookup that returns null marks it as new.
                    bool IsDuplicate = RetrieveUserFromDevice(userRecordId) == null ? false : true;
                    imageEnrollment.IsUserUpdate = IsDuplicate;
                }

                // On success the error part of the tuple is the empty string, so callers can tell
                // success apart from the exception message returned below.
                return (enrollmentManager.StartEnrollmentUsingImage(imageEnrollment), "");
               
            }
            catch (IXMSDKException ex)
            {
                logger.error($"{logBuilder} Error on {nameof(ScanFaceForEnrollmentUsingImage)}, exception: {ex.Message} {ex}.");
                return (null, ex.Message);
            }
            catch (Exception ex)
            {
                logger.error($"{logBuilder} Error on {nameof(ScanFaceForEnrollmentUsingImage)}, exception: {ex.Message} {ex}.");
                return (null, ex.Message);
            }
        }

        /// <summary>
        /// Starts a finger or finger-vein enrollment on the device for the given finger slot, whose
        /// enum value is passed to the SDK as an int.
        /// </summary>
        public (IEnrollment, string) ScanFingerOrFingerVeinForEnrollment(string userRecordId, UserRecordIndexForBiometricEnrollment fingerIdentifierNumber)

        {
            logger.info($"{logBuilder} Start {nameof(ScanFingerOrFingerVeinForEnrollment)}, fingerNumber: {(int)fingerIdentifierNumber}.");
            try
            {
                // The existence check below only logs; the enrollment is started even when the
                // user id is empty or the device has no such user.
                var dur = RetrieveUserFromDevice(userRecordId);
                if (string.IsNullOrEmpty(userRecordId) || dur == null)
                {
                    logger.info($"{logBuilder} UserRecordId {userRecordId} doesn't exist on the device.");
                }
                // The mode depends on the device product code: OptionTwo when
                // CommandCodes.IsSessionCode accepts it, otherwise OptionOne, and it is passed to
                // the SDK as an int.
                var bioRecordType = ModeSelection.OptionOne;
                if (CommandCodes.IsSessionCode(DevicePropertyIdentifiers.ProductCode))
                {
                    bioRecordType = ModeSelection.OptionTwo;
                }
                // The manager is not created here. If it is still null, the call throws, the
                // general catch receives it, and the method returns (null, message).
                return (enrollmentManager.StartEnrollment(userRecordId, (int)fingerIdentifierNumber,
                    (int)bioRecordType,
                    false), "");

                
            }
            catch (IXMSDKException ex)
            {
                logger.error($"{logBuilder} Error on {nameof(ScanFingerOrFingerVeinForEnrollment)}, exception: {ex.Message} {ex}.");
                return (null, ex.Message);
            }
            catch (Exception ex)
            {
                logger.error($"{logBuilder} Error on {nameof(ScanFingerOrFingerVeinForEnrollment)}, exception: {ex.Message} {ex}.");
                return (null, ex.Message);
            }
        }


        /// <summary>
        /// Deletes the user's records whose BiometricIndex equals the given finger slot. It returns
        /// false when the user is missing, has no records, has no matching record, or when any
        /// exception occurs.
        /// </summary>
        public bool RemoveFingerBiometricOfUserFromDevice(string userRecordId, UserRecordIndexForBiometricEnrollment userRecordFingerIndex)
        {
            logger.info($"{logBuilder} Start {nameof(RemoveFingerBiometricOfUserFromDevice)}.");
            try
            {
                var user = RetrieveUserFromDevice(userRecordId);
                if (user != null && user.BiometricRecordCount > 0)
                {
                    var fingerRecords = user.ListOfBiometricRecords
                        .Where(x => x.BiometricIndex == (int)userRecordFingerIndex).ToList();

                    if (fingerRecords?.Count > 0)
                    {
                        // Every matching record contributes its index, so the array repeats the
                        // same value once per record. For example, two records at index 5 give [5,
                        // 5].
                        int[] userRecordIndexArr = fingerRecords.Select(x => x.BiometricIndex)
                            .ToArray();

                        // Each int takes 4 bytes, so n indexes need n * 4 bytes; [5, 5] becomes 8
                        // bytes.
                        var userRecordIndexArrByte = new byte[userRecordIndexArr.Length * 4];
                        // BlockCopy copies the raw int memory in the platform's byte order, which
                        // is the layout the command receives in BiometricIndex.
                        Buffer.BlockCopy(userRecordIndexArr, 0, userRecordIndexArrByte, 0, userRecordIndexArrByte.Length);

                        IDeleteBiometricRecord deleteBiometricRecord = new DeleteBiometricRecordCommand();
                        deleteBiometricRecord.UserRecordId = userRecordId;
                        deleteBiometricRecord.BiometricIndex = userRecordIndexArrByte;
                        return enrollmentManager.DeleteBiometricRecord(deleteBiometricRecord);
                    }
                }
            }
            catch (IXMSDKException ex)
            {
                logger.error($"{logBuilder} Error on {nameof(RemoveFingerBiometricOfUserFromDevice)}, exception: {ex}.");
            }
            catch (Exception ex)
            {
                logger.error($"{logBuilder} Error on {nameof(RemoveFingerBiometricOfUserFromDevice)}, exception: {ex}.");
            }

            return false;
        }

        /// <summary>
        /// Deletes every record whose index lies between the two enum bounds, both ends included.
        /// It returns false when there is no such record or when an exception occurs.
        /// </summary>
        public bool RemoveAllFingerBiometricOfUserFromDevice(string userRecordId)
        {
            logger.info($"{logBuilder} Start {nameof(RemoveAllFingerBiometricOfUserFromDevice)}.");
            try
            {
                var user = RetrieveUserFromDevice(userRecordId);
                if (user != null && user.BiometricRecordCount > 0)
                {
                    // The command is only sent when at least one record falls within the range, so
                    // a user with only records outside it causes no SDK call.
                    if (user != null && user.ListOfBiometricRecords.Any(x => x.BiometricIndex >= (int)UserRecordIndexForBiometricEnrollment.RigthHandSmallToLeftHandSmall &&
                    x.BiometricIndex <= (int)UserRecordIndexForBiometricEnrollment.RigthHandLittleToLeftHandLittle))
                    {
                        int[] userRecordIndexArr = user?.ListOfBiometricRecords
                      .Where(x => x.BiometricIndex >= (int)UserRecordIndexForBiometricEnrollment.RigthHandSmallToLeftHandSmall &&
                      x.BiometricIndex <= (int)UserRecordIndexForBiometricEnrollment.RigthHandLittleToLeftHandLittle)
                      .Select(x => x.BiometricIndex).ToArray();

                        // The packing matches the single-finger removal: 4 bytes per selected
                        // index, for example 3 indexes give 12 bytes.
                        var userRecordIndexArrByte = new byte[userRecordIndexArr.Length * 4];
                        Buffer.BlockCopy(userRecordIndexArr, 0, userRecordIndexArrByte, 0, userRecordIndexArrByte.Length);

                        IDeleteBiometricRecord deleteBiometricRecord = new DeleteBiometricRecordCommand();
                        deleteBiometricRecord.UserRecordId = userRecordId;
                        deleteBiometricRecord.BiometricIndex = userRecordIndexArrByte;
                        return enrollmentManager.DeleteBiometricRecord(deleteBiometricRecord);
                    }
                    
                }
            }
            catch (IXMSDKException ex)
            {
                logger.error($"{logBuilder} Error on {nameof(RemoveAllFingerBiometricOfUserFromDevice)}, exception: {ex}.");
            }
            catch (Exception ex)
            {
                logger.error($"{logBuilder} Error on {nameof(RemoveAllFingerBiometricOfUserFromDevice)}, exception: {ex}.");
            }

            return false;
        }

        /// <summary>
        /// Deletes all of the user's biometric records, whatever their index or type, in a single
        /// command. It returns false when the user is missing, has no records, or when an exception
        /// occurs.
        /// </summary>
        public bool RemoveAllUserBiometrics(string userRecordId)
        {
            logger.info($"{logBuilder} Start {nameof(RemoveAllUserBiometrics)}.");
            try
            {
                var user = RetrieveUserFromDevice(userRecordId);
                if (user != null && user.BiometricRecordCount > 0)
                {

                    // Unlike the two methods above there is no filter, so every record's index
                    // goes into the array.
                    int[] userRecordIndexArr = user
                        .ListOfBiometricRecords.Select(x => x.BiometricIndex).ToArray();

                    var userRecordIndexArrByte = new byte[userRecordIndexArr.Length * 4];
                    Buffer.BlockCopy(userRecordIndexArr, 0, userRecordIndexArrByte, 0, userRecordIndexArrByte.Length);

                    IDeleteBiometricRecord deleteBiometricRecord = new DeleteBiometricRecordCommand();
                    deleteBiometricRecord.UserRecordId = userRecordId;
                    deleteBiometricRecord.BiometricIndex = userRecordIndexArrByte;
                    return enrollmentManager.DeleteBiometricRecord(deleteBiometricRecord);
                }

            }
            catch (IXMSDKException ex)
            {
                logger.error($"{logBuilder} Error on {nameof(RemoveAllUserBiometrics)}, exception: {ex}.");
            }
            catch (Exception ex)
            {
                logger.error($"{logBuilder} Error on {nameof(RemoveAllUserBiometrics)}, exception: {ex}.");
            }

            return false;
        }

        /// <summary>
        /// Asks the device to check captured biometric data, taking the length, sensor type and
        /// data from an enrollment result. A null input returns false without any SDK call.
        /// </summary>
        public bool VerifyFingerBiometric(IEnrollment enrollmentData)
        {
            logger.info($"{logBuilder} Start {nameof(VerifyFingerBiometric)}.");
            try
            {
                if (enrollmentData == null)
                {
                    return false;
                }

                VerifyBiometricRecordRequest verifyBioRecord = new VerifyBiometricRecordRequest();
                verifyBioRecord.BiometricRecordLength = enrollmentData.Biolength;
                verifyBioRecord.SensorType = enrollmentData.SensorType;
                verifyBioRecord.BiometricRecords = enrollmentData.BioData;

                // The bool comes straight from the SDK. Any exception is logged and becomes false
                // through the final return.
                return enrollmentManager.VerifyBiometricRecord(verifyBioRecord);
            }
            catch (IXMSDKException ex)
            {
                logger.error($"{logBuilder} Error on {nameof(VerifyFingerBiometric)}, exception: {ex}.");
            }
            catch (Exception ex)
            {
                logger.error($"{logBuilder} Error on {nameof(VerifyFingerBiometric)}, exception: {ex}.");
            }

            return false;
        }

        /// <summary>
        /// Returns the value reported by the SDK call; false when not connected or on any
        /// exception.
        /// </summary>
        public bool EnableSslAuthentication(bool istoEnable, string certificateName, string password, bool useDefaultCert)
        {
            logger.info($"{logBuilder} Start {nameof(EnableSslAuthentication)}.");
            try
            {
                // The same online check as face enrollment, but here an offline device just yields
                // false and gives no reason.
                if (IsDeviceOnline != true)
                {
                    return false;
                }

                if (networkConfigurationManager == null)
                {
                    // The manager is created once here and reused on later calls, like the
                    // enrollment manager field.
                    networkConfigurationManager = new NetworkConfigurationManager(m_connection);
                }

                var result = networkConfigurationManager.EnableSslAuthentication(istoEnable, certificateName, password, useDefaultCert);

                return result;
            }
            catch (Exception ex)
            {
                logger.error($"{logBuilder} Error on {nameof(EnableSslAuthentication)}, exception: {ex}.");
                return false;
            }
        }
    }
}
