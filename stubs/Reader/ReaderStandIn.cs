// Stands in for the access-control reader device: it answers the SDK's TLV-over-TCP packets on
// 127.0.0.1, keeps what the SDK stores and hands it back. It is not the device's firmware.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Reader
{
    /// <summary>One transaction log held by the stand-in, as read from the --logs file.</summary>
    public class ReaderLog
    {
        public int Id;
        public DateTime When;
        public uint Event;
        public string UserId = "";
        public string UserName = "";
        public bool Read;
    }

    /// <summary>The reader stand-in. Set its settings, then Start(port); Stop() ends it.</summary>
    public class ReaderStandIn
    {
        const uint Sync = 0xAABBCCDD, SecureSync = 0xAABBCCEE;
        const int CrcError = 32, FileIdError = -4014, FileNameError = -4017, SensorTimeout = -3003, CardNotFound = -10001;
        const int FileChunk = 1024 * 1024;
        const byte LogCountTag = 6;

        // Settings: what the device reports about itself and what a person presents at it.
        public uint DeviceId = 1;
        public string SerialNumber = "RDR0000001";
        public int ProductCode = 1;
        public string Firmware = "1.0.0";
        public string ModelName = "Reader";
        public string Mac = "00:00:00:00:00:01";
        public byte[] Finger, Face, Card;
        public List<ReaderLog> Logs = new List<ReaderLog>();
        /// <summary>The device's own debug log, handed back for any file of type DeviceDebugLog (4) asked for.</summary>
        public byte[] DebugLog;
        /// <summary>How often the device was told to reboot gracefully (0x83).</summary>
        public int Reboots;
        public int Port { get; private set; }

        readonly Dictionary<uint, List<byte[]>> kept = new Dictionary<uint, List<byte[]>>();
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        readonly Dictionary<uint, string> sessions = new Dictionary<uint, string>();
        readonly object gate = new object();
        uint lastSession;
        TcpListener listener;

        /// <summary>A reader starts in its factory state.</summary>
        public ReaderStandIn() => FactoryState();

        // What a reader holds from the factory, by command code, each the TLV record the SDK reads back. A factory
        // reset (0xD3) or restore (0x7A), or a setting's own restore, brings these back; a store replaces them.
        static readonly Dictionary<uint, byte[]> Factory = new Dictionary<uint, byte[]>
        {
            [0x95] = Concat(Int(1, 30), Byte(5, 0)),                                    // display: timeout 30 s, menu not locked
            [0x80] = Concat(Int(1, 1), Int(3, 30)),                                     // security mode: password only, 30 s
            [0xA8] = Concat(Int(1, 2), Byte(2, 1), Byte(3, 0), Byte(4, 1), Byte(5, 0), Int(6, 1), Int(7, 5), Byte(8, 0), Byte(9, 1),
                Int(10, 0), Byte(11, 1), Byte(12, 0), Byte(13, 0), Int(14, 0), Byte(15, 0), Byte(17, 0), Int(18, 0), Int(19, 5),
                Int(20, 3), Byte(21, 0)),                                               // camera: flash auto, face detection on, volume 5
            [0x130] = Concat(Int(4, 2), Int(5, 1), Int(8, 2), Int(9, 10)),              // proximity sensor: on, identifies, medium
            [0x12F] = Int(1, 0),                                                        // live finger scanner off
            [0x132] = Concat(Byte(1, 0), Int(2, 0), Int(3, 1), Int(4, 0), Byte(5, 0), Int(8, 10), Int(9, 1), Int(10, 1), Int(11, 1),
                Int(12, 0), Byte(13, 0), Byte(14, 0), Byte(15, 0), Int(16, 1), Int(17, 1), Int(18, 1), Int(20, 1)), // biometrics only, identify, 10 s
            [0xDF] = Concat(Byte(1, 0), Byte(2, 0), Byte(6, 0), Int(3, 0), Int(4, 30)), // QR codes off
            [0x2BD] = Concat(Byte(2, 0), Byte(3, 1), Tlv.Make(4, "Standard 26 bits"), Byte(5, 0)), // Wiegand format 1: standard 26 bits
            [0xA5] = Concat(Int(32, 1), Byte(33, 0), Byte(34, 0), Tlv.Make(31, Concat(Byte(3, 1), Byte(9, 1), Int(29, 0), Byte(1, 0)))), // Wiegand input: format 1
            [0x7C] = Concat(Byte(10, 1), Byte(11, 1), Byte(12, 0), Byte(13, 1), Byte(14, 1), Byte(15, 1), Byte(16, 1), Byte(17, 1),
                Byte(18, 1), Int(26, 0)),                                               // Wiegand output: on, sends the user id
            [0xC3] = Concat(Byte(1, 0), Byte(2, 0), Int(3, 0), Byte(12, 0), Byte(13, 0), Byte(15, 0), Byte(16, 0), Int(17, 30), Byte(19, 0),
                OsdpEvent(1, 2, 0, 200, 500), OsdpEvent(2, 1, 0, 200, 200), OsdpEvent(3, 3, 0, 200, 200), OsdpEvent(4, 4, 0, 200, 200)), // OSDP off
            [0x66] = Concat(Int(1, 0), Int(2, 3), Int(3, 0), Int(4, 0)),                // serial: RS232, 9600, no parity, one stop bit
            [0x67] = Int(1, 0),                                                         // USB aux off
        };

        static byte[] Int(byte tag, int value) => Tlv.Make(tag, BitConverter.GetBytes(value));

        static byte[] Byte(byte tag, int value) => Tlv.Make(tag, new[] { (byte)value });

        // An OSDP event's LED rule: event, on and off colours, on and off times (ms).
        static byte[] OsdpEvent(int e, int on, int off, int onTime, int offTime) =>
            Tlv.Make(5, Concat(Int(6, e), Int(8, on), Int(9, off), Int(10, onTime), Int(11, offTime), Int(14, 0)));

        void FactoryState()
        {
            foreach (var tag in Factory.Keys) Restore(tag);
        }

        void Restore(uint tag)
        {
            if (Factory.TryGetValue(tag, out var record)) kept[tag] = new List<byte[]> { record };
            else kept.Remove(tag);
        }

        /// <summary>Listens on 127.0.0.1:port (0 picks a free port, see Port) and serves each connection on its own thread.</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                try { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener?.Stop();

        void Serve(TcpClient client)
        {
            using (client)
            using (var s = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        var head = ReadFull(s, 24);
                        if (head == null) return;
                        uint sync = BitConverter.ToUInt32(head, 0);
                        if (sync != Sync && sync != SecureSync) return;
                        int len = BitConverter.ToInt32(head, 20);
                        var payload = ReadFull(s, len);
                        var crc = ReadFull(s, 4);
                        if (payload == null || crc == null) return;
                        uint op = BitConverter.ToUInt32(head, 8), tag = BitConverter.ToUInt32(head, 16);
                        int error = 0;
                        byte[] reply = new byte[0];
                        if (Crc32(head.Skip(4).Concat(payload).ToArray()) != BitConverter.ToUInt32(crc, 0)) error = CrcError;
                        else lock (gate) error = Handle(tag, op, payload, out reply);
                        var w = new MemoryStream();
                        var bw = new BinaryWriter(w);
                        bw.Write(Sync); bw.Write(BitConverter.ToUInt32(head, 4)); bw.Write(op); bw.Write(BitConverter.ToUInt32(head, 12));
                        bw.Write(error); bw.Write(tag); bw.Write(reply.Length); bw.Write(reply);
                        bw.Write(Crc32(w.ToArray().Skip(4).ToArray()));
                        var packet = w.ToArray();
                        s.Write(packet, 0, packet.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        static byte[] ReadFull(Stream s, int n)
        {
            var b = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = s.Read(b, got, n - got)) <= 0) return null;
            return b;
        }

        /// <summary>Answers one request: returns the ErrorCode and sets the reply payload.</summary>
        int Handle(uint tag, uint op, byte[] payload, out byte[] reply)
        {
            reply = new byte[0];
            uint high = op >> 16;
            bool list = (op & 0xFFFF) == 2;
            var req = Parse(payload) ?? new List<Tlv>();
            switch (tag)
            {
                case 0xC9: reply = DeviceInfo(); return 0;
                case 0x78: return File(high, req, ref reply);
                case 8: reply = Int(26, Get(7).Count); return 0;
                case 0x83: Reboots++; return 0;
                case 0xD3: kept.Clear(); files.Clear(); Logs.Clear(); FactoryState(); return 0; // factory reset: all data gone
                case 0x7A: FactoryState(); return 0; // factory defaults: settings only
                case 0x0B: reply = Int(1, Get(0x0A).Count); return 0; // group count
                case 0xCA: reply = Concat(Int(1, 0), Tlv.Make(2, SerialNumber)); return 0; // device status: no flag raised
                case 0x38F: reply = Int(18, Get(0x38E).Count); return 0; // revoked smart cards
                case 0x39D: reply = Tlv.Make(1, (Card ?? new byte[0]).Concat(new byte[8]).Take(8).ToArray()); return 0; // QR code read: the card presented, else 0
                case 0x01: case 0x12: return Enroll(req, ref reply);
                case 0x03: case 0x04: return Verify(tag, req, ref reply);
                case 0x0A: reply = Groups(high, req, payload); return 0;
                case 0x7E when high == 2 && !kept.ContainsKey(tag):
                    // A reader whose clock was never set reports its own time: date (tag 1) and time (tag 2).
                    reply = Concat(Tlv.Make(1, DateBytes(DateTime.Now)), Tlv.Make(2, TimeBytes(DateTime.Now))); return 0;
                case 0x2BD when high == 1:
                    // A Wiegand format is kept by its Id (tag 3), replacing one with the same Id; 0x2BE lists them all, each under tag 1.
                    var formatId = req.FirstOrDefault(t => t.Tag == 3)?.Value ?? new byte[0];
                    Get(0x2BD).RemoveAll(f => (Parse(f) ?? new List<Tlv>()).Any(t => t.Tag == 3 && t.Value.SequenceEqual(formatId)));
                    Get(0x2BD).Add(payload); return 0;
                case 0x2BE: reply = Get(0x2BD).SelectMany(f => Tlv.Make(1, f)).ToArray(); return 0;
                case 0x2BF: case 0x3A0:
                    if (Card == null) return CardNotFound;
                    reply = Tlv.Make(2, Card); return 0;
            }
            if (tag >= 0x191 && tag <= 0x19D) { reply = TransactionLogs(tag, req, payload); return 0; }
            switch (high)
            {
                case 1:
                    if (!list || req.Count == 0) { kept[tag] = new List<byte[]> { payload }; break; }
                    var records = Get(tag);
                    foreach (var t in req)
                    {
                        int at = records.FindIndex(r => Key(r) == Key(t.Raw));
                        if (at < 0) records.Add(t.Raw); else records[at] = t.Raw;
                    }
                    break;
                case 2:
                    var all = Get(tag);
                    var from = req.FirstOrDefault(t => t.Tag == 27); var to = req.FirstOrDefault(t => t.Tag == 28);
                    IEnumerable<byte[]> found = all;
                    if (list && from != null && to != null)
                        found = all.Skip(from.Int).Take(to.Int - from.Int + 1);
                    else if (list && req.Count > 0)
                        found = all.Where(r => req.Any(t => Contains(r, t)));
                    reply = found.SelectMany(r => r).ToArray();
                    break;
                case 3:
                    if (list && req.Count > 0) Get(tag).RemoveAll(r => req.Any(t => Contains(r, t)));
                    else Restore(tag);
                    break;
            }
            return 0;
        }

        List<byte[]> Get(uint tag)
        {
            if (!kept.TryGetValue(tag, out var l)) kept[tag] = l = new List<byte[]>();
            return l;
        }

        // A list record is known by its tag and, when its value is itself a TLV stream, by the first inner TLV (the record id).
        static string Key(byte[] raw)
        {
            var t = Parse(raw)[0];
            var inner = Parse(t.Value);
            return t.Tag + ":" + (inner != null && inner.Count > 0 && inner[0].Value.Length > 0 ? Convert.ToBase64String(inner[0].Raw) : "");
        }

        // A record matches a selector when the record, or one of its inner TLVs, carries the same tag and value.
        static bool Contains(byte[] raw, Tlv sel)
        {
            var t = Parse(raw)[0];
            var inner = Parse(t.Value) ?? new List<Tlv>();
            return new[] { t }.Concat(inner).Any(i => i.Tag == sel.Tag && i.Value.SequenceEqual(sel.Value));
        }

        byte[] DeviceInfo()
        {
            var ip = IPAddress.Loopback.GetAddressBytes();
            return Concat(Tlv.Make(1, BitConverter.GetBytes(DeviceId)), Tlv.Make(2, ModelName), Tlv.Make(3, SerialNumber),
                Tlv.Make(4, Firmware), Tlv.Make(7, BitConverter.GetBytes((uint)Port)),
                Tlv.Make(9, BitConverter.GetBytes((uint)(ip[0] << 24 | ip[1] << 16 | ip[2] << 8 | ip[3]))),
                Tlv.Make(13, Mac), Tlv.Make(20, BitConverter.GetBytes(ProductCode)));
        }

        // File info store (4), chunk store (1), info retrieve (5), chunk retrieve (2) and delete (3), as IxmFileManager sends them.
        int File(uint high, List<Tlv> req, ref byte[] reply)
        {
            var type = req.FirstOrDefault(t => t.Tag == 4); var nameTlv = req.FirstOrDefault(t => t.Tag == 5);
            string name = type == null || nameTlv == null ? null : Convert.ToBase64String(type.Value) + "/" + Encoding.UTF8.GetString(nameTlv.Value);
            var sid = req.FirstOrDefault(t => t.Tag == 1); var packet = req.FirstOrDefault(t => t.Tag == 3);
            string open = sid != null && sessions.TryGetValue((uint)sid.Int, out var n) ? n : null;
            switch (high)
            {
                case 4:
                    if (name == null) return FileNameError;
                    sessions[++lastSession] = name;
                    files[name] = new byte[0];
                    reply = Tlv.Make(1, BitConverter.GetBytes(lastSession));
                    return 0;
                case 1:
                    if (open == null) return FileIdError;
                    var data = req.FirstOrDefault(t => t.Tag == 8)?.Value ?? new byte[0];
                    files[open] = files[open].Concat(data).ToArray();
                    return 0;
                case 5:
                    if (name != null && type.Int == 4 && DebugLog != null) files[name] = DebugLog;
                    if (name == null || !files.TryGetValue(name, out var file)) return FileNameError;
                    sessions[++lastSession] = name;
                    reply = Concat(Tlv.Make(1, BitConverter.GetBytes(lastSession)), Tlv.Make(2, BitConverter.GetBytes((uint)FileChunk)),
                        Tlv.Make(6, BitConverter.GetBytes((uint)file.Length)), Tlv.Make(7, BitConverter.GetBytes((uint)((file.Length + FileChunk - 1) / FileChunk))));
                    return 0;
                case 2:
                    if (open == null || packet == null || !files.ContainsKey(open)) return FileIdError;
                    var chunk = files[open].Skip((packet.Int - 1) * FileChunk).Take(FileChunk).ToArray();
                    reply = Concat(sid.Raw, packet.Raw, Tlv.Make(8, chunk));
                    return 0;
                case 3:
                    if (name != null) files.Remove(name);
                    return 0;
            }
            return 0;
        }

        // Enrollment: the device waits for the person; the captured template is the --finger or --face file (type 3 = face).
        int Enroll(List<Tlv> req, ref byte[] reply)
        {
            var type = req.FirstOrDefault(t => t.Tag == 8);
            var bio = type != null && type.Value.Length > 0 && type.Value[0] == 3 ? Face : Finger;
            if (bio == null) return SensorTimeout;
            reply = Concat(req.Where(t => t.Tag == 1 || t.Tag == 8 || t.Tag == 9).SelectMany(t => t.Raw).ToArray(),
                Tlv.Make(2, BitConverter.GetBytes(bio.Length)), Tlv.Make(3, bio));
            return 0;
        }

        // Groups (0x0A): a store carries one group's fields (GroupId 2, GroupName 3) and is kept as one group; a delete
        // names the GroupId; a retrieve gives the range StartIndex (4) to EndIndex (5), 0-based, each group under tag 1.
        byte[] Groups(uint high, List<Tlv> req, byte[] payload)
        {
            var groups = Get(0x0A);
            var id = req.FirstOrDefault(t => t.Tag == 2);
            if (high == 1 || high == 3) groups.RemoveAll(g => id != null && Parse(g).Any(t => t.Tag == 2 && t.Value.SequenceEqual(id.Value)));
            if (high == 1) groups.Add(payload);
            if (high != 2) return new byte[0];
            int from = req.FirstOrDefault(t => t.Tag == 4)?.Int ?? 0, to = req.FirstOrDefault(t => t.Tag == 5)?.Int ?? groups.Count - 1;
            return groups.Skip(from).Take(to - from + 1).SelectMany(g => Tlv.Make(1, g)).ToArray();
        }

        // Verification: the device captures the live finger (--finger) and matches it with the template presented (0x04,
        // template data tag 3) or with the user records (tag 7) that carry the user id (0x03, tag 1). Result 0 is a match.
        int Verify(uint tag, List<Tlv> req, ref byte[] reply)
        {
            if (Finger == null) return SensorTimeout;
            var template = req.FirstOrDefault(t => t.Tag == 3); var id = req.FirstOrDefault(t => t.Tag == 1);
            bool match = tag == 4 ? template != null && template.Value.SequenceEqual(Finger)
                : id != null && Get(7).Any(r => Holds(r, id.Value) && Holds(r, Finger));
            reply = Concat(Tlv.Make(1, BitConverter.GetBytes(match ? 0 : 1)), Tlv.Make(2, BitConverter.GetBytes(match ? 100 : 0)));
            return 0;
        }

        static bool Holds(byte[] data, byte[] part) => part.Length > 0 && data.Length >= part.Length &&
            Enumerable.Range(0, data.Length - part.Length + 1).Any(i => data.Skip(i).Take(part.Length).SequenceEqual(part));

        // Counts 0x195-0x198, pages 0x191-0x194 (1-based counters), mark read 0x199, delete all 0x19D.
        byte[] TransactionLogs(uint tag, List<Tlv> req, byte[] payload)
        {
            if (tag == 0x199) { foreach (var t in req) Logs.Where(l => l.Id == t.Int).ToList().ForEach(l => l.Read = true); return new byte[0]; }
            if (tag == 0x19D) { Logs.Clear(); return new byte[0]; }
            uint kind = (tag - 0x191) % 4;
            var from = req.FirstOrDefault(t => t.Tag == 4); var to = req.FirstOrDefault(t => t.Tag == 5);
            var sel = Logs.Where(l => kind == 0 || (kind == 1 && !l.Read) || (kind == 2 && l.Read) ||
                (kind == 3 && from != null && to != null && l.When.Date >= ToDate(from.Value) && l.When.Date <= ToDate(to.Value))).ToList();
            if (tag >= 0x195) return Tlv.Make(LogCountTag, BitConverter.GetBytes(sel.Count));
            var start = req.FirstOrDefault(t => t.Tag == 2); var end = req.FirstOrDefault(t => t.Tag == 3);
            int first = Math.Max(1, start?.Int ?? 1), last = end?.Int ?? sel.Count;
            return sel.Skip(first - 1).Take(Math.Max(0, last - first + 1)).SelectMany(l => Tlv.Make(1, Concat(
                Tlv.Make(7, BitConverter.GetBytes(l.Id)),
                Tlv.Make(8, DateBytes(l.When)), Tlv.Make(9, TimeBytes(l.When)),
                Tlv.Make(10, BitConverter.GetBytes(l.Event)), Tlv.Make(12, l.UserId), Tlv.Make(13, l.UserName)))).ToArray();
        }

        static byte[] DateBytes(DateTime d) => new[] { (byte)d.Day, (byte)d.Month }.Concat(BitConverter.GetBytes((ushort)d.Year)).ToArray();

        static byte[] TimeBytes(DateTime d) => new byte[] { (byte)d.Second, (byte)d.Minute, (byte)d.Hour, 0 };

        static DateTime ToDate(byte[] v) => new DateTime(BitConverter.ToUInt16(v, 2), v[1], v[0]);

        static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        /// <summary>Reflected CRC-32 (poly 0xEDB88320, init and final xor 0xFFFFFFFF), as the packets carry it.</summary>
        public static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        static List<Tlv> Parse(byte[] data)
        {
            var list = new List<Tlv>();
            int p = 0;
            while (p < data.Length)
            {
                int start = p++, len;
                if (p >= data.Length) return null;
                len = data[p++];
                if ((len & 0x80) != 0)
                {
                    int n = len & 0x0F; len = 0;
                    if (n > 4 || p + n > data.Length) return null;
                    for (int i = 0; i < n; i++) len = len << 8 | data[p++];
                }
                if (len < 0 || p + len > data.Length) return null;
                list.Add(new Tlv { Tag = data[start], Value = data.Skip(p).Take(len).ToArray(), Raw = data.Skip(start).Take(p + len - start).ToArray() });
                p += len;
            }
            return list;
        }

        class Tlv
        {
            public byte Tag;
            public byte[] Value, Raw;
            public int Int => Value.Length >= 4 ? BitConverter.ToInt32(Value, 0) : Value.Length > 0 ? Value[0] : 0;

            public static byte[] Make(byte tag, string value) => Make(tag, Encoding.UTF8.GetBytes(value ?? ""));

            public static byte[] Make(byte tag, byte[] value)
            {
                int n = value.Length;
                var head = n < 0x80 ? new[] { (byte)n } : n < 0x100 ? new byte[] { 0x81, (byte)n }
                    : n < 0x10000 ? new byte[] { 0x82, (byte)(n >> 8), (byte)n } : new byte[] { 0x84, (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n };
                return new[] { tag }.Concat(head).Concat(value).ToArray();
            }
        }
    }
}
