// Stands in for the access-control reader device: the console entry that reads the device's settings
// from the command line, serves the SDK on 127.0.0.1 and posts events and heartbeats as a reader does.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Reader
{
    public static class Program
    {
        const string Usage = "Reader [--port N (9734)] [--device-id N] [--serial S] [--product-code N] [--firmware S] [--model S] [--mac S]\n" +
            "       [--finger FILE] [--face FILE] [--card HEX] [--logs FILE] [--debug-log FILE]   (logs: one 'yyyy-MM-dd HH:mm:ss EVENT USERID [NAME]' a line)\n" +
            "       [--event-url URL --event FILE|JSON] [--heartbeat-url URL --heartbeat FILE|JSON [--heartbeat-every SECONDS]]";

        public static int Main(string[] args)
        {
            var reader = new ReaderStandIn();
            int port = 9734, every = 0;
            string eventUrl = null, eventBody = null, beatUrl = null, beatBody = null;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string v = i + 1 < args.Length ? args[i + 1] : throw new ArgumentException("missing value for " + args[i]);
                    i++;
                    switch (args[i - 1])
                    {
                        case "--port": port = int.Parse(v); break;
                        case "--device-id": reader.DeviceId = uint.Parse(v); break;
                        case "--serial": reader.SerialNumber = v; break;
                        case "--product-code": reader.ProductCode = int.Parse(v); break;
                        case "--firmware": reader.Firmware = v; break;
                        case "--model": reader.ModelName = v; break;
                        case "--mac": reader.Mac = v; break;
                        case "--finger": reader.Finger = File.ReadAllBytes(v); break;
                        case "--face": reader.Face = File.ReadAllBytes(v); break;
                        case "--card": reader.Card = Hex(v); break;
                        case "--logs": LoadLogs(reader, v); break;
                        case "--debug-log": reader.DebugLog = File.ReadAllBytes(v); break;
                        case "--event-url": eventUrl = v; break;
                        case "--event": eventBody = FileOrText(v); break;
                        case "--heartbeat-url": beatUrl = v; break;
                        case "--heartbeat": beatBody = FileOrText(v); break;
                        case "--heartbeat-every": every = int.Parse(v); break;
                        default: throw new ArgumentException("unknown option " + args[i - 1]);
                    }
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IOException)
            {
                Console.Error.WriteLine(e.Message + "\n" + Usage);
                return 2;
            }

            reader.Start(port);
            Console.WriteLine("Reader stand-in " + reader.SerialNumber + " listening on 127.0.0.1:" + reader.Port);
            if (eventUrl != null && eventBody != null) Post(eventUrl, eventBody);
            do
            {
                if (beatUrl != null && beatBody != null) Post(beatUrl, beatBody);
                Thread.Sleep(every > 0 ? every * 1000 : Timeout.Infinite);
            } while (true);
        }

        /// <summary>POSTs a JSON body to url, as the reader pushes events and heartbeats; returns the HTTP status, or 0 on failure.</summary>
        public static int Post(string url, string json)
        {
            try
            {
                using (var web = new WebClient())
                {
                    web.Headers[HttpRequestHeader.ContentType] = "application/json";
                    web.UploadData(url, "POST", Encoding.UTF8.GetBytes(json));
                    Console.WriteLine("POST " + url + ": OK");
                    return 200;
                }
            }
            catch (WebException e)
            {
                Console.Error.WriteLine("POST " + url + ": " + e.Message);
                return e.Response is HttpWebResponse r ? (int)r.StatusCode : 0;
            }
        }

        static string FileOrText(string v) => File.Exists(v) ? File.ReadAllText(v) : v;

        static byte[] Hex(string hex)
        {
            var b = new byte[hex.Length / 2];
            for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return b;
        }

        static void LoadLogs(ReaderStandIn reader, string file)
        {
            foreach (var line in File.ReadAllLines(file))
            {
                var f = line.Split(new[] { ' ' }, 5, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 4) continue;
                reader.Logs.Add(new ReaderLog
                {
                    Id = reader.Logs.Count + 1,
                    When = DateTime.ParseExact(f[0] + " " + f[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    Event = uint.Parse(f[2]),
                    UserId = f[3],
                    UserName = f.Length > 4 ? f[4] : ""
                });
            }
        }
    }
}
