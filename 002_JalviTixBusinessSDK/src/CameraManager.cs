using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using System;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Class to manager all the Camera methods.
    /// </summary>
    public class CameraManager
    {
        /// <summary>
        /// Every call on this manager goes through the one connection given here, so calls from
        /// several threads on the same connection can interleave their send and receive pairs.
        /// </summary>
        public CameraManager(NetworkConnection networkConnection) => NetworkConnection = networkConnection;
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// Method to take image picture with capture request.
        /// </summary>
        /// <param name="request">the request object to be processed to take the picture.</param>
        /// <returns>instance of userPhoto object if success
        /// an exception otherwise.</returns>
        public IUserPhoto TakePictureWithCaptureRequest(ICameraRequest request)
        {
            try
            {
                var requestByte = CameraRequest.Serialize(request);
                // Command 311 with the 0x00020000 flag is the same pair used by TakePicture and
                // TestCamera; the request bytes alone decide what the device captures.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 311, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                IUserPhoto userPhoto = UserPhoto.Deserialize(dataPacketObj.Payload);
                return userPhoto;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, including a null payload or a malformed reply, is wrapped
                // with its message kept and the original as the inner exception.
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///  Method to capture a thermal image.
        /// </summary>
        /// <returns>instance of thermal calibration test object if success
        /// an exception otherwise.</returns>
        public IThermalCalibrationTest CaptureThermalImage()
        {
            try
            {
                // The thermal capture request goes out under the same command and flag as the
                // visible picture; only the serialized body differs.
                var requestByte = CameraCapture.SerializeCaptureThermalImage();
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 311, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // The reply is parsed as a thermal calibration test result, not as a user photo.
                IThermalCalibrationTest userPhoto = ThermalCalibrationTest.Deserialize(dataPacketObj.Payload);
                return userPhoto;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Method to take image picture of user in frontal mode.
        /// </summary>
        /// <param name="NotifyDevice">the boolean value to notify device or not.</param>
        /// <returns>instance of userPhoto object if success
        /// an exception otherwise.</returns>
        public IUserPhoto TakePicture(bool NotifyDevice = false)
        {
            try
            {
                // The notify flag only changes the request body; it is sent whether it is true or
                // false.
                var requestByte = CameraCapture.Serialize_NotifyDevice(NotifyDevice);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 311, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                IUserPhoto userPhoto = UserPhoto.Deserialize(dataPacketObj.Payload);
                return userPhoto;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Method to take image picture from IR.
        /// </summary>
        /// <param name="NotifyDevice">the boolean value to notify device or not.</param>
        /// <returns>instance of userPhoto object if success
        /// an exception otherwise.</returns>
        public IUserPhoto TakePictureFromIR(bool NotifyDevice = false)
        {
            try
            {
                var requestByte = CameraCapture.Serialize_NotifyDevice(NotifyDevice);
                // Command 318 selects the infrared camera; the reply has to be parsed with
                // DeserializeFromIR, not with the visible-light parser.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 318, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                IUserPhoto userPhoto = UserPhoto.DeserializeFromIR(dataPacketObj.Payload);
                return userPhoto;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }


        /// <summary>
        /// Method to test the user camera visual.
        /// </summary>
        /// <param name="request">the request object to be processed to take the picture.</param>
        /// <returns>instance of userPhoto object if success
        /// an exception otherwise.</returns>
        public IUserPhoto TestCamera(ICameraRequest request)
        {
            try
            {
                var requestByte = CameraRequest.Serialize(request);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 311, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                IUserPhoto userPhoto = UserPhoto.Deserialize(dataPacketObj.Payload);
                return userPhoto;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Method to test the user camera visual from IR.
        /// </summary>
        /// <param name="request">the request object to be processed to take the picture.</param>
        /// <returns>instance of userPhoto object if success
        /// an exception otherwise.</returns>
        public IUserPhoto TestCameraFromIR(ICameraRequest request)
        {
            try
            {
                var requestByte = CameraRequest.Serialize(request);
                // This infrared test uses command 318 but parses the reply with the plain
                // Deserialize used for visible pictures, unlike TakePictureFromIR.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 318, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                IUserPhoto userPhoto = UserPhoto.Deserialize(dataPacketObj.Payload);
                return userPhoto;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
		/// This method helps to store and modified the current configuration of camera in the device.
		/// </summary>
		/// <param name="camera">The object that contains a configuration details of camera</param>
        public void StoredCameraConfiguration(ICamera camera)
        {
            try
            {
                var requestByte = Camera.Serialize(camera);
                // The flag 0x00010000 marks a write, 0x00020000 a read and 0x00030000 a restore;
                // command 168 names the camera configuration for all three.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, requestByte, 168, 0x00010000);
                NetworkConnection.SendData(packet);
                // The reply is read only to take the acknowledgement off the connection; its
                // contents are not checked.
                var dataPacketObj = NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
        /// This method helps to read current configuration of camera in the device.
        /// </summary>
        public ICamera RetrieveConfiguration()
        {
            try
            {
                // A read request carries an empty body; only the command and flag tell the device
                // what to return.
                var payLoad = new byte[0];
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 168, 0x00020000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                ICamera camera = Camera.Deserialize(dataPacketObj.Payload);
                return camera;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMException.IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
        /// This method helps to restore current configuration of Camera in the device to Factory default settings.
        /// </summary>
        public bool RestoreCamera()
        {
            try
            {
                var payLoad = new byte[0];

                // Command 174 differs from the 168 used by RestoreConfiguration, although both are
                // described as restoring factory defaults.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 174, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                // Success means a reply that came back with an empty payload; a null reply or any
                // data in the reply returns false.
                return dataPacketObj != null && dataPacketObj.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// This method helps to restore current configuration of Camera in the device to Factory default settings.
        /// </summary>
        public bool RestoreConfiguration()
        {
            try
            {
                var payLoad = new byte[0];

                // This restore uses the same command as store and read, with the restore flag.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payLoad, 168, 0x00030000);
                NetworkConnection.SendData(packet);
                var dataPacketObj = NetworkConnection.ReceiveData();
                return dataPacketObj != null && dataPacketObj.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

		/// <summary>
		/// Method to Camera Mobile calibration
		/// </summary>
		public bool Touch2CameraCalibration()
		{
			try
			{
				// The payload here is null rather than an empty array, unlike the other requests
				// in this class.
				var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, null, 522, 0x00030000);
				NetworkConnection.SendData(packet);
				var dataPacketObj = NetworkConnection.ReceiveData();
				// Success is judged by a zero error code here, not by an empty payload as in the
				// restore methods.
				return (dataPacketObj != null && dataPacketObj.ErrorCode == 0);
			}
			catch (IXMException.IXMSDKException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new IXMException.IXMSDKException(ex.Message, ex);
			}
		}
	}
}
