using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Chooses the RF protocol the smart card reader uses. The default is ISO 14443.
    /// </summary>
    public interface ISmartCardRFProtocolSettings
    {
        /// <summary>
        /// Smart card RF Protocol, default setting is iso 14443
        /// </summary>
        SmartcardRFProtocol ActiveRFProtocol { get; set; }
    }
}
