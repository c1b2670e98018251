namespace InvixiumBiometricPlugin
{
    /// <summary>
    ///  This class wraps all the settings within the System (Common and Device). 
    /// </summary>
    public class InvixiumSystemData
    {

        /// <summary>
        /// Both settings groups are created here, so a freshly constructed wrapper never holds null
        /// for either of them and callers can read their properties straight away.
        /// </summary>
        public InvixiumSystemData()
        {
            // Device model settings start empty from their own constructor. A deserializer that
            // assigns this property afterwards replaces the instance rather than filling it.
            DeviceData = new InvixiumDeviceConfigurationData();
            // The listener, QR and logging settings start at defaults. The two connection
            // endpoints inside it stay null until they are assigned.
            InvixiumDeviceCollectionSystemData = new InvixiumDeviceCollectionSystemData();
        }

        /// <summary>
        ///  Gets and sets the infrastructure for the communication settings in Integriti that the Invixium biometric reader devices will communicate with.
        /// </summary>
        public InvixiumDeviceCollectionSystemData InvixiumDeviceCollectionSystemData { get; set; }

        /// <summary>
        ///  Gets and sets the device models that will be used to connect and communicate to Invixium biometric reader devices. 
        /// </summary>

        public InvixiumDeviceConfigurationData DeviceData { get; set; }
    }
}
