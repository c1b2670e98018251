/*
 * Carries the range filter for fetching transaction logs, by counters, by dates or by both, and
 * turns it into tag-length-value bytes with TLVSerializer. Each static serializer opens its own
 * MemoryStream and BinaryWriter, writes only the tags its form needs, and returns the buffer once
 * the writer is disposed.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Instances only hold the four range values; SerializeCountersWithDates reads them through the
    /// interface.
    /// </summary>
    internal class TransactionLogArgs : ITransactionLogArgs
    {

     
        /// <summary>
        /// Gets or sets the start counter.
        /// </summary>
        /// <value>
        /// The start counter.
        /// </value>
        public int StartCounter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the end counter.
        /// </summary>
        /// <value>
        /// The end counter.
        /// </value>
        public int EndCounter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        public DateTime StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        public DateTime EndDate
        {
            get;
            set;
        }


        #region Serialization and Desirialization

 
        /// <summary>
        /// Writes four entries in this order: start counter, end counter, start date, end date.
        /// Each is written even when left at its default, such as a zero counter or
        /// DateTime.MinValue.
        /// </summary>
        public static byte[] SerializeCountersWithDates(ITransactionLogArgs obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogArgsPropertyTag.StartCounter, obj.StartCounter);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogArgsPropertyTag.EndCounter, obj.EndCounter);
                    TLVSerializer.WriteTLV<DateTime>(writer, (byte)TransactionLogArgsPropertyTag.StartDate, obj.StartDate);
                    TLVSerializer.WriteTLV<DateTime>(writer, (byte)TransactionLogArgsPropertyTag.EndDate, obj.EndDate);
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Dates-only form: the buffer has no counter tags at all rather than zeroed counters, so
        /// which tags are present is what sets it apart from the combined form.
        /// </summary>
        public static byte[] SerializeOnlyDates(DateTime startDate, DateTime endDate)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<DateTime>(writer, (byte)TransactionLogArgsPropertyTag.StartDate, startDate);
                    TLVSerializer.WriteTLV<DateTime>(writer, (byte)TransactionLogArgsPropertyTag.EndDate, endDate);
                }
                return memoryStream.ToArray();
            }
        }
        /// <summary>
        /// Counters-only form, using the same tag values as the combined form but with no date
        /// entries. The counters are sent as given, with no check that start is not above end.
        /// </summary>
        public static byte[] SerializeOnlyCounters(int startCounter, int endCounter)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memoryStream))
                {
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogArgsPropertyTag.StartCounter, startCounter);
                    TLVSerializer.WriteTLV<int>(writer, (byte)TransactionLogArgsPropertyTag.EndCounter, endCounter);
                }
                return memoryStream.ToArray();
            }
        }

        #endregion

    }
}
