/*
 * Runs user-record operations on a connected device as request and reply exchanges over the
 * NetworkConnection. Each network call builds a payload, which is empty, a TLV holding an ID, or a
 * serialized record or list. It wraps that payload with DataPacket.PrepareDataPacket, using the
 * connection's DeviceId, a packet type and a command code, sends it, then reads one reply with
 * ReceiveData and decodes its payload. Failures reach callers as IXMSDKException: ones already of
 * that type are rethrown unchanged, and any other exception is wrapped with its message and inner
 * exception. A few public members only build or parse payloads and never touch the connection.
 */
using System.Collections.Generic;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Globalization;
using JalviTix.Business.SDK.Helper;
using System.Diagnostics;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Keeps no state besides the connection, so one instance serves any number of calls as long as
    /// NetworkConnection is set.
    /// </summary>
    public class UserRecordManager
    {
        /// <summary>
        /// Tag of the TLV in the reply that carries the record count; both count methods look up
        /// this tag in the reply payload.
        /// </summary>
        private const int UserRecordCountTag = 26;
        /// <summary>
        /// Tag used to wrap each user ID as a TLV, both for single-ID get and delete requests and
        /// for the concatenated ID lists.
        /// </summary>
        private const int UserRecordIdTag = 2;

        /// <summary>
        /// Packet types select the kind of object a request addresses; each method pairs one of
        /// these with one of the command codes below.
        /// </summary>
        private const uint UserVerificationPacketType = 5;
        private const uint UserIdentificationPacketType = 6;
        private const uint UserPacketType = 7;
        private const uint UserRecordCountPacketType = 8;
        private const uint UnsyncedUserPacketType = 9;
        private const uint UserGroupDeletePacketType = 19;
        private const uint UserRecordSearchPacketType = 510;
        private const uint UserRecordSearchCountPacketType = 511;

        /// <summary>
        /// Command codes select the operation on that packet type; IdentifyCommand is used only by
        /// UserRecordIdentification, while the others are shared by record, search, unsynced and
        /// group-delete requests.
        /// </summary>
        private const uint IdentifyCommand = 2;
        private const uint SetCommand = 65538;
        private const uint GetCommand = 131074;
        private const uint DeleteCommand = 196610;

        /// <summary>
        /// Stores the connection without checking it; a null connection only fails later, when a
        /// request reads DeviceId inside its try block, and the caller then gets it wrapped in
        /// IXMSDKException.
        /// </summary>
        public UserRecordManager(NetworkConnection networkConnection)
        {
            this.NetworkConnection = networkConnection;
        }

        /// <summary>
        /// Public setter lets callers swap the connection; every method reads it at call time, so a
        /// swap takes effect on the next request.
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// Retrieve user record count
        /// </summary>
        /// <returns>Number of users in the device</returns>
        public int RetrieveUserRecordCount()
        {
            try
            {
                Trace.WriteLine("Entered in Retrieve user record count");
                // The count request needs no arguments, so its payload is empty; the count comes
                // back as a TLV in the reply payload.
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], UserRecordCountPacketType, GetCommand);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = NetworkConnection.ReceiveData();
                // Reads the first four bytes of the count TLV's value as an unsigned integer in
                // the machine's byte order, so on a little-endian host bytes 05 00 00 00 give 5; a
                // value shorter than four bytes throws and is wrapped below, and a count above
                // int.MaxValue turns negative through the unchecked cast.
                int count = (int)BitConverter.ToUInt32(TLVSerializer.ReadSingleTLV(response.Payload, UserRecordCountTag), 0);
                Trace.WriteLine("The total user record count is : ", count.ToString(CultureInfo.InvariantCulture));
                return count;
            }
            catch (IXMSDKException ixmSDKException)
            {
                // The plain throw keeps the SDK exception and its stack trace exactly as raised;
                // the same pattern repeats in every method here.
                throw;
            }
            catch (Exception generalException)
            {
                // Any other failure, for example a reply whose payload cannot be parsed, is
                // wrapped so callers only need to catch IXMSDKException.
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// Counts records matching searchText; the text travels in the FirstName field of an
        /// otherwise empty record, so which fields are matched is decided by
        /// SerializeUserRecordForSearch and the device, not here.
        /// </summary>
        public int RetrieveUserRecordCountAsPerSearch(string searchText)
        {
            try
            {
                Trace.WriteLine("Entered in Retrieve user record count as per search");
                byte[] payload = DeviceUserRecord.SerializeUserRecordForSearch(new DeviceUserRecord { FirstName =  searchText, });
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, UserRecordSearchCountPacketType, GetCommand);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = NetworkConnection.ReceiveData();
                // Parsed exactly as in RetrieveUserRecordCount, from the same count tag, but this
                // value is the reply to the search-count packet type.
                int count = (int)BitConverter.ToUInt32(TLVSerializer.ReadSingleTLV(response.Payload, UserRecordCountTag), 0);
                Trace.WriteLine("The total user record count as per search is : ", count.ToString(CultureInfo.InvariantCulture));
                return count;
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// Retrieve user record
        /// </summary>
        /// <param name="startIndex">Start index</param>
        /// <param name="endIndex">End index</param>
        /// <returns>Collection of fetched user record</returns>
        public ICollection<IDeviceUserRecord> RetrieveUserRecords(int startIndex, int endIndex)
        {
            try
            {
                Trace.WriteLine("Entered in Retrieve user records by index. Start index is: "+ startIndex+ " end index is: "+ endIndex);
                // StartIndex and EndIndex go to the device as given; nothing here requires start
                // not to exceed end or either to be non-negative.
                var fetchUserRecord = new DeviceUserRecord
                {
                    StartIndex = startIndex,
                    EndIndex = endIndex
                };

                byte[] payload = DeviceUserRecord.SerializeUserRecordFetch(fetchUserRecord);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket
                                            (NetworkConnection.DeviceId,
                                             payload,
                                             UserPacketType,
                                             GetCommand);

                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = this.NetworkConnection.ReceiveData();
                // The reply payload is decoded into a record collection; how an out-of-range or
                // empty window shows up depends on the reply and the deserializer.
                return DeviceUserRecord.DeserializeUserRecordCollection(response.Payload);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// Retrieve user record as per search
        /// </summary>
        /// <param name="startIndex">Start index</param>
        /// <param name="endIndex">End index</param>
        /// <returns>Collection of fetched user record</returns>
        public ICollection<IDeviceUserRecord> RetrieveUserRecordsAsPerSearch(string searchText, int startIndex, int endIndex)
        {
            try
            {
                Trace.WriteLine("Entered in Retrieve user records as per search by index. Start index is: " + startIndex + " end index is: " + endIndex);
                var fetchUserRecord = new DeviceUserRecord
                {
                    StartIndex = startIndex,
                    EndIndex = endIndex,
                    FirstName = searchText
                };

                // Uses a different serializer from the plain fetch because this payload carries
                // the search text in FirstName alongside the index window.
                byte[] payload = DeviceUserRecord.SerializeUserRecordFetchAsPerSearch(fetchUserRecord);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket
                                            (NetworkConnection.DeviceId,
                                             payload,
                                             UserRecordSearchPacketType,
                                             GetCommand);

                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = this.NetworkConnection.ReceiveData();
                return DeviceUserRecord.DeserializeUserRecordCollection(response.Payload);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// Retrieve device unsynced user records
        /// </summary>
        /// <param name="startIndex">Start index</param>
        /// <param name="endIndex">End index</param>
        /// <returns>Collection of fetched unsynced user record</returns>
        public ICollection<IDeviceUserRecord> RetrieveUnsyncedUserRecords(int startIndex, int endIndex)
        {
            try
            {
                Trace.WriteLine("Retrieve unsynced user records. Starting index: "+ startIndex+ " end Index: "+ endIndex);
                var fetchUserRecord = new DeviceUserRecord
                {
                    StartIndex = startIndex,
                    EndIndex = endIndex
                };

                // Same window payload as RetrieveUserRecords; only the packet type differs, so the
                // device answers from its unsynced set instead of all records.
                byte[] payload = DeviceUserRecord.SerializeUserRecordFetch(fetchUserRecord);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket
                                            (NetworkConnection.DeviceId,
                                             payload,
                                             UnsyncedUserPacketType,
                                             GetCommand);

                this.NetworkConnection.SendData(dataPacket);
                var response = this.NetworkConnection.ReceiveData();
                return DeviceUserRecord.DeserializeUserRecordCollection(response.Payload);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// Retrieve user record using user record Id
        /// </summary>
        /// <param name="userRecordId">User record Id</param>
        /// <returns>Fetched user record</returns>
        public IDeviceUserRecord RetrieveUserRecordById(string userRecordId)
        {
            try
            {
                // ToString dereferences userRecordId, so a null ID throws before any request is
                // sent and surfaces wrapped as IXMSDKException.
                Trace.WriteLine("Fetching user record for Id: "+ userRecordId.ToString());
                // The ID is sent as a single TLV under the ID tag with the user packet type,
                // reusing the same Get command as the index-range fetch.
                byte[] data = TLVSerializer.WriteTLV(userRecordId, UserRecordIdTag);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data, UserPacketType, GetCommand);
                this.NetworkConnection.SendData(dataPacket);
                ICollection<IDeviceUserRecord> UserRecordCollection = DeviceUserRecord.DeserializeUserRecordCollection(this.NetworkConnection.ReceiveData().Payload);
                // Starts from an empty record so that an empty reply yields a blank
                // DeviceUserRecord rather than null.
                IDeviceUserRecord userRecord = new DeviceUserRecord();
                // Keeps the last element: with one match that record is returned, with several
                // only the final one, and with none the blank record above stays.
                foreach (IDeviceUserRecord user in UserRecordCollection)
                {
                    userRecord = user ;
                }
                Trace.WriteLine("User record fetched successfully ");
                return userRecord;
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }
        
        /// <summary>
        /// Delete user records from device using user record ID.
        /// </summary>
        /// <param name="userRecordId">User record ID.</param>
        public bool DeleteUserRecordById(string userRecordId)
        {
            try
            {
                byte[] data = TLVSerializer.WriteTLV(userRecordId, UserRecordIdTag);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data, UserPacketType, DeleteCommand);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = NetworkConnection.ReceiveData();
                // Success is judged only from the reply's ErrorCode: 0 returns true, and any other
                // code returns false without throwing.
                return (response.ErrorCode == 0);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// Concatenates two arrays into a new one, a then b; for a of 3 bytes and b of 2, c has 5
        /// bytes with b starting at offset 3. Neither input is changed, and a null input throws.
        /// </summary>
        private byte[] Combine(byte[] a, byte[] b)
        {
            byte[] c = new byte[a.Length + b.Length];
            System.Buffer.BlockCopy(a, 0, c, 0, a.Length);
            System.Buffer.BlockCopy(b, 0, c, a.Length, b.Length);
            return c;
        }

        /// <summary>
        /// Delete user records from device using user ID list.
        /// </summary>
        /// <param name="userRecordId">List of user IDs.</param>
        public ICollection<IDeviceUserRecord> DeleteUserList(List<string> userRecordId)
        {
            try
            {
                // Starts empty so the loop can append; with an empty list the delete request is
                // still sent, carrying an empty payload.
                byte[] data = new byte[0];
                ICollection<IDeviceUserRecord> deleteErrorList = new List<IDeviceUserRecord>();
                // Each ID becomes its own TLV and the TLVs are laid end to end, so IDs A and B
                // give TLV(A) followed by TLV(B); a duplicate in the list is sent twice.
                for (int i = 0; i < userRecordId.Count; i++)
                {
                    byte[] dataNew = TLVSerializer.WriteTLV(userRecordId[i], UserRecordIdTag);
                    data = Combine(data, dataNew);
                }
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data, UserPacketType, DeleteCommand);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = NetworkConnection.ReceiveData();
                // A null or empty reply payload leaves the empty list to be returned; otherwise
                // the reply is decoded as user records and those are returned.
                if (response.Payload != null && response.Payload.Length != 0)
                {
                    deleteErrorList = DeviceUserRecord.DeserializeUserRecordCollection(response.Payload);
                }
              
                return deleteErrorList;
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// Save user record to device
        /// </summary>
        /// <param name="listUserRecord">Device user records</param>
        public ICollection<IDeviceUserRecord> SaveUserRecordListOnDevice(ICollection<IDeviceUserRecord> listUserRecord)
        {
            try
            {
                Trace.WriteLine("Saving user record on device started.");
                ICollection<IDeviceUserRecord> storeErrorList = new List<IDeviceUserRecord>();
                // The whole list goes out in a single Set request, so the device receives all
                // records in one packet.
                byte[] payload = DeviceUserRecord.SerializeUserRecordDeviceList(listUserRecord);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket
                                            (NetworkConnection.DeviceId,
                                             payload,
                                             UserPacketType,
                                             SetCommand);

                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = this.NetworkConnection.ReceiveData();
                // Records come back only when the reply carries a payload; an empty reply returns
                // the empty list created above.
                if (response.Payload != null && response.Payload.Length != 0)
                {
                    storeErrorList = DeviceUserRecord.DeserializeUserRecordCollection(response.Payload);
                }
                Trace.WriteLine("Command to save user record on device executed successfully");
                return storeErrorList;
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

        /// <summary>
        /// This API is used for verification of the user at the device.
        /// </summary>
        /// <param name="listUserRecord">List of user records on device</param>
        public IVerifyUserRecord UserRecordVerification(ICollection<IDeviceUserRecord> listUserRecord)
        {
            // Declared outside the try so it can be returned after it; both catch paths throw, so
            // it is always assigned when the return is reached.
            IVerifyUserRecord verifyUserRecord;
            try
            {
                byte[] data = DeviceUserRecord.SerializeUserRecordDeviceList(listUserRecord);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data, UserVerificationPacketType, GetCommand);
                this.NetworkConnection.SendData(dataPacket);
                // The request uses the same serialized list format as SaveUserRecordListOnDevice,
                // but with the verification packet type and the Get command; the reply payload is
                // parsed into the verification result.
                verifyUserRecord = VerifyUserRecord.DeSerializeVerifyUserRecord(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
            return verifyUserRecord;
        }

        /// <summary>
        /// This command is used for identifying the logged in user from the connected deice.
        /// </summary>        
        public string UserRecordIdentification()
        {
            IIdentifyUserRecord identifyUserRecord;
            try
            {
                // Identification takes no arguments, so the payload is empty; this is the only
                // request here that uses IdentifyCommand.
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0], UserIdentificationPacketType, IdentifyCommand);
                this.NetworkConnection.SendData(dataPacket);
                identifyUserRecord = IdentifyUserRecord.DeSerializeIdentifyUserRecord(NetworkConnection.ReceiveData().Payload);
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
            // Only UserRecordID of the parsed reply is handed back to the caller.
            return identifyUserRecord.UserRecordID;
        }

        /// <summary>
        /// Builds the same payload SaveUserRecordListOnDevice sends, without sending it, so callers
        /// can carry or store the bytes themselves.
        /// </summary>
        public byte[] SerializeDeviceUserList(ICollection<IDeviceUserRecord> obj)
        {
            byte[] payload = DeviceUserRecord.SerializeUserRecordDeviceList(obj);
            return payload;

        }

        /// <summary>
        /// Same as above, but for sync records, using that record type's own list serializer.
        /// </summary>
        public byte[] SerializeDeviceUserListForSync(ICollection<IDeviceUserRecordForSync> obj)
        {
            byte[] payload = DeviceUserRecordForSync.SerializeUserRecordDeviceList(obj);
            return payload;
        }

        /// <summary>
        /// Produces the same concatenated ID TLVs as DeleteUserList without sending them; an empty
        /// list gives an empty array.
        /// </summary>
        public byte[] SerializeDeviceUserListForSyncDelete(List<string> UserIds)
        {
            byte[] data = new byte[0];
            for (int i = 0; i < UserIds.Count; i++)
            {
                byte[] dataNew = TLVSerializer.WriteTLV(UserIds[i], UserRecordIdTag);
                data = Combine(data, dataNew);
            }
            return data;
        }
        /// <summary>
        /// Decodes a buffer in the format the record replies use; there is no try block, so parse
        /// errors here reach the caller unwrapped.
        /// </summary>
        public ICollection<IDeviceUserRecord> DeserializeDeviceUser(byte[] buffer)
        {
            return DeviceUserRecord.DeserializeUserRecordCollection(buffer);
        }

        /// <summary>
        /// Delete user records from device with the help of user group 
        /// </summary>
        /// <param name="userList">User objects with user group</param>
        public ICollection<IDeviceUserRecord> DeleteUserUsingUserGroupList(ICollection<IDeleteUserUsingUserGroup> userList)
        {
            try
            {
                Trace.WriteLine("Delete user from Device based on user group mapping called.");
                ICollection<IDeviceUserRecord> storeErrorList =  new List<IDeviceUserRecord>();
                // The whole group-mapping list is serialized into one payload and sent with the
                // group-delete packet type and the Delete command.
                byte[] payload = DeleteUserUsingUserGroup.SerializeDeleteUserUsingUserGroup(userList);
                IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, payload, UserGroupDeletePacketType,
                                                                    DeleteCommand);
                this.NetworkConnection.SendData(dataPacket);
                IDataPacket response = this.NetworkConnection.ReceiveData();
                if (response.Payload != null && response.Payload.Length != 0)
                {
                    // This reply is parsed with DeserializeStoreErrorCollection rather than the
                    // record-collection parser used elsewhere; an empty reply returns the empty
                    // list.
                    storeErrorList = DeviceUserRecord.DeserializeStoreErrorCollection(response.Payload);
                }
                Trace.WriteLine("Delete user from Device based on user group mapping executed successfully.");
                return storeErrorList;
            }
            catch (IXMSDKException ixmSDKException)
            {
                throw;
            }
            catch (Exception generalException)
            {
                throw new IXMSDKException(generalException.Message, generalException);
            }
        }

    }
}
