using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the Bluetooth setting property
    /// </summary>
    public interface IBluetoothSetting
    {
        /// <summary>
        /// Gets or sets the status of bluetooth
        /// </summary>
        bool BluetoothStatus { get; set; }

        /// <summary>
        /// Gets or sets the discovered bluetooth list
        /// </summary>
        ICollection<IBluetoothScanning> ListOfScannedBluetooth { get; set; }
    }
}
