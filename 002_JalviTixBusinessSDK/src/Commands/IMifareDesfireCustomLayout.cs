using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// DESFire custom layout. The card file is found by ApplicationId and FileId. DataReadOffset
    /// and DataReadLength select the bytes within that file. Each key string goes with its matching
    /// encryption enum. DiversificationKey applies only to a user-defined diversification key, and
    /// PredefinedDiversification only to a predefined one. The nullable fields can be left null,
    /// and then they are not set.
    /// </summary>
    public interface IMifareDesfireCustomLayout
    {
        /// <summary>
        /// Mifare desfire custom layout status
        /// 1- Enabled; 0- Disabled
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// APP ID
        /// </summary>
        int ApplicationId { get; set; }

        /// <summary>
        /// File ID
        /// </summary>
        byte FileId { get; set; }

        /// <summary>
        /// Size of data to read
        /// </summary>
        int DataReadLength { get; set; }

        /// <summary>
        /// Data read offset for wiegand Data
        /// </summary>
        int DataReadOffset { get; set; }

        /// <summary>
        /// Master key security settings
        /// </summary>
        string MasterKey { get; set; }

        /// <summary>
        /// Master key encryption settings
        /// </summary>
        MasterKeyEncryption MasterKeyEncryption { get; set; }

        /// <summary>
        /// Application key security settings
        /// </summary>
        string ApplicationKey { get; set; }

        /// <summary>
        /// Application key encryption settings
        /// </summary>
        ApplicationKeyEncryption ApplicationKeyEncryption { get; set; }

        /// <summary>
        /// Applicaiton key number
        /// </summary>
        byte ApplicationKeyNumber { get; set; }
                
        /// <summary>
        /// Data Communication mode
        /// </summary>
        DataCommunicationMode DataCommunicationMode { get; set; }

        /// <summary>
        /// Optionally this field can be set true to send wiegand data.
        /// </summary>
        bool IsWiegandData { get; set; }

        /// <summary>
        /// Status to enable/disable of diversifcation
        /// </summary>
        bool DiversificationStatus { get; set; }

        /// <summary>
        /// Key used for data diversification. It is used only when Mifare Desfire Diversification 
        /// Key is set to User Defined Key.
        /// </summary>
        string DiversificationKey { get; set; }

        /// <summary>
        /// Key used for data diversification. It is used only when Mifare Desfire Diversification 
        /// Key is set to pre defined Key.
        /// </summary>
        byte PredefinedDiversification { get; set; }        

        /// <summary>
        /// Optional field that indicates that if application number will be sent in Hex or ASCII.
        /// </summary>
        bool? IsASCIINo { get; set; }

        /// <summary>
        /// IXM 2.8.2 and above, field is mandatory but current firmwares will work well if it is not sent. Mode settings
        /// applies using SDKs/APIs.
        /// </summary>
        MifareDesfireLayoutMode? Mode { get; set; }

        /// <summary>
        /// Send ASCIINo setting. Used for Legacy devices.
        /// </summary>
        bool? SendASCIINo { get; set; }
    }
}
