namespace Invixium.Integration
{
    using IR.Logging;
    
    /// <summary>
    /// Pushes configuration to a reader and gathers its system information, logging under one
    /// component name.
    /// </summary>
    internal class DeviceSystemSync : BiometricDeviceConfigurator, IDeviceConfigurator
    {
        
        private IR.Integration.Util.LoggingOracle logger;
        
        public DeviceSystemSync(IR.Integration.Util.LoggingOracle logger) : 
                base(logger, StringTable.ReadString(66649))
        {
            this.logger = logger;
        }
        private static string componentName = StringTable.ReadString(66649);
        
        public void ApplyConfiguration(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, 
                    InvixiumBiometricPlugin.InvixiumDeviceConfigurationData configuration)
        {
            // ApplyDeviceConfiguration runs twice, once with false before the camera settings and
            // once with its default after them; the steps run in sequence and an exception from
            // any of them stops the ones after it.
            this.ApplyDeviceConfiguration(connection, configuration, false);
            this.ApplyCameraSettings(connection, configuration);
            this.ApplyDeviceConfiguration(connection, configuration);
            this.ApplyAccessRules(connection, configuration);
            this.ApplyBarcodeSettings(connection, configuration);
            this.ReadDeviceConfiguration(connection, configuration);
            this.ResetDeviceConfiguration(connection, configuration);
        }
        
        public string ReadSystemInfo(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, 
                    InvixiumBiometricPlugin.InvixiumSystemData systemData)
        {
            InstanceHolder0402.Write(this.logger, LogLevel.Debug, string.Format(StringTable.ReadString(66345),
                    DeviceSystemSync.componentName,
                    StringTable.ReadString(66446),
                    connection.DeviceIpAddress,
                    InstanceHolder1262.Invoke(connection).Item2,
                    InstanceHolder1262.Invoke(connection).Item1));
            try
            {
                // Each pair copies one value read from the connection into the same target taken
                // from systemData; every value is read again from the device rather than cached.
                SharedInstanceHolder36.Invoke(Holder94.Invoke(systemData), 
                        InstanceHolder1112.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder1192.Invoke(Holder94.Invoke(systemData), 
                        Sanbornite.Invoke(Sentinel21.Invoke(connection)));
                Holder50.Invoke(Holder94.Invoke(systemData), 
                        Sentinel130.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder086.Invoke(Holder94.Invoke(systemData), 
                        SelfInstanceHolder087.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder0792.Invoke(Holder94.Invoke(systemData), 
                        Holder40.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder0272.Invoke(Holder94.Invoke(systemData), 
                        InstanceHolder117.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder0262.Invoke(Holder94.Invoke(systemData), 
                        SingletonHolder092.Invoke(Sentinel21.Invoke(connection)));
                BasaltTrough.Invoke(Holder94.Invoke(systemData), 
                        SingletonHolder046.Invoke(Sentinel21.Invoke(connection)));
                InstanceHolder082.Invoke(Holder94.Invoke(systemData), 
                        SelfInstanceHolder043.GetDeviceType(Sentinel21.Invoke(connection)));
                Sentinel73.Invoke(Holder94.Invoke(systemData), 
                        XanthiteSpar.Invoke(Sentinel21.Invoke(connection)));
                LeucositeStud.Invoke(Holder94.Invoke(systemData), 
                        InstanceHolder019.Invoke(Sentinel21.Invoke(connection)));
                SharedInstanceHolder15.Invoke(Holder94.Invoke(systemData), 
                        SelfInstanceHolder007.Invoke(connection));
                // These steps run in fixed order after the copies above, so validation and saving
                // see the freshly read values; a failure in any step skips the rest and the
                // serialization.
                this.ApplySystemData(systemData, connection);
                this.ValidateSystemData(systemData, connection);
                this.ReadSystemData(systemData, connection);
                this.ResetSystemData(systemData, connection);
                this.SaveSystemData(systemData, connection);
                this.PushSystemData(systemData, connection);
                this.SyncSystemData(systemData, connection);
                // The returned string is the serialized systemData after all steps, so whatever
                // the later steps changed is reflected in it.
                return IR.Util.SerializeHelper.SerializeItem<InvixiumBiometricPlugin.InvixiumSystemData>(systemData);
            }
            catch (System.Exception ex)
            {
                // The error entry carries the same device details as the debug entry plus the
                // exception, so a failure can be matched to the attempt that started it.
                InstanceHolder0402.Write(this.logger, LogLevel.Error, string.Format(StringTable.ReadString(66509),
                        DeviceSystemSync.componentName,
                        StringTable.ReadString(66446),
                        connection.DeviceIpAddress,
                        InstanceHolder1262.Invoke(connection).Item2,
                        InstanceHolder1262.Invoke(connection).Item1,
                        ex));
                // Rethrowing with "throw ex" resets the stack trace to this method, so callers see
                // the failure as raised here rather than at its source.
                throw ex;
            }
        }
    }
}
