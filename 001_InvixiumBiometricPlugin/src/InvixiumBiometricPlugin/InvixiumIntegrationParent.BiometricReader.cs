/*
 * Handles data from biometric readers. It parses enrolment notifications on a background task, and
 * encrypts and decrypts byte payloads with EasyCrypto using the class's cryptoKey and the fixed
 * "InvixiumEvents" argument. It also gives a user with no picture an enrolment photo taken from
 * the reader's enrolled data. The crypto methods pass bytes through Base64 because EasyCrypto
 * takes and returns strings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integration.Util;
using IR.Integriti.DbObjects;
using static IR.Integriti.Integration.Interface.InterfaceTypes;
using IR.Util;
using Newtonsoft.Json;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent
    {

        /// <summary>
        /// Deserialises the device's SettingsData first, so malformed settings are caught by the
        /// outer handler before any notification parsing starts.
        /// </summary>
        internal void SyncDeviceSettings(DeviceInfo iDevice, string iData)
        {
            try
            {
                var lSystemData = SerializeHelper.DeserializeItem<InvixiumSystemData>(iDevice.SettingsData);
                InvixiumSystemData invixiumSystemData = lSystemData;
                // The task is not awaited, so the method returns before parsing finishes.
                // Exceptions inside it cannot reach the outer catch and are logged by the inner
                // one instead.
                _ = System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        var olinkData = EnrollmentNotificationBuilder.ParseNotification(iData);

                    }
                    catch (Exception ex)
                    {
                        logger?.LogError("InvixiumBiometricPlugin", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                logger?.LogError("InvixiumBiometricPlugin", ex);
            }
        }



        /// <summary>
        /// Null or empty input is returned unchanged. Any failure is logged as a warning and yields
        /// null.
        /// </summary>
        internal byte[] DecryptBytes(byte[] iData, LoggingOracle iLogging)
        {
            try
            {
                if (iData == null || !iData.Any()) return iData;
                var crypto = new EasyCrypto(this.cryptoKey);
                crypto.ReInitialise(true);
                // The input bytes become Base64 for the string API, and the decrypted string is
                // read as Base64 to recover the original bytes.
                return System.Convert.FromBase64String(crypto.Decrypt(System.Convert.ToBase64String(iData), "InvixiumEvents"));
            }
            catch (Exception ex)
            {
                iLogging.LogMessage(IR.Logging.LogLevel.Warning, $"{nameof(DecryptBytes)} {ex}");
                return null;
            }
        }



        /// <summary>
        /// The reverse of DecryptBytes, with the same key and salt.
        /// </summary>
        internal byte[] EncryptBytes(byte[] iData, LoggingOracle iLogging)
        {
            try
            {
                if (iData == null || !iData.Any()) return iData;
                var crypto = new EasyCrypto(this.cryptoKey);
                crypto.ReInitialise(true);
                // Uses the same ReInitialise(true) setting and argument as DecryptBytes, so output
                // from here decrypts there.
                return System.Convert.FromBase64String(crypto.Encrypt(System.Convert.ToBase64String(iData), "InvixiumEvents"));
            }
            catch (Exception ex)
            {
                iLogging.LogMessage(IR.Logging.LogLevel.Warning, $"{nameof(EncryptBytes)} {ex}");
                return null;
            }
        }

        /// <summary>
        /// Tries two ReInitialise settings in turn. Null or empty input is returned unchanged, but
        /// every failure ends in an empty array rather than null.
        /// </summary>
        internal byte[] DecryptWithFallback(byte[] iData, LoggingOracle iLogging)
        {
            try
            {
                if (iData == null || !iData.Any()) return iData;
                var crypto = new EasyCrypto(this.cryptoKey);
                crypto.ReInitialise(true);

                // This Decrypt overload reports success through its return value, so a failed
                // attempt can move on to the next setting instead of throwing.
                if (crypto.Decrypt(System.Convert.ToBase64String(iData), out string sqlRow, "InvixiumEvents"))
                    return System.Convert.FromBase64String(sqlRow);

                // Reached only when decryption with ReInitialise(true) failed; the same input is
                // retried with ReInitialise(false).
                crypto.ReInitialise(false);
                if (crypto.Decrypt(System.Convert.ToBase64String(iData), out sqlRow, "InvixiumEvents"))
                    return System.Convert.FromBase64String(sqlRow);
            }
            catch (Exception ex)
            {
                iLogging.LogMessage(IR.Logging.LogLevel.Warning, $"{nameof(DecryptWithFallback)} {ex}");
            }
            // Returned when both attempts fail or an exception was logged.
            return Array.Empty<byte>();
        }

        /// <summary>
        /// Does nothing when the user already has a picture. Otherwise it converts the enrolled
        /// image to JPEG, attaches it as a new Photograph with a fresh Guid, and saves the user.
        /// </summary>
        internal void SaveEnrollmentPhoto(User iUser, LoggingOracle iLogging, InvixiumDeviceSdkConnection iConnection, DeviceInfo iDevice, EnrollmentRecord iRecord)
        {
            if (iUser.Picture == null)
            {
                try
                {
                    Bitmap lBitmap = iConnection.GetImageFromEnrolledData(iRecord);

                    MemoryStream lms = new MemoryStream();
                    lBitmap.Save(lms, System.Drawing.Imaging.ImageFormat.Jpeg);

                    var lPhotograph = new Photograph();
                    lPhotograph.idGuid = Guid.NewGuid();
                    lPhotograph.Image = lms?.ToArray() ?? System.Array.Empty<byte>();

                    // The picture is set before CreateUser runs, so if saving throws, iUser still
                    // holds the new photograph.
                    iUser.Picture = lPhotograph;

                    DeviceInfoHelper.DeviceInfoLookup.TryGetValue(iDevice.UniqueId, out _);

                    // The session is disposed straight after CreateUser, whether or not the call
                    // succeeds.
                    using (var lApiSession = ApiSessionFactory.Create(IntegritiAPI))
                    {
                        lApiSession.CreateUser(iUser);
                    }

                    iLogging.LogMessage(
                        IR.Logging.LogLevel.Trace,
                        string.Format(
                            "Enrolment photo saved to user [DeviceAddress={0}, DeviceName={1}, DeviceGroup={2}, DeviceCategory={3}]",
                            iConnection.DeviceIpAddress,
                            iConnection.GetDeviceDetails().Name,
                            iConnection.DeviceTypeDetails.Item1,
                            iConnection.DeviceTypeDetails.Item2
                        )
                    );
                }
                catch (Exception)
                {
                    // The exception itself is not logged; the message names only the device that
                    // failed.
                    iLogging.LogMessage(
                        IR.Logging.LogLevel.Warning,
                        string.Format(
                            "Failed to save enrolment photo to user [DeviceAddress={0}, DeviceName={1}, DeviceGroup={2}, DeviceCategory={3}]",
                            iConnection.DeviceIpAddress,
                            iConnection.GetDeviceDetails().Name,
                            iConnection.DeviceTypeDetails.Item1,
                            iConnection.DeviceTypeDetails.Item2
                        )
                    );
                }
            }
        }
    }
}
