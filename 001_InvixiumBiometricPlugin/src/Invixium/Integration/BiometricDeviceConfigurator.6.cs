using System;

using IR.Logging;
using InvixiumBiometricPlugin;

using InvixiumDeviceSdkConnection = InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection;
namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Copies the OSDP settings read from the reader into the stored device configuration,
        /// overwriting whatever values that configuration already holds. Any exception is logged
        /// and swallowed, so a failure part-way leaves the fields set before it in place.
        /// </summary>
        private void ApplyConnectionSettings(InvixiumSystemData systemData, InvixiumDeviceSdkConnection connection)
        {
            try
            {
                // The start message records the device name, the connection and its address, so a
                // failure can be matched to a specific reader.
                InstanceHolder0402.Invoke(logger, LogLevel.LogLevelDebug, string.Format(StringTable.ReadString(58204), deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(58689), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1));

                var osdp = Sentinel012.Invoke(connection);
                SelfInstanceHolder112.Invoke(Holder94.Invoke(systemData), osdp.Status);
                UserToken.Invoke(Holder94.Invoke(systemData), osdp.SecureKeyType);
                SelfInstanceHolder086.Invoke(Holder94.Invoke(systemData), osdp.SecureKeyString);
                DriftAnchor.Invoke(Holder94.Invoke(systemData), osdp.EnableLog);
                InstanceHolder1052.Invoke(Holder94.Invoke(systemData), osdp.SmartcardPassthru);
                WizardToken.Invoke(Holder94.Invoke(systemData), osdp.EnableBiometrics);
                Sentinel54.Invoke(Holder94.Invoke(systemData), osdp.EnablePanelLogs);
                var eventset = osdp.Events;
                // Each event writes its own set of fields, so event order does not matter between
                // kinds. If the same kind appears twice, the later entry wins. Event kinds without
                // a case are skipped without any error.
                foreach (var eve in eventset)
                {
                    switch (eve.Event)
                    {
                        case JalviTix.Business.SDK.Data.OSDPEvents.AccessGranted:
                            {
                                Sentinel84.Invoke(Holder94.Invoke(systemData), eve.ONColor);
                                SelfInstanceHolder066.Invoke(Holder94.Invoke(systemData), eve.OFFColor);
                                StatusBarToken.Invoke(Holder94.Invoke(systemData), eve.ONTime);
                                SingletonHolder027.Invoke(Holder94.Invoke(systemData), eve.OFFTime);
                                AgateSluice.Invoke(Holder94.Invoke(systemData), eve.EnableRalronexMessage);
                                // Zero on-time and zero off-time together mean no timing was set
                                // for this event, so defaults replace the values copied above,
                                // colours included. Only both being zero triggers this; a zero
                                // on-time with a nonzero off-time is kept as given.
                                if (eve.ONTime == 0 && eve.OFFTime == 0)
                                {
                                    Sentinel84.Invoke(Holder94.Invoke(systemData), OSDPLEDColorOptions.None);
                                    // Access defaults: no colour while on, green while off, 200 on
                                    // and 500 off.
                                    SelfInstanceHolder066.Invoke(Holder94.Invoke(systemData), OSDPLEDColorOptions.Green);
                                    StatusBarToken.Invoke(Holder94.Invoke(systemData), Convert.ToUInt16(200));
                                    SingletonHolder027.Invoke(Holder94.Invoke(systemData), Convert.ToUInt16(500));
                                }
                                break;
                            }

                        case JalviTix.Business.SDK.Data.OSDPEvents.AccessDenied:
                            {
                                DumortieriteFlange.Invoke(Holder94.Invoke(systemData), eve.ONColor);
                                SelfInstanceHolder059.Invoke(Holder94.Invoke(systemData), eve.OFFColor);
                                Holder56.Invoke(Holder94.Invoke(systemData), eve.ONTime);
                                InstanceHolder080.Invoke(Holder94.Invoke(systemData), eve.OFFTime);
                                SingletonHolder033.Invoke(Holder94.Invoke(systemData), eve.EnableRalronexMessage);
                                if (eve.ONTime == 0 && eve.OFFTime == 0)
                                {
                                    DumortieriteFlange.Invoke(Holder94.Invoke(systemData), OSDPLEDColorOptions.None);
                                    // Tamper defaults: no colour while on, red while off, 200 on
                                    // and 200 off.
                                    SelfInstanceHolder059.Invoke(Holder94.Invoke(systemData), OSDPLEDColorOptions.RED);
                                    Holder56.Invoke(Holder94.Invoke(systemData), Convert.ToUInt16(200));
                                    InstanceHolder080.Invoke(Holder94.Invoke(systemData), Convert.ToUInt16(200));
                                }
                                break;
                            }

                        case JalviTix.Business.SDK.Data.OSDPEvents.EnterPin:
                            {
                                InstanceHolder078.Invoke(Holder94.Invoke(systemData), eve.ONColor);
                                InstanceHolder025.Invoke(Holder94.Invoke(systemData), eve.OFFColor);
                                SharedInstanceHolder32.Invoke(Holder94.Invoke(systemData), eve.ONTime);
                                SelfInstanceHolder027.Invoke(Holder94.Invoke(systemData), eve.OFFTime);
                                ZincCradle.Invoke(Holder94.Invoke(systemData), eve.EnableRalronexMessage);
                                if (eve.ONTime == 0 && eve.OFFTime == 0)
                                {
                                    // Door-open defaults turn off both colours and set 600 for
                                    // on-time and for off-time.
                                    InstanceHolder078.Invoke(Holder94.Invoke(systemData), OSDPLEDColorOptions.None);
                                    InstanceHolder025.Invoke(Holder94.Invoke(systemData), OSDPLEDColorOptions.None);
                                    SharedInstanceHolder32.Invoke(Holder94.Invoke(systemData), Convert.ToUInt16(600));
                                    SelfInstanceHolder027.Invoke(Holder94.Invoke(systemData), Convert.ToUInt16(600));
                                }
                                break;
                            }

                        case JalviTix.Business.SDK.Data.OSDPEvents.DualAuthentication:
                            {
                                Holder21.Invoke(Holder94.Invoke(systemData), eve.ONColor);
                                CalibrationToken.Invoke(Holder94.Invoke(systemData), eve.OFFColor);
                                SelfInstanceHolder050.Invoke(Holder94.Invoke(systemData), eve.ONTime);
                                Sentinel41.Invoke(Holder94.Invoke(systemData), eve.OFFTime);
                                Holder93.Invoke(Holder94.Invoke(systemData), eve.EnableRalronexMessage);
                                if (eve.ONTime == 0 && eve.OFFTime == 0)
                                {
                                    // Unlock-schedule defaults turn off both colours and set 880
                                    // for on-time and for off-time.
                                    Holder21.Invoke(Holder94.Invoke(systemData), OSDPLEDColorOptions.None);
                                    CalibrationToken.Invoke(Holder94.Invoke(systemData), OSDPLEDColorOptions.None);
                                    SelfInstanceHolder050.Invoke(Holder94.Invoke(systemData), Convert.ToUInt16(880));
                                    Sentinel41.Invoke(Holder94.Invoke(systemData), Convert.ToUInt16(880));
                                }
                                break;
                            }
                    }
                }
                SingletonHolder056.Invoke(Holder94.Invoke(systemData), osdp.Timeout);
                // An unset visitor mode is stored as false, the default for a nullable bool.
                SelfInstanceHolder090.Invoke(Holder94.Invoke(systemData), osdp.VisitorMode.GetValueOrDefault());

                // This line is reached only when every field above was applied without an
                // exception.
                InstanceHolder0402.Invoke(logger, LogLevel.LogLevelDebug, string.Format(StringTable.ReadString(58430), deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(58689), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1));
            }
            catch (Exception ex)
            {
                // The exception is included in the error message and is not rethrown, so callers
                // cannot tell that applying the settings failed. If connection itself is null,
                // building this message also throws.
                InstanceHolder0402.Invoke(logger, LogLevel.LogLevelError, string.Format(StringTable.ReadString(58539), deviceName, Sentinel21.Invoke(connection), StringTable.ReadString(58689), connection.DeviceIpAddress, InstanceHolder1262.Invoke(connection).Item2, InstanceHolder1262.Invoke(connection).Item1, ex));
            }
        }
    }
}
