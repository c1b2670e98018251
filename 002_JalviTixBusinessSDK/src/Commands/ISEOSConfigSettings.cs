using JalviTix.Business.SDK.Commands;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// SEOS settings. An empty ADFOID leaves the default AID in use. TotalTag gives the number of
    /// tag pairs in Tag.
    /// </summary>
    public interface ISEOSConfigSettings
    {
        /// <summary>
        /// Intended application AID
        ///
        /// MDES July 2019 requirements
        /// - DESFire EV2 Addendum
        ///     -32720979457201972040d
        /// - HID Prox credential
        ///     -32720981830774872418d
        /// 
        /// Empty or without any data leave as default AID
        /// </summary>
        byte[] ADFOID { get; set; }

        /// <summary>
        /// Define number of pairs of tag data (related to access control data)
        /// </summary>
        byte[] TotalTag { get; set; }
        
        /// <summary>
        /// The data stream
        /// </summary>
        byte[] Tag { get; set; }
    }
}
