/*
 * States a child-device refresh can be in, with None as the default value 0.
 */
namespace InvixiumBiometricPlugin.Models
{
    public enum RefreshChildDevicesOperationState
    {
        None,
        Started,
        Completed,
        Running,
        RanIntoException
    }
}
