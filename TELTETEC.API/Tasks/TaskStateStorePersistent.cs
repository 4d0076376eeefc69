/*
 * Stores each task's info and state as an InfoStatePair in a named key-value store, keyed by the
 * string form of the task id, with an in-memory dictionary in front. The store is fetched from
 * Runtime.Engine.Stores on first use. Reads first run removeOld, which deletes every entry whose
 * LastAccess is more than 30 minutes old. A successful lookup refreshes LastAccess and writes the
 * pair back, so polling keeps a task alive. Every public operation locks on the instance, and
 * entries that fail to read are cleared rather than reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELTETEC.API.KeyValueStore;

namespace TELTETEC.API.Tasks
{
    [Serializable]
    public class InfoStatePair
    {
        private PersistantTaskInfo _info;
        private object _state;

        public InfoStatePair(PersistantTaskInfo info, object state)
        {
            _info = info;
            _state = state;
        }

        public PersistantTaskInfo Info { get { return _info; } }
        public object State { get { return _state; } }
    }

    public class TaskStateStorePersistent
    {
        private IKeyValueStore _store;
        private readonly string _name;
        /// <summary>
        /// Holds the last pair written by SetStateAndInfo for each key; reads check it before the
        /// store, so they return the same pair object that was set.
        /// </summary>
        private readonly Dictionary<string, InfoStatePair> _instanceCache = new Dictionary<string, InfoStatePair>();

        public TaskStateStorePersistent(string name)
        {
            _name = name;

        }


        IKeyValueStore store
        {
            get
            {
                // Not locked here; every caller in this class reaches it from inside lock(this).
                if (_store == null)
                    _store = Runtime.Engine.Stores[_name];

                return _store;

            }
        }

        public List<PersistantTaskInfo> GetAllInfo()
        {
            return GetAll().Select(i => i.Info).ToList();
        }

        public List<InfoStatePair> GetAll()
        {
            lock (this)
            {
                // Expired entries are purged before listing, so a task idle for more than 30
                // minutes is never returned.
                removeOld();

                var keys = store.GetAllKeys();

                var result = new List<InfoStatePair>();

                foreach (string key in keys)
                {
                    try
                    {
                        // Cached pairs are returned without updating LastAccess, unlike
                        // TryGetStateAndInfo.
                        if (_instanceCache.ContainsKey(key))
                        {
                            result.Add(_instanceCache[key]);
                        }
                        else
                        {
                            // A stored value of another type makes this cast throw, which sends
                            // the key to the catch that clears it.
                            var pair = (InfoStatePair)store[key];

                            if (pair != null)
                                result.Add(pair);
                        }
                    }
                    catch
                    {
                        try
                        {
                            if (_instanceCache.ContainsKey(key))
                                _instanceCache.Remove(key);

                            // Assigning null is how this class deletes an entry; any failure while
                            // doing so is swallowed.
                            store[key] = null;
                        }
                        catch { }
                    }
                }
                return result;
            }

        }

        void removeOld()
        {
            lock (this)
            {
                DateTime now = DateTime.Now;
                List<string> keys = store.GetAllKeys();
                List<string> list = new List<string>();

                foreach (string s in keys)
                {
                    try
                    {
                        var pair = store[s] as InfoStatePair;

                        // Entries of another type give null from the as-cast and are skipped here.
                        // As an example, an entry last accessed 31 minutes ago is listed for
                        // deletion, while one at exactly 30 minutes is kept because the test is
                        // strictly greater.
                        if (pair != null)
                            if (now.Subtract(pair.Info.LastAccess).TotalMinutes > 30)
                                list.Add(s);
                    }
                    catch
                    {
                        try
                        {
                            store[s] = null;
                        }
                        catch { }
                    }
                }

                foreach (string s in list)
                {
                    try
                    {
                        store[s] = null;

                        if (_instanceCache.ContainsKey(s))
                            _instanceCache.Remove(s);
                    }
                    catch { }
                }
            }
        }

        public PersistantTaskInfo GetInfo(Guid id)
        {
            // Throws through GetStateAndInfo when the task is unknown or has expired.
            return GetStateAndInfo(id).Info;
        }

        public PersistantTaskInfo TryGetInfo(Guid id)
        {
            // Monitor locks are re-entrant, so the nested lock in TryGetStateAndInfo on the same
            // thread does not block.
            lock (this)
            {
                var pair = TryGetStateAndInfo(id);

                if (pair == null)
                {
                    return null;
                }

                return pair.Info;
            }
        }

        public InfoStatePair GetStateAndInfo(Guid id)
        {
            var pair = TryGetStateAndInfo(id);

            if (pair == null)
                throw new Exception("Information and state about task with id: " + id + " is not found. ");

            return pair;
        }

        public InfoStatePair TryGetStateAndInfo(Guid id)
        {
            lock (this)
            {
                removeOld();

                // The cache is checked first; only a cache miss reads the store.
                InfoStatePair pair = _instanceCache.ContainsKey(id.ToString()) ? _instanceCache[id.ToString()] : store[id.ToString()] as InfoStatePair;

                if (pair != null)
                {
                    pair.Info.LastAccess = DateTime.Now;
                    // Writing the pair back saves the refreshed LastAccess, so each lookup
                    // restarts the 30-minute window.
                    store[id.ToString()] = pair;
                    return pair;
                }

                return null;

            }
        }

        public void Clear(Guid id)
        {
            lock (this)
            {
                if (_instanceCache.ContainsKey(id.ToString()))
                    _instanceCache.Remove(id.ToString());

                // Removes the entry from both the cache and the store, so a later lookup for this
                // id returns null.
                store[id.ToString()] = null;
            }

        }

        public void SetStateAndInfo(PersistantTaskInfo info, object state)
        {
            lock (this)
            {
                InfoStatePair pair = new InfoStatePair(info, state);
                // Storing also counts as an access, so a newly stored task starts with a full
                // 30-minute window.
                pair.Info.LastAccess = DateTime.Now;
                pair.Info.LastStored = DateTime.Now;

                string key = pair.Info.Id.ToString();
                // Written to the store first and then cached, so later reads in this process get
                // this exact pair object.
                store[key] = pair;

                if (_instanceCache.ContainsKey(key))
                    _instanceCache.Remove(key);

                _instanceCache[key] = pair;

            }
        }


    }
}
