using JalviTix.Business.SDK.Data;
namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// IUserPhoto object contains all the properties related to the IUserPhoto
    /// </summary>
    public interface IUserPhoto
    {
        /// <summary>
        /// Gets or sets the JPEG image as byte array.
        /// </summary>
        byte[] JPEGImage { get; set; }
        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        int Temperature { get; set; }
        /// <summary>
        /// Gets or sets the ambient temperature.
        /// </summary>
        int AmbientTemperature { get; set; }
        /// <summary>
        /// Gets or sets the Visible image(RAW image) as byte array.
        /// </summary>
        byte[] RawImage { get; set; }
        /// <summary>
        /// Gets or sets the face coordinate top.
        /// </summary>
        int FaceCoordinateTop { get; set; }
        /// <summary>
        /// Gets or sets the face coordinate left.
        /// </summary>
        int FaceCoordinateLeft { get; set; }
        /// <summary>
        /// Gets or sets the face coordinate right.
        /// </summary>
        int FaceCoordinateRight { get; set; }
        /// <summary>
        /// Gets or sets the face coordinate bottom.
        /// </summary>
        int FaceCoordinateBottom { get; set; }
        /// <summary>
        /// Gets or sets the Iris Opening Diameter.
        /// </summary>
        int FaceIOD { get; set; }
        /// <summary>
        /// Gets or sets the glass status.
        /// </summary>
        GlassStatus GlassStatus { get; set; }
        /// <summary>
        /// Gets or sets the mask status.
        /// </summary>
        MaskStatus MaskStatus { get; set; }
        /// <summary>
        /// Gets or sets the thermal image width.
        /// </summary>
        int ThermalImageWidth { get; set; }
        /// <summary>
        /// Gets or sets the thermal image height.
        /// </summary>
        int ThermalImageHeight { get; set; }
        /// <summary>
        /// Gets or sets the thermal image.
        /// </summary>
        byte[] ThermalImage { get; set; }
        /// <summary>
        /// Gets or sets the enrollment golden image.
        /// </summary>
        byte[] GoldenImage { get; set; }
        /// <summary>
        /// Gets or sets the thermal tearduct top.
        /// </summary>
        int ThermalTearductTop { get; set; }

        /// <summary>
        /// Gets or sets the thermal tearduct right.
        /// </summary>
        int ThermalTearductRight { get; set; }
        /// <summary>
        /// Gets or sets the thermal tearduct bottom.
        /// </summary>
        int ThermalTearductBottom { get; set; }

        /// <summary>
        /// Gets or sets the thermal tearduct left.
        /// </summary>
        int ThermalTearductLeft { get; set; }

        /// <summary>
        /// Gets or sets the face type.
        /// </summary>
        FaceTypes FaceType { get; set; }

        /// <summary>
        ///  Return the Raw IR Image Data
        /// </summary>
        byte[] IRRAWimage { get; set; }

        /// <summary>
        ///  Return the Height of IR Image captured.
        /// </summary>
        int IRRAWimageheight { get; set; }

        /// <summary>
        ///   Return the Width of IR Image captured.
        /// </summary>
        int IRRAWimagewidth { get; set; }

        /// <summary>
        ///   Return the JPEG IR Image Data.
        /// </summary>
        byte[] IRJPEGimage { get; set; }
    }
}
