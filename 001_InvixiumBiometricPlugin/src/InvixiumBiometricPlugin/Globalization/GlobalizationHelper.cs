namespace InvixiumBiometricPlugin.Globalization
{
    /// <summary>
    /// The plug-in's localised messages. No resource file ships with the plug-in, so each message
    /// reads as its own resource key.
    /// </summary>
    internal static class GlobalizationHelper
    {
        internal static string Device010 => nameof(Device010);
    }
}
