// Example host: does the host program's part with the host stand-in's types. It loads the plug-in from its
// assembly, initialises it, runs one host action for the reader at <address> <port> and unloads it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.DbObjects.Messages;
using IR.Integriti.Integration.Interface;
using IR.Integriti.Integration.IntegritiInterface;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

namespace PluginHost
{
    static class Program
    {
        const string Usage = "PluginHost <action> <address> <port> [values]\n" +
            "  describe                                   descriptor, device types, commands, transitions\n" +
            "  settings [Name=Value ...]                  show the reader's settings; with values, set and save them\n" +
            "  refresh                                    refresh the reader\n" +
            "  command <name|id> [Name=Value ...]         run a device command with its data\n" +
            "  persist <seconds>                          persisted connection: print host events and device states\n" +
            "  children [Name=Value ...]                  refresh the child devices of an Integration holding the reader\n" +
            "  sync <id> <first> <last> <card> <pin> [photo=FILE] [finger=FILE] [face=FILE]   sync a host user\n" +
            "  delete <id>                                delete a host user from the reader\n" +
            "  enrol <finger|face> <id> [FILE]            enrol at the reader, print (and save) the credential\n" +
            "  verify <FILE> [quality]                    verify a saved finger credential\n" +
            "  credentials <id>                           a user's current credentials on the reader";

        static object plugin;

        static int Main(string[] args)
        {
            // With fewer than three arguments, or a port that is not an integer, the usage text
            // goes to standard error and the exit code is 2; 0 means the action ran and 1 means it
            // threw.
            if (args.Length < 3 || !int.TryParse(args[2], out int port)) { Console.Error.WriteLine(Usage); return 2; }
            // As a host does: find the IPluginHost in the plug-in's assembly and take its description.
            var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InvixiumBiometricPlugin.dll"));
            // Single throws unless the assembly holds exactly one concrete type assignable to
            // IPluginHost. That means no plug-in host at all, or two of them, both stop the
            // program before anything is initialised.
            var host = (IPluginHost)Activator.CreateInstance(assembly.GetTypes().Single(t => typeof(IPluginHost).IsAssignableFrom(t) && !t.IsAbstract));
            // The plug-in must publish exactly one descriptor; that object is then used through
            // every plug-in interface the host actions need.
            var description = host.GetPluginDescriptors().Single();
            // Stored before Initialize so that every later As<T> call, including those in Held and
            // ReaderDevice, casts this same descriptor.
            plugin = description;
            description.Initialize(new HostInterface());
            try
            {
                Run(args[0], args[1], port, args.Skip(3).ToArray());
                return 0;
            }
            catch (Exception e)
            {
                // Exceptions raised through reflection, such as a property setter reached by
                // SetValues, arrive wrapped in TargetInvocationException; the inner message is the
                // one worth printing.
                Console.WriteLine("Error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
                return 1;
            }
            finally
            {
                // Runs on success and on failure alike, so events and states the plug-in queued
                // before an error are still printed before the plug-in is unloaded.
                Reported();
                description.Unload();
            }
        }

        /// <summary>
        /// A plain cast of the single descriptor; if the plug-in does not implement the asked
        /// interface, the cast throws InvalidCastException and Main reports it as an error.
        /// </summary>
        static T As<T>() => (T)plugin;

        static void Run(string action, string address, int port, string[] v)
        {
            // Every action, describe included, first builds the reader record and saves it into
            // the shared in-memory session, so the plug-in can find it there.
            var device = ReaderDevice(address, port);
            // The host hands each device its database API when it loads it.
            As<IIntegritiPluginDescription>().AssignDeviceIntegritiAPI(device, MemoryApiSession.Shared);
            // Each case works on the values after the first three arguments (v); missing values
            // are caught by Arg with a message naming what is missing.
            switch (action)
            {
                case "describe":
                    var d = As<IPluginDescription>(); var s = As<IIntegrationSummary>(); var l = As<ISpecifyLicenseRequirements>();
                    var types = As<IIntegritiPluginDescription>();
                    Console.WriteLine($"Plug-in {d.PluginId} \"{d.PluginName}\": {s.IntegrationName}, {s.IntegrationType}, version {s.IntegrationVersion}");
                    Console.WriteLine($"Licence: version {l.RequiredVersionLicense}, features {string.Join(",", l.RequiredFeatureLicenses)}; processor {As<ISpecifyTargetProcessorType>().GetTargetProcessorType()}");
                    Console.WriteLine($"Device types: creatable {string.Join(",", types.GetCreatableDeviceTypes())}, new {types.RetrieveNewDeviceType()}, children of Integration {string.Join(",", types.GetPossibleChildTypes(DeviceType.Integration))}");
                    // Asks the persisted-connection and refresh questions for every DeviceType
                    // value, not only the reader's type.
                    foreach (DeviceType t in Enum.GetValues(typeof(DeviceType)))
                        Console.WriteLine($"  {t}: persisted connection {As<IPersistedConnectionEx>().CanHavePersistedConnection(t)}, refresh {As<IRefreshDevice>().CanRefreshDevice(t)}");
                    Console.WriteLine($"Persisted connections {As<IPersistedConnection>().IsPersistedConnectionSupported()}; credentials {As<IExternalCredentialGenerator>().SupportedCredentialTypes}, {As<IExternalCredentialGenerator>().GetGenerateExternalCredentialRunMode(device)}");
                    foreach (var c in As<ICommandProvider>().GetCommands(device)) Console.WriteLine($"Command {c.Id} \"{c.Name}\" {c.DataType?.Name}");
                    Console.WriteLine("Transitions: " + string.Join(", ", As<ISpecifySupportedTransitions>().GetSupportedTransitions()));
                    break;
                case "settings":
                    var editor = As<IUseDefaultConfigurationEditor>();
                    var settings = editor.RetrieveAttributesForDefaultEditor(device);
                    if (v.Length > 0)
                    {
                        // Values are applied to the editor object first, then serialised by the
                        // plug-in; bad names or read-only properties throw before anything is
                        // saved.
                        SetValues(settings, v);
                        // The serialised settings go into both fields a host keeps, and the editor
                        // is asked again afterwards, so the printout shows what the plug-in
                        // actually kept rather than what was typed.
                        device.SerializedConfigurationData = device.SystemData = editor.SerializeDeviceAttributes(device, settings);
                        Console.WriteLine("Saved; read back through the editor:");
                        settings = editor.RetrieveAttributesForDefaultEditor(device);
                    }
                    foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(settings)) Console.WriteLine($"  {p.Name} = {p.GetValue(settings)}");
                    break;
                case "refresh":
                    As<IRefreshDevice>().RefreshDevice(device);
                    // The cast holds because ReaderDevice always builds an
                    // ExternalReaderDeviceInfo.
                    var reader = (ExternalReaderDeviceInfo)device;
                    Console.WriteLine($"After RefreshDevice: credentials {reader.ExternalCredentialType}, finger {reader.GetHasFinger()}, face {reader.GetHasFace()}, pins {reader.Pins}");
                    Console.WriteLine("Device data: " + device.DeviceData);
                    break;
                case "command":
                    var commands = As<ICommandProvider>();
                    var command = commands.GetCommands(device).FirstOrDefault(c => c.Name == Arg(v, 0, "command name"));
                    // The first value is tried as a command name, then as a numeric id. For
                    // example, "command 5" with no command named "5" runs id 5, while an unknown
                    // non-numeric value throws with a pointer to describe.
                    long id = command?.Id ?? (long.TryParse(v[0], out long n) ? n : throw new ArgumentException($"no command \"{v[0]}\" for the reader (see describe)"));
                    // The data type comes from the matched command, or else from the editor type
                    // for the id; with neither, a bare BaseCommand carries the values.
                    var type = command?.DataType ?? commands.RetrieveCommandEditorType(id);
                    var data = type == null ? new BaseCommand() : (BaseCommand)Activator.CreateInstance(type);
                    SetValues(data, v.Skip(1));
                    // The command data is serialised through the plug-in's own editor before
                    // InvokeCommand, so it arrives in the form the plug-in expects.
                    Console.WriteLine($"Command {id}: " + commands.InvokeCommand(device, id, As<IUseDefaultConfigurationEditor>().SerializePluginObject(data)));
                    break;
                case "persist":
                    int seconds = int.Parse(Arg(v, 0, "seconds"));
                    // The reader as the host keeps it, with the settings its last refresh returned.
                    As<IRefreshDevice>().RefreshDevice(device);
                    // Only a string result of the refresh replaces the stored settings; otherwise
                    // the settings from ReaderDevice stay.
                    if (device.DeviceData is string refreshed) device.SerializedConfigurationData = device.SystemData = refreshed;
                    As<IPersistedConnection>().BeginPersistedConnection(device);
                    // Polls every 200 ms until the deadline, printing whatever was reported
                    // meanwhile. For example, "persist 10" gives about 50 polls before the
                    // connection is stopped.
                    for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200)) Reported();
                    As<IPersistedConnection>().StopPersistedConnection(device.Guid);
                    Console.WriteLine("Stopped");
                    break;
                case "children":
                    // One new Guid fills every id field of the Integration, so the reader's
                    // ParentId can point at it whichever field the plug-in reads.
                    var parentId = Guid.NewGuid();
                    // The extra values become the Integration's settings through the same editor
                    // path as the reader's.
                    var integration = Held(new DeviceInfo
                    {
                        ID = parentId, Id = parentId, Guid = parentId, InstanceId = parentId, TerminalUID = parentId, Name = "Integration", DeviceType = DeviceType.Integration
                    }, v);
                    As<IIntegritiPluginDescription>().AssignDeviceIntegritiAPI(integration, MemoryApiSession.Shared);
                    // The reader under the Integration, imported for a person as the plug-in imports its readers.
                    device.ParentId = parentId;
                    // Requires the serialised settings to have a Person element under the root;
                    // otherwise Element returns null and the next call throws.
                    var systemData = XDocument.Parse(device.SystemData);
                    systemData.Root.Element("Person").SetElementValue("UniqueId", device.Name);
                    device.SerializedConfigurationData = device.SystemData = systemData.ToString();
                    var children = As<IHasChildDevices>().RefreshChildDevices(integration);
                    Console.WriteLine($"RefreshChildDevices: {children.Count} devices" + string.Concat(children.Select(c => ", " + c.Name)));
                    break;
                case "sync":
                    var user = User(v);
                    // The change carries the user, their card and the card's biometric credentials
                    // as separate entities, along with the entity itself.
                    var change = new UserChange { Entity = user, EntityId = user.Id, ThirdPartyId = v[0], EntityType = typeof(User), TimeStamp = DateTime.Now };
                    change.Entities.Add(user);
                    change.Entities.AddRange(user.Cards);
                    change.Entities.AddRange(user.Cards.SelectMany(c => c.ExternalCredentials));
                    // Maps the host user id to the third-party id, which is the same id argument
                    // as a string. For example, "sync 42 …" maps 42 to "42".
                    var map = new Dictionary<long, string> { [user.Id] = v[0] };
                    var dto = As<IEntitySynchroniser>().ConvertToDTO(device, change, map);
                    Console.WriteLine("ConvertToDTO: " + (dto ?? "null (nothing to upload)"));
                    // A null DTO means nothing to upload, so SyncEntityChanges is not called at
                    // all.
                    if (dto != null) PrintResults(As<IEntitySynchroniser>().SyncEntityChanges(device, new[] { new PendingEntitySync { EntityId = user.Id, ThirdPartyId = v[0], DTO = dto } }, map));
                    break;
                case "delete":
                    // Arg has already checked that v[0] exists when it is reused as the
                    // third-party id; the same value must also parse as a long.
                    var pending = new PendingEntitySync { IsDeleted = true, EntityId = long.Parse(Arg(v, 0, "user id")), ThirdPartyId = v[0] };
                    PrintResults(As<IEntitySynchroniser>().SyncEntityChanges(device, new[] { pending }, new Dictionary<long, string>()));
                    break;
                case "enrol":
                    // Any value other than "face" selects fingerprint enrolment.
                    var face = Arg(v, 0, "finger or face") == "face";
                    var parameters = face ? new GenerateFaceCredentialParams() : new GenerateExternalCredentialParams();
                    var result = As<IExternalCredentialGenerator>().GenerateCredential(device, parameters, new User { Id = long.Parse(Arg(v, 1, "user id")) }, v[1]);
                    foreach (var credential in result.ExternalCredentials)
                    {
                        Print(credential);
                        // Every credential is written to the same file, so with several
                        // credentials the file holds only the last one.
                        if (v.Length > 2) { File.WriteAllBytes(v[2], credential.Data); Console.WriteLine("Saved to " + v[2]); }
                    }
                    break;
                case "verify":
                    var saved = new FingerprintCredentialData { CredentialType = ExternalCredentialType.Fingerprint, Data = File.ReadAllBytes(Arg(v, 0, "credential file")) };
                    // Without a second value, quality 0 is passed.
                    Console.WriteLine("Verified: " + As<IExternalCredentialGenerator>().VerifyCredential(device, saved, v.Length > 1 ? int.Parse(v[1]) : 0));
                    break;
                case "credentials":
                    // ToList materialises the result once, so the count and the printout both come
                    // from the same sequence.
                    var credentials = As<IExternalCredentialSyncProvider>().GetCurrentCredentials(device, new User { Id = long.Parse(Arg(v, 0, "user id")) }, v[0]).ToList();
                    Console.WriteLine($"{credentials.Count} credentials");
                    credentials.ForEach(Print);
                    break;
                default:
                    throw new ArgumentException($"unknown action \"{action}\"\n{Usage}");
            }
        }

        /// <summary>Prints the device states and host events that the plug-in reported through the host's logs.</summary>
        static void Reported()
        {
            while (LoggingOracle.DeviceStates.TryDequeue(out var state)) Console.WriteLine($"STATE {state.DeviceId} {state.State}: {state.Message}");
            while (LoggingOracle.TransitionEvents.TryDequeue(out var e)) Console.WriteLine($"EVENT {e.Transition} {e.Level} {e.Device?.Name} {e.Time:o}: {e.Message}");
        }

        /// <summary>A reader record as the host keeps it, pointing at address:port.</summary>
        static DeviceInfo ReaderDevice(string address, int port)
        {
            var id = Guid.NewGuid();
            // The reader is held with IpAddress and Port set through the editor, as the host would
            // store them.
            return Held(new ExternalReaderDeviceInfo
            {
                ID = id, Id = id, Guid = id, InstanceId = id, TerminalUID = id, Name = $"Reader {address}:{port}", DeviceType = DeviceType.Invixium
            }, "IpAddress=" + address, "Port=" + port);
        }

        /// <summary>A device as the host holds it: settings made through the plug-in's editor, and its record in the host's database.</summary>
        static DeviceInfo Held(DeviceInfo device, params string[] values)
        {
            // Held first applies the values through the plug-in's editor, then records the device
            // in the shared session under the same ID and InstanceId, so the plug-in's database
            // lookups find it.
            var editor = As<IUseDefaultConfigurationEditor>();
            var settings = editor.RetrieveAttributesForDefaultEditor(device);
            SetValues(settings, values);
            device.SerializedConfigurationData = device.SystemData = editor.SerializeDeviceAttributes(device, settings);
            MemoryApiSession.Shared.Save(new IntegratedDevice { ID = device.ID, InstanceID = device.InstanceId, Name = device.Name });
            return device;
        }

        /// <summary>The host user of the sync action: id, names, PIN, one card, and optional photo and credentials from files.</summary>
        static User User(string[] v)
        {
            // Five positional values are required: id, first name, last name, card number and PIN.
            if (v.Length < 5) throw new ArgumentException(Usage);
            var card = new Card { Id = 1, CardNumber = v[3], CardTemplate = new CardTemplate { Id = 1, Name = "Card" } };
            var user = new User { Id = long.Parse(v[0]), Name = v[1] + " " + v[2], FirstName = v[1], LastName = v[2], Pin = v[4], Cards = { card } };
            // Values after the fifth are key=file pairs. "photo" sets the picture, "face" adds a
            // face credential, and any other key adds a fingerprint credential to the single card.
            foreach (var (key, file) in v.Skip(5).Select(Split))
            {
                if (key == "photo") user.Picture = new Photograph { idGuid = Guid.NewGuid(), Image = File.ReadAllBytes(file) };
                else card.ExternalCredentials.Add(Credential(key == "face" ? (BiometricCredentialData)new FaceCredentialData() : new FingerprintCredentialData(),
                    key == "face" ? ExternalCredentialType.Face : ExternalCredentialType.Fingerprint, File.ReadAllBytes(file), card, user.Id));
            }
            return user;
        }

        /// <summary>
        /// Fills the shared credential fields on the given object and returns that same object,
        /// linking it to the card, its number and the user id.
        /// </summary>
        static BiometricCredentialData Credential(BiometricCredentialData c, ExternalCredentialType type, byte[] data, Card card, long userId)
        {
            c.CredentialType = type; c.Data = data; c.Card = card; c.CardNumber = card.CardNumber; c.UserId = userId;
            return c;
        }

        /// <summary>
        /// Each Name=Value pair is matched to a property by name through TypeDescriptor and
        /// converted with the property's converter in the invariant culture. For example,
        /// "Port=4001" on an integer property sets 4001.
        /// </summary>
        static void SetValues(object target, IEnumerable<string> values)
        {
            foreach (var (name, value) in values.Select(Split))
            {
                // An unknown name fails here rather than being ignored, so a typo never goes
                // through unnoticed.
                var p = TypeDescriptor.GetProperties(target)[name] ?? throw new ArgumentException($"{target.GetType().Name} has no {name}");
                if (p.IsReadOnly) throw new ArgumentException($"{name} is read-only in the editor");
                p.SetValue(target, p.Converter.ConvertFromInvariantString(value));
            }
        }

        /// <summary>
        /// Splits at the first '=' only. "a=b=c" gives ("a", "b=c") and "Port=" gives ("Port", "");
        /// a pair without '=' throws.
        /// </summary>
        static (string, string) Split(string pair)
        {
            int at = pair.IndexOf('=');
            if (at < 0) throw new ArgumentException($"expected Name=Value, got \"{pair}\"");
            return (pair.Substring(0, at), pair.Substring(at + 1));
        }

        /// <summary>
        /// Returns the i-th value or throws with the usage text, naming the missing value.
        /// </summary>
        static string Arg(string[] v, int i, string what) => i < v.Length ? v[i] : throw new ArgumentException($"missing {what}\n{Usage}");

        static void PrintResults(IEnumerable<EntitySyncResult> results)
        {
            // A null result list is printed as the reader not being reached, instead of as an
            // empty list.
            if (results == null) { Console.WriteLine("SyncEntityChanges: null (reader not reached)"); return; }
            foreach (var r in results)
                Console.WriteLine($"SyncEntityChanges: user {r.ThirdPartyId} success {r.Success}" + (r.Warning == null ? "" : $", warning {r.Warning.ErrorType}: {r.Warning.Message} {r.Warning.Details}"));
        }

        /// <summary>
        /// The credential bytes are shown decoded as UTF-8 text, next to their length.
        /// </summary>
        static void Print(ExternalCredentialData c) =>
            Console.WriteLine($"{c.GetType().Name} {c.CredentialType} user {(c as BiometricCredentialData)?.UserId}, {c.Data?.Length} bytes: {(c.Data == null ? "" : Encoding.UTF8.GetString(c.Data))}");

        /// <summary>The host interface handed to Initialize: the host's version, its id and its logs.</summary>
        class HostInterface : IHostInterface
        {
            /// <summary>
            /// The host version number reported to the plug-in is fixed at 25.
            /// </summary>
            public int GetVersionNumber() => 25;
            public string GetSystemIdentifier() => Environment.MachineName;
            /// <summary>
            /// Every log is a LoggingOracle, whose static queues are what Reported drains; the
            /// system id is not used.
            /// </summary>
            public LoggingOracle CreateLog(string name, string systemId) => new LoggingOracle(name);
            /// <summary>
            /// The method name is appended after a dot, so these logs are named "name.method".
            /// </summary>
            public LoggingOracle CreateLog(string name, string systemId, string method) => new LoggingOracle(name + "." + method);
        }
    }
}
