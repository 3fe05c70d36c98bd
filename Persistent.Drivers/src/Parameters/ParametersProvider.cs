/*
 * Guards an object of type T with a Monitor lock. Reading Lock builds an Accessor, which enters
 * the monitor in its constructor and leaves it in Dispose, so access to Parameters belongs inside
 * a using block around Lock. The single-argument constructor uses the parameters instance itself
 * as the lock object.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;


namespace Persistent.Drivers.Parameters
{
    public class ParametersProvider<T> where T : new()
    {
        private T mParameters;

        private readonly object mLockValue;

        public ParametersProvider(T parameters)
            : this(parameters, parameters)
        {
        }

        public ParametersProvider(object lockValue, T parameters)
        {
            this.mParameters = parameters;
            this.mLockValue = lockValue;
        }

        public Accessor Lock
        {
            // Every read takes the lock, and it stays held until that Accessor is disposed.
            get { return new Accessor(this); }
        }

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Nested class is the only way to be friend with the parent class")]
        public class Accessor : System.IDisposable
        {
            private ParametersProvider<T> mProvider;

            public Accessor(ParametersProvider<T> provider)
            {
                this.mProvider = provider;
                // Monitor is re-entrant for the owning thread. Dispose must run on the same thread
                // that entered, because Monitor.Exit requires the owner.
                Monitor.Enter(this.mProvider.mLockValue);
            }

            ~Accessor()
            {
                // The finalizer passes false, which skips Monitor.Exit, because the finalizer
                // thread never owns the monitor.
                this.Dispose(false);
            }

            public T Parameters
            {
                get { return this.mProvider.mParameters; }
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }

            protected virtual void Dispose(bool cleanManaged)
            {
                // Only explicit disposal releases the lock.
                if (!cleanManaged)
                    return;

                Monitor.Exit(this.mProvider.mLockValue);
            }
        }
    }
}
