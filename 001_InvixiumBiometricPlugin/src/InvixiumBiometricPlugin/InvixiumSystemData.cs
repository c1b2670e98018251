using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using InvixiumBiometricPlugin.Models;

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
            Person = new InvixiumPerson();
        }

        /// <summary>
        ///  Gets and sets the infrastructure for the communication settings in Integriti that the Invixium biometric reader devices will communicate with.
        /// </summary>
        public InvixiumDeviceCollectionSystemData InvixiumDeviceCollectionSystemData { get; set; }

        /// <summary>
        ///  Gets and sets the device models that will be used to connect and communicate to Invixium biometric reader devices. 
        /// </summary>

        public InvixiumDeviceConfigurationData DeviceData { get; set; }

        /// <summary>
        /// The person a record was imported for, and when it was taken.
        /// </summary>
        public InvixiumPerson Person { get; set; }

        public DateTime DateTime { get; set; }

        /// <summary>
        /// Settings by key, beside the typed ones; rebuilt from them on each use, so not stored.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public void Add(string key, object value) => Values[key] = value;

        public T Parse<T>(string key) =>
            Values.TryGetValue(key, out var value) && value != null ? (T)Convert.ChangeType(value, typeof(T)) : default(T);

        /// <summary>Hands the keyed settings to the connection that runs with them.</summary>
        public void CopyToInvixiumDeviceSdkConnection(InvixiumDeviceSdkConnection connection) =>
            connection.IntegrationConfigDetails = new Dictionary<string, object>(Values);
    }

    public class InvixiumPerson
    {
        public string UniqueId { get; set; }
        public string Name { get; set; }
        public string UserId { get; set; }
        public string ModifiedDate { get; set; }
    }
}
