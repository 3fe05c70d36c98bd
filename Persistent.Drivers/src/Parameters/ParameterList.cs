using System.Collections.Generic;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// A list of parameters of the same kind, of variable length.
    /// </summary>
    /// <typeparam name="T">Kind of the items.</typeparam>
    public abstract class ParameterList<T> : BaseParameter where T : BaseParameter
    {
        private List<T> mItems = new List<T>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="identifier">The identifier of the parameter</param>
        /// <param name="name">The display name of the parameter</param>
        protected ParameterList(string identifier, string name) : base(identifier, name)
        {
        }

        /// <summary>
        /// Gets the number of items.
        /// </summary>
        public int Count
        {
            get { return mItems.Count; }
        }

        /// <summary>
        /// Gets the item at the given index.
        /// </summary>
        public T this[int index]
        {
            get { return mItems[index]; }
        }

        /// <summary>
        /// Builds a new item, not yet in the list.
        /// </summary>
        public abstract BaseParameter NewItem();

        public void Add(T item)
        {
            mItems.Add(item);
        }

        public void Replace(int index, T item)
        {
            mItems[index] = item;
        }

        public void Remove(int index)
        {
            mItems.RemoveAt(index);
        }

        public override void Accept(IParameterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
