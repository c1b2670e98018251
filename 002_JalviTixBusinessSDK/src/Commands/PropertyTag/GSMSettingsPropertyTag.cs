/*
 * Numbers the GSM cellular settings fields 1 to 15. Only the first member is explicit, so each
 * later member is one higher and GSMCellularAPNType ends at 15.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum GSMSettingsPropertyTag
    {
        GSMCellularDataStatus = 1,
        GSMCellularSimStatus,
        GSMCellularAPN,
        GSMCellularAPNName,
        GSMCellularAPNMCC,
        GSMCellularAPNMNC,
        GSMCellularAPNUser,
        GSMCellularAPNServer,
        GSMCellularAPNPassword,
        GSMCellularAPNProxy,
        GSMCellularAPNPort,
        GSMCellularAPNMMSProxy,
        GSMCellularAPNMMSProxyPort,
        GSMCellularAPNPortMMSC,
        GSMCellularAPNType,
    }
}
