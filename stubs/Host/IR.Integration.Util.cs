// Stand-in for the host program: the integration utilities it offers plug-ins (logging, listener, editor helpers).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.Integration.Interface;
using IR.Logging;
using IR.Util;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

namespace IR.Integration.Util
{
    public class LogWriter
    {
        public string LogFolder { get; set; }
    }

    public class TransitionEvent
    {
        public string Message { get; set; }
        public DeviceInfo Device { get; set; }
        public object Source { get; set; }
        public Transitions Transition { get; set; }
        public Levels Level { get; set; }
        public DateTimeOffset Time { get; set; }
    }

    // Writes each line with its level to the console, or to "<name>.log" in the log folder when one is given,
    // and keeps the device states and transition events reported through any logger so a host can read them back.
    public class LoggingOracle
    {
        public static readonly ConcurrentQueue<(Guid DeviceId, DeviceState State, string Message)> DeviceStates = new ConcurrentQueue<(Guid, DeviceState, string)>();
        public static readonly ConcurrentQueue<TransitionEvent> TransitionEvents = new ConcurrentQueue<TransitionEvent>();
        private static readonly object fileLock = new object();

        public LoggingOracle(string name) { Name = name; }

        public LoggingOracle(string name, string logFolder, LogLevel level) : this(name)
        {
            LogFolder = logFolder;
            MinimumLevel = level;
        }

        public LoggingOracle(LogWriter writer, int pluginVersionUid, string pluginName) : this(pluginName)
        {
            LogFolder = writer?.LogFolder;
        }

        public string Name { get; }
        public string LogFolder { get; }
        public LogLevel MinimumLevel { get; set; } = LogLevel.Trace;

        public static LoggingOracle LoggingFactory(Guid pluginId, Guid deviceId, object systemSettings) =>
            new LoggingOracle(deviceId == Guid.Empty ? pluginId.ToString() : $"{pluginId}/{deviceId}");

        public static void WriteLine(LoggingOracle logger, LogLevel level, string message) =>
            (logger ?? new LoggingOracle("Host")).Log(level, message);

        public static void UpdateDeviceState(LoggingOracle logger, Guid deviceId, DeviceState state, LocalisableMessage message) =>
            (logger ?? new LoggingOracle("Host")).Log(deviceId, state, message?.Text);

        public void Log(LogLevel level, string message)
        {
            if (level < MinimumLevel) return;
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{LevelName(level)}] {Name}: {message}";
            if (string.IsNullOrEmpty(LogFolder)) { Console.WriteLine(line); return; }
            lock (fileLock)
            {
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(Path.Combine(LogFolder, Name + ".log"), line + Environment.NewLine);
            }
        }

        private static string LevelName(LogLevel level)
        {
            switch ((int)level)
            {
                case 0: return "TRACE";
                case 1: return "DEBUG";
                case 2: return "INFO";
                case 3: return "NOTICE";
                case 4: return "WARNING";
                default: return "ERROR";
            }
        }

        public void LogMessage(LogLevel level, string message) => Log(level, message);
        public void logMessage(LogLevel level, string message) => Log(level, message);
        public void Write(LogLevel level, string message) => Log(level, message);
        public void LogAsync(LogLevel level, string message) => Log(level, message);
        public void WriteToLog(LogLevel level, string message) => Log(level, message);
        public void LogEntry(LogLevel level, string message) => Log(level, message);
        public void AddToLog(LogLevel level, string message) => Log(level, message);
        public void WriteLine(LogLevel level, string message) => Log(level, message);
        public void WriteEntry(LogLevel level, string message) => Log(level, message);
        public void LogError(string message, Exception exception) => Log(LogLevel.Error, $"{message} {exception}");
        public void LogDebugInformation(string message, Exception exception) => Log(LogLevel.Debug, $"{message} {exception}");
        public void error(string message) => Log(LogLevel.Error, message);
        public void info(string message) => Log(LogLevel.Info, message);

        public void Log(Guid deviceId, DeviceState state, string message)
        {
            DeviceStates.Enqueue((deviceId, state, message));
            Log(state == DeviceState.Error ? LogLevel.Warning : LogLevel.Info, $"Device {deviceId} {state}: {message}");
        }

        public void SDKCallback(Guid deviceId, DeviceState state, string message) => Log(deviceId, state, message);
        public void ReportInterfaceDeviceState(Guid deviceId, DeviceState state, string message) => Log(deviceId, state, message);

        public void RaiseTransition(string message, DeviceInfo device, object source, Transitions transition, Levels level, DateTimeOffset time)
        {
            TransitionEvents.Enqueue(new TransitionEvent { Message = message, Device = device, Source = source, Transition = transition, Level = level, Time = time });
            Log(LogLevel.Info, $"Event {transition} ({level}) on {device?.Name}: {message}");
        }

        public void IntegratedDeviceDebug(DeviceInfo device, string action, string detail) => Log(LogLevel.Debug, $"{device?.Name} {action} {detail}");
        public void DebugActionStart(DeviceInfo device) => Log(LogLevel.Debug, $"{device?.Name} action started");
        public void DebugActionExecuted(DeviceInfo device) => Log(LogLevel.Debug, $"{device?.Name} action executed");
        public void DebugActionEnd(DeviceInfo device) => Log(LogLevel.Debug, $"{device?.Name} action ended");
    }

    public class LocalisableMessage
    {
        public string Text { get; private set; }
        public static LocalisableMessage Create(string text) => new LocalisableMessage { Text = text };
        public override string ToString() => Text;
    }

    // Each key and value is written with its runtime type, so object-typed entries (enum members, strings, tuples) read back as they were.
    public class XmlDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (empty) return;
            reader.MoveToContent();
            while (reader.NodeType == XmlNodeType.Element)
            {
                reader.ReadStartElement("item");
                var key = (TKey)ReadPart(reader, "key");
                this[key] = (TValue)ReadPart(reader, "value");
                reader.ReadEndElement();
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var pair in this)
            {
                writer.WriteStartElement("item");
                WritePart(writer, "key", pair.Key, typeof(TKey));
                WritePart(writer, "value", pair.Value, typeof(TValue));
                writer.WriteEndElement();
            }
        }

        private static void WritePart(XmlWriter writer, string name, object item, Type declared)
        {
            var type = item?.GetType() ?? declared;
            writer.WriteStartElement(name);
            writer.WriteAttributeString("type", type.FullName);
            writer.WriteAttributeString("assembly", type.Assembly.FullName);
            new XmlSerializer(type).Serialize(writer, item);
            writer.WriteEndElement();
        }

        private static object ReadPart(XmlReader reader, string name)
        {
            reader.MoveToContent();
            string typeName = reader.GetAttribute("type"), assemblyName = reader.GetAttribute("assembly");
            var type = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == assemblyName)?.GetType(typeName)
                ?? Type.GetType(typeName + ", " + assemblyName, true);
            reader.ReadStartElement(name);
            reader.MoveToContent();
            var item = new XmlSerializer(type).Deserialize(reader);
            reader.ReadEndElement();
            return item;
        }
    }

    public enum LogVerbosity { Verbose }

    [AttributeUsage(AttributeTargets.Property)]
    public class ComboBoxAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class CheckedComboAttribute : Attribute { }

    public interface IDynamicPropertyVisibility
    {
        bool IsPropertyVisible(string propertyName);
    }

    public enum DataFormat { Unknown }

    public class ListenerRequestContainer
    {
        public ListenerRequestContainer(HttpListenerContext context) { Context = context; }
        public HttpListenerContext Context { get; }
    }

    // Runs an HttpListener on the given prefixes and hands each request to ProcessRequest on a pool thread.
    public abstract class HttpListenerManager : IDisposable
    {
        public enum SecurityTypes { None, Anonymous, Http, Https }

        private readonly HttpListener listener = new HttpListener();
        private readonly string[] prefixes;
        protected LoggingOracle m_loggingOracle;

        protected HttpListenerManager(string[] prefixes, SecurityTypes securityType, string userName, string password, LoggingOracle loggingOracle, DataFormat dataFormat)
        {
            this.prefixes = prefixes;
            m_loggingOracle = loggingOracle;
            foreach (var prefix in prefixes) listener.Prefixes.Add(prefix);
            listener.AuthenticationSchemes = securityType == SecurityTypes.Http || securityType == SecurityTypes.Https
                ? AuthenticationSchemes.Basic : AuthenticationSchemes.Anonymous;
        }

        public string BaseUri => prefixes.FirstOrDefault();
        public string Subscription => prefixes.FirstOrDefault();
        public LoggingOracle Logger { get => m_loggingOracle; set => m_loggingOracle = value; }

        public void SetLogger(LoggingOracle loggingOracle) => m_loggingOracle = loggingOracle;

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "HttpListenerManager " + BaseUri }.Start();
        }

        public void Stop() { if (listener.IsListening) listener.Stop(); }

        public void Dispose() { Stop(); listener.Close(); }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { ProcessRequest(new ListenerRequestContainer(context)); }
                    catch (Exception ex) { Log(LogLevel.Error, "Request failed", ex); }
                    finally { try { context.Response.Close(); } catch (ObjectDisposedException) { } }
                });
            }
        }

        protected abstract void ProcessRequest(ListenerRequestContainer requestContainer);

        protected string GetRequestData(ListenerRequestContainer requestContainer)
        {
            var request = requestContainer.Context.Request;
            if (!request.HasEntityBody) return string.Empty;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                return reader.ReadToEnd();
        }

        protected void SendResponse(ListenerRequestContainer requestContainer, string description, HttpStatusCode statusCode) =>
            SendResponse(requestContainer, description, statusCode, string.Empty);

        protected void SendResponse(ListenerRequestContainer requestContainer, string description, HttpStatusCode statusCode, string body)
        {
            var response = requestContainer.Context.Response;
            response.StatusCode = (int)statusCode;
            response.StatusDescription = description;
            var bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }

        protected void Log(LogLevel level, string message) => m_loggingOracle?.Log(level, message);
        protected void Log(LogLevel level, string message, Exception exception) => m_loggingOracle?.Log(level, $"{message} {exception}");
    }

    public static class DataEditorHelper
    {
        // One command per enum member that names the device type in CommandSupportedDeviceTypes (or names none).
        public static List<PluginCommand> CreateCommandList(Type commandEnum, DeviceType deviceType)
        {
            var commands = new List<PluginCommand>();
            foreach (var field in commandEnum.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var supported = field.GetCustomAttribute<CommandSupportedDeviceTypesAttribute>();
                if (supported != null && !supported.DeviceTypes.Contains(deviceType)) continue;
                commands.Add(new PluginCommand
                {
                    Id = Convert.ToInt64(field.GetRawConstantValue()),
                    Name = field.GetCustomAttribute<DescriptionAttribute>()?.Description ?? field.Name,
                    DataType = field.GetCustomAttribute<CommandDataTypeAttribute>()?.DataType,
                });
            }
            return commands;
        }
    }

    public static class TransitionsExtensions
    {
        // The transitions named by AssociatedTransitionAttribute on the event enum's members, each once.
        public static IEnumerable<Transitions> CreateEventTypeList(this Transitions transitions, Type eventEnum, DeviceType deviceType) =>
            eventEnum.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.GetCustomAttribute<CommandSupportedDeviceTypesAttribute>()?.DeviceTypes.Contains(deviceType) ?? true)
                .Select(f => f.GetCustomAttribute<AssociatedTransitionAttribute>())
                .Where(a => a != null)
                .Select(a => a.Transition)
                .Distinct()
                .ToList();
    }

    public static class Transform
    {
        public static long BuildObjectId(ushort moduleAddress, EntityType type, uint index) =>
            ((long)type << 48) | ((long)moduleAddress << 32) | index;
    }

    public static class ApiSessionFactory
    {
        public static IApiSession Create(object apiConnectionSettings) => MemoryApiSession.Shared;
    }

    public class PluginContext
    {
        public static PluginContext Instance { get; } = new PluginContext();
        public object ApiConnectionSettings { get; set; }
    }

    // Encrypts configuration secrets with the host key (settable by the host).
    public static class ObjectEncryption
    {
        private const string Salt = "ObjectEncryption";
        public static Guid Key { get; set; } = new Guid("5a1c6a0e-3b7d-4f2e-9c41-2d8e7f6b1a90");

        public static string Encrypt(string value) => string.IsNullOrEmpty(value) ? value : new EasyCrypto(Key).Encrypt(value, Salt);
        public static string Decrypt(string value) => string.IsNullOrEmpty(value) ? value : new EasyCrypto(Key).Decrypt(value, Salt);
    }

    public static class PluginDescriptionExtensions
    {
        public static LoggingOracle CreateLog(this IPluginDescription description) => new LoggingOracle(description.PluginName);

        public static void CheckVersion(this IPluginDescription description, int hostVersion, int requiredVersion)
        {
            if (hostVersion < requiredVersion)
                throw new NotSupportedException($"{description.PluginName} needs host version {requiredVersion} or later; this host is version {hostVersion}.");
        }
    }

    public static class EnumExtensions
    {
        public static string GetDescription(this System.Enum value) =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();

        public static string GetDescription(this string text) => text;

        public static TAttribute GetDescription<TAttribute>(this System.Enum value) where TAttribute : Attribute =>
            value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttribute>();

        public static bool IsAny<T>(this IEnumerable<T> source) => source != null && source.Any();
    }

    public static class ExceptionHandlingUtilities
    {
        public static LoggingOracle GetLoggingOracle(string name, string integrationName, Guid pluginId) => new LoggingOracle($"{integrationName}.{name}");
        public static void LogFunctionStart(LoggingOracle logger, DeviceInfo device) => logger.Log(LogLevel.Debug, $"{device?.Name}: start");
        public static void LogFunctionComplete(LoggingOracle logger, DeviceInfo device) => logger.Log(LogLevel.Debug, $"{device?.Name}: complete");
        public static void LogDeviceRefresh(LoggingOracle logger, DeviceInfo device) => logger.Log(LogLevel.Info, $"{device?.Name}: refresh");
        public static void LogDeviceDisconnect(LoggingOracle logger, DeviceInfo device) => logger.Log(LogLevel.Info, $"{device?.Name}: disconnect");
        public static void LogException(LoggingOracle logger, string message, Exception exception) => logger.Log(LogLevel.Error, $"{message} {exception}");
        public static void LogException(LoggingOracle logger, DeviceInfo device, Exception exception) => logger.Log(LogLevel.Error, $"{device?.Name}: {exception}");
        public static string GetExceptionMessage(string message) => message;
    }

    public static class ExceptionLoggingHelper
    {
        public static object Logger { get; private set; }
        public static void Initialise(int pluginId, object integrationSummaryLogger, bool rethrow) => Logger = integrationSummaryLogger;
    }

    public static class IntegrationUtilities
    {
        public static void SetStatus(LoggingOracle logger, Guid deviceId, DeviceState state, string message) => logger.Log(deviceId, state, message);
    }

    public static class Handlers
    {
        public static void PublishDeviceHeartBeat(LoggingOracle logger, Guid deviceId, DeviceState state, string message) => logger.Log(deviceId, state, message);
    }

    public static class DeviceInfoHelper
    {
        public static ConcurrentDictionary<string, DeviceInfo> DeviceInfoLookup { get; } = new ConcurrentDictionary<string, DeviceInfo>();
    }

    public static class ConnectionLayerLogger
    {
        public static void LogMessage(LoggingOracle logger, LogLevel level, string message) => logger.Log(level, message);
    }

    public static class LogProcessor
    {
        public static void Log(LoggingOracle logger, LogLevel level, string message) => logger.Log(level, message);
    }

    public static class DataProcessingManager
    {
        public static int MessageTimeoutMs { get; private set; }
        public static int HeartbeatPeriodMs { get; private set; }

        public static void RegisterDataProcessingManager(int messageTimeoutMs, int heartbeatPeriodMs)
        {
            MessageTimeoutMs = messageTimeoutMs;
            HeartbeatPeriodMs = heartbeatPeriodMs;
        }
    }
}
