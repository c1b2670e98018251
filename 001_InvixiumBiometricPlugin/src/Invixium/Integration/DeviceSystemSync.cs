/*
 * Reads system information for a connected Invixium device into a system data object and returns
 * it serialized, and applies device configuration through a fixed sequence of inherited steps.
 * ReadSystemInfo copies device properties and the IP address from the connection into
 * systemData.DeviceData, then passes the same object and connection through seven base-class steps
 * before serializing it. Any failure there is logged with the device address and type and then
 * thrown again. The logger is kept in a field and also handed to the base class with a component
 * name from the string table.
 */
namespace Invixium.Integration
{
    using IR.Logging;
    
    internal class DeviceSystemSync : BiometricDeviceConfigurator, IDeviceConfigurator
    {
        
        /// <summary>
        /// Logger used for the debug and error entries in ReadSystemInfo; the same instance is
        /// passed to the base constructor.
        /// </summary>
        private IR.Integration.Util.LoggingOracle logger;
        
        public DeviceSystemSync(IR.Integration.Util.LoggingOracle logger) : 
                base(logger, StringTable.ReadString(66649))
        {
            this.logger = logger;
        }
        /// <summary>
        /// Component name placed first in each log message, read from the same string table entry
        /// the constructor passes to the base class.
        /// </summary>
        private static string componentName = StringTable.ReadString(66649);
        
        /// <summary>
        /// Runs the inherited configuration steps in a fixed order on one connection and
        /// configuration. ApplyDeviceConfiguration runs twice, first with a false third argument
        /// and later with two arguments. Nothing here catches, so an exception from one step skips
        /// all later steps.
        /// </summary>
        public void ApplyConfiguration(InvixiumBiometricPlugin.Models.InvixiumDeviceSdkConnection connection, 
                    InvixiumBiometricPlugin.InvixiumDeviceConfigurationData configuration)
        {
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
            // Logs the attempt with the component name, device IP and both items of
            // DeviceTypeDetails.
            this.logger.Log(LogLevel.Debug, string.Format(StringTable.ReadString(66345),
                    DeviceSystemSync.componentName,
                    StringTable.ReadString(66446),
                    connection.DeviceIpAddress,
                    connection.DeviceTypeDetails.Item2,
                    connection.DeviceTypeDetails.Item1));
            try
            {
                // Fills identity and capability fields before the base steps run, so those steps
                // see them set.
                systemData.DeviceData.DeviceName = connection.DevicePropertyIdentifiers.DeviceName;
                systemData.DeviceData.ModelFamilyName = connection.DevicePropertyIdentifiers.ModelFamilyName;
                systemData.DeviceData.ReaderSerial = connection.DevicePropertyIdentifiers.ReaderSerial;
                systemData.DeviceData.ReaderFirmware = connection.DevicePropertyIdentifiers.ReaderFirmware;
                systemData.DeviceData.ReaderMAC = connection.DevicePropertyIdentifiers.ReaderMAC;
                systemData.DeviceData.ProductCode = connection.DevicePropertyIdentifiers.ProductCode;
                systemData.DeviceData.Port = connection.DevicePropertyIdentifiers.Port;
                systemData.DeviceData.ReaderCapacityInIdentificationMode = connection.DevicePropertyIdentifiers.ReaderCapacityInIdentificationMode;
                systemData.DeviceData.ModelName = connection.DevicePropertyIdentifiers.ModelName;
                systemData.DeviceData.HasFinger = connection.DevicePropertyIdentifiers.HasFinger;
                systemData.DeviceData.HasFace = connection.DevicePropertyIdentifiers.HasFace;
                // The IP comes from the connection itself rather than from the property
                // identifiers.
                systemData.DeviceData.IpAddress = connection.DeviceIpAddress;
                // These steps run in this order on the same object, and the returned string is
                // whatever systemData holds after the last one.
                this.ApplySystemData(systemData, connection);
                this.ValidateSystemData(systemData, connection);
                this.ReadSystemData(systemData, connection);
                this.ResetSystemData(systemData, connection);
                this.SaveSystemData(systemData, connection);
                this.PushSystemData(systemData, connection);
                this.SyncSystemData(systemData, connection);
                return IR.Util.SerializeHelper.SerializeItem<InvixiumBiometricPlugin.InvixiumSystemData>(systemData);
            }
            catch (System.Exception ex)
            {
                // The error entry repeats the device details of the debug entry plus the
                // exception; the exception then goes back to the caller, so no string is returned
                // on failure.
                this.logger.Log(LogLevel.Error, string.Format(StringTable.ReadString(66509),
                        DeviceSystemSync.componentName,
                        StringTable.ReadString(66446),
                        connection.DeviceIpAddress,
                        connection.DeviceTypeDetails.Item2,
                        connection.DeviceTypeDetails.Item1,
                        ex));
                throw ex;
            }
        }
    }
}
