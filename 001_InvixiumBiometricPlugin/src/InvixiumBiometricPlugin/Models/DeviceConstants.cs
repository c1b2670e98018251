/*
 * Holds reader model names as string constants, each equal to its own identifier through nameof,
 * so renaming a member also changes the text it yields. Any stored or compared copy of the old
 * text then stops matching. Members are grouped by family prefix: MyCro, then Radius and Rosto,
 * Touch3, Titan, Platinum, Alpha and TFace.
 */
namespace InvixiumBiometricPlugin.Models
{
    /// <summary>
    /// Reader model names returned by <see cref="InvixiumSupportedDeviceName.GetDeviceTypeName"/>.
    /// </summary>
    public static class DeviceConstants
    {
        public const string MyCroSW = nameof(MyCroSW);
        public const string MyCroSC = nameof(MyCroSC);
        public const string MyCroPW = nameof(MyCroPW);
        /// <summary>
        /// nameof keeps underscores, so this text contains the underscore exactly as in the
        /// identifier, with no space.
        /// </summary>
        public const string MyCroPC_Touch = nameof(MyCroPC_Touch);
        public const string MyCroPCV = nameof(MyCroPCV);
        public const string MyCroAins = nameof(MyCroAins);
        public const string MyCroEnterprise = nameof(MyCroEnterprise);
        public const string Radius = nameof(Radius);
        public const string Rosto = nameof(Rosto);
        /// <summary>
        /// Touch3_T5 and TFace_T5 are distinct texts that share the T5 ending, so matching on the
        /// part after the underscore alone would not tell these families apart.
        /// </summary>
        public const string Touch3_T5 = nameof(Touch3_T5);
        public const string Touch3_Access = nameof(Touch3_Access);
        public const string Touch3_Verify = nameof(Touch3_Verify);
        public const string Touch3_AccessPro = nameof(Touch3_AccessPro);
        public const string Titan = nameof(Titan);
        public const string Titan_Touch = nameof(Titan_Touch);
        public const string Titan2 = nameof(Titan2);
        public const string PlatinumPC = nameof(PlatinumPC);
        public const string PlatinumPWV = nameof(PlatinumPWV);
        public const string PlatinumPCV = nameof(PlatinumPCV);
        public const string AlphaT = nameof(AlphaT);
        public const string AlphaTP = nameof(AlphaTP);
        public const string AlphaTPC = nameof(AlphaTPC);
        public const string TFace_AC16P = nameof(TFace_AC16P);
        public const string TFace_AC16 = nameof(TFace_AC16);
        public const string TFace_P8 = nameof(TFace_P8);
        public const string TFace_AC8P = nameof(TFace_AC8P);
        public const string TFace_AC8 = nameof(TFace_AC8);
        public const string TFace_T5P = nameof(TFace_T5P);
        public const string TFace_T5 = nameof(TFace_T5);
    }
}
