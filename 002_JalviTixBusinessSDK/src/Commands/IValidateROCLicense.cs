/*
 * Internal contract whose only member is the license file type.
 */
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    internal interface IValidateROCLicense
    {
        IxmFileType LicenseType { get; set; }

    }
}
