using System.Collections.Generic;

namespace TELTETEC.API.KeyValueStore
{
    /// <summary>
    /// The key/value store is a really simple backing store with a string key and a string value.
    /// It is perfect to store small amounts of text in an easy an efficient way.
    /// </summary>
    public interface IKeyValueStore
    {
        /// <summary>
        /// Set or returns a keyvalue assoicated with the key.
        /// </summary>
        object this[string key] { set; get; }

        /// <summary>
        /// Get all keys in the keyvalue store
        /// </summary>
        List<string> GetAllKeys(); 
    }
    
    /// <summary>
    /// A key/value store that allows for multiple named stores.
    /// </summary>
    public interface IKeyValueStores
    {
        /// <summary>
        /// Access to a named store
        /// </summary>
        IKeyValueStore this[string name] { get; }

    }


}
