namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides intreface to get and set the information specific to the device product.
    /// </summary>
    public interface IDeviceProductInfo
    {
        /// <summary>
        /// Gets and sets the device Id.
        /// </summary>
        uint DeviceId { get; set; }

        /// <summary>
        /// Gets and sets the device name.
        /// </summary>
        string DeviceName { get; set; }

        /// <summary>
        /// Gets and sets the MAC address of the device.
        /// </summary>
        string MaCAddress { get; set; }
    }
}
