// Stand-in for the host program: its general utilities (serialisation, timer, crypto, translation).
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IR.Util
{
    public static class SerializeHelper
    {
        // Written with the item's own type, so a derived object (a command's data) comes back as itself.
        public static string SerializeItem<T>(T item)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(item?.GetType() ?? typeof(T)).Serialize(writer, item);
                return writer.ToString();
            }
        }

        public static T DeserializeItem<T>(this string xml)
        {
            // A device with no stored settings yet has none to read.
            if (string.IsNullOrEmpty(xml)) return default(T);
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                return (T)new XmlSerializer(FindType(typeof(T), reader.LocalName)).Deserialize(reader);
            }
        }

        private static Type FindType(Type declared, string rootName)
        {
            if (RootName(declared) == rootName) return declared;
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => declared.IsAssignableFrom(t) && !t.IsAbstract && RootName(t) == rootName) ?? declared;
        }

        private static string RootName(Type type) => type.GetCustomAttribute<XmlRootAttribute>()?.ElementName is string name && name.Length > 0 ? name : type.Name;
    }

    public class NonReEntrantTimer : IDisposable
    {
        private readonly Timer timer;
        private readonly TimerCallback callback;
        private int running;

        public NonReEntrantTimer(TimerCallback callback, object state, int dueTime, int period)
        {
            this.callback = callback;
            timer = new Timer(Tick, state, dueTime, period);
        }

        private void Tick(object state)
        {
            if (Interlocked.CompareExchange(ref running, 1, 0) != 0) return;
            try { callback(state); }
            finally { Interlocked.Exchange(ref running, 0); }
        }

        public bool Change(int dueTime, int period) => timer.Change(dueTime, period);

        public void Dispose() => timer.Dispose();
    }

    // AES with a key derived from the given Guid and the salt; ReInitialise picks which form of the Guid feeds the key.
    public class EasyCrypto
    {
        private readonly Guid key;
        private bool binaryKey = true;

        public EasyCrypto(Guid key) { this.key = key; }

        public void ReInitialise(bool useBinaryKey) => binaryKey = useBinaryKey;

        public string Encrypt(string plainText, string salt)
        {
            using (var aes = CreateAes(salt))
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string Decrypt(string base64, string salt)
        {
            using (var aes = CreateAes(salt))
            using (var decryptor = aes.CreateDecryptor())
            {
                var cipher = Convert.FromBase64String(base64);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        public bool Decrypt(string base64, out string result, string salt)
        {
            try { result = Decrypt(base64, salt); return true; }
            catch (CryptographicException) { result = null; return false; }
            catch (FormatException) { result = null; return false; }
        }

        private Aes CreateAes(string salt)
        {
            var secret = binaryKey ? key.ToByteArray() : Encoding.UTF8.GetBytes(key.ToString("N"));
            var saltBytes = Encoding.UTF8.GetBytes((salt ?? "").PadRight(8, '\0'));
            using (var derive = new Rfc2898DeriveBytes(secret, saltBytes, 1000))
            {
                var aes = Aes.Create();
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                return aes;
            }
        }
    }

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T data) { Data = data; }
        public T Data { get; }
    }

    public static class EventArgsExtensions
    {
        public static EventArgs<T> ToEventArgs<T>(this T data) => new EventArgs<T>(data);
    }

    // The host translates through its language tables; the stand-in has none and returns the text as given.
    public static class LanguageHelper
    {
        public static string Translate(string text) => text;
    }

    public static class TranslationExtensions
    {
        public static string Translate(this string text) => LanguageHelper.Translate(text);
    }

    public static class Utilities
    {
        public static class ObjectSerialize
        {
            public static string SerializeToNetDataContractJson(object item) =>
                JsonConvert.SerializeObject(item, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
        }
    }
}

namespace IR.Util.Translation
{
    [AttributeUsage(AttributeTargets.All)]
    public class IRDescriptionAttribute : DescriptionAttribute
    {
        public IRDescriptionAttribute(string description) : base(description) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class IRDisplayNameAttribute : DisplayNameAttribute
    {
        public IRDisplayNameAttribute(string displayName) : base(displayName) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class IRCategoryAttribute : CategoryAttribute
    {
        public IRCategoryAttribute(string category) : base(category) { }
    }

    // Shows an enum member by its description and reads it back from either the description or the name.
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type) : base(type) { }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
            {
                var field = EnumType.GetField(value.ToString());
                var description = field?.GetCustomAttribute<DescriptionAttribute>()?.Description;
                if (description != null) return description;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                var field = EnumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => f.GetCustomAttribute<DescriptionAttribute>()?.Description == text);
                if (field != null) return field.GetValue(null);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    public class DisplayNameExpandableObjectConverter : ExpandableObjectConverter { }

    // Writes an enum by name and reads it from a name or a number.
    public class JsonStringToEnumConverter : StringEnumConverter { }
}
