/*
 * Holds OSDP reader-port settings as plain read/write properties that implement IOSDP, with no
 * logic of its own. The secure key is held both as bytes and as a string, and nothing here keeps
 * the two in step.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using System.Collections.Generic;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class OSDP : IOSDP
    {
        public bool Status { get; set; }
        public SerialMode SerialMode { get; set; }
        public BaudRate BaudRate { get; set; }
        public ParityBit ParityBit { get; set; }
        public StopBits StopBit { get; set; }
        public bool SecureChannelEnabled { get; set; }
        public SecureChannelKeyType SecureKeyType { get; set; }
        public byte[] SecureKey { get; set; }
        public string SecureKeyString { get; set; }
        public bool EnableLog { get ; set ; }
        public bool SmartcardPassthru { get ; set ; }
        public bool EnableBiometrics { get ; set ; }
        public bool EnablePanelLogs { get; set; }
        public ICollection<IOSDPEvents> Events { get; set; }
        public int Timeout { get; set; }
        /// <summary>
        /// Nullable, so an unset visitor mode stays null instead of reading as false.
        /// </summary>
        public bool? VisitorMode { get; set; }
    }
}
