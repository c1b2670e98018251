// Test helper: each test gets its own reader stand-in on a free 127.0.0.1 port and an open
// NetworkConnection to it, as a caller of the SDK opens one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalviTix.Business.SDK.Data;
using Reader;
using Xunit;

// The SDK's Ethernet connect waits only 1 s for the thread pool under Mono; tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalviTix.Business.SDK.Tests
{
    public abstract class ReaderTest : IDisposable
    {
        protected readonly ReaderStandIn Reader = new ReaderStandIn();
        protected readonly NetworkConnection Connection;

        protected ReaderTest()
        {
            Reader.Start(0);
            Connection = Connect(Reader.Port);
            Connection.OpenConnection();
        }

        protected NetworkConnection Connect(int port) => new NetworkConnection(new Device
        {
            IPaddress = "127.0.0.1", Port = port.ToString(), DeviceId = Reader.DeviceId, ConnectionType = DeviceConnectionType.Ethernet
        }, 5000, 5000);

        public void Dispose()
        {
            Connection.Dispose();
            Reader.Stop();
        }

        /// <summary>An instance of T (or of the SDK class that implements it) whose simple properties all hold
        /// non-default values, distinct from one another; interface and list properties get one such item.</summary>
        protected static T Filled<T>()
        {
            next = 1;
            return (T)Fill(typeof(T), 1);
        }

        static int next;

        static object Fill(Type t, int depth)
        {
            int n = next++ % 100 + 1;
            if (t == typeof(string)) return "v" + n;
            if (t == typeof(bool)) return true;
            if (t == typeof(byte[])) return new[] { (byte)n, (byte)(n + 1), (byte)(n + 2) };
            if (t == typeof(DateTime)) return new DateTime(2024, 5, 6, 7, 8, 9);
            if (t.IsEnum)
            {
                var values = Enum.GetValues(t).Cast<object>().Where(v => Convert.ToInt64(v) != 0).ToArray();
                return values.Length == 0 ? Activator.CreateInstance(t) : values[n % values.Length];
            }
            if (t.IsPrimitive) return Convert.ChangeType(n, t);
            if (Nullable.GetUnderlyingType(t) is Type inner) return Fill(inner, depth);
            if (depth > 3) return null;
            var item = t.IsGenericType && typeof(IEnumerable).IsAssignableFrom(t) ? t.GetGenericArguments()[0] : null;
            if (item != null)
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                list.Add(Fill(item, depth + 1));
                return list;
            }
            var type = t.IsInterface || t.IsAbstract ? Implementation(t) : t;
            if (type == null || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var o = Activator.CreateInstance(type, true);
            foreach (var p in type.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
                p.SetValue(o, Fill(p.PropertyType, depth + 1));
            return o;
        }

        static Type Implementation(Type i) => typeof(NetworkConnection).Assembly.GetTypes()
            .Where(c => !c.IsAbstract && i.IsAssignableFrom(c) && c.GetConstructor(Type.EmptyTypes) != null).OrderBy(c => c.Name.Length).FirstOrDefault();

        /// <summary>Asserts that actual holds every value that expected holds (as Filled sets them), except the named properties.</summary>
        protected static void AssertSame(object expected, object actual, params string[] except)
        {
            var wrong = new List<string>();
            Compare(expected, actual, "", except, wrong);
            Assert.True(wrong.Count == 0, string.Join("; ", wrong));
        }

        static void Compare(object e, object a, string path, string[] except, List<string> wrong)
        {
            if (e == null) return;
            if (a == null) { wrong.Add(path + ": missing"); return; }
            var t = e.GetType();
            if (t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(DateTime)) { if (!e.Equals(a)) wrong.Add(path + ": " + e + " != " + a); return; }
            if (e is IEnumerable en)
            {
                var ea = en.Cast<object>().ToList(); var aa = ((IEnumerable)a).Cast<object>().ToList();
                if (ea.Count != aa.Count) wrong.Add(path + ": " + ea.Count + " items != " + aa.Count);
                else for (int i = 0; i < ea.Count; i++) Compare(ea[i], aa[i], path + "[" + i + "]", except, wrong);
                return;
            }
            foreach (var p in t.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && !except.Contains(p.Name)))
                Compare(p.GetValue(e), a.GetType().GetProperty(p.Name)?.GetValue(a), path + "." + p.Name, except, wrong);
        }
    }
}
