/*
 * Sends group commands to a device over one shared NetworkConnection and turns the replies into
 * results. Each public method builds a payload, either a TLV value or a serialized Group, wraps it
 * with DataPacket.PrepareDataPacket using the connection's DeviceId, sends it and then reads one
 * reply with ReceiveData. This relies on each request getting exactly one reply, in order, on that
 * connection. Results come from the reply's ErrorCode or Payload. An IXMSDKException passes
 * through unchanged, and any other exception is wrapped in one, so callers only need to catch that
 * type.
 */
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Define the Group manager
    /// </summary>
    public class GroupManager
    {
        #region Fields        

        /// <summary>
        /// Passed as the second argument to ReadSingleTLV when the group count is pulled out of the
        /// reply payload.
        /// </summary>
        private const int GroupIndex = 1;

        #endregion

        #region Constructors 

        /// <summary>
        /// ctro to inialize the network connection  
        /// </summary>
        /// <param name="networkConnection">NetworkConnection</param>
        public GroupManager(NetworkConnection networkConnection)
        {
            // The connection is not checked for null. A null connection fails on the first
            // command, inside its try block, and surfaces as an IXMSDKException.
            NetworkConnection = networkConnection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Network Connection
        /// </summary>
        public NetworkConnection NetworkConnection { get; set; }

        #endregion

        #region Public Methods
        /// <summary>
        /// This method will delete a group by group Id
        /// </summary>
        /// <param name="groupId">group id</param>
        /// <returns>success status</returns>
        public bool DeleteGroupById(int groupId)
        {
            try
            {
                Trace.WriteLine("Deleting Group for Id " + groupId);
                // The group id is encoded with TLVSerializer.WriteTLV with 2 as the second
                // argument, and that result is the whole payload.
                var dataload = TLVSerializer.WriteTLV(groupId, 2);
                var datapacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataload, DataPacket.COMMAND_TYPE.DELETE_GROUP_BY_GROUPID, DataPacket.DATA_TYPE.GROUP_DATA);
                // The next ReceiveData is taken as the reply to this request, so calls on one
                // connection must not interleave.
                NetworkConnection.SendData(datapacket);
                var response = NetworkConnection.ReceiveData();
                // Only ErrorCode 0 counts as success. Any other code returns false instead of
                // throwing.
                return response.ErrorCode == 0;
            }
            catch (IXMSDKException)
            {
                // SDK exceptions are rethrown as they are, so they are not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, and its message is
                // reused.
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// This method will retrieve the count of groups stored in a device.
        /// </summary>
        /// <returns>count</returns>
        public int RetrieveGroupCount()
        {
            try
            {
                Trace.WriteLine("Entered in Retrieve Group Count");
                // The count request carries an empty payload.
                var datapacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, DataPacket.COMMAND_TYPE.RETRIEVE_GROUP_COUNT, DataPacket.DATA_TYPE.RETRIEVE_RESPONSE);
                NetworkConnection.SendData(datapacket);
                var response = NetworkConnection.ReceiveData();
                // BitConverter reads the first four bytes in machine byte order. On a
                // little-endian machine, bytes 05 00 00 00 give 5. A value above int.MaxValue
                // turns negative after the cast. Fewer than four bytes throws, and that surfaces
                // as an IXMSDKException.
                var total = (int)BitConverter.ToUInt32(TLVSerializer.ReadSingleTLV(response.Payload, GroupIndex), 0);
                Trace.WriteLine("The total group count is : ", total.ToString());
                return total;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
        /// This method will delete all groups stored in a device.
        /// </summary>
        /// <returns>success status</returns>
        public bool DeleteAllGroups()
        {
            try
            {
                byte[] dataload = null;
                using (var ms = new System.IO.MemoryStream())
                {
                    using (var writer = new System.IO.BinaryWriter(ms))
                    {
                        // Writes one TLV entry with the arguments 1 and 1 into the stream. It is
                        // the whole delete-all payload.
                        TLVSerializer.WriteTLV(writer, 1, 1);
                    }

                    // ToArray is called after the writer's using block ends, so everything the
                    // writer buffered is already in the stream.
                    dataload = ms.ToArray();
                }

                Trace.WriteLine("Entered in Delete all groups");
                var datapacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataload, DataPacket.COMMAND_TYPE.DELETE_ALL_GROUPS, DataPacket.DATA_TYPE.RETRIEVE_RESPONSE);
                NetworkConnection.SendData(datapacket);
                // The reply is read so it is taken off the connection. The value returned below
                // does not depend on the reply's content or error code.
                var response = NetworkConnection.ReceiveData();
                var resultData = response.Payload;
                return true;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
        /// This method will Create a group.
        /// </summary>
        /// <param name="group">group</param>
        /// <returns>success status</returns>
        public bool CreateGroup(IGroup group)
        {
            try
            {
                // GroupId is read before any other step, so a null group fails here and is wrapped
                // as an IXMSDKException.
                Trace.WriteLine("Create Group for Id " + group.GroupId);
                // Group.SerializeGroup turns the whole group into the payload sent to the device.
                var dataload = Group.SerializeGroup(group);
                var datapacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataload, DataPacket.COMMAND_TYPE.DELETE_GROUP_BY_GROUPID, DataPacket.DATA_TYPE.GROUP_EDIT_DATA);
                NetworkConnection.SendData(datapacket);
                var response = NetworkConnection.ReceiveData();
                return response.ErrorCode == 0;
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
        /// This method will retrieve the groups within an index range.
        /// </summary>
        /// <param name="startIndex">start index</param>
        /// <param name="endIndex">end index</param>
        /// <returns>collection of group objects</returns>
        public ICollection<IGroup> RetrieveGroupsByIndex(int startIndex, int endIndex)
        {
            try
            {
                Trace.WriteLine($"Entered in Retrieve groups by index. Start index is: {startIndex.ToString()} end index is: {endIndex.ToString()}");
                // This Group object only carries the start and end index into SerializeGroupFetch.
                // No other member of it is set.
                var group = new Group() { StartIndex = startIndex, EndIndex = endIndex };
                var dataload = Group.SerializeGroupFetch(group);
                var datapacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataload, DataPacket.COMMAND_TYPE.DELETE_GROUP_BY_GROUPID, DataPacket.DATA_TYPE.RETRIEVE_RESPONSE);
                NetworkConnection.SendData(datapacket);
                var response = NetworkConnection.ReceiveData();

                // DeserializeGroupCollection builds the returned collection from the reply
                // payload.
                return Group.DeserializeGroupCollection(response.Payload);
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new IXMSDKException(exception.Message, exception);
            }
        }

        /// <summary>
        /// This method will delete a group by group Id
        /// </summary>
        /// <param name="groupId">group id</param>
        /// <returns>success status</returns>
        public bool DeleteDeviceGroupById(int groupId)
        {
            try
            {
                Trace.WriteLine("Deleting Group for Id " + groupId);
                // The payload is encoded the same way as in DeleteGroupById. Only the command type
                // differs.
                var dataload = TLVSerializer.WriteTLV(groupId, 2);
                var datapacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataload, DataPacket.COMMAND_TYPE.DELETE_DEVICE_GROUP_BY_GROUPID, DataPacket.DATA_TYPE.GROUP_DATA);
                NetworkConnection.SendData(datapacket);
                var response = NetworkConnection.ReceiveData();
                // As with the other delete, a nonzero ErrorCode returns false and does not throw.
                return response.ErrorCode == 0;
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
    }
}
