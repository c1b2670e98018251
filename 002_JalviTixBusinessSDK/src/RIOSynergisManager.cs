/*
 * Serializes the caller's IRIOSynergis with RIOSynergis and sends it to NetworkConnection.DeviceId
 * with the IXMSYNERGIS command and IXM_SET action. The single reply is read and discarded.
 * Failures reach the caller only as IXMSDKException.
 */
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System;

namespace JalviTix.Business.SDK
{
    public class RIOSynergisManager
    {
        public NetworkConnection NetworkConnection { get; set; }

        public RIOSynergisManager(NetworkConnection connection)
        {
            this.NetworkConnection = connection;
        }

        public void StoreRIOSynergisSettings(JalviTix.Business.SDK.Commands.IRIOSynergis synergis)
        {
            try
            {
                byte[] data = RIOSynergis.SerializeRIOSynergis(synergis);
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.IXMSYNERGIS, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

                // Reading the reply makes the call wait for the device before it returns.
                this.NetworkConnection.ReceiveData();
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
