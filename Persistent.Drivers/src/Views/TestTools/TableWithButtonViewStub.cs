/*
 * Joins a table stub and a button stub into one composite view. Settings such as display name,
 * description, enabled, visibility and read-only state are pushed to both parts. Reads of
 * DisplayName and ReadOnlyState, and the validity check, come from the table part alone.
 */
using Persistent.Drivers.Presenters;

namespace Persistent.Drivers.Views.TestTools
{
    public class TableWithButtonViewStub : ITableWithButtonView
    {
        private TableViewStub mTableView;
        private TableButtonViewStub mButtonView;

        /// <summary>
        /// Both parts are created only here, so TableView and TableButtonView return the same
        /// instances for the object's lifetime.
        /// </summary>
        public TableWithButtonViewStub()
        {
            mTableView = new TableViewStub();
            mButtonView = new TableButtonViewStub();
        }

        public ITableView TableView
        {
            get { return mTableView; }
        }

        public ITableButtonView TableButtonView
        {
            get { return mButtonView; }
        }
        
        /// <summary>
        /// The getter reads only the table part, so a name set directly on the button stub is not
        /// reflected here.
        /// </summary>
        public string DisplayName
        {
            get { return mTableView.DisplayName; }
            set
            {
                mTableView.DisplayName = value;
                mButtonView.DisplayName = value;
            }
        }

        public void SetDescription(string description)
        {
            mTableView.SetDescription(description);
            mButtonView.SetDescription(description);
        }

        public void SetEnabled(bool enabled)
        {
            mTableView.SetEnabled(enabled);
            mButtonView.SetEnabled(enabled);
        }

        public void SetVisibility(bool visibility)
        {
            mTableView.SetVisibility(visibility);
            mButtonView.SetVisibility(visibility);
        }

        public bool ReadOnlyState
        {
            get
            {
                return this.mTableView.ReadOnlyState;
            }
            set
            {
                this.mTableView.ReadOnlyState = value;
                this.mButtonView.ReadOnlyState = value;
            }
        }

        /// <summary>
        /// The button part is not consulted; the table stub answers true with an empty message.
        /// </summary>
        public bool IsValid(out string message)
        {
            return this.mTableView.IsValid(out message);
        }
    }
}
