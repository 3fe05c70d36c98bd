using System;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Connects a text parameter (StringParameter) to a textable widget (TextView).
    /// </summary>
    public class StringPresenter : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parameter">The parameter that represents the textable parameter.</param>
        /// <param name="view">The textable's view.</param>
        public StringPresenter(StringParameter parameter, ITextView view)
        {
            // Connect also disconnects anything previously connected.
            Connect(parameter, view);
        }
        public StringPresenter()
        {
        }
        #endregion

        #region Methods

        #region IDisposable Members

        ~StringPresenter()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off of the finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(Boolean cleanManaged) executes in two distinct scenarios.
        // If the cleanManaged parameter is true, then the method has been called
        // directly or indirectly by a user’s code. Managed and unmanaged resources can be disposed.
        protected virtual void Dispose(Boolean cleanManaged)
        {
            if(cleanManaged)
            {
                // clean managed objects
                Disconnect();
            }
        }
        #endregion
        
        #region Events handlers

        /// <summary>
        /// Event handler that is invoked when the parameter changes its value.
        /// It updates the value of the presenter's view.
        /// </summary>
        private void mParameter_ValueChanged(object sender, StringValueChangedEventArgs e)
        {
            // Takes the text from the event arguments, not from the parameter.
            mView.Value = e.Value;
        }

        /// <summary>
        /// Event handler that is invoked when the parameter changes its description.
        /// It updates the description of the presenter's view.
        /// </summary>
        private void mParameter_DescriptionChanged(object sender, DescriptionChangedEventArgs e)
        {
            mView.SetDescription(this.BuildDescription());
        }

        /// <summary>
        /// Event handler that is invoked when the parameter changes its name.
        /// It updates the name of the presenter's view.
        /// </summary>
        private void mParameter_NameChanged(object sender, NameChangedEventArgs e)
        {
            mView.DisplayName = e.Name;
        }

        /// <summary>
        /// Event handler that is invoked when the view is requested to perform a Restore operation.
        /// It is used to set back the presenter's view's value.
        /// </summary>
        private void mView_Restore(object sender, EventArgs e)
        {
            // Restore discards the edit by reloading the parameter's current value.
            mView.Value = mParameter.Value;
        }

        /// <summary>
        /// Event handler that is invoked when the view's value is changed.
        /// Its used to update and refresh the presenter's view.
        /// </summary>
        private void mView_ValueChanged(object sender, TextValueChangedEventArgs e)
        {
            // AboutToSetParameterValue subscribers may rewrite Value, set Cancel, or set Error
            // before anything reaches the parameter.
            try
            {
                AboutToSetParameterValueEventArgs args = new AboutToSetParameterValueEventArgs(e.Value);
                if(null != this.AboutToSetParameterValue)
                    this.AboutToSetParameterValue(this, args);

                // A non-empty Error wins over Cancel. The message is shown, the parameter is left
                // alone, and the view keeps the typed text.
                if(String.IsNullOrEmpty(args.Error))
                {
                    // The parameter gets args.Value, so a handler's rewrite is what gets stored.
                    if(!args.Cancel)
                        mParameter.Value = args.Value;
                }
                else
                {
                    mView.DisplayError(args.Error);
                    return;
                }
            }
            catch(InvalidStringException ex)
            {
                // A setter rejection is shown the same way, and the view is not reset.
                mView.DisplayError(ex.Message);
                return;
            }

            // Reloading from the parameter shows what it actually holds. After a Cancel, this
            // reverts the typed text.
            mView.Value = mParameter.Value;
        }

        #endregion

        /// <summary>
        /// Initializes the presenter and connects the text parameter
        /// and its view.
        /// </summary>
        /// <param name="parameter">The parameter that represents the textable parameter.</param>
        /// <param name="view">The textable's view.</param>
        public void Connect(StringParameter parameter, ITextView view)
        {
            Disconnect();

            mParameter = parameter;
            mView = view;

            // The view is filled before the handlers below are attached. Any ValueChanged raised
            // by these assignments doesn't reach mView_ValueChanged.
            mView.DisplayName = mParameter.Name;
            mView.SetDescription(this.BuildDescription());
            mView.Value = mParameter.Value;

            mView.ValueChanged += new EventHandler<TextValueChangedEventArgs>(mView_ValueChanged);
            mView.Restore += new EventHandler(mView_Restore);

            mParameter.NameChanged += new EventHandler<NameChangedEventArgs>(mParameter_NameChanged);
            mParameter.DescriptionChanged += new EventHandler<DescriptionChangedEventArgs>(mParameter_DescriptionChanged);
            mParameter.ValueChanged += new EventHandler<StringValueChangedEventArgs>(mParameter_ValueChanged);
        }

        /// <summary>
        /// Disconnects the presenter and the more resources from other objects,
        /// setting the internal data to null.
        /// </summary>
        public void Disconnect()
        {
            // Connected only tests mParameter, so mView is assumed set whenever mParameter is.
            if(!Connected)
            {
                // Nothing is connected.
                return;
            }
        
            // Stop listening.
            mParameter.NameChanged -= new EventHandler<NameChangedEventArgs>(mParameter_NameChanged);
            mParameter.DescriptionChanged -= new EventHandler<DescriptionChangedEventArgs>(mParameter_DescriptionChanged);
            mParameter.ValueChanged -= new EventHandler<StringValueChangedEventArgs>(mParameter_ValueChanged);
            // The view handlers are removed before the blanking below. Empty text written to the
            // view then doesn't reach the parameter.
            mView.ValueChanged -= new EventHandler<TextValueChangedEventArgs>(mView_ValueChanged);
            mView.Restore -= new EventHandler(mView_Restore);

            // Go blank.
            mView.DisplayName = "";
            mView.SetDescription("");
            mView.Value = "";

            // Free memory.
            mParameter = null;
            mView = null;
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised before each view-driven write, never for changes coming from the parameter.
        /// </summary>
        public event EventHandler<AboutToSetParameterValueEventArgs> AboutToSetParameterValue;
        #endregion

        #region Properties
        private Boolean Connected
        {
            get { return (null != mParameter); }
        }
        #endregion
        
        #region Internal Methods

        private String BuildDescription()
        {
            return mParameter.Description;
        }

        #endregion

        #region Data
        private StringParameter mParameter;
        private ITextView mView;
        #endregion


    }

    /// <summary>
    /// Value, Cancel and Error are writable so a handler can replace, veto, or reject the pending
    /// value.
    /// </summary>
    public class AboutToSetParameterValueEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">Indicates the value that is about to be set.</param>
        public AboutToSetParameterValueEventArgs(String value)
        {
            this.Value = value;
            this.Cancel = false;
            this.Error = null;
        }
        #endregion

        #region Properties
        public String Value
        {
            get;
            set;
        }
        public Boolean Cancel
        {
            get;
            set;
        }
        public String Error
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Same contract as AboutToSetParameterValueEventArgs, for one table cell. The coordinates are
    /// fixed once constructed.
    /// </summary>
    public class AboutToSetParameterCellValueEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell.</param>
        /// <param name="rowIndex">The row index of the cell.</param>
        /// <param name="value">Indicates the value that is about to be set.</param>
        public AboutToSetParameterCellValueEventArgs(int columnIndex, int rowIndex, String value)
        {
            this.ColumnIndex = columnIndex;
            this.RowIndex = rowIndex;

            this.Value = value;
            this.Cancel = false;
            this.Error = null;
        }
        #endregion

        #region Properties
        public int ColumnIndex
        {
            get;
            private set;
        }
        public int RowIndex
        {
            get;
            private set;
        }
        public String Value
        {
            get;
            set;
        }
        public Boolean Cancel
        {
            get;
            set;
        }
        public String Error
        {
            get;
            set;
        }
        #endregion
    }

}
