/*
 * Switches the device's white LED by serializing a WhiteLED with the given Status and sending it
 * as a SET in the WhiteLEDLight group, then reading one reply.
 */
namespace JalviTix.Business.SDK
{
    using System;
    using JalviTix.Business.SDK.IXMException;
    using JalviTix.Business.SDK.Commands.Implementation;

    public class WhiteLEDManager
    {
        public WhiteLEDManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        /// <summary>
        /// Status is passed through with no range check; the reply is not inspected, so failure
        /// shows only as an IXMSDKException.
        /// </summary>
        public void WhiteLEDOnOFF(int Status)
        {
            try
            {

                WhiteLED whiteLED = new WhiteLED { Status = Status};
                byte[] serializeWhiteLED = WhiteLED.Serialize(whiteLED);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, serializeWhiteLED, (uint)CommandGroup.WhiteLEDLight, (uint)DataPacketOperationType.SET);
                this.NetworkConnection.SendData(dataPacket);
                this.NetworkConnection.ReceiveData();
            }
            catch(IXMSDKException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }
        }
         
        public NetworkConnection NetworkConnection { get; set; }
    }
}
