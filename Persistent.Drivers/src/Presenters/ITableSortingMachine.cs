using System;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Maps rows between their original order and the sorted order; the mapping is rebuilt by
    /// Update once IsDirty tells it is stale.
    /// </summary>
    public interface ITableSortingMachine : IDisposable
    {
        bool IsDirty();
        void Update();
        bool IsSortedColumn(int columnIndex);
        int OriginalRowIndexToSortedIndex(int originalIndex);
        int SortedRowIndexesToOriginalIndexes(int sortedIndex);
    }
}
