/*
 * Declares the settable identity, capacity, capability and network properties of a device: model
 * and family names, firmware, serial, MAC, product code, IP address and port, device name, and
 * whether it supports finger or face.
 */
using IR.Integriti.Common;

namespace InvixiumBiometricPlugin.Models
{
    public interface IBasicDevicePropertyIdentifiers
    {
        string ModelName { get; set; }

        string ModelFamilyName { get; set; }

        string ReaderFirmware { get; set; }

        string ReaderSerial { get; set; }

        int ReaderCapacityInIdentificationMode { get; set; }

        int ReaderCapacityInVerficationMode { get; set; }

        string ReaderMAC { get; set; }

        int ProductCode { get; set; }

        bool EnableTelnetSettings { get; set; }

        string IpAddress { get; set; }

        int Port { get; set; }

        string DeviceName { get; set; }

        bool HasFinger { get; set; }

        bool HasFace { get; set; }

        /// <summary>
        /// This property is unsigned, so a device ID cannot be negative.
        /// </summary>
        uint DeviceId { get; set; }
    }
}
