using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Another driver for <see cref="ITableWithButtonView"/> views.
    /// </summary>
    public class TableWithButtonPresenter: IDisposable
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TableWithButtonPresenter()
        {
        }

        /// <summary>
        /// Constructor.
        /// <para><seealso cref="Connect(TableParameter, ITableWithButtonView)"/></para>
        /// </summary>
        public TableWithButtonPresenter(TableParameter parameter, ITableWithButtonView tableWithButtonView)
        {
            // Both connecting constructors delegate to Connect, so a presenter built either way is
            // already linked to the view.
            Connect(parameter, tableWithButtonView);
        }

        /// <summary>
        /// Constructor.
        /// <para><seealso cref="Connect(ITableWithButtonView, ITableDataPresenter)" /></para>
        /// </summary>
        public TableWithButtonPresenter(ITableWithButtonView tableWithButtonView, ITableDataPresenter dataPresenter)
        {
            Connect(tableWithButtonView, dataPresenter);
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~TableWithButtonPresenter()
        {
            // Finalizer path passes false, so it never touches the child presenters, which may
            // already be finalized.
            Dispose(false);
        }

        #endregion Constructor

        // *********************************************************************

        #region Members

        /// <summary>
        /// Presenter of the table part.
        /// </summary>
        private TablePresenter mTablePresenter;

        /// <summary>
        /// Presenter of the button part.
        /// </summary>
        private TableButtonPresenter mTableButtonPresenter;

        #endregion Members

        // *********************************************************************

        #region Connection

        /// <summary>
        /// Have elements been connected.
        /// </summary>
        private bool Connected
        {
            get
            {
                // The two child presenters are always set and cleared together, so checking one is
                // enough.
                return mTablePresenter != null;
            }
        }

        /// <summary>
        /// Link a table parameter to a view, using the table presenter.
        /// </summary>
        public void Connect(TableParameter parameter, ITableWithButtonView tableWithButtonView)
        {
            // Disconnecting first releases any earlier pair, so calling Connect twice never leaves
            // two presenters attached to one view.
            Disconnect();

            mTablePresenter = new TablePresenter(parameter, tableWithButtonView.TableView);
            mTableButtonPresenter = new TableButtonPresenter();

            // The button presenter also gets the table view, so add, remove and clear can act on
            // the table's rows.
            mTableButtonPresenter.Connect(parameter, tableWithButtonView.TableButtonView, tableWithButtonView.TableView);
        }

        /// <summary>
        /// Link a table view to a data presenter
        /// </summary>
        public void Connect(ITableWithButtonView tableWithButtonView, ITableDataPresenter dataPresenter)
        {
            Disconnect();

            // Same ordering as the parameter overload, but data comes from the data presenter
            // instead of a table parameter.
            mTablePresenter = new TablePresenter(tableWithButtonView.TableView, dataPresenter);
            mTableButtonPresenter = new TableButtonPresenter();

            mTableButtonPresenter.Connect(dataPresenter, tableWithButtonView.TableButtonView, tableWithButtonView.TableView);
        }

        /// <summary>
        /// Cancel connection between the presenter and the view.
        /// </summary>
        public void Disconnect()
        {
            // Calling Disconnect when nothing is connected, or twice, is a no-op.
            if (!Connected)
            {
                return;
            }

            // Children are disconnected before being disposed, then the fields are cleared so
            // Connected reads false afterwards.
            mTablePresenter.Disconnect();

            mTableButtonPresenter.Disconnect();

            mTablePresenter.Dispose();

            mTableButtonPresenter.Dispose();

            mTablePresenter = null;

            mTableButtonPresenter = null;
        }

        #endregion Connection

        // *********************************************************************

        #region IDisposable

        /// <summary>
        /// Dispose the presenter.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // The finalizer is skipped once Dispose has already released the children.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup code
        /// <para>
        /// <seealso cref="Dispose()" />
        /// </para>
        /// </summary>
        /// <param name="cleanManaged">
        /// A boolean flag indicating if managed elements should be cleaned.</param>
        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // Managed cleanup only happens from Dispose(); disposing twice is harmless because
                // Disconnect checks Connected.
                Disconnect();
            }
        }

        #endregion
    }
}
