/*
 * Identifies SDK operations, with None as the default value 0. Members take the values 0 to 13 in
 * declaration order, so inserting a member shifts every later value.
 */
namespace InvixiumBiometricPlugin.Models
{
    public enum SDKOperationNames
    {
        None,

        RefreshDeviceOnActualDevice,

        RefreshChildDevices,

        StartInvixiumEventListener,

        ExecuteAction,

        SyncEntityChanges,

        GetCurrentCredentials,

        GenerateCredential,

        VerifyCredential,

        ConvertToDTO,

        UpgradeFirmware,

        PushDataToDeviceViaPersistedConnection,

        RetrieveAssociatedEntities,
        UpdateAndStoreUserToDeviceViaProfilePhoto
    }

}
