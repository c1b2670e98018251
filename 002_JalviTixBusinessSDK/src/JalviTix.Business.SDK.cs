using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
#region JalviTix.Business.SDK.DeviceShiftManager
namespace JalviTix.Business.SDK
{
    /**
    * \brief
    * 	Used to perform Shift Commands on the device
    */
    public class DeviceShiftManager
    {
        /**
         * \brief
         * 	Property to Set and get \b NetworkObject of the DeviceShiftManger.
         * 	\b NetworkObject - A user defined variable defined in the class i.e. \b NetWorkConnection.
         * 		NetworkConection - helps to opens a connection between the device and the server.
         */
        public NetworkConnection NetworkConnection { get; set; }
        public DeviceShiftManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        /// The three list operation codes differ only in the upper 16 bits, with 1 for write, 2 for
        /// read and 3 for delete. The low word 0x0002 is shared, so 0x10002 is 65538 and 0x30002 is
        /// 196610. They are reused for shifts, schedules and shift changes, and the request class
        /// passed with each packet tells those apart.
        /// </summary>
        private const int ListWriteOperation = 0x10002;
        private const int ListReadOperation = 0x20002;
        private const int ListDeleteOperation = 0x30002;

        /**
        * \brief
        * 	To store the shift list on the device
        * \returns
        * 	a \b ICollection<Shift> object indicating the list of Shift Successfully added to the device, else throws an \b IXMException.
        */
        public ICollection<Commands.IShift> SaveShiftOnDevice(ICollection<Commands.IShift> shiftlist)
        {
            try
            {
                Trace.WriteLine("Save Shift on device started.");
                // This starts as an empty list, so a reply with a null or zero-length payload
                // returns an empty collection and never null.
                ICollection<Commands.IShift> response = new List<Commands.IShift>();
                // The whole list goes out in one packet, so the device gets every shift in a
                // single write request.
                byte[] record = Commands.Implementation.Shift.SerializeShiftList(shiftlist);
                // The shift request class together with ListWriteOperation selects the list write
                // on the device. The same code with the schedule class stores schedules instead.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, record, (int)RequestClasses.IXM_CLASS_SHIFT, ListWriteOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                // A payload is deserialized only when the device sent one back. An empty reply
                // still counts as a completed save.
                if (res.Payload != null && res.Payload.Length != 0)
                {
                    response = Commands.Implementation.Shift.DeserializeShiftCollection(res.Payload);
                }
                Trace.WriteLine("Save shift on device command executed successfully");
                return response;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// This encodes one shift id as a single TLV with ShiftIdTag. DeleteShifts uses it for the
        /// inner element of each array entry.
        /// </summary>
        public byte[] SerializeIds(int id)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(memory))
                {
                    Helper.TLVSerializer.WriteTLV(bw, (byte)ShiftIdTag, (int)id);
                }
                return memory.ToArray();
            }
        }

        /// <summary>
        /// This is the private twin of the public SerializeScheduleIds and produces the same bytes.
        /// DeleteSchedule calls this one.
        /// </summary>
        byte[] SerializeScheduleId(int id)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(memory))
                {
                    Helper.TLVSerializer.WriteTLV(bw, (byte)ScheduleIdTag, (int)id);
                }
                return memory.ToArray();
            }
        }
        /// <summary>
        /// ScheduleIdTag and ShiftIdTag tag a single id. The two array tags wrap one
        /// already-encoded id each. Changing any of these values changes the bytes the device has
        /// to parse.
        /// </summary>
        private const int ScheduleIdTag = 1;
        private const int ShiftIdTag = 4;
        private const int ShiftIdArrayTag = 14;
        private const int ScheduleIdArrayTag = 15;
        /**
        * \brief
        * 	To delete list of shifts on the device
        * \return
        * 	\b bool indicating whether the list of shifts has been deleted or not. if Not, then throw an \b IXMException.
        */
        public bool DeleteShifts(List<int> shiftId)
        {
            try
            {
                byte[] arr = null;
                using (MemoryStream memory = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(memory))
                    {
                        // Each id becomes its own TLV tagged ShiftIdTag, and that encoded block is
                        // then nested as the value of a ShiftIdArrayTag TLV. Three ids give three
                        // outer entries in list order. An empty list sends an empty payload, and a
                        // null list throws here and is wrapped as an IXMSDKException.
                        for (var i = 0; i < shiftId.Count; i++)
                        {
                            byte[] v = SerializeIds(shiftId[i]);
                            Helper.TLVSerializer.WriteTLV(bw, (byte)ShiftIdArrayTag, v);
                        }
                    }
                    // ToArray is called after the BinaryWriter is disposed, which flushes it.
                    // MemoryStream.ToArray still works on a closed stream, so the bytes are
                    // complete at this point.
                    arr = memory.ToArray();
                }

                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, arr, (int)RequestClasses.IXM_CLASS_SHIFT, ListDeleteOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                // Success depends only on the device error code. Any payload in the reply is
                // ignored.
                return res.ErrorCode == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
        * \brief
        * 	To store the shedule on the device
        * \returns
        * 	a \b ICollection<Schedule> object indicating the list of Schedules are Successfully added to the device, else throws an \b IXMException.
        */
        public ICollection<JalviTix.Business.SDK.Commands.ISchedule> SaveScheduleOnDevice(ICollection<Commands.ISchedule> ScheduleList)
        {
            try
            {
                Trace.WriteLine("Save Schedule in device started.");
                // Like SaveShiftOnDevice, this returns an empty collection rather than null when
                // the device replies with no payload.
                ICollection<Commands.ISchedule> response = new List<Commands.ISchedule>();
                byte[] record = Commands.Implementation.Schedule.SerializeScheduleRecordList(ScheduleList);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, record, (int)RequestClasses.IXM_CLASS_SCHEDULE, ListWriteOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                if (res.Payload != null && res.Payload.Length != 0)
                {
                    response = Commands.Implementation.Schedule.DeserializeScheduleCollection(res.Payload);
                }
                Trace.WriteLine("Save Schedule on device command executed successfully");
                return response;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
        * \brief
        * 	To serialize a ScheduleId
        * \return
        * 	a \b byte[] indicating the serialized Id
        */
        public byte[] SerializeScheduleIds(int id)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(memory))
                {
                    Helper.TLVSerializer.WriteTLV(bw, (byte)ScheduleIdTag, (int)id);
                }
                return memory.ToArray();
            }
        }

        /**
        * \brief
        * 	To delete the list of schedules in the device
        * \return
        * 	bool returns true if schedules are successfully deleted, else throws an \b IXMException
        */
        public bool DeleteSchedule(List<int> scheduleId)
        {
            try
            {
                byte[] arr = null;
                using (MemoryStream memory = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(memory))
                    {
                        // This is the same nesting as DeleteShifts, but with ScheduleIdTag inside
                        // and ScheduleIdArrayTag outside. The outer tag has to match the request
                        // class, or the device receives schedule ids under the wrong list tag.
                        for (var i = 0; i < scheduleId.Count; i++)
                        {
                            byte[] v = SerializeScheduleId(scheduleId[i]);
                            Helper.TLVSerializer.WriteTLV(bw, (byte)ScheduleIdArrayTag, v);
                        }
                    }
                    arr = memory.ToArray();
                }
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, arr, (int)RequestClasses.IXM_CLASS_SCHEDULE, ListDeleteOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                return res.ErrorCode == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
        * \brief
        * 	To retrieve the shift list from the device
        * \return
        * 	CollectioN<Shift> - returns the collection of shifts stored in the device, else throws an \b IXMException.
        */
        public ICollection<Commands.IShift> RetrieveShifts()
        {
            try
            {
                Trace.WriteLine("Entered in Retrieve shifts.");
                // A read request carries a null payload. The reply payload goes straight to the
                // deserializer without an empty check, unlike the save methods.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, null, (int)RequestClasses.IXM_CLASS_SHIFT, ListReadOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                // Whatever the shift collection deserializer does with a null or empty payload
                // decides what this returns for a device with no shifts.
                var response = Commands.Implementation.Shift.DeserializeShiftCollection(res.Payload);
                return response;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }


        /**
        * \brief
        * 	To retrieve the schedule from the device
        * \return
        * 	a \b ICollection<Schedule> returns the collection of schedules stored in the device, else throws an \b IXMException.
        */
        public ICollection<Commands.ISchedule> RetrieveSchedule()
        {
            try
            {
                Trace.WriteLine("Entered in Retrieve Schedules.");
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, null, (int)RequestClasses.IXM_CLASS_SCHEDULE, ListReadOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                // As in RetrieveShifts, the reply payload goes to the deserializer without a
                // length check.
                var response = Commands.Implementation.Schedule.DeserializeScheduleCollection(res.Payload);
                return response;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
        * \brief
        * 	To get shift list of a particular schedule id
        * 	This method will fetch all the shifts mapped to the schedule id
        * \param scheduleId
        * 	schedule ID of which we need to get all the shifts
        * \returns
        * 	a \b ISchedule object indicating the shifts mapped to the provided schedule id, else throws an \b IXMException.
        */
        public Commands.ISchedule GetShiftsFromSchedule(int scheduleId)
        {
            try
            {
                // This WriteTLV overload takes the value first and the tag second, and it returns
                // the bytes directly. No outer array tag is used, because exactly one schedule id
                // is sent.
                byte[] arr = Helper.TLVSerializer.WriteTLV(scheduleId, (byte)ScheduleIdTag);
                // The request uses the schedule-shift class with the list read code. The reply is
                // one schedule holding its mapped shifts, not a collection.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, arr, (int)RequestClasses.IXM_CLASS_SCHEDULE_SHIFT, ListReadOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                return Commands.Implementation.Schedule.DeserializeSchedule(res.Payload);
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
        * \brief
        * 	To delete the list of changed shifts in the device
        * \return
        * 	bool returns true if changed shift are successfully deleted, else throws an \b IXMException
        */
        public bool DeleteChangeShift(List<Commands.IShiftChange> shiftList)
        {
            try
            {
                // The delete request uses the same serializer as SaveChangedShiftOnDevice, so
                // whole shift-change records are sent rather than bare ids.
                byte[] record = Commands.Implementation.ShiftChange.SerializeShiftList(shiftList);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, record, (int)RequestClasses.IXM_CLASS_SHIFT_CHANGE, ListDeleteOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                // The call returns true only when the device error code is zero.
                return res.ErrorCode == 0;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
        * \brief
        * 	To store the shift on the device
        * \returns
        * 	a \b ICollection<ShiftChange> object indicating the list of shifts are Successfully added to the device, else throws an \b IXMException.
        */
        public ICollection<Commands.IShiftChange> SaveChangedShiftOnDevice(ICollection<Commands.IShiftChange> shiftList)
        {
            try
            {
                Trace.WriteLine("Save changed shift in device started.");
                ICollection<Commands.IShiftChange> response = new List<Commands.IShiftChange>();
                byte[] record = Commands.Implementation.ShiftChange.SerializeShiftList(shiftList);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, record, (int)RequestClasses.IXM_CLASS_SHIFT_CHANGE, ListWriteOperation);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                if (res.Payload != null && res.Payload.Length != 0)
                {
                    // The device may send back the stored shift changes. They are deserialized
                    // with the shift-change deserializer, not the shift one.
                    response = Commands.Implementation.ShiftChange.DeserializeShiftCollection(res.Payload);
                }
                Trace.WriteLine("Save change shift on device command executed successfully");
                return response;
            }
            catch (IXMException.IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
    }
}
#endregion
#region JalviTix.Business.SDK.CardManager
namespace JalviTix.Business.SDK
{
    /// <summary>
    /// This class reads a card over the given connection. It sends one read request and returns the
    /// user record the device reports.
    /// </summary>
    public class CardManager
    {
        public CardManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }
        public NetworkConnection NetworkConnection { get; set; }
        public Commands.IDeviceUserRecord ReadCard()
        {
            try
            {
                // A read request sends an empty byte array as its payload, not null. Each Send is
                // followed by a Receive so every reply is taken off the connection before the next
                // request.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_CARDSETTING, (int)RequestOperations.IXM_READ);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                // The card reply payload is turned into a device user record.
                return Commands.Implementation.DeviceUserRecord.DeserialzeCardRead(res.Payload);
            }
            catch (IXMException.IXMSDKException ixe) { throw ixe; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
    }
}
#endregion
#region JalviTix.Business.SDK.ExternalServerFeedbackManager
namespace JalviTix.Business.SDK
{
    public class ExternalServerFeedbackManager
    {
        public ExternalServerFeedbackManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }
        /// <summary>
        /// The parameterless constructor leaves NetworkConnection null. It has to be set before any
        /// method runs, or the call fails with a wrapped null reference.
        /// </summary>
        public ExternalServerFeedbackManager()
        {

        }
        public NetworkConnection NetworkConnection { get; set; }
        public void StoredExternalServerFeedbackSettings(Commands.IExternalServerFeedbackSettings settingsObj)
        {
            try
            {
                //Serialize Settings
                byte[] feedSettings = Commands.Implementation.ExternalServerFeedbackSettings.Serialize(settingsObj);
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, feedSettings, (int)RequestClasses.IXM_CLASS_CUSTOM_SERVER_FEEDBACK, (int)RequestOperations.IXM_WRITE);
                NetworkConnection.SendData(packet);
                // The reply is read and discarded so the request and reply stay paired on the
                // connection. Its error code is not checked.
                NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
        public Commands.IExternalServerFeedbackSettings RetrieveExternalServerFeedbackSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_CUSTOM_SERVER_FEEDBACK, (int)RequestOperations.IXM_READ);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                //DeSerialize ExternalServerFeedbackSettings
                return Commands.Implementation.ExternalServerFeedbackSettings.Deserialize(res.Payload);
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
        /// <summary>
        /// This sends the restore operation for the server feedback class.
        /// </summary>
        public bool RestoreExternalServerFeedbackSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_CUSTOM_SERVER_FEEDBACK, (int)RequestOperations.IXM_RESTORE);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                // A restore is reported as successful only when the reply payload is empty. Any
                // returned bytes mean false.
                return res != null && res.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
    }
}
#endregion
#region JalviTix.Business.SDK.DIPManager
namespace JalviTix.Business.SDK
{
    public class DIPManager
    {
        /**
        * \brief
        * 	Property to Set and get \b NetworkObject of the DIPManager.
        * 	\b NetworkObject - A user defined variable defined in the class i.e. \b NetWorkConnection.
        * 		NetworkConection - helps to opens a connection between the device and the server.
        */
        public NetworkConnection NetworkConnection { get; set; }
        public DIPManager(NetworkConnection connection)
        {
            this.NetworkConnection = connection;
        }

        /**
        * \brief
        * 	To Store the DIP Setting in the  device
        * 
        * \param DIP
        * 	\b Object Contains the DIP.
        * 		
        *
        * \return
        *	Throws \b IXMExceptions  \b any Exception occurred during DataPacket reading/writing.
        *		
        */
        public void StoreDIPSettings(Commands.IDIP dIP)
        {
            try
            {
                byte[] settings = Commands.Implementation.DIP.SerializeDIP(dIP);
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, settings, (int)RequestClasses.IXM_CLASS_DIP_SETTING, (int)RequestOperations.IXM_WRITE);
                NetworkConnection.SendData(packet);
                // The reply is read only to complete the exchange. Device error codes are not
                // surfaced to the caller.
                NetworkConnection.ReceiveData();

            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
        * \brief
        * 	To restore DIP Settings
        *	
        * \return
        *	Throws \b IXMExceptions  \b any Exception occurred during DataPacket reading/writing.
        *		
        */
        public void ReStoreDIPSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_DIP_SETTING, (int)RequestOperations.IXM_RESTORE);
                NetworkConnection.SendData(packet);
                // Restore sends an empty payload and ignores the content of the reply.
                NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

        }

    }
}

#endregion
#region JalviTix.Business.SDK.SmartStoreQRSettingManager
namespace JalviTix.Business.SDK
{
    public class SmartStoreQRSettingManager
    {
        /**
        * \brief
        * 	Property to Set and get \b NetworkObject of the SmartStoreQRSettingManager.
        * 	\b NetworkObject - A user defined variable defined in the class i.e. \b NetWorkConnection.
        * 		NetworkConection - helps to opens a connection between the device and the server.
        */
        public NetworkConnection NetworkConnection { get; set; }
        public SmartStoreQRSettingManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }

        /// <summary>
        /// These internal members are reachable only inside the assembly. Each one sends exactly
        /// one request for the QR setting class and reads one reply.
        /// </summary>
        internal Commands.ISmartStoreQRSetting RetrieveSmartStoreQRSettingInternal()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_SMARTSTOREQR_SETTING, (int)RequestOperations.IXM_READ);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                //DeSerialize SmartStoreQRSetting
                return Commands.Implementation.SmartStoreQRSetting.Deserialize(res.Payload);
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        internal void StoreSmartStoreQRSettingInternal(Commands.ISmartStoreQRSetting smartStoreQrSetting)
        {
            try
            {
                //Serialize SmartStoreQR
                byte[] settings = Commands.Implementation.SmartStoreQRSetting.Serialize(smartStoreQrSetting);
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, settings, (int)RequestClasses.IXM_CLASS_SMARTSTOREQR_SETTING, (int)RequestOperations.IXM_WRITE);
                NetworkConnection.SendData(packet);
                NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        internal bool RestoreSmartStoreQRSettingInternal()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_SMARTSTOREQR_SETTING, (int)RequestOperations.IXM_RESTORE);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                // As in RestoreExternalServerFeedbackSettings, only an empty payload means success.
                return res != null && res.Payload.Length == 0;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }
    }
}
#endregion
#region JalviTix.Business.SDK.ServerUrlManager
namespace JalviTix.Business.SDK
{
    /**
    * \brief 
    * sends ServerUrlManger packets to the device for reading and writing.
    */
    public class ServerUrlManager
    {
        /// <summary>
        /// The connection is held in a private field instead of a public property, so it cannot be
        /// replaced after construction.
        /// </summary>
        private NetworkConnection connection;
        /**
        * \brief 
        * Creates a new instance of the ServerUrlManger    
        * \param connection
        * instance of the NetworkConnection type.
        */
        public ServerUrlManager(NetworkConnection connection)
        {
            this.connection = connection;
        }
        /**
        * \brief        
        * Set server feedback url settings.
        *	Serializes the serverURL object to byte[]. Sends the byte[] as a dataPacket to the device.         
        * \param serverURL
        * a string containing server Url.
        * \exception
        *	Throws \b any Exception occurred during DataPacket reading/writing.
        */
        public void SaveServerUrl(string serverURL)
        {
            try
            {
                byte[] data = Commands.Implementation.ServerUrl.Serialize(serverURL);
                IDataPacket packet = DataPacket.PrepareDataPacket(connection.DeviceId, data, (int)RequestClasses.IXM_CLASS_SERVER_URL, (int)RequestOperations.IXM_WRITE);
                connection.SendData(packet);
                // The reply is received but not examined. A device error here does not raise
                // anything.
                var res = connection.ReceiveData();
            }
            catch (IXMException.IXMSDKException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /**
        * \brief 
        * Get server feedback url settings.
        *	Serializes and send request dataPacket to the \b device.	
        *	Deserializes the dataPacket received from the device and returns the server Url.
        * \exception
        *	Throws \b any Exception occurred during DataPacket reading/writing.
        */
        public string RetrieveServerUrl()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(connection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_SERVER_URL, (int)RequestOperations.IXM_READ);
                connection.SendData(packet);
                //Deserialize device serverURLSettings
                return Commands.Implementation.ServerUrl.Deserialize(connection.ReceiveData().Payload).Url;
            }
            catch (IXMException.IXMSDKException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /**
        * \brief 
        * To Restore the SeverUrl.   
        *	Sends request dataPacket to the Device.    
        * \exception
        *	Throws \b any Exception occurred during DataPacket reading/writing.        
        */
        public void RestoreServerUrl()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(connection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_SERVER_URL, (int)RequestOperations.IXM_RESTORE);
                connection.SendData(packet);
                // The reply is consumed and not checked.
                var res = connection.ReceiveData();
            }
            catch (IXMException.IXMSDKException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
#endregion
#region JalviTix.Business.SDK.ThermalSettingsManager
namespace JalviTix.Business.SDK
{
    public class ThermalSettingsManager
    {
        public ThermalSettingsManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }

        /**
       * \brief
       * 	Property to Set and get \b NetworkObject of the ThermalSettingManger.
       * 	\b NetworkObject - A user defined variable defined in the class i.e. \b NetWorkConnection.
       * 		NetworkConection - helps to opens a connection between the device and the server.
       */
        public NetworkConnection NetworkConnection { get; set; }


        /**
        * \brief
        * 	To Store the thermal Setting in the device
        * 
        * \param settings
        * 	\b Object Contains the thermal Settings.
        * 		
        *
        * \return
        *	
        * \int
        * 	An \b integer value returned from the Device.
        *	
        *	- 0 	- SUCCESS         
        *	- 8		- ERR_INVALID_VALUE            
        *	- 104:  - ICMP_ECHOREPLY
        *	- 81 	- ERR_AUTH           
        *	- 7 	- ERR_BAD_FORMAT     
        *	- 4 	- ERR_RESOURCE_INSUFFICIENT     
        *	- 101	- ERR_NET            
        *	- 1 	- ERR_OP_FAILED      
        *	- 108 	- DNS_GENRIC_ERR     
        *	- 3 	- ERR_RESOURCE_NOT_FOUND       
        *	- 2 	- ERR_OP_NOT_SUPPORTED 
        *		
        *
        *	Throws \b IXMExceptions  \b any Exception occurred during DataPacket reading/writing.
        *		
        */
        public int StoreThermalSettings(Commands.IThermalSetting settings)
        {
            try
            {
                var thermalSettings = Commands.Implementation.ThermalSetting.Serialize(settings);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, thermalSettings, (int)RequestClasses.IXM_CLASS_THERMAL_SETTING, (int)RequestOperations.IXM_WRITE);
                NetworkConnection.SendData(packet);
                // The device error code is returned instead of thrown, so a non-zero value such as
                // 8 or 7 means the write was rejected without any exception. The doc comment above
                // lists the codes.
                return NetworkConnection.ReceiveData().ErrorCode;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
       * \brief
       * 	Method to Retrieve thermal Setting on from the device
       * 
       * \image html thermalSetting_Retrieve.png
       * 		
       *
       * \return
       *	\b An object \b ThermalSetting contains the thermal Settings from the device.
       *		
       *	Throws \b IXMExceptions  \b any Exception occurred during DataPacket reading/writing.
       *		
       */
        public Commands.IThermalSetting RetrieveThermalSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_THERMAL_SETTING, (int)RequestOperations.IXM_READ);
                NetworkConnection.SendData(packet);
                var res = NetworkConnection.ReceiveData();
                //DeSerialize thermal Settings
                return Commands.Implementation.ThermalSetting.Deserialize(res.Payload);
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /**
        * \brief
        * 	To Restore Thermal Settings
        *	
        * \return
        *	Throws \b IXMExceptions  \b any Exception occurred during DataPacket reading/writing.
        *		
        */
        public void RestoreThermalSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_THERMAL_SETTING, (int)RequestOperations.IXM_RESTORE);
                NetworkConnection.SendData(packet);
                // The restore reply is read and discarded.
                NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }


        /// <summary>
        ///	@brief
        ///	To store thermal calibration settings in the device.
        ///	\param settings
        ///	An object of \b IThermalCalibrationSettings to be saved on the device. 
        ///	\return An \a integer value indicating status of request returned by the device:
        ///		- 0  - Request succeeded 
        /// </summary>
        public int StoreThermalCalibrationSettings(Commands.IThermalCalibrationSettings settings)
        {
            try
            {
                var thermalSettings = Commands.Implementation.ThermalCalibrationSettings.Serialize(settings);
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, thermalSettings, (int)RequestClasses.IXM_CLASS_THERMAL_CALIBRATION_SETTING, (int)RequestOperations.IXM_WRITE);
                NetworkConnection.SendData(packet);
                // As with StoreThermalSettings, the caller has to check the returned code. Zero
                // means the request succeeded.
                return NetworkConnection.ReceiveData().ErrorCode;
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///	@brief
        ///	To retrieve thermal calibration settings from the device.
        ///
        ///	\return An object of \b IThermalCalibrationSettings containing calibration settings from the device.
        /// </summary>
        public Commands.IThermalCalibrationSettings RetrieveThermalCalibrationSettings()
        {
            try
            {
                // This is a plain read with an empty payload. StartCalibration differs only by
                // sending a type payload with the same read code.
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_THERMAL_CALIBRATION_SETTING, (int)RequestOperations.IXM_READ);
                NetworkConnection.SendData(packet);
                //DeSerialize thermal calibration Settings
                return Commands.Implementation.ThermalCalibrationSettings.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }


        /// <summary>
        ///	To start calibration on the device.
        ///	\param type
        ///	type of calibration to perform.
        ///	\return An object of \b IThermalCalibrationSettings containing calibration settings after calibration from the device.
        /// </summary>
        public Commands.IThermalCalibrationSettings StartCalibration( Data.ThermalCalibrationType type)
        {
            try
            {
                // Only the calibration type is serialized, using the separate Serialize_Type path
                // rather than full calibration settings.
                var thermalSettings = Commands.Implementation.ThermalCalibrationSettings.Serialize_Type(type);
                // Calibration is started with the read operation, carrying the type as payload.
                // Sending it as a write would go down the store path instead. The reply holds the
                // settings after calibration.
                var packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, thermalSettings, (int)RequestClasses.IXM_CLASS_THERMAL_CALIBRATION_SETTING, (int)RequestOperations.IXM_READ);
                NetworkConnection.SendData(packet);
                return Commands.Implementation.ThermalCalibrationSettings.Deserialize(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        ///	To restore thermal calibration settings.
        /// </summary>
        public void RestoreThermalCalibrationSettings()
        {
            try
            {
                IDataPacket packet = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], (int)RequestClasses.IXM_CLASS_THERMAL_CALIBRATION_SETTING, (int)RequestOperations.IXM_RESTORE);
                NetworkConnection.SendData(packet);
                // The reply is read so the connection stays in step. Its contents are ignored.
                NetworkConnection.ReceiveData();
            }
            catch (IXMException.IXMSDKException) { throw; }
            catch (Exception ex)
            {
                throw new IXMException.IXMSDKException(ex.Message, ex);
            }

        }
    }
}
#endregion
