using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace Persistent.Drivers.Utilities
{
    public class CollectionThreadSafe<T>
    {
        /// <summary>
        /// Every public member takes Locker. Subclasses share the same Collection and Locker, so a
        /// locked view and the original exclude each other.
        /// </summary>
        protected Collection<T> Collection { get; private set; }

        protected object Locker { get; private set; }

        protected CollectionThreadSafe(Collection<T> collection, object locker)
        {
            Collection = collection;
            Locker = locker;
        }

        public CollectionThreadSafe()
            : this(new Collection<T>(), new object())
        {
        }

        /// <summary>
        /// Lock the object at for all operations
        /// </summary>
        /// <remarks>
        /// returned disposable needs to be disposed
        /// </remarks>
        public EnumerableCollectionLocked<T> Lock
        {
            get
            {
                // Each read of this property acquires the monitor. The caller must dispose the
                // result on the same thread, or the lock stays held and other callers block.
                return new EnumerableCollectionLocked<T>(Collection, Locker);
            }
        }

        public T this[int index]
        {
            get
            {
                lock (Locker)
                {
                    return Collection[index];
                }
            }
        }

        public void Add(T value)
        {
            lock (Locker)
            {
                Collection.Add(value);
            }
        }

        public void Clear()
        {
            lock (Locker)
            {
                Collection.Clear();
            }
        }

        public int Count
        {
            get
            {
                lock (Locker)
                {
                    return Collection.Count;
                }
            }
        }
    }

    public class EnumerableCollectionLocked<T> : CollectionThreadSafe<T>, IDisposable
    {
        internal EnumerableCollectionLocked(Collection<T> collection, Object locker)
            : base(collection, locker)
        {
            // The monitor is re-entrant, so the inherited locked members stay usable on the owning
            // thread while this view holds the lock.
            Monitor.Enter(Locker);
        }

        /// <summary>
        /// Gets an enumerator that iterates through the collection.
        /// </summary>
        /// <remarks>
        /// This method will lock the collection and return an enumerator, useful when the collection is be enumerated via a foreach
        /// </remarks>
        /// <returns>An enumerator for the collection</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Enumeration relies on the lock taken in the constructor, so a foreach must run
            // inside the using block that holds this object.
            return Collection.GetEnumerator();
        }

        /// <summary>
        /// Releases all resources used by this <see cref="Persistent.Drivers.Utilities.EnumerableCollectionLocked"/> object.
        /// </summary>
        ~EnumerableCollectionLocked()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="Persistent.Drivers.Utilities.EnumerableCollectionLocked"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // The finalizer path does not exit, because Monitor.Exit must run on the thread
                // that entered. A view that is never disposed keeps the collection locked.
                Monitor.Exit(Locker);
            }
        }
    }
}
