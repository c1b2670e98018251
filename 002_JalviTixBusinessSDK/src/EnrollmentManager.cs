using System;
using System.Linq;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK
{
	public class EnrollmentManager
    {
        /// <summary>
        /// Gets or sets Network Connection object to handle network connection of a device.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// Instantiates a new instance of EnrollmentManager class with specified NetworkConnection object.
        /// </summary>
        /// <param name="networkConnection">The NetworkConnection object to handle the network connection of a device.</param>
        public EnrollmentManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        /// The default request is face detection; the request becomes the payload of the utility
        /// command.
        /// </summary>
        public IThermalImageCapture CaptureThermalImage(CameraCaptureRequest request = CameraCaptureRequest.FaceDetection)
        {
            try
            {
                byte[] requestData = CameraCapture.SerializeForUtilityCommand(request);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestData,
                                                    (UInt32)ResponseType.CaptureThermalImage, (uint)CommandCode.CaptureThermalImage);
                NetworkConnection.SendData(dataPacket);
                return ThermalImageCapture.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///To start the biometric enrollment on the device.
        /// </summary>
        /// <returns>Returns the enrollment result received from the device.</returns>
        public IEnrollment StartEnrollment(string userRecordId, int userRecordIndex, int BiometricType, bool isThermalScreeningRequired = false)
        {
            try
            {
                // The index and biometric type are cast to byte, so values outside 0 to 255 wrap,
                // for example 256 becomes 0.
                Enrollment newEnrollment = new Enrollment()
                {
                    UserRecordId = userRecordId,
                    UserRecordIndex = (byte)userRecordIndex,
                    BiometricType = (byte)BiometricType,
                    IsThermalRequired = isThermalScreeningRequired
                };
                byte[] requestData = Enrollment.SerializeBiometricRecord(newEnrollment);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestData,
                                                        (UInt32)ResponseType.StartEnrollment, (uint)CommandCode.StartEnrollment);
                NetworkConnection.SendData(dataPacket);
                return Enrollment.DeSerialzeBiometricRecord(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }
        /// <summary>
        ///To enroll the biometric record using image.
        /// </summary>
        /// <param name="imageData">ImageEnrollment Object</param>
        /// <returns>Returns the enrollment result received from the device.</returns>
        public IEnrollment StartEnrollmentUsingImage(IImageEnrollment imageData)
        {
            try
            {
                Enrollment newEnrollment = new Enrollment()
                {
                    UserRecordId = imageData.UserRecordId,
                    UserRecordIndex = (byte)imageData.UserRecordIndex,
                    BiometricType = (byte)imageData.BiometricType,
                    Image = imageData.Image,
                    ImageHeight = imageData.ImageHeight,
                    ImageWidth = imageData.ImageWidth,
                    UserUpdateFlag = imageData.IsUserUpdate,
                    ImageType = imageData.ImageType
                };
                byte[] requestData = Enrollment.SerializeBiometricRecordUsingImageEnrollment(newEnrollment);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestData,
                                                        (UInt32)ResponseType.StartEnrollmentUsingImage, (uint)CommandCode.StartEnrollmentUsingImage);
                NetworkConnection.SendData(dataPacket);
                return Enrollment.DeSerialzeBiometricRecord(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///To enroll the biometric record using image for internal use.
        /// </summary>
        /// <param name="imageData">ImageEnrollment Object</param>
        /// <returns>Returns the enrollment result received from the device.</returns>
        internal IEnrollment StartEnrollmentUsingImageInternal(IImageEnrollment imageData)
        {
            try
            {
                // This body is identical to StartEnrollmentUsingImage and sends the same command
                // code.
                Enrollment newEnrollment = new Enrollment()
                {
                    UserRecordId = imageData.UserRecordId,
                    UserRecordIndex = (byte)imageData.UserRecordIndex,
                    BiometricType = (byte)imageData.BiometricType,
                    Image = imageData.Image,
                    ImageHeight = imageData.ImageHeight,
                    ImageWidth = imageData.ImageWidth,
                    UserUpdateFlag = imageData.IsUserUpdate,
                    ImageType = imageData.ImageType
                };
                byte[] requestData = Enrollment.SerializeBiometricRecordUsingImageEnrollment(newEnrollment);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestData,
                                                        (UInt32)ResponseType.StartEnrollmentUsingImage, (uint)CommandCode.StartEnrollmentUsingImage);
                NetworkConnection.SendData(dataPacket);
                return Enrollment.DeSerialzeBiometricRecord(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }


        /// <summary>
        /// To Verify Biometric Record.
        /// </summary>
        /// <param name="userId">User Id to verify in the device.</param>
        /// <returns>Returns instance of VerifyEnrollment if success </returns>
        /// <exception cref="IXMSDKException">Throws IXMSDKException in case of any error.</exception>
        public IVerifyEnrollment VerifyBiometricRecord(string userId)
        {
            try
            {
                byte[] requestData = Commands.Implementation.VerifyBiometricRecord.SerializeVerifyBiometricRecordbyID(userId);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestData,
                                                        (UInt32)ResponseType.VerifyBiometricRecord, (uint)CommandCode.VerifyBiometricRecord);
                NetworkConnection.SendData(dataPacket);
                return VerifyEnrollment.DeSerializeVerifyBiometricRecord(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// To Verify Biometric Record.
        /// </summary>
        /// <param name="verifyBiometricRecord">The biometric record to verify in the device.</param>
        /// <returns>Returns true if the verification result is success, else returns false.</returns>
        /// <exception cref="IXMSDKException">Throws IXMSDKException in case of any error.</exception>
        public bool VerifyBiometricRecord(IVerifyBiometricRecord verifyBiometricRecord)
        {
            try
            {
                byte[] requestData = Commands.Implementation.VerifyBiometricRecord.SerializeVerifyBiometricRecord(verifyBiometricRecord);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestData,
                                                        (UInt32)ResponseType.VerifyBiometricNoLogin, (uint)CommandCode.VerifyBiometricNoLogin);
                NetworkConnection.SendData(dataPacket);
                // Only a Result of 0 counts as a match; any other result returns false, not an
                // exception.
                return (VerifyEnrollment.DeSerializeVerifyBiometricRecord(NetworkConnection.ReceiveData().Payload).Result == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// This function will allow caller to delete finger biometric record.
        /// </summary>
        /// <param name="deleteBiometricRecord">Instance of IDeleteBiometricRecord to delete the finger biometric record.</param>
        /// <returns>true if successful else throws IXMSDKException</returns>
        public bool DeleteBiometricRecord(IDeleteBiometricRecord deleteBiometricRecord)
        {
            try
            {
                byte[] requestData = Commands.DeleteBiometricRecord.SerializeDeleteBiometricRecord(deleteBiometricRecord);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestData,
                                                        (UInt32)ResponseType.User, (uint)CommandCode.DeleteBiometricRecords);
                NetworkConnection.SendData(dataPacket);
                // A nonzero error code would usually have thrown already while the reply was
                // received, so false is rarely seen here.
                return (NetworkConnection.ReceiveData().ErrorCode == 0);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }
    }
}
