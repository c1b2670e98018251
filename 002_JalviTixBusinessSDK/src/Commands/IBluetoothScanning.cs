namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents bluetooth scanning proprty
    /// </summary>
    public interface IBluetoothScanning
    {
        /// <summary>
        /// Gets or sets the bluetooth name
        /// </summary>
        string BluetoothName { get; set; }

        /// <summary>
        /// Gets or sets the bluetooth id
        /// </summary>
        string BluetoothID { get; set; }

        /// <summary>
        /// Gets or sets the paired status for bluetooth
        /// </summary>
        bool IsBluetoothPaired { get; set; }
    }
}
