// Stand-in for the CMS host's named key-value stores (IKeyValueStores), held in memory for the
// life of the host. Assigning null removes a key, as TaskStateStorePersistent expects.
using System.Collections.Generic;
using TELTETEC.API.KeyValueStore;

namespace TELTETEC.Stubs
{
    public class KeyValueStores : IKeyValueStores
    {
        readonly Dictionary<string, KeyValueStore> _stores = new Dictionary<string, KeyValueStore>();

        public IKeyValueStore this[string name]
        {
            get
            {
                lock (_stores)
                {
                    if (!_stores.ContainsKey(name))
                        _stores[name] = new KeyValueStore();
                    return _stores[name];
                }
            }
        }
    }

    public class KeyValueStore : IKeyValueStore
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string key]
        {
            get { lock (_values) return _values.TryGetValue(key, out var value) ? value : null; }
            set
            {
                lock (_values)
                {
                    if (value == null)
                        _values.Remove(key);
                    else
                        _values[key] = value;
                }
            }
        }

        public List<string> GetAllKeys()
        {
            lock (_values) return new List<string>(_values.Keys);
        }
    }
}
