/*
 * Queries and sets the device's license over the shared NetworkConnection. Each method builds one
 * HOST_LICENSE packet addressed to NetworkConnection.DeviceId, sends it, then blocks on
 * ReceiveData for the reply, so the send must come before the receive on the same connection. Two
 * different action codes separate reading license information from submitting a key. Any failure
 * other than an IXMSDKException is wrapped in one, so callers handle a single exception type.
 */
using System;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System.Diagnostics;

namespace JalviTix.Business.SDK
{
    public class CredenceDeviceManager
    {
        public NetworkConnection NetworkConnection { get; set; }
        /// <summary>
        /// The connection is stored, not opened or checked. A null connection shows up later, as a
        /// wrapped IXMSDKException from the first call.
        /// </summary>
        public CredenceDeviceManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        public string GetMachineCode()
        {
            try
            {
                Trace.WriteLine("Entered in GetMachineCode");
                // The empty payload with this action code asks for license information.
                // DesiralizeLicenseInformation yields both a machine code (out parameter) and a
                // status flag from the reply.
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.HOST_LICENSE, 131074u);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                string machineCode = string.Empty;
                DeviceUserRecord.DesiralizeLicenseInformation(receivedPacket.Payload, out machineCode);

                Trace.WriteLine("MachineCode : ", machineCode);
                return machineCode;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public bool IsLicenseActivatedForCredence()
        {
            try
            {
                Trace.WriteLine("Entered in GetMachineCode");
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.HOST_LICENSE, 131074u);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                string machineCode = string.Empty;
                // Same request and parsing as GetMachineCode, but here the returned flag is kept
                // and the machine code is discarded.
                bool licenseStatus = DeviceUserRecord.DesiralizeLicenseInformation(receivedPacket.Payload, out machineCode);

                Trace.WriteLine("licenseStatus : ", licenseStatus.ToString());
                return licenseStatus;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public bool ActivateLicense(string LicenseKey)
        {
            try
            {
                Trace.WriteLine("Entered in ActivateLicense");
                byte[] data = DeviceUserRecord.SerializeLicenseKey(LicenseKey);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.HOST_LICENSE, 65538u);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                // Success is signalled by an empty reply payload; any returned bytes are treated
                // as failure.
                return receivedPacket.Payload.Length == 0;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }
    }
}
