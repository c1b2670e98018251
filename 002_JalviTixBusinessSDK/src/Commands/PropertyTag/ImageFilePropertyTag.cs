/*
 * Numbers image file fields 1 to 4, ending with FileType.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum ImageFilePropertyTag
    {
        UploadedFileSize = 1,
        UploadFreeSpace,
        ListOfImageFiles,
        FileType
    }
}
