/*
 * Keeps the first pump's flow-rate column of a flow gradient table equal to 100 minus the other
 * pumps' flow rates in the same row. It owns an InternalFlowGradientPresenter, which binds the
 * table to a view. It also handles that presenter's AboutToSetParameterCellValue event, which
 * fires before an edited value is written. The handler recomputes column 0 for the edited row and
 * then either writes the new value or marks the cell with an overflow error. Connect must run,
 * through the constructor or directly, before edits arrive. Disconnect, which Dispose also runs,
 * unhooks the handler and disposes the inner presenter.
 */
using System;
using Persistent.Drivers.Views;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities;
using System.Globalization;

namespace Persistent.Drivers.Presenters
{
    internal class FlowGradientTablePresenter : IDisposable
    {
        #region Fields

        private InternalFlowGradientPresenter mTablePresenter;
        private FlowGradientTableParameter mParameter;
        private FlowGradientTableDataPresenter mDataPresenter;

        #endregion

        #region Events

        /// <summary>
        /// Runs before the inner presenter writes the edit, so it works from the new text in
        /// e.Value rather than the stored cell. Edits to column 0 itself, or to any column with a
        /// lower index, leave column 0 alone.
        /// </summary>
        private void mTablePresenter_AboutToSetParameterCellValue(object sender, AboutToSetParameterCellValueEventArgs e)
        {
            if (e.ColumnIndex > mParameter.GetFlowRateColumn(0).ColumnIndex)
            {
                AdjustFlowRateColumn(e);
            }
        }

        #endregion

        #region Behavior

        /// <summary>
        /// Example with three pumps: typing 30 for pump 1 while pump 2 holds 20 gives 100 - (30 +
        /// 20) = 50 for pump 0. Typing 70 while pump 2 holds 40 gives -10, which becomes an
        /// overflow error on pump 0 and leaves its stored value unchanged.
        /// </summary>
        private void AdjustFlowRateColumn(AboutToSetParameterCellValueEventArgs e)
        {
            double value = Formatting.StringToValue<double>(e.Value, CultureInfo.CurrentCulture);
            NumericalColumnParameter<double> column = mParameter.GetColumn<NumericalColumnParameter<double>>(e.ColumnIndex);

            // A value outside the edited column's bounds is not used to recompute pump 0.
            if (column.Bounds.Check(value) == false)
            {
                return;
            }

            double flowRateAccumulation = value;

            // Starts at 1 because column 0 is the one being computed. The edited column is skipped
            // because its new value is already in the sum and its stored value is still the old
            // one.
            for (int i = 1; i < mParameter.NumberOfPumps; i++)
            {
                if (mParameter.GetColumn<NumericalColumnParameter<double>>(e.ColumnIndex) != mParameter.GetFlowRateColumn(i))
                {
                    flowRateAccumulation += mParameter.GetFlowRateColumn(i).GetValue(e.RowIndex);
                }
            }

            double result = 100.0 - flowRateAccumulation;

            if (result < 0)
            {
                mTablePresenter.SetOverflowError(e.RowIndex, result);
                return;
            }

            // A total within range removes any earlier overflow mark on this row before column 0
            // is written.
            mTablePresenter.ClearOverflowError(e.RowIndex);

            mParameter.GetFlowRateColumn(0).SetValue(e.RowIndex, result);
        }

        #endregion

        #region Constructors

        public FlowGradientTablePresenter()
        {
        }

        public FlowGradientTablePresenter(FlowGradientTableDataPresenter dataPresenter, ITableView view)
        {
            Connect(dataPresenter, view);
        }

        #endregion

        #region Connect-Disconnect

        /// <summary>
        /// Expects the data presenter's Table to be a FlowGradientTableParameter. The inner
        /// presenter is built here and its event hooked, so every later cell edit passes through
        /// AdjustFlowRateColumn.
        /// </summary>
        public void Connect(FlowGradientTableDataPresenter dataPresenter, ITableView view)
        {
            mDataPresenter = dataPresenter;
            mParameter = mDataPresenter.Table as FlowGradientTableParameter;

            mTablePresenter = new InternalFlowGradientPresenter(dataPresenter, view);
            mTablePresenter.AboutToSetParameterCellValue += mTablePresenter_AboutToSetParameterCellValue;
        }

        public void Disconnect()
        {
            if (mTablePresenter != null)
            {
                mTablePresenter.AboutToSetParameterCellValue -= mTablePresenter_AboutToSetParameterCellValue;
                mTablePresenter.Dispose();
                mTablePresenter = null;
            }

            mDataPresenter = null;
            mParameter = null;
        }

        #endregion

        #region Destructor/IDisposable Members

        /// <summary>
        /// The finalizer passes false, which does no work here; the handler is only unhooked
        /// through Dispose or Disconnect.
        /// </summary>
        ~FlowGradientTablePresenter()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                Disconnect();
            }
        }

        #endregion
    }
}
