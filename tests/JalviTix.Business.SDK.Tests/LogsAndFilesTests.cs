using System;
using System.Linq;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Data;
using Reader;
using Xunit;

namespace JalviTix.Business.SDK.Tests
{
    /// <summary>Transaction logs and files.</summary>
    public class LogsAndFilesTests : ReaderTest
    {
        void AddLogs(int n)
        {
            for (int i = 1; i <= n; i++)
                Reader.Logs.Add(new ReaderLog { Id = i, When = new DateTime(2024, 3, i, 8, i, 30), Event = (uint)i, UserId = "U" + i, UserName = "User " + i });
        }

        [Fact]
        public void TransactionLogsMarkedRead()
        {
            AddLogs(3);
            var m = new TransactionLogManager(Connection);
            m.MarkReadTransactionLog(new[] { 2 });
            Assert.Equal((3, 2, 1), (m.GetAllTransactionLogCount(), m.GetAllUnreadTransactionLogCount(), m.GetAllReadTransactionLogCount()));
            Assert.Equal(new[] { 1, 3 }, m.GetAllUnreadTransactionLog(1, 2).Select(l => l.DeviceTranLogId));
        }

        [Fact]
        public void TransactionLogPage()
        {
            AddLogs(5);
            var page = new TransactionLogManager(Connection).GetAllTransactionLog(2, 3).ToList();
            Assert.Equal(new[] { 2, 3 }, page.Select(l => l.DeviceTranLogId));
            Assert.Equal((new DateTime(2024, 3, 3), "08:03:30", (uint)3, "U3", "User 3"),
                (page[1].Date, page[1].Time, (uint)page[1].Event, page[1].UserId, page[1].UserName));
        }

        [Fact]
        public void TransactionLogPageSkipsOtherListTags()
        {
            // A page whose reply carries a count record (a defined list tag) before the log.
            var log = new byte[] { 1, 6, 7, 4, 9, 0, 0, 0 };
            var logs = TransactionLog.DeserializeCollection(new byte[] { 6, 4, 1, 0, 0, 0 }.Concat(log).ToArray());
            Assert.Equal(9, logs.Single().DeviceTranLogId);
        }

        [Fact]
        public void File()
        {
            var m = new IxmFileManager(Connection);
            var file = new IxmFile { FileType = IxmFileType.Audio, FileName = "chime.wav", FileData = new byte[] { 82, 73, 70, 70, 1, 2, 3 }, FileSize = 7 };
            m.StoreFile(file);
            Assert.Equal(file.FileData, m.RetrieveFile(new IxmFile { FileType = IxmFileType.Audio, FileName = "chime.wav" }).FileData);
        }

        [Fact]
        public void FileInSeveralChunks()
        {
            var data = Enumerable.Range(0, 2 * 1024 * 1024 + 100).Select(i => (byte)(i * 7)).ToArray();
            var m = new IxmFileManager(Connection);
            m.StoreFile(new IxmFile { FileType = IxmFileType.Image, FileName = "wall.png", FileData = data, FileSize = (uint)data.Length });
            Assert.Equal(data, m.RetrieveFile(new IxmFile { FileType = IxmFileType.Image, FileName = "wall.png" }).FileData);
        }
    }
}
