namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Images captured for thermal screening, together with the face box and readings taken from
    /// the thermal image.
    /// </summary>
    public interface IThermalImageCapture
    {
        /// <summary>
        ///Visible Image if User Capture it.
        /// </summary>
        byte[] RawImage { get; set; }
        
        /// <summary>
        /// EO Image if user Capture EO 
        /// </summary>
        byte[] ThermalImage { get; set; }

        /// <summary>
        /// thermal image details are set into the following.
        /// </summary>
        int ThermalImageLeft { get; set; }
        /// <summary>
        /// The box is given as four edges followed by the image size. Temperatures are whole
        /// integers, and no unit is carried here.
        /// </summary>
        int ThermalImageRight { get; set; }
        int ThermalImageTop { get; set; }
        int ThermalImageBottom { get; set; }
        int ThermalImageWidth { get; set; }
        int ThermalImageHeight { get; set; }
        int ThermalImageIOD { get; set; }
        int FaceTemperature { get; set; }
        int AmbientTemperature { get; set; }
    }
}
