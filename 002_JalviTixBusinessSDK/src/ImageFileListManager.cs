namespace JalviTix.Business.SDK
{
    using Commands;
    using Commands.Implementation;
    using Helper;
    using System.IO;

    /// <summary>
    /// Represents the class that manages the images on the devices.
    /// </summary>
    public class ImageFileListManager
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageFileListManager"/> class.
        /// </summary>
        /// <param name="networkConnection">
        /// The network connection.
        /// </param>
        public ImageFileListManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the network connection.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// TLV tag for the image file name in a display request.
        /// </summary>
        public const byte ImageNameTagID = 3;

        /// <summary>
        /// TLV tag for the image category filter in a list request.
        /// </summary>
        public const byte FileTypeTagID = 4;
        #endregion

        #region Public Methods

        /// <summary>
        /// This method will retrieve the entire list of the Image file that are available on a device
        /// </summary>
        /// <returns>A list of the Image File Object which has all the Image file available on a device.</returns>
        public IImageFileList RetrieveListOfImageFiles()
        {

            // With an empty body the terminal is asked for the list without a type filter, unlike
            // the filtered methods below.
            var dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, DataPacket.COMMAND_TYPE.RETRIEVE_IMAGE_LIST, DataPacket.DATA_TYPE.RETRIEVE_RESPONSE);
            this.NetworkConnection.SendData(dataPacket);
            // Unlike the other managers, errors here are not wrapped, so callers may see
            // exceptions other than IXMSDKException.
            var response = this.NetworkConnection.ReceiveData();

            return ImageFileList.DeserializeImageFiles(response.Payload);
        }


        /// <summary>
        /// This method will display a single image on the device display.
        /// </summary>
        /// <param name="filename">The image file to be displayed.</param>
        public void DisplayImage(string filename)
        {
            byte[] data;
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    // A null or empty name is left out, and the request is still sent with an
                    // empty body.
                    if (!string.IsNullOrEmpty(filename))
                    {
                        TLVSerializer.WriteTLV(writer, ImageNameTagID, filename);
                    }
                }

                // The bytes are taken after the writer is disposed so that everything written has
                // been flushed into the stream.
                data = stream.ToArray();
            }

            var dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, DataPacket.COMMAND_TYPE.DISPLAY_IMAGE, DataPacket.DATA_TYPE.NO_OPERATION);
            this.NetworkConnection.SendData(dataPacket);
            // The reply is read and discarded so the next request on the connection does not pick
            // up this response; its error code is not checked.
            this.NetworkConnection.ReceiveData();
        }

        /// <summary>
        /// This method will retrieve the entire list of the Image file that are available on a device
        /// </summary>
        /// <returns>A list of the Image File Object which has user  image file available on a device.</returns>        
        public IImageFileList RetrieveListOfUserImageFiles()
        {
            // The stream is disposed in the finally block so it is released even if sending or
            // parsing throws.
            var ms = new MemoryStream();
            try
            {
                using (var writer = new BinaryWriter(ms))
                {
                    // The category is sent as an unsigned 32-bit TLV value under FileTypeTagID;
                    // only user images are requested.
                    TLVSerializer.WriteTLV(writer, FileTypeTagID, (uint)JalviTix.Business.SDK.Commands.ImageFileType.IMAGE_USER);
                }

                byte[] buffer = ms.ToArray();
                var dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, buffer, DataPacket.COMMAND_TYPE.RETRIEVE_IMAGE_LIST, DataPacket.DATA_TYPE.RETRIEVE_RESPONSE);
                this.NetworkConnection.SendData(dataPacket);
                var response = this.NetworkConnection.ReceiveData();

                return ImageFileList.DeserializeImageFiles(response.Payload);
            }
            finally
            {
                // Disposing again is harmless, since the writer's using block has already closed
                // the stream.
                if (ms != null) { ms.Dispose(); }
            }
        }

        /// <summary>
        /// This method will retrieve the entire list of the Image file that are available on a device
        /// </summary>
        /// <returns>A list of the Image File Object which has wallpaper files available on a device.</returns>        
        public IImageFileList RetrieveListOfTAAndWallPaperFiles()
        {
            var ms = new MemoryStream();
            try
            {
                using (var writer = new BinaryWriter(ms))
                {
                    // Same request as the user-image list, but with the default image category.
                    TLVSerializer.WriteTLV(writer, FileTypeTagID, (uint)JalviTix.Business.SDK.Commands.ImageFileType.IMAGE_DEFAULT);
                }

                byte[] buffer = ms.ToArray();
                var dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, buffer, DataPacket.COMMAND_TYPE.RETRIEVE_IMAGE_LIST, DataPacket.DATA_TYPE.RETRIEVE_RESPONSE);
                this.NetworkConnection.SendData(dataPacket);
                var response = this.NetworkConnection.ReceiveData();

                return ImageFileList.DeserializeImageFiles(response.Payload);
            }
            finally
            {
                if (ms != null) { ms.Dispose(); }
            }
        }

        /// <summary>
        /// This method will retrieve the entire list of the Image file that are available on a device
        /// </summary>
        /// <returns>A list of the Image File Object which has Face Enroll Image available on a device.</returns>
        public IImageFileList RetrieveListOfFaceEnrollImage()
        {
            var ms = new MemoryStream();
            try
            {
                using (var writer = new BinaryWriter(ms))
                {
                    // Same request as the user-image list, but with the face-enroll image
                    // category.
                    TLVSerializer.WriteTLV(writer, FileTypeTagID, (uint)JalviTix.Business.SDK.Commands.ImageFileType.IMAGE_FACE_ENROLL);
                }

                byte[] buffer = ms.ToArray();
                var dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, buffer, DataPacket.COMMAND_TYPE.RETRIEVE_IMAGE_LIST, DataPacket.DATA_TYPE.RETRIEVE_RESPONSE);
                this.NetworkConnection.SendData(dataPacket);
                var response = this.NetworkConnection.ReceiveData();

                return ImageFileList.DeserializeImageFiles(response.Payload);
            }
            finally
            {
                if (ms != null) { ms.Dispose(); }
            }
        }

        #endregion
    }
}
