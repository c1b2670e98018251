/*
 * Numbers file fields 1 to 8, from SessionId up to FileData.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum IxmFilePropertyTag
    {
        SessionId = 1,
        PacketSize,
        CurrentPacketId,
        FileType,
        FileName,
        FileSize,
        TotalPacketSize,
        FileData
    }
}
