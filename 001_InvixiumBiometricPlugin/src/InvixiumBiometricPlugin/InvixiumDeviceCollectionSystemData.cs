using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IR.Integration.Util;
using IR.Integriti.DbObjects;
using IR.Util;
using IR.Util.Translation;

namespace InvixiumBiometricPlugin
{
    /// <summary>
    ///  This class contains all the settings that are required to enable communication between Invixium biometric reader devices and Integriti.
    /// </summary>
    public class InvixiumDeviceCollectionSystemData
    {
        /// <summary>
        ///  Gets and sets the Webhooks Listener settings in Integriti that the devices will communicate with.
        /// </summary>
        [IRCategory("Listener Settings")]
        [IRDisplayName("Endpoint for Events Publishing")]
        [IRDescription("IP Address and port to be used by Invixium biometric reader device to publish its events to Listener on Integriti. Default port is 9000 which is configurable and this port will need to be opened on the firewall.")]
        [Display(GroupName = "Connection/")]

        public InvixiumConnectionSettings WebhooksListenerSettingsInIntegriti { get; set; }

        /// <summary>
        ///  Gets and sets the Webhooks Listener Heartbeat settings in Integriti that the devices will send their device heartbeat to.
        /// </summary>
        [IRDisplayName("Endpoint for Device Heartbeat")]
        [IRCategory("Listener Settings")]
        [IRDescription(
            "IP Address to be used by Invixium biometric reader device to publish device heartbeat event to Listener on Integriti. Default port is 9001 which is configurable and this port will need to be opened on the firewall.")]
        [Display(GroupName = "Connection/")]

        public InvixiumConnectionSettings WebhooksHeartbeatListenerSettingsInIntegriti { get; set; }

        /// <summary>
        ///  Gets and sets the Card Template for the QR Code settings in Integriti that the devices will use for identifying QR code credentials.
        /// </summary>
        [IRCategory("QR Code Settings")]
        [IRDisplayName("QR Code Card Template")]
        [IRDescription(
            "Select a card template within Integriti that will be used for identifying QR code credential. After selecting this one needs to generate QR code within Integriti via “Acquire card” and associate to the User to be used in Invixium biometric device. Note: QR Code Card is not supported Mycro device Model but is part of UI as this is common setting")]
        [Display(GroupName = "Connection/")]

        public SerializedIntegritiObjectRef<CardTemplate> QrCodeCardTemplate { get; set; }

        /// <summary>
        ///  Gets and sets the Log visibility settings in Integriti that the plugin will use for logging.
        /// </summary>
        [IRCategory("Logging")]
        [IRDescription("Only logs of the specified level or higher will be logged." +
                       "\r\nIf Warning is selected, only Warning, Error and Fatal logs will be written to the log.")]
        [IRDisplayName("Log Verbosity")]
        [Display(GroupName = "Connection/")]

        public LogVerbosity LogVerbosity { get; set; }

        // Read by the parent and the registry's log line; nothing here fills them in.
        [Browsable(false)] public string Name { get; set; }
        [Browsable(false)] public string Site { get; set; }
        [Browsable(false)] public string CardReader { get; set; }
        [Browsable(false)] public object Devices { get; set; }

        /// <summary>
        /// Overrides the toString method
        /// </summary>
        public override string ToString()
        {
            // The whole settings object, including both listener endpoints, the QR card template
            // reference and the log level, is serialized to JSON through the NetDataContract-based
            // serializer, so the text returned here changes whenever a property is added, renamed
            // or removed. Anything that logs or compares this string should expect the full
            // settings rather than a short summary. Any new property must also be serializable by
            // that helper, or this call will fail or drop the value.
            return $"Settings: {Utilities.ObjectSerialize.SerializeToNetDataContractJson(this)}";
        }
    }
}
