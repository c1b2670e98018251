using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Smart card settings. CurrentKey is the key for enrollment mode, and OldKey is the key for
    /// verification mode.
    /// </summary>
    public interface ISmartCardSettings
    {
        /// <summary>
        /// High to low
        /// </summary>
        SmartcardOrder ByteOrder { get; set; }

        /// <summary>
        /// High to low
        /// </summary>
        SmartcardOrder BitOrder { get; set; }

        /// <summary>
        /// Enrolment mode key
        /// </summary>
        byte[] CurrentKey { get; set; }

        /// <summary>
        /// Verification mode key
        /// </summary>
        byte[] OldKey { get; set; }
        
        /// <summary>
        /// Auto-update flag for the card keys.
        /// </summary>
        bool IsAutoUpdate { get; set; }

        /// <summary>
        /// Verify current key - for verification
        /// </summary>
        byte[] VerifyCurrentKey { get; set; }

        /// <summary>
        /// Card layout for 1K cards. TotalBlocksFor1KSmartCard gives the number of blocks this
        /// array describes, so the two must agree.
        /// </summary>
        byte[] SmartCardLayoutFor1K { get; set; }

        /// <summary>
        /// The number of blocks in the 1K layout. It is a byte, so it is at most 255.
        /// </summary>
        byte TotalBlocksFor1KSmartCard { get; set; }

        /// <summary>
        /// Layout for 4K cards, paired with TotalBlocksFor4KSmartCard.
        /// </summary>
        byte[] SmartCardLayoutFor4K { get; set; }

        byte TotalBlocksFor4KSmartCard { get; set; }

        /// <summary>
        /// Card and file identity for the target card. StartIndex and EndIndex bound the range of
        /// records transferred.
        /// </summary>
        int CardType { get; set; }
        byte[] CardSerialNumber { get; set; }
        int ApplicationID { get; set; }
        uint FileID { get; set; }
        int FileSize { get; set; }
        byte[] MasterKey { get; set; }
        ISmartcardUserRecord UserRecord { get; set; }
        int StartIndex { get; set; }
        int EndIndex { get; set; }
        SmartCardKeyType KeyType { get; set; }
        bool IsKeyEncryption { get; set; }

        /// <summary>
        /// The 16K, 162K and 1616K layouts each pair with the block count that follows them.
        /// </summary>
        byte[] SmartCardLayoutFor16K { get; set; }

        byte TotalBlocksFor16KSmartCard { get; set; }
        byte[] SmartCardLayoutFor162K { get; set; }

        byte TotalBlocksFor162KSmartCard { get; set; }
        byte[] SmartCardLayoutFor1616K { get; set; }

        byte TotalBlocksFor1616KSmartCard { get; set; }

        /// <summary>
        /// Use to control HID iCLASS device different card presenting cycles
        /// </summary>
        byte[] SmartCardPreferences { get; set; }
        
        /// <summary>
        /// Provides option for HID iCLASS devices authenticate template with access credentials.
        /// </summary>
        bool SmartCardPACS { get; set; }

        /// <summary>
        /// 0x00 - HF Disabled(None) 
        /// 0x01 - Alt(MiFare Classic Only) 
        /// 0x02 - iCLASS only
        /// 0x03 - Alt and iCLASS 
        /// 0x04 - Legic Advant only
        /// 0x05 - Alt and Legic 
        /// 0x06 - iCLASS and Legic 
        /// 0x07 - Alt, iCLASS and Legic
        /// </summary>
        SmartcardHFProtocol HIDDisabled { get; set; }
    }
}
