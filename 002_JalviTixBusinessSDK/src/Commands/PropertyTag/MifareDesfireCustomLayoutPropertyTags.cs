/*
 * Numbers custom DESFire layout fields. Status through PredefinedDiversification count 1 to 15,
 * code 16 is unused, and IsASCIINo restarts the count at 17.
 */
using System;

namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum MifareDesfireCustomLayoutPropertyTags
    {
        Status = 1,
        ApplicationId,
        FileId,
        DataReadLength,
        DataReadOffset,
        MasterKey,
        MasterKeyEncryption,
        ApplicationKey,
        ApplicationKeyNumber,
        ApplicationKeyEncryption,
        DataCommunicationMode,
        IsWiegandData,
        DiversificationStatus,
        DiversificationKey,
        PredefinedDiversification,
        /// <summary>
        /// Mode and SendASCIINo follow as 18 and 19.
        /// </summary>
        IsASCIINo = 17,
        Mode, 
        SendASCIINo
    }
}
