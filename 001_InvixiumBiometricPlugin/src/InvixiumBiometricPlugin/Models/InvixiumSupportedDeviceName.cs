/*
 * Turns a numeric product engineering code into a display name and a device group category through
 * one static lookup. Callers read both parts of the returned tuple; there is no shared state and
 * no required call order.
 */
namespace InvixiumBiometricPlugin.Models
{
    /// <summary>
    /// The class has no fields, so constructing it adds nothing and every result comes from the
    /// static method.
    /// </summary>
    public class InvixiumSupportedDeviceName
    {
        public InvixiumSupportedDeviceName()
        {
        }

        /// <summary>
        /// Device name from Product Engineering Code
        /// </summary>
        public static (string, DeviceGroupCategoryName) GetDeviceTypeName(int productEnggCode)
        {
            // Codes cluster in numeric bands per group, e.g. 50 to 56 give Mycro and 700 to 706
            // give TFace. Gaps inside a band, such as 82, 83 or 502, fall through to the default
            // case.
            switch (productEnggCode)
            {
                case 50: return (DeviceConstants.MyCroSW, DeviceGroupCategoryName.Mycro);
                case 51: return (DeviceConstants.MyCroSC, DeviceGroupCategoryName.Mycro);
                case 52: return (DeviceConstants.MyCroPW, DeviceGroupCategoryName.Mycro);
                case 53: return (DeviceConstants.MyCroPC_Touch, DeviceGroupCategoryName.Mycro);
                case 54: return (DeviceConstants.MyCroPCV, DeviceGroupCategoryName.Mycro);
                case 55: return (DeviceConstants.MyCroAins, DeviceGroupCategoryName.Mycro);
                case 56: return (DeviceConstants.MyCroEnterprise, DeviceGroupCategoryName.Mycro);
                case 80: return (DeviceConstants.Radius, DeviceGroupCategoryName.Rosto);
                case 81: return (DeviceConstants.Rosto, DeviceGroupCategoryName.Rosto);
                // The group comes from the case, not from the name: 84 returns the Touch3_T5 name
                // with the Rosto group, not Touch3.
                case 84: return (DeviceConstants.Touch3_T5, DeviceGroupCategoryName.Rosto);
                case 90: return (DeviceConstants.Touch3_Access, DeviceGroupCategoryName.Touch3);
                case 91: return (DeviceConstants.Touch3_Verify, DeviceGroupCategoryName.Touch3);
                case 94: return (DeviceConstants.Touch3_AccessPro, DeviceGroupCategoryName.Touch3);
                case 500: return (DeviceConstants.Titan, DeviceGroupCategoryName.Titan);
                case 501: return (DeviceConstants.Titan_Touch, DeviceGroupCategoryName.Titan);
                case 504: return (DeviceConstants.Titan2, DeviceGroupCategoryName.Titan);
                // Codes 540 to 544 return Platinum names but stay in the Titan group.
                case 540: return (DeviceConstants.PlatinumPC, DeviceGroupCategoryName.Titan);
                case 541: return (DeviceConstants.PlatinumPWV, DeviceGroupCategoryName.Titan);
                case 544: return (DeviceConstants.PlatinumPCV, DeviceGroupCategoryName.Titan);
                case 560: return (DeviceConstants.AlphaT, DeviceGroupCategoryName.TitanV);
                case 561: return (DeviceConstants.AlphaTP, DeviceGroupCategoryName.TitanV);
                case 564: return (DeviceConstants.AlphaTPC, DeviceGroupCategoryName.TitanV);
                case 700: return (DeviceConstants.TFace_AC16P, DeviceGroupCategoryName.TFace);
                case 701: return (DeviceConstants.TFace_AC16, DeviceGroupCategoryName.TFace);
                case 702: return (DeviceConstants.TFace_P8, DeviceGroupCategoryName.TFace);
                case 703: return (DeviceConstants.TFace_AC8P, DeviceGroupCategoryName.TFace);
                case 704: return (DeviceConstants.TFace_AC8, DeviceGroupCategoryName.TFace);
                case 705: return (DeviceConstants.TFace_T5P, DeviceGroupCategoryName.TFace);
                case 706: return (DeviceConstants.TFace_T5, DeviceGroupCategoryName.TFace);
                // Any unlisted code, including zero or a negative value, still yields a name built
                // from the number, e.g. 999 gives "Product Eng code:999", paired with the Unkown
                // category, so callers never get a null name.
                default: return ($"Product Eng code:{productEnggCode}", DeviceGroupCategoryName.Unkown);
            }

        }

    }
}
