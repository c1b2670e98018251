using IR.Integriti.Common;
using System;
using InvixiumBiometricPlugin.Models;

namespace Invixium.Integration
{
    /// <summary>
    /// Hardware identity and capabilities of one reader, as reported by the device.
    /// </summary>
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

        /// <summary>
        /// The summary labels DeviceId as Device, ModelName as Type and ModelFamilyName as Model.
        /// Lines are separated by a bare \n.
        /// </summary>
        public override string ToString()
        {

            // The booleans print as True or False.
            return String.Format("[Device: {0}, Type: {1}, Model: {2}],\nSerial Number: {3}, Firmware: {4},\nFinger: {5}, Face: {6}, MAC Address: {7}",
                DeviceId, ModelName, ModelFamilyName,
                ReaderSerial, ReaderFirmware,
                HasFinger, HasFace, ReaderMAC);
        }


    }


}
