/*
 * Codes run 1 to 17 from ByteOrder to UserRecordTag. Code 18 is skipped, then KeyType is 19 and
 * IsKeyEncryption is 20.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum SmartcardSettingsPropertyTag
    {
        ByteOrder = 1,
        BitOrder,
        CurrentKey,
        OldKey,
        IsAutoUpdate,
        VerifyCurrentKey,
        SmartCardLayoutFor1K,
        TotalBlocksFor1KSmartCard,
        SmartCardLayoutFor4K,
        TotalBlocksFor4KSmartCard, 
        CardType,
        CardSerialNumber,
        ApplicationID,
        FileID,
        FileSize,
        MasterKey,
        UserRecordTag,
        KeyType = 19,
        IsKeyEncryption,
        /// <summary>
        /// Restarts at 27, so EndIndex is 28 and the three further layout and block-count pairs
        /// take 29 to 34.
        /// </summary>
        StartIndex =27,
        EndIndex,
        SmartCardLayoutFor16K,
        TotalBlocksFor16KSmartCard,
        SmartCardLayoutFor162K,
        TotalBlocksFor162KSmartCard,
        SmartCardLayoutFor1616K,
        TotalBlocksFor1616KSmartCard,
        /// <summary>
        /// Jumps to 40, so SmartCardPACS is 41 and HIDDisabled is 42.
        /// </summary>
        SmartCardPreferences = 40,
        SmartCardPACS,
        HIDDisabled

    }
}
