/*
 * Numbers video stream fields 1 to 9, with FramePerSecond 8 and CapturedImage 9 last.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VideoSettingsPropertyTag
    {
        VideoStreamStatus = 1,
        VideoStreamURL,
        VideoStreamPort,
        VideoStreamType,
        VideoStreamFormat,
        VideoStreamResolution,
        VideoStreamFeature,
        FramePerSecond,
        CapturedImage
    }
}
