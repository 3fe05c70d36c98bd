namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Class for the table which do not have a sort yet.
    /// </summary>
    class NullTableSortingMachine : ITableSortingMachine
    {
        /// <summary>
        /// Stands in for an unsorted table: nothing is ever dirty or sorted.
        /// </summary>
        public bool IsDirty()
        {
            return false;
        }

        public bool IsSortedColumn(int columnIndex)
        {
            return false;
        }

        /// <summary>
        /// Row indexes map to themselves in both directions.
        /// </summary>
        public int OriginalRowIndexToSortedIndex(int originalIndex)
        {
            return originalIndex;
        }

        public int SortedRowIndexesToOriginalIndexes(int sortedIndex)
        {
            return sortedIndex;
        }

        public void Update()
        {
            // Always up to date!
        }

        public void Dispose()
        {
            // No resources to free.
        }
    }
}
