/*
 * Controls the reader's door settings: the full door access configuration, single-field updates
 * and door strike power. The single-field updates cover enable/disable, open time, the fire alarm
 * flags and clearing the forced-open alarm. Every public method builds one packet addressed to
 * NetworkConnection.DeviceId, sends it, and reads one reply before returning. Door access and most
 * single-field updates use the BasicAccessCommands group, the fire alarm methods use
 * DoorAccessConfigurationCommands, and the door strike methods use DoorStrikePowerCommands.
 * Single-field updates reuse the DoorAccessConfigStore subcommand with a payload holding only the
 * TLV entries being changed. IXMSDKException is rethrown unchanged, and any other exception is
 * wrapped in one.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Used to interact with reader
    /// </summary>
    public class DoorAccessConfigurationManager
    {
        public DoorAccessConfigurationManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        /// The property is public and settable. Every request reads DeviceId from its current
        /// value, so it must be set before any call.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        public IDoorAccessConfiguration RetrieveDoorAccessConfiguration()
        {
            IDoorAccessConfiguration accessConfiguration;

            try
            {
                // Retrieve takes no parameters, so an empty payload is sent.
                var payloadData = new byte[] { };

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.BasicAccessCommands, (int)IXMTLVCommands.DoorAccessConfigRetrieve);

                this.NetworkConnection.SendData(request);

                var respData = NetworkConnection.ReceiveData();
                // The reply payload carries the whole configuration and is decoded in one call.
                accessConfiguration = DoorAccessConfiguration.Deserialize(respData.Payload);

            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
            // Returned after the try block; the variable is assigned on every path that reaches
            // here, because each failure inside the try throws.
            return accessConfiguration;


        }

        public void StoreDoorAccessConfiguration(IDoorAccessConfiguration doorAccessConfiguration)
        {

            try
            {
                // The full configuration is serialized into one payload and stored in a single
                // exchange.
                byte[] payloadBytes = DoorAccessConfiguration.Serialize(doorAccessConfiguration);

                IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.BasicAccessCommands, (int)IXMTLVCommands.DoorAccessConfigStore);

                NetworkConnection.SendData(data);
                // The reply is read but not inspected, so a failure reaches the caller only as an
                // exception.
                IDataPacket result = NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

        }

        public bool RestoreDefaultDoorAccessConfiguration()
        {
            // Starts as false, so any non-empty reply payload leaves the result false.
            bool returnvalue = false;
            try
            {
                var payloadData = new byte[] { };

                // Restore-defaults sends an empty payload under BasicAccessCommands.
                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.BasicAccessCommands, (int)IXMTLVCommands.DoorAccessConfigRestoreDefaults);
                NetworkConnection.SendData(request);
                IDataPacket resp = NetworkConnection.ReceiveData();
                // An empty reply payload is the only outcome counted as success.
                if (resp.Payload.Length == 0)
                    returnvalue = true;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

            return returnvalue;

        }

        /////////////////--------------
        /// Door Access Configuration
        /// //////////////
        public void EnableDisableDoorAccess(bool isToEnable)
        {
            try
            {
                // Convert.ToInt32 turns the flag into 1 for true and 0 for false, sent as the
                // value of the DoorAccessIsDisabledConfig tag.
                var payloadData = TLVSerializer.WriteTLV(Convert.ToInt32(isToEnable), (byte)IXMTLVCommands.DoorAccessIsDisabledConfig);

                // Uses the store subcommand with a one-entry payload, so only this setting is
                // sent.
                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.BasicAccessCommands, (int)IXMTLVCommands.DoorAccessConfigStore);
                this.NetworkConnection.SendData(request);
                // The reply is read so the exchange completes; its content is not used.
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds a payload of two TLV entries in one memory stream: minutes under
        /// DoorOpenConfigMinutes first, then seconds under DoorOpenConfigSeconds. For example, 1
        /// minute 30 seconds yields two entries with values 1 and 30. The bytes are taken with
        /// ToArray while the writer is still open.
        /// </summary>
        private static byte[] SerializeDoorOpenTime(uint minutes, uint seconds)
        {
            try
            {
                using (MemoryStream output = new MemoryStream())
                {
                    using (BinaryWriter body = new BinaryWriter(output))
                    {
                        TLVSerializer.WriteTLV(body, (byte)IXMTLVCommands.DoorOpenConfigMinutes, minutes);
                        TLVSerializer.WriteTLV(body, (byte)IXMTLVCommands.DoorOpenConfigSeconds, seconds);
                        return output.ToArray();
                    }//using BinaryWriter
                }//using memmorystream
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        public void SaveDoorOpenTime(uint minutes, uint seconds)
        {
            try
            {
                // Both parts of the open time go in one store request; neither value is
                // range-checked here.
                var payloadData = SerializeDoorOpenTime(minutes, seconds);

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.BasicAccessCommands, (int)IXMTLVCommands.DoorAccessConfigStore);
                this.NetworkConnection.SendData(request);
                this.NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        public bool EnableDisableFireAlarmMode(bool isToEnable)
        {
            try
            {
                // The flag becomes 1 or 0 under the DoorIsDisabledInFireAlarmMode tag.
                var payloadData = TLVSerializer.WriteTLV(Convert.ToInt32(isToEnable), (byte)IXMTLVCommands.DoorIsDisabledInFireAlarmMode);

                // Unlike the door enable/disable call, this store goes to the
                // DoorAccessConfigurationCommands group.
                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.DoorAccessConfigurationCommands, (int)IXMTLVCommands.DoorAccessConfigStore);
                this.NetworkConnection.SendData(request);
                IDataPacket result = this.NetworkConnection.ReceiveData();
                // Returns true only for a non-null reply with an empty payload.
                return result != null && result.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        public bool RetrieveFireAlarmMode()
        {
            IDoorAccessConfiguration accessConfiguration;
            try
            {
                var payloadData = new byte[] { };

                // Fetches the entire door access configuration from the
                // DoorAccessConfigurationCommands group, and only the fire alarm flag is used from
                // it.
                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.DoorAccessConfigurationCommands, (int)IXMTLVCommands.DoorAccessConfigRetrieve);

                this.NetworkConnection.SendData(request);

                var respData = NetworkConnection.ReceiveData();
                accessConfiguration = DoorAccessConfiguration.Deserialize(respData.Payload);

            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
            // Reads EnableFireAlarmMode from the decoded configuration; the rest of the
            // configuration is discarded.
            return accessConfiguration.EnableFireAlarmMode;
        }

        public bool RestoreFireAlarmMode()
        {
            bool returnvalue = false;
            try
            {
                var payloadData = new byte[] { };

                // Same empty-payload restore as RestoreDefaultDoorAccessConfiguration, but sent
                // under the DoorAccessConfigurationCommands group.
                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.DoorAccessConfigurationCommands, (int)IXMTLVCommands.DoorAccessConfigRestoreDefaults);
                NetworkConnection.SendData(request);
                IDataPacket resp = NetworkConnection.ReceiveData();
                // Any bytes in the reply payload leave the result false.
                if (resp.Payload.Length == 0)
                    returnvalue = true;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

            return returnvalue;
        }

        public bool ClearAndReenableFireAlarmMode(bool isToClearAndEnable)
        {
            try
            {
                // The flag is sent as 1 or 0 under the DoorClearFireAlarmAndEnable tag, through
                // the same store subcommand.
                var payloadData = TLVSerializer.WriteTLV(Convert.ToInt32(isToClearAndEnable), (byte)IXMTLVCommands.DoorClearFireAlarmAndEnable);

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.DoorAccessConfigurationCommands, (int)IXMTLVCommands.DoorAccessConfigStore);
                this.NetworkConnection.SendData(request);
                IDataPacket result = this.NetworkConnection.ReceiveData();
                return result != null && result.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }


        public bool ClearAlarmForDoorForceOpen()
        {
            try
            {
                // The value is always 1 under ClearDoorForceAlarmReq, so this call carries no data
                // from the caller.
                var payloadData = TLVSerializer.WriteTLV(1, (byte)IXMTLVCommands.ClearDoorForceAlarmReq);

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.BasicAccessCommands, (int)IXMTLVCommands.DoorAccessConfigStore);
                // Sent through the BasicAccessCommands store subcommand, like the other
                // single-field door updates.
                this.NetworkConnection.SendData(request);
                IDataPacket result = this.NetworkConnection.ReceiveData();
                return result != null && result.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
        /// <summary>
        /// Status and Mode of the strike power setting come straight from the two arguments;
        /// Powermode is passed through without checks.
        /// </summary>
        public void StoreDoorStrike(bool Doorstatus, uint Powermode)
        {

            try
            {
                // Packs the two arguments into a DoorStrikePower object so that its own serializer
                // produces the payload.
                var doorStrikePower = new DoorStrikePower
                {
                    Status = Doorstatus,
                    Mode = Powermode,
                };
                byte[] payloadBytes = DoorStrikePower.Serialize(doorStrikePower);

                IDataPacket data = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadBytes, (uint)IXMCommand.DoorStrikePowerCommands, (int)IXMTLVCommands.DSPConfigStore);
                NetworkConnection.SendData(data);
                // The reply is read and discarded; only an exception indicates failure.
                IDataPacket result = NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

        }

        public IDoorStrikePower RetrieveDoorStrike()
        {

            try
            {
                // Retrieve sends an empty payload, and the strike settings come back in the reply
                // payload.
                var payloadData = new byte[] { };
                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.DoorStrikePowerCommands, (int)IXMTLVCommands.DSPConfigRetrieve);
                this.NetworkConnection.SendData(request);

                var respData = NetworkConnection.ReceiveData();
                var dspConfiguration = DoorStrikePower.Deserialize(respData.Payload);
                return dspConfiguration;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        public bool RestoreDoorStrike()
        {
            try
            {
                var payloadData = new byte[] { };

                IDataPacket request = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payloadData, (uint)IXMCommand.DoorStrikePowerCommands, (int)IXMTLVCommands.DSPConfigRestoreDefaults);
                NetworkConnection.SendData(request);
                IDataPacket resp = NetworkConnection.ReceiveData();
                // Returns true only when a reply arrived with an empty payload.
                return resp != null && resp.Payload.Length == 0;

            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

    }
}
