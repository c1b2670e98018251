/*
 * Holds one device's identity, capabilities, network, serial-line, licence and biometric matching
 * settings as plain settable properties, with no validation and no defaults beyond each type's
 * own. Its only behaviour is ToString, which builds a short three-line summary from the identity
 * and capability fields.
 */
using IR.Integriti.Common;
using System;
using InvixiumBiometricPlugin.Models;

namespace Invixium.Integration
{
    internal class BasicDeviceProperties : IBasicDevicePropertyIdentifiers
    {
        public string ModelName { get; set; }
        public string ModelFamilyName { get; set; }
        public string ReaderFirmware { get; set; }
        public string ReaderSerial { get; set; }
        public int ReaderCapacityInIdentificationMode { get; set; }
        public int ReaderCapacityInVerficationMode { get; set; }

        public int ProductCode { get; set; }
        public string ReaderMAC { get; set; }
        public bool EnableTelnetSettings { get; set; }
        public string IpAddress { get; set; }
        public int Port { get; set; }

        public string DeviceName { get; set; }
        public bool HasFinger { get; set; }
        public bool HasFace { get; set; }
        public uint DeviceId { get; set; }

        public string IXM_PassCode { get; set; }
        public string IXM_ComPort { get; set; }
        /// <summary>
        /// Serial-line settings use the Integriti database enums, except the serial mode, which
        /// uses the plugin's own OSDPSerialMode type.
        /// </summary>
        public IR.Integriti.DbObjects.BaudRate IXM_BaudRate { get; set; }
        public IR.Integriti.DbObjects.SerialStopBits IXM_StopBits { get; set; }
        public InvixiumBiometricPlugin.OSDPSerialMode IXM_SerialMode { get; set; }
        public IR.Integriti.DbObjects.SerialParity IXM_ParityBits { get; set; }
        public bool IXM_EnableOSDP { get; set; }
        public bool IXM_EnableWiegand { get; set; }
        public string IXM_SdkLicense { get; set; }
        public string IXM_EncryptionKey { get; set; }
        public string DeviceModel { get; set; }
        public string CardType { get; set; }
        public string CommunicationPassword { get; set; }
        public string DNSAddress { get; set; }
        public string DNSAlternateAddress { get; set; }
        public int BioSecurityThreshold { get; set; }
        public int BioSpoofSetting { get; set; }
        public int FarNormal { get; set; }
        public int FarHigh { get; set; }
        public bool IsDhcp { get; set; }

        public override string ToString()
        {

            // ModelName is printed under the Type label and ModelFamilyName under the Model label.
            // Booleans print as True or False, so DeviceId 7 with HasFace true gives text starting
            // "[Device: 7," and containing "Face: True". Network, serial and security settings are
            // not included.
            return String.Format("[Device: {0}, Type: {1}, Model: {2}],\nSerial Number: {3}, Firmware: {4},\nFinger: {5}, Face: {6}, MAC Address: {7}",
                DeviceId, ModelName, ModelFamilyName,
                ReaderSerial, ReaderFirmware,
                HasFinger, HasFace, ReaderMAC);
        }


    }


}
