// Stand-in for EPiServer CMS 6's Dynamic Data Store (not served by any registry): one store per type,
// kept in memory for the life of the process. Only the members that the gadget and module call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EPiServer.Data
{
    public class Identity : IComparable<Identity>
    {
        internal Guid ExternalId { get; private set; }
        internal long StoreId { get; set; }

        public static Identity NewIdentity(Guid externalId)
        {
            return new Identity { ExternalId = externalId };
        }

        /// <summary>
        /// Identities order as the store numbered them when saved.
        /// </summary>
        public int CompareTo(Identity other)
        {
            return StoreId.CompareTo(other.StoreId);
        }
    }
}

namespace EPiServer.Data.Dynamic
{
    public interface IDynamicData
    {
        Identity Id { get; set; }
    }

    public class DynamicDataStore<T> : IEnumerable<T> where T : IDynamicData
    {
        static readonly DynamicDataStore<T> store = new DynamicDataStore<T>();
        readonly Dictionary<Guid, T> items = new Dictionary<Guid, T>();
        long lastStoreId;

        /// <summary>
        /// Gives the type's one store; the flag does not matter to a store in memory.
        /// </summary>
        public static DynamicDataStore<T> CreateStore(bool flag)
        {
            return store;
        }

        public void Save(T item)
        {
            lock (items)
            {
                if (item.Id.StoreId == 0)
                {
                    item.Id.StoreId = ++lastStoreId;
                }
                items[item.Id.ExternalId] = item;
            }
        }

        public void Delete(Identity id)
        {
            lock (items)
            {
                items.Remove(id.ExternalId);
            }
        }

        public void DeleteAll()
        {
            lock (items)
            {
                items.Clear();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (items)
            {
                return items.Values.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
