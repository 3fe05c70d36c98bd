/*
 * Holds an ordered list of child parameters whose identifiers are unique, and raises events when
 * children join or leave. Add sends each argument through AddParameter. AddParameter uses Find to
 * turn away any identifier already present and sets Parent on each parameter it accepts. A single
 * ParameterAdded event then reports only the accepted batch. Remove clears Parent and raises
 * ParameterRemoved, but only for a child that is present. FindByName can search depth-first into
 * nested containers, and ContainerEnumerator walks a Collection by index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace Persistent.Drivers.Parameters
{
	using Utilities;
	

	public class ContainerParameterAddedEventArgs : TypedEventArgs<BaseParameter[]>
	{
		public ContainerParameterAddedEventArgs(BaseParameter[] parameters) : base(parameters)
		{
		}
	}

	public class ContainerParameterRemovedEventArgs : TypedEventArgs<BaseParameter>
	{
		public ContainerParameterRemovedEventArgs(BaseParameter value) : base(value)
		{
		}
	}

	/// <summary>
	/// The cursor starts at -1, before the first item. MoveNext first increments and then compares
	/// with Count, so on an empty collection the first MoveNext returns false.
	/// </summary>
	internal class ContainerEnumerator : IEnumerator<BaseParameter>
	{

        private Collection<BaseParameter> mParametersCollection;

		private int mPosition;

		public ContainerEnumerator(Collection<BaseParameter> parametersCollection)
		{
            // Callers are expected to pass a non-null collection; a null argument is skipped here
            // and leaves the field null.
            if (parametersCollection != null)
			    mParametersCollection = parametersCollection;
		    this.mPosition = -1;
		}

        public bool MoveNext()
		{
			this.mPosition++;
			return this.mPosition < mParametersCollection.Count;
		}

		public void Reset()
		{
			this.mPosition = -1;
		}

        object System.Collections.IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}

		public void Dispose()
		{
            // Dropping the reference means MoveNext and Current can no longer be used after
            // Dispose.
            mParametersCollection = null;
			GC.SuppressFinalize(this);
		}

        public BaseParameter Current
		{
			get
			{
                try
				{
					// Reading before the first MoveNext (position -1) or past the end turns the
					// list's ArgumentOutOfRangeException into InvalidOperationException, as the
					// IEnumerator contract expects.
					return this.mParametersCollection[mPosition];
				}
				catch (ArgumentOutOfRangeException)
				{
					throw new InvalidOperationException();
				}
			}
		}
	}

	public class ContainerParameter : BaseParameter
	{
		/// <summary>
		/// Children are kept in insertion order, and AddParameter keeps their identifiers unique.
		/// </summary>
		private Collection<BaseParameter> mParametersCollection;
		
		public ContainerParameter(string identifier, string name) : base(identifier, name)
		{
            this.mParametersCollection = new Collection<BaseParameter>();
		}
		
		public int Count
		{
			get { return this.mParametersCollection.Count; }
		}

        /// <summary>
        /// Returns true of collection in this container parameter is empty. 
        /// </summary>
        /// <time>Time: O(1).</time>
        /// <returns>True, if collection <= 0. </returns>
	    public bool IsEmpty()
	    {
            if(this.mParametersCollection.Count != 0)
                return false;
            return true;
	    }


        /// <summary>
        /// Returns true of collection in container parameter is null or empty. 
        /// </summary>
        /// <time>Time: O(1).</time>
        /// <returns>True, if collection is null or <= 0. </returns>
        public static bool IsNullOrEmpty(ContainerParameter container)
	    {
            // A null container counts as empty, so callers can test a possibly missing container
            // in one call.
            if (container != null && !container.IsEmpty())
                return false;
            return true;
	    }

		/// <summary>
        /// This method finds a base parameter with a specific identifier.
        /// </summary>
        /// <time>Time: O(n * m), where n is size of Collection and m is size of Identifier. </time>
        /// <param name="identifier">Identifier of base parameter being searched.</param>
        /// <returns>Base parameter being searched or null.</returns>
		public BaseParameter Find(string identifier)
		{
            // Linear scan of direct children only, using ordinal, case-sensitive string equality;
            // the first match is returned and nested containers are not searched.
            foreach (BaseParameter parameter in this.mParametersCollection)
			{
				if (parameter.Identifier == identifier)
					return parameter;
			}
			return null;
		}

        public ReadOnlyCollection<BaseParameter> Parameters
		{
            get {
                // Each read returns a new read-only wrapper around the live list, so later Add or
                // Remove calls show through it, but callers cannot change it.
                return new ReadOnlyCollection<BaseParameter>(this.mParametersCollection); }
		}

		public void Add(params BaseParameter[] parameters)
		{
			List<BaseParameter> added = new List<BaseParameter>(parameters.Length);

			foreach (BaseParameter parameter in parameters)
			{
				if (this.AddParameter(parameter))
				{
					added.Add(parameter);
				}
			}

			// Example: Add(a, b) where b's identifier already exists adds only a, and the event
			// carries [a]. If every argument is rejected, no event fires.
			if (added.Count > 0)
			{
				this.EmitParameterAdded(added.ToArray());
			}
		}

		public void Remove(BaseParameter parameter)
		{
            // A parameter that is not a child is ignored: no removal, no change to its Parent, and
            // no event.
            if (this.mParametersCollection.Contains(parameter))
			{
                this.mParametersCollection.Remove(parameter);
				// Parent is cleared before the event is raised, so handlers already see the
				// parameter as detached.
				parameter.Parent = null;
				this.EmitParameterRemoved(parameter);
			}
		}

		public bool Contains(BaseParameter parameter)
		{
            return this.mParametersCollection.Contains(parameter);
		}

		/// <summary>
		/// Each child's own name is checked before its subtree, depth-first, in list order. A match
		/// nested in an earlier container therefore wins over a direct child further down. Names
		/// are not checked for uniqueness, so the first match found is returned.
		/// </summary>
		public BaseParameter FindByName(string name, bool recursive)
		{
            foreach (BaseParameter parameter in this.mParametersCollection)
			{
				if (parameter.Name == name)
					return parameter;

				if (recursive)
				{
					ContainerParameter container = parameter as ContainerParameter;
					if (container != null)
					{
						BaseParameter p = container.FindByName(name, true);
						if (p != null)
							return p;
					}
				}
			}
			return null;
		}
	
		#region ParameterAdded

        public event EventHandler<ContainerParameterAddedEventArgs> ParameterAdded;

		private void EmitParameterAdded(BaseParameter[] parameters)
		{
			// Copying the delegate to a local means a handler that unsubscribes between the null
			// check and the call cannot cause a null invocation.
			EventHandler<ContainerParameterAddedEventArgs> eh = this.ParameterAdded;
			if (eh != null)
			{
				eh(this, new ContainerParameterAddedEventArgs(parameters));
			}
		}

		#endregion

		#region ParameterRemoved

        public event EventHandler<ContainerParameterRemovedEventArgs> ParameterRemoved;

		private void EmitParameterRemoved(BaseParameter parameter)
		{
			EventHandler<ContainerParameterRemovedEventArgs> eh = this.ParameterRemoved;
			if (eh != null)
			{
				eh(this, new ContainerParameterRemovedEventArgs(parameter));
			}
		}

		#endregion

		private bool AddParameter(BaseParameter parameter)
		{
			// Duplicates are detected by identifier through Find, so adding the same instance
			// twice is also rejected. This makes each added parameter cost a scan of the current
			// children.
			if (this.Find(parameter.Identifier) == null)
			{
                this.mParametersCollection.Add(parameter);
				// Parent is set only for accepted parameters; a rejected duplicate keeps whatever
				// parent it had.
				parameter.Parent = this;
				return true;
			}
			return false;
		}

		public override void Accept(IParameterVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
