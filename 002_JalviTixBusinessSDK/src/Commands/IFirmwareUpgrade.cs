namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides information about the firmware of device.
    /// </summary>
    public interface IFirmwareUpgrade
    {
        /// <summary>
        /// Gets and sets the firmware version.
        /// </summary>
        string FirmwareVersion { get; set; }

        /// <summary>
        /// Gets and sets the Firmware Download URL.
        /// FW_V4.10_VT_R52L_B10.4.fw
        /// </summary>
        string FirmwareDownloadURL { get; set; }

        /// <summary>
        /// Gets and sets the firmware checksum bytes.
        /// </summary>
        byte[] Checksum { get; set; }

        /// <summary>
        /// Gets and sets the firmware SHA checksum bytes.
        /// </summary>
        byte[] SHAChecksum { get; set; }
    }
}
