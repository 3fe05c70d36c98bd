using System.Collections.Generic;


namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Class for managing thread safe dictionary
    /// </summary>
    /// <typeparam name="TKey">Key type</typeparam>
    /// <typeparam name="TValue">Value type</typeparam>
    public class DictionaryThreadSafe<TKey, TValue>
    {
        //******************************************************************

        /// <summary>
        /// Real dictionary to manage
        /// </summary>
        protected Dictionary<TKey, TValue> Dictionary { get; private set; }

        /// <summary>
        /// Locker for thread safe operations
        /// </summary>
        protected object Locker { get; private set; }

        /// <summary>
        /// A constructor using specific dictionary and locker members
        /// </summary>
        /// <param name="dictionary">Dictionary to use</param>
        /// <param name="locker">Locker to use</param>
        protected DictionaryThreadSafe(Dictionary<TKey, TValue> dictionary, object locker)
        {
            // The derived locked view receives the same dictionary and locker, so its lock also
            // blocks every member of this instance.
            Dictionary = dictionary;
            Locker = locker;
        }

        /// <summary>
        /// Default constructor
        /// This will create a new blank dictionary and locker
        /// </summary>
        public DictionaryThreadSafe()
            : this(new Dictionary<TKey, TValue>(), new object())
        {
        }

        /// <summary>
        /// This property can be used to make a series of operations on the dictionary, without that locked be preserved by this type.
        /// This will provide an enumerator to make a safe enumeration, but this property must be disposed at the end.
        /// </summary>
        public EnumerableDictionaryLocked<TKey, TValue> Lock
        {
            // Each read builds a new object that has already entered the lock, so the caller must
            // dispose it; otherwise the lock is never released and other threads block on every
            // member.
            get { return new EnumerableDictionaryLocked<TKey, TValue>(Dictionary, Locker); }
        }

        /// <summary>
        /// Gets or sets an item in the dictionary
        /// </summary>
        /// <param name="index">Item's key</param>
        /// <returns>Item's value</returns>
        public TValue this[TKey index]
        {
            // Reading a missing key throws KeyNotFoundException; the indexer setter adds or
            // overwrites.
            get { lock (Locker) return Dictionary[index]; }
            set { lock (Locker) Dictionary[index] = value; }
        }

        /// <summary>
        /// Adds an item to the current dictionary
        /// </summary>
        /// <param name="key">Item's key</param>
        /// <param name="value">Item's value</param>
        public void Add(TKey key, TValue value)
        {
            // Adding a key that already exists throws ArgumentException, as Dictionary.Add does.
            lock (Locker) Dictionary.Add(key, value);
        }

        /// <summary>
        /// Checks if there is an item with the matching key
        /// </summary>
        /// <param name="key">Key to look for</param>
        /// <returns>If there is an item, or not, with the matching key</returns>
        public bool ContainsKey(TKey key)
        {
            // The result can be stale as soon as the lock is released, so a check followed by Add
            // is not atomic; use Lock to group them.
            bool found = false;

            lock (Locker)
                found = Dictionary.ContainsKey(key);

            return found;
        }

        /// <summary>
        /// Removes all items from the collection
        /// </summary>
        public void Clear()
        {
            lock (Locker) Dictionary.Clear();
        }

        /// <summary>
        /// Gets the count of items inside this collection.
        /// </summary>
        public int Count
        {
            get { lock (Locker) return Dictionary.Count; }
        }
    }
}
