/*
 * Tracks values that were refused for a row because another row of a numeric column already holds
 * the same value, so the presenter can keep showing and flagging them. Values are compared as
 * strings formatted at the column's precision in the invariant culture, so two doubles that format
 * alike count as duplicates. Two maps are kept in step: one from each refused row to the value it
 * was refused with, and one from each such value to its refused rows. CanSetValue fills them,
 * ClearError and RemovingRow shrink or shift them, and HasDuplicatedValue reads them to flag both
 * the refused row and any row whose stored value matches.
 */
using System;
using System.Collections.Generic;
using Persistent.Drivers.Parameters;


namespace Persistent.Drivers.Presenters.ExtraTableDataPresenters
{
  internal class DuplicatedCellValuesHandler
  {
    /// <summary>
    /// When true, row 0 is an initials row and is left out of the duplicate scan.
    /// </summary>
    private bool mHasInitialsRow;
    private NumericalColumnParameter<double> mColumn;
    /// <summary>
    /// Maps a formatted value to the rows whose entry with that value was refused; a list holds
    /// each row at most once, and a list that becomes empty is removed.
    /// </summary>
    private Dictionary<String, List<int>> mDuplicatedValues;
    /// <summary>
    /// Maps a refused row to the formatted value it was refused with; this is the reverse of
    /// mDuplicatedValues.
    /// </summary>
    private Dictionary<int, String> mDuplicatedRows;

    /// <summary>
    /// Registers rowIndex under value, creating the list on first use and skipping a row that is
    /// already listed.
    /// </summary>
    private void AddDuplicatedValue(String value, int rowIndex)
    {
      if (mDuplicatedValues.ContainsKey(value))
      {
        IList<int> coll = mDuplicatedValues[value];
        if (!coll.Contains(rowIndex))
        {
          coll.Add(rowIndex);
        }
      }
      else
      {
        List<int> coll = new List<int>();
        coll.Add(rowIndex);
        mDuplicatedValues.Add(value, coll);
      }
    }

    /// <summary>
    /// A row keeps only its latest refused value, overwriting an earlier one.
    /// </summary>
    private void AddDuplicatedRow(int rowIndex, String value)
    {
      if (mDuplicatedRows.ContainsKey(rowIndex))
        mDuplicatedRows[rowIndex] = value;
      else
          mDuplicatedRows.Add(rowIndex, value);
    }

    private String ValueToString(double value)
    {
      return Drivers.Utilities.Formatting.ValueToString<double>(value, mColumn.Precision, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Empty cells map to null so callers can tell them apart from any formatted number.
    /// </summary>
    private String ValueToString(int rowIndex)
    {
      if (mColumn.IsEmpty(rowIndex))
      {
        return null;
      }
      else
      {
        return ValueToString(mColumn.GetValue(rowIndex));
      }
    }

    /// <summary>
    /// Drops the refused entry of a row that is in mDuplicatedRows, and removes the value's list
    /// once no row is left in it.
    /// </summary>
    private void ClearErrorOnModifiedRow(int rowIndex)
    {
      String tValue = mDuplicatedRows[rowIndex];
      mDuplicatedRows.Remove(rowIndex);
      IList<int> coll = mDuplicatedValues[tValue];
      coll.Remove(rowIndex);
      if (coll.Count == 0)
      {
        mDuplicatedValues.Remove(tValue);
      }
    }

    /// <summary>
    /// Handles a row whose own stored value may be blocking another row. If exactly one row was
    /// refused with this row's value, that conflict counts as resolved and its records are removed.
    /// With applyValue, the refused row then receives this row's current column value, which is
    /// still the old value because callers run this before the new value is written.
    /// </summary>
    private void ClearErrorOnNotModifiedRow(int rowIndex, bool applyValue)
    {
      String value = ValueToString(rowIndex);
      if (value == null)
      {
        return;
      }

      if (mDuplicatedValues.ContainsKey(value))
      {
        IList<int> coll = mDuplicatedValues[value];
        if (coll.Count == 1)
        {
          mDuplicatedRows.Remove(coll[0]);
          mDuplicatedValues.Remove(value);
          if (applyValue)
          {
            mColumn.SetValue(coll[0], mColumn.GetValue(rowIndex));
          }
        }
      }
    }

    /// <summary>
    /// A row with a refused entry is cleared as the refused side; any other row is checked as the
    /// possible blocking side.
    /// </summary>
    private void ClearError(int rowIndex, bool applyValue)
    {
      if (mDuplicatedRows.ContainsKey(rowIndex))
      {
        ClearErrorOnModifiedRow(rowIndex);
      }
      else
      {
        ClearErrorOnNotModifiedRow(rowIndex, applyValue);
      }
    }

    /// <summary>
    /// Shifts the stored indexes of rows above a removed row down by one, so both maps keep
    /// matching the table. Example: with refused rows {3, 5} and row 4 removed, the keys become {3,
    /// 4}, and the list entry 5 becomes 4.
    /// </summary>
    private void DecrementRowIndexesAbove(int rowIndex)
    {
      Dictionary<int, String> transformedDictionary = mDuplicatedRows;
      mDuplicatedRows = new Dictionary<int, String>();
      // Collects only the values whose refused rows moved, so only their lists are rewritten
      // below.
      List<string> transformedDuplicatedValues = new List<string>(mDuplicatedValues.Count);

      //ttransforming dictionary key values
      foreach (KeyValuePair<int, String> kvp in transformedDictionary)
      {
        if (kvp.Key > rowIndex)
        {
          if (!transformedDuplicatedValues.Contains(kvp.Value))
            transformedDuplicatedValues.Add(kvp.Value);
          mDuplicatedRows.Add(kvp.Key - 1, kvp.Value);
        }
        else
        {
          mDuplicatedRows.Add(kvp.Key, kvp.Value);
        }
      }

      //tranforming column of values related to dictionary
      foreach (String value in transformedDuplicatedValues)
      {
        IList<int> coll = mDuplicatedValues[value];
        for (int i = 0; i < coll.Count; ++i)
        {
          if (coll[i] > rowIndex)
          {
            coll[i] = coll[i] - 1;
          }
        }
      }
    }

    public DuplicatedCellValuesHandler(NumericalColumnParameter<double> column, bool hasInitialsRow)
    {
      mHasInitialsRow = hasInitialsRow;
      mColumn = column;
      mDuplicatedValues = new Dictionary<String, List<int>>();
      mDuplicatedRows = new Dictionary<int, String>();
    }

    /// <summary>
    /// Returns false and records the row when another non-empty row (not rowIndex and not the
    /// initials row) already formats to the same string as value; otherwise returns true. Any
    /// earlier error for the row is cleared first so a retry starts fresh.
    /// </summary>
    internal bool CanSetValue(int rowIndex, double value)
    {
      ClearError(rowIndex, true);
      String tValue = ValueToString(value);
      int tStart = mHasInitialsRow ? 1 : 0;
      for (int i = tStart; i < mColumn.RowCount; ++i)
      {
        if (i != rowIndex && !mColumn.IsEmpty(i) && ValueToString(i) == tValue)
        {
          AddDuplicatedValue(tValue, rowIndex);
          AddDuplicatedRow(rowIndex, tValue);
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// For a refused row, returns its refused value parsed back from the invariant string. For a
    /// row whose stored value matches a refused value, returns its own value. Otherwise returns
    /// false and leaves value as NaN.
    /// </summary>
    internal bool HasDuplicatedValue(int rowIndex, out double value)
    {
      value = Double.NaN;
      if (mDuplicatedRows.ContainsKey(rowIndex))
      {
        value = Drivers.Utilities.Formatting.StringToValue<double>(mDuplicatedRows[rowIndex], System.Globalization.CultureInfo.InvariantCulture);
        return true;
      }
      String tValue = ValueToString(rowIndex);
      if (tValue == null)
      {
        return false;
      }
      if (mDuplicatedValues.ContainsKey(tValue))
      {
        value = mColumn.GetValue(rowIndex);
        return true;
      }
      return false;
    }

    internal void ClearError(int rowIndex)
    {
      ClearError(rowIndex, false);
    }

    /// <summary>
    /// Must run before the table removes the row, since ClearError reads the row's current value by
    /// its old index.
    /// </summary>
    internal void RemovingRow(int rowIndex)
    {
      ClearError(rowIndex, true);
      DecrementRowIndexesAbove(rowIndex);
    }

    internal void ClearAll()
    {
      mDuplicatedRows.Clear();
      mDuplicatedValues.Clear();
    }

    /// <summary>
    /// Holds the row indexes of refused rows only, copied into a new collection; rows that merely
    /// hold the matching value are not included.
    /// </summary>
    internal System.Collections.ObjectModel.Collection<int> DuplicatedCells
    {
      get
      {
        System.Collections.ObjectModel.Collection<int> coll = new System.Collections.ObjectModel.Collection<int>();
        foreach (int rowIndex in mDuplicatedRows.Keys)
        {
          coll.Add(rowIndex);
        }
        return coll;
      }
    }

  }
}
