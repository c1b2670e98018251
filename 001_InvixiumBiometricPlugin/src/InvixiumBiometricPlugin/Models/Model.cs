/*
 * Declares three plain enums for device group categories, associated reader kinds and device
 * capabilities, with no converter or description attributes.
 */
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.ORM;
using IR.Util;
using IR.Util.Translation;
using Newtonsoft.Json;
using System;
using System.ComponentModel.Design;

namespace InvixiumBiometricPlugin.Models
{
    public enum DeviceGroupCategoryName
    {
        Mycro = 0,
        Touch3 = 1,
        Titan = 2,
        TitanV = 3,
        Rosto = 4,
        TFace = 5,
        Unkown = 6
    }

    public enum AssociatedInvixiumBiometricReaders
    {
        FingerPrint = 0,
        FingerVein = 1,
        FaceRosto = 2,
        FaceOthers = 3
    }

    /// <summary>
    /// The values are powers of two and combine bitwise: Fingerprint | Face is 6, and None (0)
    /// means no capability.
    /// </summary>
    [Flags]
    public enum DeviceCapabilities
    {
        None = 0,
        Card = 1,
        Fingerprint = 2, //Fingerprint Scanner / Reader
        Face = 4, //Face Scanner / Reader
        FingerVein = 8
    }
}
