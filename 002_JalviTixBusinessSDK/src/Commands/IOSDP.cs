using JalviTix.Business.SDK.Data;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// This command only applies for OSDP setting on P4B/P4C/Pro-M1/M2V/M2VPro/P4M
    /// </summary>
    public interface IOSDP
    {
        /// <summary>
        /// OSDP feature status
        /// True - Enabled     False - Disabled
        /// if OSDP feature is disabled, all configurations in the command will be no sense
        /// If OSDP feature is enabled, configurations in the command will be effective
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Serial mode 
        /// Applies to P4B/P4C!!!
        /// </summary>
        SerialMode SerialMode { get; set; }

        /// <summary>
        /// Serial communication speed
        /// </summary>
        BaudRate BaudRate { get; set; }

        /// <summary>
        /// Serial communication parity bit
        /// </summary>
        ParityBit ParityBit { get; set; }

        /// <summary>
        /// Serial communication stop bit
        /// </summary>
        StopBits StopBit { get; set; }

        /// <summary>
        /// OSDP communication secure channel status
        /// True - Enable secured channel     False - No secure channel
        /// Recommended enable this setting for both OSDP ends to encrypt the commands, if you do enable, just make sure:
        /// Both ends must be same setting
        /// </summary>
        bool SecureChannelEnabled { get; set; }

        /// <summary>
        /// Secured Key type
        /// </summary>
        SecureChannelKeyType SecureKeyType { get; set; }

        /// <summary>
        /// Secured Key
        /// Recommend using this field having a variable with type byte ,SecureKeyString will use this field internally to convert byte data type
        /// or else use can use this field directly with a byte array
        /// </summary>
        byte[] SecureKey { get; set; }

        /// <summary>
        /// Secured Key
        /// Recommend using this field having a variable with type string since,
        /// This field internally converts the string to byte and assign as SecureKey member
        /// If user wishes they can use SecuredKey member variable instead of SecureKeyString
        /// </summary>
        string SecureKeyString { get; set; }

        /// <summary>
        /// Enable Log
        /// True - Enabled     False - Disabled
        /// </summary>
        bool EnableLog { get; set; }

        /// <summary>
        /// Smart card Passthru
        /// True - Enabled     False - Disabled
        /// </summary>
        bool SmartcardPassthru { get; set; }

        /// <summary>
        /// Enable Biometrics
        /// True - Enabled     False - Disabled
        /// </summary>
        bool EnableBiometrics { get; set; }

        /// <summary>
        /// Enable Panel Logs
        /// True - Enabled     False - Disabled
        /// </summary>
        bool EnablePanelLogs { get; set; }

        /// <summary>
        /// Event codes, there are almost 40 codes we want to report to OSDP controller, like testmode, class b enroll, enter ID and so on
        /// so there would be a list of eventcodes, each event code has its own feature codes
        /// </summary>
        ICollection<IOSDPEvents> Events { get; set; }

        /// <summary>
        /// OSDP communication  in terminal (Server)
        /// 0 - infinite to listen
        /// other value in seconds                     
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        /// Visitor Mode configuration for Mask authentication device
        /// True - Visitor Mode Status On     False - Visitor Mode Status Off
        /// </summary>
        bool? VisitorMode { get; set; }        
    }
}
