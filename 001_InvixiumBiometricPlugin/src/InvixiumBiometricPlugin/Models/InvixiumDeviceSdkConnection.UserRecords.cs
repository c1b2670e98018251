/*
 * Wraps the device SDK's user-record and enrollment managers behind calls that report failure as a
 * value instead of throwing. Each public method first checks IsDeviceOnline and, if the device is
 * offline, returns false, -1, null or a message tuple without touching the SDK. Otherwise it
 * creates the shared userRecordManager or enrollmentManager on m_connection the first time one is
 * needed, then reuses it on later calls. SDK exceptions and all other exceptions are caught and
 * logged, and the same failure value is returned. Face removal uses the single-user lookup and
 * then the enrollment manager, so it depends on that manager already existing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Invixium.Integration;
using IR.Integration.Util;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.IXMException;
using IR.Logging;

namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection : IBiometricDeviceController, IDisposable
    {
        /// <summary>
        /// Add/Update user to the config Device card record
        /// </summary>
        /// <param name="userRecord">Device User Record</param>
        /// <returns>Save Result</returns>
        public bool AddOrUpdateUserToDevice(IDeviceUserRecord userRecord)
        {
            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - AddOrUpdateUserToDevice");

            try
            {
                // if not connected then just return false
                if (IsDeviceOnline != true)
                {
                    return false;
                }

                // The manager is built once on the current m_connection and kept in a field shared
                // by every user-record method in this class.
                if( this.userRecordManager == null)
                {
                    this.userRecordManager = new UserRecordManager(this.m_connection);
                }

                logger?.Log(LogLevel.DEBUG, $"{logBuilder} - AddOrUpdateUserToDevice: Trying to save user {userRecord}");
                // The single record is wrapped in a one-element list because the manager only
                // offers a list save.
                var savedUserRecord = this.userRecordManager.SaveUserRecordListOnDevice(new List<IDeviceUserRecord> { userRecord });

                logger?.Log(LogLevel.DEBUG, $"{logBuilder} - AddOrUpdateUserToDevice: User Saved : Total Records Saved = {savedUserRecord?.Count} Item1 = {savedUserRecord?.FirstOrDefault()}");

                // Success means the save call finished without throwing; the returned count is
                // only logged and does not affect the result.
                return true;
            }
            catch (IXMSDKException sdkExp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - AddOrUpdateUserToDevice:{logBuilder}:{sdkExp}");
            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - AddOrUpdateUserToDevice:{exp}");
            }

            // Reached only after one of the catch blocks has logged an exception.
            return false;
        }

        /// <summary>
        /// Delete User from the config Device card
        /// </summary>
        /// <param name="userRecordId">User Record Id</param>
        /// <returns>Delete Result</returns>
        public bool DeleteUserFromDevice(string userRecordId)
        {
            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - DeleteUserFromDevice");
            try
            {
                // This check keeps the lookup or deletion from running against an offline device.
                if (IsDeviceOnline != true)
                {
                    return false;
                }

                if (this.userRecordManager == null)
                {
                    this.userRecordManager = new UserRecordManager(this.m_connection);
                }

                // The manager's own boolean is returned unchanged, so a missing id gives whatever
                // result the manager reports.
                return this.userRecordManager.DeleteUserRecordById(userRecordId);
            }
            catch (IXMSDKException sdkExp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - DeleteUserFromDevice:{logBuilder}:{sdkExp}");
            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - DeleteUserFromDevice:{exp}");
            }
             // Reached only when an exception was caught and logged.
             return false;
        }

        /// <summary>
        /// Delete the listed users from config device object
        /// </summary>
        /// <param name="userRecordIdList">User Record Id List</param>
        /// <returns>True if any user was deleted</returns>
        public bool DeleteAllUserFromDevice(List<string> userRecordIdList)
        {
            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - DeleteAllUserFromDevice");
            try
            {
                if (IsDeviceOnline != true)
                {
                    return false;
                }

                if (this.userRecordManager == null)
                {
                    this.userRecordManager = new UserRecordManager(this.m_connection);
                }

                // A null result makes the lifted comparison null > 0, which is false, and an empty
                // result gives 0 > 0, which is also false. So true needs at least one id reported
                // as deleted.
                return this.userRecordManager.DeleteUserList(userRecordIdList)?.Count > 0;
            }
            catch (IXMSDKException sdkExp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - DeleteAllUserFromDevice:{logBuilder}:{sdkExp}");
            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - DeleteAllUserFromDevice:{exp}");
            }
            return false;
        }

        /// <summary>
        /// Delete all users from config device object
        /// </summary>
        /// <returns>True if no exception thrown</returns>
        public bool DeleteAllUserFromDevice()
        {
            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - DeleteAllUserFromDevice");

            try
            {
                if (IsDeviceOnline != true)
                {
                    return false;
                }

                if (this.userRecordManager == null)
                {
                    this.userRecordManager = new UserRecordManager(this.m_connection);
                }

                // An empty device counts as success at once, so no retrieval is attempted.
                if (this.userRecordManager.RetrieveUserRecordCount() == 0)
                {
                    return true;
                }

                // These bounds are the range passed to RetrieveUserRecords on each pass below.
                int startLimit = 0;
                int endLimit = 99;
                // The -1 start value is never read, because the loop always overwrites it before
                // the while test.
                int userCount = -1;
                int recordsReceived;

                // While we are getting records from the Hardware, then retrieve them
                do
                {
                    // Each pass fetches and deletes the first records (0 to 99) still on the device,
                    // until the device reports none left.
                    var ret = this.userRecordManager.RetrieveUserRecords(startLimit, endLimit);
                    // A null batch throws at Select, and that exception ends up in the general
                    // catch, which returns false. An empty batch gives an empty id list.
                    this.userRecordManager.DeleteUserList(ret.Select(x=> x.UserRecordId)?.ToList());

                    // The batch size is read after the deletion, but it still describes what was
                    // fetched on this pass.
                    recordsReceived = ret.Count;
                    // The count is fetched again from the device after each deletion, so the loop
                    // condition reflects what is really left. For example, if each pass returns
                    // 100 records, 250 users take three passes: 250 to 150, 150 to 50, then 50 to
                    // 0, and the loop stops.
                    userCount = this.userRecordManager.RetrieveUserRecordCount();
                }// Stop retrieving if we have an issue, or the end of the device
                while (recordsReceived != 0 && userCount > 0);

                // The method also returns true when a pass returns nothing while the device still
                // reports users, because the loop exits on either condition without checking the
                // remaining count.
                return true;
            }
            catch (IXMSDKException sdkExp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - DeleteAllUserFromDevice:{logBuilder}:{sdkExp}");
            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - DeleteAllUserFromDevice:{exp}");
            }

            return false;
        }

        /// <summary>
        /// Get user count from Device object
        /// </summary>
        /// <returns>Total number of users on device</returns>
        public int RetrieveUserCountFromDevice()
        {
            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - RetrieveUserCountFromDevice");

            try
            {
                logger?.Log(LogLevel.DEBUG, $"{logBuilder} - RetrieveUserCountFromDevice: Connection Status");

                if (IsDeviceOnline != true)
                {
                    // Using -1 keeps an offline device or failure apart from a real count of zero
                    // users.
                    return -1;
                }

                if (this.userRecordManager == null)
                {
                    this.userRecordManager = new UserRecordManager(this.m_connection);
                }
                
                // The value comes straight from the device with no caching, so each call is a
                // round trip.
                return this.userRecordManager.RetrieveUserRecordCount();
            }
            catch (IXMSDKException sdkExp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - RetrieveUserCountFromDevice:{logBuilder}:{sdkExp}");
            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - RetrieveUserCountFromDevice:{exp}");
            }

            return -1;
        }

        /// <summary>
        /// Retrieve user from the Device object
        /// </summary>
        /// <param name="startIndex">Start Index</param>
        /// <param name="endIndex">End Index</param>
        /// <returns>List of Device User Record</returns>
        public ICollection<IDeviceUserRecord> RetrieveAllUsersFromDevice(int startIndex, int endIndex)
        {
            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - RetrieveAllUsersFromDevice");

            try
            {
                if (IsDeviceOnline != true)
                {
                    // Callers see null both here and after an exception, so null means the list
                    // could not be read, not that there are no users.
                    return null;
                }

                if (this.userRecordManager == null)
                {
                    this.userRecordManager = new UserRecordManager(this.m_connection);
                }

                // Both bounds are passed through unchecked, so the manager alone decides how a
                // reversed or out-of-range pair is handled.
                return this.userRecordManager.RetrieveUserRecords(startIndex, endIndex);
            }
            catch (IXMSDKException sdkExp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - RetrieveAllUsersFromDevice:{logBuilder}:{sdkExp}");
            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - RetrieveAllUsersFromDevice:{exp}");
            }

            return null;
        }

        /// <summary>
        /// Retrieve user from the device by its User Id
        /// </summary>
        /// <param name="userRecordId">User Record Id</param>
        /// <returns>Device User Record</returns>
        public IDeviceUserRecord RetrieveUserFromDevice(string userRecordId)
        {
            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - RetrieveUserFromDevice");

            try
            {
                if (IsDeviceOnline != true)
                {
                    return null;
                }

                if (this.userRecordManager == null)
                {
                    this.userRecordManager = new UserRecordManager(this.m_connection);
                }
                
                // The manager's result is returned as is, so a user that isn't found comes back as
                // whatever the manager returns.
                return this.userRecordManager.RetrieveUserRecordById(userRecordId);
            }
            catch (IXMSDKException sdkExp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - RetrieveUserFromDevice:{logBuilder}:{sdkExp}");
            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} - RetrieveUserFromDevice:{exp}");
            }

            return null;
        }

        /// <summary>
        /// Scans the face for enrollment(Face).
        /// </summary>
        /// <param name="userRecordId">The user record identifier.</param>
        /// <returns>(Enrollment, ErrorMessage)</returns>
        public (IEnrollment, string) ScanFaceForEnrollment(string userRecordId)
        {

            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - ScanFaceForEnrollment");

            try
            {
                if (IsDeviceOnline != true)
                {
                    // Unlike the other methods, this one reports the reason as text together with
                    // a null enrollment.
                    return (null, "NotConnected");
                }

                if (this.enrollmentManager == null)
                {
                    // The enrollment manager is created lazily here on the same connection as the
                    // user-record manager. This is the only place in this class that creates it.
                    this.enrollmentManager = new EnrollmentManager(this.m_connection);
                }

                // The empty string marks success; the numeric and boolean arguments are passed to
                // the SDK unchanged.
                return (this.enrollmentManager.StartEnrollment(userRecordId, 0, 3, false), "");
            }
            catch (IXMSDKException sdkExp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} -  ScanFaceForEnrollment: {logBuilder}:{sdkExp.Message} - {sdkExp}");
                // The exception message becomes the second item of the tuple, so callers can show
                // it without catching anything.
                return (null, sdkExp.Message);

            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} -  ScanFaceForEnrollment: {exp.Message} - {exp}");
                // Non-SDK failures are returned the same way, using their own message.
                return (null, exp.Message);
            }
        }

        /// <summary>
        /// Removes the face biometric of the user from the device.
        /// </summary>
        /// <param name="userRecordId">The user record identifier.</param>
        /// <returns>True if the face biometric was deleted</returns>
        public bool RemoveFaceBiometricOfUserFromDevice(string userRecordId)
        {
            logger?.Log(LogLevel.DEBUG, $"{logBuilder} - RemoveFaceBiometricOfUserFromDevice");
            try
            {
                // This call does its own online check and catches its own exceptions, so an
                // offline device or lookup error shows up here only as null, and the method
                // returns false.
                var device = RetrieveUserFromDevice(userRecordId);
                if (device != null)
                {
                    // Deletion is attempted only when the user has biometric records and at least
                    // one of them has BiometricType 1. Otherwise the method falls through to
                    // false.
                    if (device.BiometricRecordCount > 0 && device != null && device.ListOfBiometricRecords.Any(x => x.BiometricType == 1))
                    {
                        // enrollmentManager is used without being created here, so a
                        // ScanFaceForEnrollment call on this instance must come first. If it
                        // hasn't run, the resulting exception is caught below and false is
                        // returned.
                        return enrollmentManager.DeleteBiometricRecord(new DeleteBiometricRecordCommand() { UserRecordId = userRecordId, BiometricIndex = new byte[1] });
                    }
                }
            }
            catch (IXMSDKException iXMEx)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} -  RemoveFaceBiometricOfUserFromDevice: {logBuilder}:{iXMEx}");

            }
            catch (Exception exp)
            {
                logger?.Log(LogLevel.ERROR, $"{logBuilder} -  RemoveFaceBiometricOfUserFromDevice: {exp}");
            }
            // The method returns false when there is no user, no matching biometric record or any
            // exception.
            return false;
        }
    }
}
