using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the Bluetooth Identification property
    /// </summary>
    public interface IBluetoothIdentification
    {
        /// <summary>
        /// Gets or sets the bluetooth status
        /// </summary>
        bool BluetoothIdentificationStatus { get; set; }

        /// <summary>
        /// Gets or sets the site code
        /// </summary>
        int SiteCode { get; set; }

        /// <summary>
        /// Gets or sets the issue level 
        /// </summary>
        int IssueLevel { get; set; }

        /// <summary>
        /// Gets or sets the bluetooth data
        /// </summary>
        BluetoothData DetectionRange { get; set; }


        /// <summary>
        /// Gets or sets the digital card key
        /// </summary>
        byte[] DigitalCardKey { get; set; }
    }
}
