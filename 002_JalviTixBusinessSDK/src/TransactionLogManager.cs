/*
 * Queries and maintains the device's transaction log over a shared NetworkConnection. Count
 * methods send a request, usually empty, and read a 32-bit count from the reply's TotalRecordTag
 * record. Record methods send counter or date ranges encoded by TransactionLogArgs and decode the
 * reply with TransactionLog.DeserializeCollection. MarkReadTransactionLog sends record counters so
 * later read and unread queries can tell records apart, and DeleteAllTransactionLogs clears the
 * log. Every request uses the fixed operation value in TransactionLogOperation and waits for one
 * reply.
 */
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Remoting;

namespace JalviTix.Business.SDK
{
    public class TransactionLogManager
    {
        /// <summary>
        /// Sent as the operation field of every transaction-log request instead of an OperationType
        /// member; the command code alone selects the action.
        /// </summary>
        const uint TransactionLogOperation = 2;

        public TransactionLogManager(NetworkConnection networkConnection)
        {
            NetworkConnection = networkConnection;
        }
        public NetworkConnection NetworkConnection { get; set; }

        #region Device Com Operations

        public int GetAllTransactionLogCount()
        {
            try
            {
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)TransactionLogCommandCode.GetAllRecordCount, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                var response = NetworkConnection.ReceiveData();
                // Extracts the TotalRecordTag value and reads its first four bytes as an Int32 in
                // machine byte order. A missing tag or a value shorter than four bytes throws, and
                // the catch wraps it.
                return BitConverter.ToInt32(TLVSerializer.ReadSingleTLV(response.Payload, TlvTransactionLog.TotalRecordTag), 0);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }
        public int GetAllUnreadTransactionLogCount()
        {
            try
            {
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)TransactionLogCommandCode.GetUnReadRecordCount, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                var response = NetworkConnection.ReceiveData();
                // Same decoding as the total count; only the command code differs, so all four
                // count queries share one reply layout.
                return BitConverter.ToInt32(TLVSerializer.ReadSingleTLV(response.Payload, TlvTransactionLog.TotalRecordTag), 0);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }
        public int GetAllReadTransactionLogCount()
        {
            try
            {
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)TransactionLogCommandCode.GetReadRecordCount, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                var response = NetworkConnection.ReceiveData();
                return BitConverter.ToInt32(TLVSerializer.ReadSingleTLV(response.Payload, TlvTransactionLog.TotalRecordTag), 0);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }
        public int GetAllDateWiseTransactionLogCount(DateTime startDate, DateTime endDate)
        {
            try
            {
                // Only the two dates are encoded, without counters, so the device counts every
                // record in that range.
                var dataArgsSerialized = TransactionLogArgs.SerializeOnlyDates(startDate, endDate);
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataArgsSerialized, (ushort)TransactionLogCommandCode.GetDateTimeWiseRecordCount, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                var response = NetworkConnection.ReceiveData();
                return BitConverter.ToInt32(TLVSerializer.ReadSingleTLV(response.Payload, TlvTransactionLog.TotalRecordTag), 0);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }

        #endregion Device Com Operations

        #region Data structure Operations

        public ICollection<Commands.ITransactionLog> GetAllTransactionLog(int startCounter, int endCounter)
        {
            try
            {
                // startCounter and endCounter are encoded as given. No check is made here that
                // start does not exceed end or that either is in range.
                var dataArgsSerialized = TransactionLogArgs.SerializeOnlyCounters(startCounter, endCounter);
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataArgsSerialized, (ushort)TransactionLogCommandCode.GetAllRecords, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                var response = NetworkConnection.ReceiveData();
                // The whole reply payload is decoded into a collection. How an empty payload is
                // handled depends on DeserializeCollection.
                return TransactionLog.DeserializeCollection(response.Payload);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }
        public ICollection<Commands.ITransactionLog> GetAllUnreadTransactionLog(int startCounter, int endCounter)
        {
            try
            {
                var dataArgsSerialized = TransactionLogArgs.SerializeOnlyCounters(startCounter, endCounter);
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataArgsSerialized, (ushort)TransactionLogCommandCode.GetUnReadRecords, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                var response = NetworkConnection.ReceiveData();
                return TransactionLog.DeserializeCollection(response.Payload);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }

        public ICollection<Commands.ITransactionLog> GetAllReadTransactionLog(int startCounter, int endCounter)
        {
            try
            {
                // Read records use the same counter encoding as the unread and all-records
                // queries, selected by GetReadRecords.
                var dataArgsSerialized = TransactionLogArgs.SerializeOnlyCounters(startCounter, endCounter);
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataArgsSerialized, (ushort)TransactionLogCommandCode.GetReadRecords, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                var response = NetworkConnection.ReceiveData();
                return TransactionLog.DeserializeCollection(response.Payload);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }
        public ICollection<Commands.ITransactionLog> GetDateWiseTransactionLog(Commands.ITransactionLogArgs args)
        {
            try
            {
                // Here the caller's args supply both the counters and the dates, encoded together
                // by TransactionLogArgs.
                var dataArgsSerialized = TransactionLogArgs.SerializeCountersWithDates(args);
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, dataArgsSerialized, (ushort)TransactionLogCommandCode.GetDateTimeWiseRecords, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                var response = NetworkConnection.ReceiveData();
                return TransactionLog.DeserializeCollection(response.Payload);
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }

        public void MarkReadTransactionLog(ICollection<int> args)
        {
            try
            {
                // Each counter becomes its own RecordCounter TLV record in iteration order. An
                // empty collection sends an empty payload, and duplicates are sent as given.
                MemoryStream objMemoryStream = new MemoryStream();
                BinaryWriter objBinarywriter = new BinaryWriter(objMemoryStream);
                foreach (var i in args)
                {
                    TLVSerializer.WriteTLV(objBinarywriter, TlvTransactionLog.RecordCounter, i);
                }

                // The payload is copied out with ToArray before the stream and writer are closed.
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, objMemoryStream.ToArray(), (ushort)TransactionLogCommandCode.MarkReadRecords, TransactionLogOperation);
                objMemoryStream.Close();
                objMemoryStream.Dispose();
                objBinarywriter.Close();
                NetworkConnection.SendData(dataArgs);
                // The reply is received but not examined, so success is only the absence of an
                // exception.
                var response = NetworkConnection.ReceiveData();
            }

            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {

                throw new IXMSDKException(e.Message, e);
            }
        }

        public bool DeleteAllTransactionLogs()
        {
            try
            {
                var dataArgs = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[] { }, (ushort)TransactionLogCommandCode.DeleteAllRecords, TransactionLogOperation);
                NetworkConnection.SendData(dataArgs);
                // True when the device answers with an empty payload. Any returned bytes are
                // reported as false.
                return NetworkConnection.ReceiveData().Payload.Length == 0;
            }
            catch (IXMSDKException)
            {

                throw;
            }
            catch (Exception e)
            {
                throw new IXMSDKException(e.Message, e);
            }
        }

        #endregion Data structure Operations
    }
}
