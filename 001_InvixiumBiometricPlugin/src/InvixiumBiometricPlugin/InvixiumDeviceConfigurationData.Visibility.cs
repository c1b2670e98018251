using InvixiumBiometricPlugin.Models;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumDeviceConfigurationData
    {
        // The identifying fields that ShowAllModelName keeps visible before the first refresh,
        // and the model whose SupportedModels lists they are tested against.
        private const string PropertyNameDeviceType = nameof(DeviceName);
        private const string PropertyNameModelName = nameof(ModelName);
        private const string PropertyNameDeviceCategory = nameof(ModelFamilyName);
        private const string ShowInModeMycro = nameof(DeviceGroupCategoryName.Mycro);
    }
}
