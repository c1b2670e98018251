namespace JalviTix.Business.SDK.Commands
{
    public interface IThermalCalibrationTest
    {
        /// <summary>
        /// Thermal image and Optical image to perform thermal calibration
        /// </summary>
        int TearDuctTop { get; set; }
        /// <summary>
        /// Edges of the tear duct box on the thermal image, given as four separate sides.
        /// </summary>
        int TearDuctRight { get; set; }
        int TearDuctBottom { get; set; }
        int TearDuctLeft { get; set; }
        /// <summary>
        /// Image bytes. ImageWidth and ImageHeight give the size needed to read them.
        /// </summary>
        byte[] ThermalImage { get; set; }
        int ImageWidth { get; set; }
        int ImageHeight { get; set; }


        /// <summary>
        /// Gets or sets the temperature of the face captured.
        /// </summary>
        int Temperature { get; set; }
    }
}
