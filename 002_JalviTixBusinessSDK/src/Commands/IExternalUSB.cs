namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access JIST custom format configuration on IXM Web.
    /// </summary>
    public interface IExternalUSB
    {
        /// <summary>
        /// Gets and sets  for  USB_1
        /// </summary>
        bool USB_1 { get; set; }

        /// <summary>
        ///  Gets and sets for USB_2
        /// </summary>
        bool USB_2 { get; set; }

        /// <summary>
        ///  Gets and sets Is TFace
        /// </summary>
        bool IsTFACE { get; set; }
    }
}
