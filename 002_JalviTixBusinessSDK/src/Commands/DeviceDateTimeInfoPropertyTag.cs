namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Tags of the device date and time information
    /// </summary>
    public enum DeviceDateTimeInfoPropertyTag : int
    {
        /// <summary>
        /// These values are tag identifiers on the wire. Renumbering them breaks matching with the
        /// device.
        /// </summary>
        Date = 8,
        Time = 9,
    }
}
