using System.Drawing;

namespace InvixiumBiometricPlugin.Properties
{
    /// <summary>
    /// The plug-in's logo resource is not in this repository: <see cref="invixium"/> is a blank
    /// 1x1 placeholder image.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap invixium => new Bitmap(1, 1);
    }
}
