/*
 * Reads, stores and resets threat-level data on the device over one NetworkConnection. General
 * settings go under THREAT_LEVEL; schedules, definitions, GPIO mappings and details all go under
 * THREAT_LEVEL_SCHEDULE. Each Store method serializes its argument, sends one IXM_SET packet to
 * NetworkConnection.DeviceId and discards the single reply. Each Retrieve method sends an empty
 * IXM_GET packet and passes the reply payload to the matching deserializer. Two resets ask the
 * device with IXM_RESTORE, while RestoreThreatLevelSchedule and RestoreGPIOThreatLevel build
 * default objects locally and push them through the Store methods.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;

namespace JalviTix.Business.SDK
{
    public class ThreatLevelSettingsManager
    {
        /// <summary>
        /// Shared by every method, both for the target DeviceId and for send and receive; it must
        /// be non-null before any call.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        public ThreatLevelSettingsManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        public IThreatLevelSettings RetrieveThreatLevelSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.THREAT_LEVEL, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                // ThreatLevelSettings parses the whole reply payload; an exception from parsing is
                // wrapped just like a transport error.
                return ThreatLevelSettings.Deserialize(receivedPacket.Payload);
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

        public void StoreThreatLevelSettings(IThreatLevelSettings threatLevelSettings)
        {
            try
            {
                byte[] data = ThreatLevelSettings.Serialize(threatLevelSettings);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.THREAT_LEVEL, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

                // The acknowledgement is read and ignored, so the call returns only once the
                // device has answered.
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

        public bool RestoreThreatLevelSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.THREAT_LEVEL, (uint)IXMActionEnum.IXM_RESTORE);
                this.NetworkConnection.SendData(packet);

                var receivedPacket = this.NetworkConnection.ReceiveData();

                // Returns true only when a reply arrived with an empty payload; any other reply
                // returns false rather than throwing.
                if (receivedPacket != null && receivedPacket.Payload.Length == 0)
                    return true;
                else
                    return false;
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


        public System.Collections.Generic.ICollection<IThreatLevelSchedule> RetrieveThreatLevelSchedule()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.THREAT_LEVEL_SCHEDULE, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                // The reply payload is parsed into a collection of schedules rather than a single
                // object.
                return ThreatLevelSchedule.Deserialize(receivedPacket.Payload);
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

        public void StoreThreatLevelSchedule(System.Collections.Generic.ICollection<IThreatLevelSchedule> schedules)
        {
            try
            {
                // The whole collection is serialized into one payload, so all supplied schedules
                // travel in a single SET packet.
                byte[] data = ThreatLevelSchedule.Serialize_ScheduleList(schedules);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.THREAT_LEVEL_SCHEDULE, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

                // Reading the reply also matters for RestoreThreatLevelSchedule, which calls this
                // method and returns only after it completes.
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

        public bool RestoreThreatLevelSchedule()
        {
            try
            {
                IThreatLevelSchedule objDefaultSchedule;
                // The reset is done locally: seven fresh ThreatLevelSchedule objects, one for each
                // WeekDay value 0 through 6, are stored instead of asking the device to restore.
                System.Collections.Generic.ICollection<IThreatLevelSchedule> collSchedule = new System.Collections.Generic.List<IThreatLevelSchedule>();

                for (int iCount = 0; iCount < 7; iCount++)
                {
                    objDefaultSchedule = new ThreatLevelSchedule();
                    // Example: iCount 0 gives (WeekDay)0 and iCount 6 gives (WeekDay)6. All other
                    // fields keep whatever the ThreatLevelSchedule constructor sets.
                    objDefaultSchedule.WeekDay = (Data.WeekDay)iCount;
                    collSchedule.Add(objDefaultSchedule);
                }

                // Calls StoreThreatLevelSchedule, whose own catch blocks already produce
                // IXMSDKException; the outer catch rethrows that unchanged.
                this.StoreThreatLevelSchedule(collSchedule);

                // Always true when no exception occurred; the reply to the store call is not
                // examined.
                return true;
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

        public void StoreThreatLevelDefinition(System.Collections.Generic.ICollection<IThreatLevelDefinition> threatLevelDefinitions)
        {
            try
            {
                // The list is serialized by ThreatLevelDefinition and sent with the
                // THREAT_LEVEL_SCHEDULE command and IXM_SET action, as the schedule, GPIO and
                // details stores are.
                byte[] data = ThreatLevelDefinition.Serialize_List(threatLevelDefinitions);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.THREAT_LEVEL_SCHEDULE, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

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

        public System.Collections.Generic.ICollection<IThreatLevelDefinition> RetrieveThreatLevelDefinition()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.THREAT_LEVEL_SCHEDULE, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                return ThreatLevelDefinition.Deserialize_list(receivedPacket.Payload);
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

        public void RestoreGPIOThreatLevel()
        {
            try
            {
                IGPIOThreatLevel objDefaultSchedule;
                // Defaults are built locally: four GPIOThreatLevel entries numbered 0 to 3, each
                // with ThreatLevelId 0, then stored with StoreGPIOThreatLevel.
                System.Collections.Generic.ICollection<IGPIOThreatLevel> collGPIOThreatLevel = new System.Collections.Generic.List<IGPIOThreatLevel>();

                for (int iCount = 0; iCount < 4; iCount++)
                {
                    objDefaultSchedule = new GPIOThreatLevel();
                    // The cast to byte is exact because iCount never exceeds 3.
                    objDefaultSchedule.Number = (byte)iCount;
                    objDefaultSchedule.ThreatLevelId = 0;
                    collGPIOThreatLevel.Add(objDefaultSchedule);
                }

                // No success flag is returned; a failed store shows up only as an IXMSDKException.
                this.StoreGPIOThreatLevel(collGPIOThreatLevel);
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

        public void StoreGPIOThreatLevel(System.Collections.Generic.ICollection<IGPIOThreatLevel> gPIOThreatLevels)
        {
            try
            {
                byte[] data = GPIOThreatLevel.Serialize_GPIOList(gPIOThreatLevels);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.THREAT_LEVEL_SCHEDULE, (uint)IXMActionEnum.IXM_SET);
                // Sends the whole GPIO list in one packet, which lets RestoreGPIOThreatLevel push
                // all four default entries in a single request.
                this.NetworkConnection.SendData(packet);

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

        public void StoreThreatLevelDetails(IThreatLevelDetails details)
        {
            try
            {
                // Details are serialized by ThreatLevelSchedule.Serialize_Details and sent under
                // THREAT_LEVEL_SCHEDULE.
                byte[] data = ThreatLevelSchedule.Serialize_Details(details);

                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)IXMCommandEnum.THREAT_LEVEL_SCHEDULE, (uint)IXMActionEnum.IXM_SET);
                this.NetworkConnection.SendData(packet);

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

        public bool RestoreThreatLevelDetails()
        {
            try
            {
                // Unlike the other restore requests, this one sends a one-byte payload holding
                // zero instead of an empty array.
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[1], (uint)IXMCommandEnum.THREAT_LEVEL_SCHEDULE, (uint)IXMActionEnum.IXM_RESTORE);
                this.NetworkConnection.SendData(packet);

                var receivedPacket = this.NetworkConnection.ReceiveData();

                if (receivedPacket != null && receivedPacket.Payload.Length == 0)
                    return true;
                else
                    return false;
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

        public IThreatLevelDetails RetrieveThreatLevelDetails()
        {
            try
            {
                // Same empty IXM_GET request as RetrieveThreatLevelSchedule and
                // RetrieveThreatLevelDefinition; only the deserializer applied to the reply
                // differs.
                IDataPacket packet = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)IXMCommandEnum.THREAT_LEVEL_SCHEDULE, (uint)IXMActionEnum.IXM_GET);
                this.NetworkConnection.SendData(packet);

                IDataPacket receivedPacket = this.NetworkConnection.ReceiveData();

                // The reply goes to ThreatLevelSchedule.Deserialize_Details, the counterpart of
                // the Serialize_Details call used by StoreThreatLevelDetails.
                return ThreatLevelSchedule.Deserialize_Details(receivedPacket.Payload);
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
