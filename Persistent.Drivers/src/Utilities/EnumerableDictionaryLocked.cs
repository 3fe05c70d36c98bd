using System;
using System.Collections.Generic;


namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// This type provides a locker for safe dictionary enumeration.
    /// </summary>
    public class EnumerableDictionaryLocked<TKey, TValue> : DictionaryThreadSafe<TKey, TValue>, IDisposable
    {
        /// <summary>
        /// Constructor for this specific type
        /// </summary>
        /// <param name="dictionary">Dictionary to use</param>
        /// <param name="locker">Locker to use</param>
        internal EnumerableDictionaryLocked(Dictionary<TKey, TValue> dictionary, object locker)
            : base(dictionary, locker)
        {
            // We must lock the current class at the very moment where the constructor is called.
            // We use Monitor instead of lock(object) to preserve the lock while the implementation's using() statement has started to be initalized.
            System.Threading.Monitor.Enter(Locker);
        }

        /// <summary>
        /// Enumerates through all elements of the current dictionary
        /// </summary>
        /// <returns>Dictionary enumerator</returns>
        public Dictionary<TKey, TValue>.Enumerator GetEnumerator()
        {
            // Enumerate only inside the locked scope, before Dispose; after that the enumerator
            // reads the dictionary with no lock held.
            return Dictionary.GetEnumerator();
        }

        #region Dispose
        /// <summary>
        /// Finalize method
        /// </summary>
        ~EnumerableDictionaryLocked()
        {
            // The finalizer never calls Monitor.Exit, because it runs on the finalizer thread,
            // which does not own the lock.
            Dispose(false);
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Real disposal method
        /// </summary>
        /// <param name="cleanManaged">If managed infos must be cleaned also</param>
        private void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // The current thread was locked at the construction ; we can unlock it now.
                // We use Monitor instead of lock(object) to preserve the lock while the implementation's using() statement has started to be initalized.
                System.Threading.Monitor.Exit(Locker);
            }
        }
        #endregion
    }
}
