// Stand-in for the host program: its database API and the editor's visibility attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using IR.Integriti.DbObjects;
using IR.ORM;

namespace IR.Integriti.Common
{
    public interface IApi { }

    public interface IApiSession : IDisposable
    {
        IQueryable<T> Query<T>() where T : DBObject;
        T GetObject<T>(long id) where T : DBObject;
        T GetObject<T>(Guid id) where T : DBObject;
        void Save(DBObject item);
        void SaveObject(DBObject item);
        void CreateUser(User user);
        UpdatePersonResult UpdatePerson(object userId, object person);
    }

    // The host's objects kept in memory, by their long id and by their Guid.
    public class MemoryApiSession : IApiSession, IApi
    {
        public static readonly MemoryApiSession Shared = new MemoryApiSession();
        private readonly List<DBObject> objects = new List<DBObject>();

        public IQueryable<T> Query<T>() where T : DBObject
        {
            lock (objects) return objects.OfType<T>().ToList().AsQueryable();
        }

        public T GetObject<T>(long id) where T : DBObject
        {
            lock (objects) return objects.OfType<T>().FirstOrDefault(o => o.Id == id);
        }

        public T GetObject<T>(Guid id) where T : DBObject
        {
            lock (objects) return objects.OfType<T>().FirstOrDefault(o => o.ID == id);
        }

        public void Save(DBObject item)
        {
            lock (objects)
            {
                objects.RemoveAll(o => o.GetType() == item.GetType() && (item.Id != 0 ? o.Id == item.Id : o.ID == item.ID));
                objects.Add(item);
            }
        }

        public void SaveObject(DBObject item) => Save(item);

        public void CreateUser(User user) => Save(user);

        public UpdatePersonResult UpdatePerson(object userId, object person)
        {
            if (!(person is DBObject dbObject)) throw new ArgumentException("Not a host object", nameof(person));
            if (userId is long id) dbObject.Id = id;
            Save(dbObject);
            return new UpdatePersonResult();
        }

        public void Dispose() { }
    }

    public enum VisLevel { Hidden, OperatorReadOnly, Extended }

    [AttributeUsage(AttributeTargets.Property)]
    public class VisibilityAttribute : Attribute
    {
        public VisibilityAttribute(VisLevel level) { Level = level; }
        public VisLevel Level { get; }
    }
}
