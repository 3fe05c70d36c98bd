using System;
using System.Collections.ObjectModel;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Stores the error message and the rejected text of table cells.
    /// </summary>
    public interface ITablePresenterCellsErrors
    {
        void SetError(int columnIndex, int rowIndex, String message, String value);
        void Clear(int columnIndex, int rowIndex);
        void ClearAll();
        void RowsRemoved(int rowStartIndex, int count);
        Boolean IsSet(int columnIndex, int rowIndex, out String message, out String value);
        void GetCellsInErrorOrEmpty(ref Collection<CellLocation> collection);
        int ErrorCount { get; }
    }
}
