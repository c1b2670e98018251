/*
 * Configures Wiegand settings on a device: stored formats, input and output formats, input
 * configuration and pulse settings. Each instance method serializes its argument with the matching
 * Commands type, or sends an empty payload for GET, GET_ALL and RESTORE. It frames the payload
 * with DataPacket.PrepareDataPacket for the connection's DeviceId, sends it and reads exactly one
 * reply. Every bool-returning method returns true only when the reply payload is empty. Every
 * instance method wraps non-SDK errors in IXMSDKException and passes SDK exceptions through
 * unchanged.
 */
namespace JalviTix.Business.SDK
{
    using System;
    using System.Collections.Generic;
    using JalviTix.Business.SDK.Commands;
    using JalviTix.Business.SDK.Commands.Implementation;
    using JalviTix.Business.SDK.Helper;
    using JalviTix.Business.SDK.IXMException;

    public class WiegandConfigurationManager
    {
        /// <summary>
        /// Tag under which DeleteWiegandFormat sends the format id.
        /// </summary>
        private const byte WiegandFormatIDTag = 3;

        /// <summary>
        /// The connection is stored without a null check; a null one fails only at the first
        /// instance command, surfacing as IXMSDKException.
        /// </summary>
        public WiegandConfigurationManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        #region Public Methods

        /// <summary>
        /// Rejects ids below 1 before anything is sent, then sends the serialized format as a SET
        /// in the Wiegand group; the reply is read but not checked.
        /// </summary>
        public void StoreWiegandFormat(IWiegand wiegandFormat)
        {
            try
            {
                if (wiegandFormat.Id < 1)
                {
                    // This plain Exception is caught by the general handler of the same try and
                    // rethrown as IXMSDKException with this message, so an Id of 0 reaches the
                    // caller as an SDK exception.
                    throw new Exception("Invalid wiegand Id. Value must be greater than Zero(0)");
                }

                byte[] wiegandSerializeData = Wiegand.Serialize(wiegandFormat);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, wiegandSerializeData, (uint)CommandGroup.Wiegand, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                this.NetworkConnection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Fetches every stored format in one GET_ALL in the WiegandCollection group; the whole
        /// reply payload goes to Wiegand.DeserializeWiegandCollection.
        /// </summary>
        public ICollection<IWiegand> RetrieveAllWiegandFormats()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.WiegandCollection, (uint)DataPacketOperationType.GET_ALL);
                this.NetworkConnection.SendData(dataPacket);
                return Wiegand.DeserializeWiegandCollection(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {               
                throw;
            }
            catch (Exception ex)
            {
               throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Deletes one stored format by id. The id is written as a single TLV entry with
        /// WiegandFormatIDTag and sent as a SET in the DeleteWiegand group, not the Wiegand group
        /// used for storing.
        /// </summary>
        public bool DeleteWiegandFormat(byte wiegandFormatId)
        {
            try
            {
                byte[] data = TLVSerializer.WriteTLV(wiegandFormatId, WiegandConfigurationManager.WiegandFormatIDTag);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)CommandGroup.DeleteWiegand, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                // True only for a zero-length reply payload; a null payload throws
                // NullReferenceException, which is wrapped in IXMSDKException rather than
                // returning false.
                return this.NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
               throw new IXMSDKException(ex.Message, ex);               
            }
        }

        /// <summary>
        /// Sends the input format as a SET in the InputWiegand group, the same group read by
        /// RetrieveInputWiegandFormat and reset by RestoreInputWiegandFormat.
        /// </summary>
        public bool StoreInputWiegandFormat(IInputWiegand inputWiegand)
        {
            try
            {
                //Prepare data to send
                byte[] payload =InputWiegand.Serialize(inputWiegand);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, (uint)CommandGroup.InputWiegand, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                return this.NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
               throw new IXMSDKException(ex.Message, ex);                            
            }
        }


        /// <summary>
        /// Input configuration has its own InputWiegandConfiguration group, separate from the input
        /// format itself.
        /// </summary>
        public bool StoreInputWiegandFormatConfig(IInputWiegandConfiguration inputWiegandFormat)
        {
            try
            {
                //Prepare data to send
                byte[] payload = InputWiegandConfiguration.Serialize(inputWiegandFormat);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, (uint)CommandGroup.InputWiegandConfiguration, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                return this.NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {                
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);                
            }
        }


        /// <summary>
        /// Empty GET in the InputWiegandConfiguration group; the reply payload is passed straight
        /// to InputWiegandConfiguration.Deserialize.
        /// </summary>
        public IInputWiegandConfiguration RetrieveInputWiegandFormatConfiguration()
        {
            try
            {                
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.InputWiegandConfiguration, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);
                return InputWiegandConfiguration.Deserialize(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {               
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);               
            }
        }


        public IInputWiegand RetrieveInputWiegandFormat()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.InputWiegand, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);
                return InputWiegand.Deserialize(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {               
                throw;
            }
            catch (Exception ex)
            {               
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Empty RESTORE in the InputWiegand group; as with the stores, success means an empty
        /// reply payload.
        /// </summary>
        public bool RestoreInputWiegandFormat()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.InputWiegand, (uint)DataPacketOperationType.RESTORE);
                this.NetworkConnection.SendData(dataPacket);

                return this.NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {               
                throw;
            }
            catch (Exception ex)
            {                
                throw new IXMSDKException(ex.Message, ex);
            }
        }


        /// <summary>
        /// Static and without device I/O: it returns Wiegand.Serialize output directly, the same
        /// bytes StoreWiegandFormat sends, but without the id check or exception wrapping.
        /// </summary>
        public static byte[] WiegandSerialization(IWiegand wiegand)
        {
            return Wiegand.Serialize(wiegand);
        }

        /// <summary>
        /// Output format SET in the OutputWiegand group, paired with RetrieveOutputWiegandFormat
        /// and RestoreOutputWiegandFormat below.
        /// </summary>
        public bool StoreOutputWiegandFormat(IOutputWiegand outputWiegand)
        {
            try
            {
                //Prepare data to send
                byte[] payload = OutputWiegand.Serialize(outputWiegand);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, (uint)CommandGroup.OutputWiegand, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                return this.NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {               
                throw;
            }
            catch (Exception ex)
            {                
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public IOutputWiegand RetrieveOutputWiegandFormat()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.OutputWiegand, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);
                return OutputWiegand.Deserialize(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
               throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        public bool RestoreOutputWiegandFormat()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.OutputWiegand, (uint)DataPacketOperationType.RESTORE);
                this.NetworkConnection.SendData(dataPacket);

                return this.NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {               
                throw;
            }
            catch (Exception ex)
            {                
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Pulse settings SET in the WiegandPulseSetting group; any bytes in the reply make the
        /// result false.
        /// </summary>
        public bool StoreWiegandPulseSetting(IWiegandPulseSetting wiegandPulseSetting)
        {
            try
            {
                //Prepare data to send
                byte[] payload = WiegandPulseSetting.Serialize(wiegandPulseSetting);

                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, payload, (uint)CommandGroup.WiegandPulseSetting, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);

                return this.NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {                
                throw;
            }
            catch (Exception ex)
            {                
                throw new IXMSDKException(ex.Message, ex);
            }
        }


        /// <summary>
        /// Empty GET in the WiegandPulseSetting group; WiegandPulseSetting.Deserialize decodes the
        /// reply payload.
        /// </summary>
        public IWiegandPulseSetting RetrieveWiegandPulseSetting()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.WiegandPulseSetting, (uint)DataPacketOperationType.GET);
                this.NetworkConnection.SendData(dataPacket);
                return WiegandPulseSetting.Deserialize(this.NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException)
            {
               throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Empty RESTORE in the WiegandPulseSetting group, judged like the other restores by an
        /// empty reply payload.
        /// </summary>
        public bool RestoreWiegandPulseSetting()
        {
            try
            {
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[0], (uint)CommandGroup.WiegandPulseSetting, (uint)DataPacketOperationType.RESTORE);
                this.NetworkConnection.SendData(dataPacket);

               return this.NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {                
                throw;
            }
            catch (Exception ex)
            {                
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        #endregion
        /// <summary>
        /// Every instance method reads this property for DeviceId and for the send and receive
        /// calls, so reassigning it sends later commands over another connection.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }
    }
}
