namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to access destop setting on device and its various 
    /// peoperties 
    /// </summary>
    public interface IEthernetSpeedSetting
    {
        /// <summary>
        /// Gets and sets ethernet speed
        /// </summary>
        EthernetSpeed EthernetSpeed { get; set; }
    }
}
