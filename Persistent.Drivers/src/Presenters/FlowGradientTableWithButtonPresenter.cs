using System;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Owns a button presenter and a table presenter built from one data presenter. Connected state
    /// is tracked by mButtonPresenter alone.
    /// </summary>
    public class FlowGradientTableWithButtonPresenter : IDisposable
    {
        #region Constructors

        public FlowGradientTableWithButtonPresenter()
        {
        }

        public FlowGradientTableWithButtonPresenter(FlowGradientTableDataPresenter dataPresenter, ITableWithButtonView view)
        {
            Connect(dataPresenter, view);
        }

        #endregion

        #region Methods

        #region Connection

        public void Connect(FlowGradientTableDataPresenter dataPresenter, ITableWithButtonView view)
        {
            // Connecting again first drops the previous pair, so old presenters don't stay
            // attached to a view.
            if(null != mButtonPresenter)
                Disconnect();

            // The data presenter's table must be a FlowGradientTableParameter, because line 42
            // dereferences the cast result.
            FlowGradientTableParameter flowTable = dataPresenter.Table as FlowGradientTableParameter;

            mButtonPresenter = new FlowGradientTableButtonPresenter(dataPresenter, view.TableButtonView, view.TableView);
            mTablePresenter = new FlowGradientTablePresenter(dataPresenter, view.TableView);

            // The first flow-rate column is always made read-only in the table view.
            view.TableView.SetColumnReadOnly(flowTable.GetFlowRateColumn(0).ColumnIndex, true);
        }

        public void Disconnect()
        {
            // Calling Disconnect again, or before any Connect, does nothing.
            if(null == mButtonPresenter)
                return;

            mTablePresenter.Dispose();
            mButtonPresenter.Dispose();
            mTablePresenter = null;
            mButtonPresenter = null;
        }
        #endregion

        #region IDisposable members

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method 
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~FlowGradientTableWithButtonPresenter()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose( bool cleanManaged )
        {
            // The finalizer passes false, so only an explicit Dispose disconnects.
            if(cleanManaged)
            {
                // clean managed objects
                Disconnect();
            }
        }
        #endregion
        #endregion

        #region Data 
        FlowGradientTableButtonPresenter mButtonPresenter;
        FlowGradientTablePresenter mTablePresenter;
        #endregion
    }
}
