using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Presenter for a set point value and actual value that can both be changed by setter and getter driver's methods.
    /// </summary>
    public partial class SetPointActualPresenter<T> : IDisposable where T : IConvertible, IComparable
    {
        #region Constructors
        public SetPointActualPresenter()
        { }
        #endregion
        #region Methods
        #region Destructor/Dispose
        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method 
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~SetPointActualPresenter()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
        #endregion
        #region Virtual methods (For derived classess)
        /// <summary>
        /// Converts the value (which has the unit provided by the actual value parameter) to a string to be displayed with the given precision.
        /// </summary>
        /// <param name="value">Double to display.</param>
        /// <param name="precision">Precision in text displayed and indirectly by the decimal number displayed.</param>
        /// <returns>String version of the given value as as string to display.</returns>
        protected virtual String ValueToDisplay(T value, int precision)
        {
            // By default, values are formatted with the given precision and no unit conversion.
            // Derived classes override this to convert.
            return Formatting.ValueToString<T>(value, precision);
        }

        /// <summary>
        /// Gets the unit associated with the displayed value (it's the actual value paramter unit).
        /// </summary>
        /// <returns>The unit of the displayed value for both set point and actual value.</returns>
        protected virtual Unit UnitToDisplay()
        {
            // Both the set point and the actual value are shown in the actual parameter's unit.
            // The set point's unit is never consulted.
            return ActualParameter.Unit;
        }
        #endregion
        #endregion
        #region Properties
        protected NumericalParameter <T> ActualParameter
        {
            get
            {
                return mActualParameter;
            }
        }
        protected NumericalParameter <T> SetPointParameter
        {
            get
            {
                return mSetPointParameter;
            }
        }
        protected ISetPointActualView View
        {
            get
            {
                return mView;
            }
        }
        protected Boolean Connected
        {
            get
            {
                // Both parameters must be set. The view is not part of this test.
                return (null != mActualParameter && null != mSetPointParameter);
            }
        }
        #endregion
        #region Events handlers
        /// <summary>
        /// Event handler that is invoked when the actual parameter changes.
        /// Is used to update the actual value field in the view.
        /// </summary>
        private void mActualParameter_ValueChanged(object sender, NumericalValueChangedEventArgs<T> e)
        {
            // The value is re-read from the parameter instead of e, so any ValueToDisplay override
            // is applied to the current value.
            mView.ActualValue = ValueToDisplay(mActualParameter.Value, mActualParameter.Precision);
        }

        /// <summary>
        /// Event handler that is invoked when the setpoint parameter changes.
        /// Is used to update the setpoint value field in the view.
        /// </summary>
        private void mSetPointParameter_ValueChanged(object sender, NumericalValueChangedEventArgs<T> e)
        {
            mView.SetPointValue = ValueToDisplay(mSetPointParameter.Value, mSetPointParameter.Precision);
        }

        /// <summary>
        /// Event handler that is invoked when the setpoint parameter changes its precision.
        /// Is used to update the setpoint precision in the view.
        /// </summary>
        private void mSetPointParameter_PrecisionChanged(object sender, NumericalPrecisionChangedEventArgs e)
        {
            // A precision change reformats the current value with the new precision.
            mView.SetPointValue = ValueToDisplay(mSetPointParameter.Value, mSetPointParameter.Precision);
        }

        /// <summary>
        /// Event handler that is invoked when the actual parameter changes its precision.
        /// Is used to update the actual precision in the view.
        /// </summary>
        private void mActualParameter_PrecisionChanged(object sender, NumericalPrecisionChangedEventArgs e)
        {
            // The actual field is re-rendered the same way as the set point field.
            mView.ActualValue = ValueToDisplay(mActualParameter.Value, mActualParameter.Precision);
        }

        /// <summary>
        /// Event handler that is invoked when the actual value parameter changes its name.
        /// It updates the name of the presenter's view.
        /// </summary>
        private void mActualParameter_NameChanged(object sender, NameChangedEventArgs e)
        {
            // The name and description come only from the actual parameter.
            mView.DisplayName = e.Name;
        }

        /// <summary>
        /// Event handler that is invoked when the actual parameter changes its description.
        /// It updates the description of the presenter's view.
        /// </summary>
        private void mActualParameter_DescriptionChanged(object sender, DescriptionChangedEventArgs e)
        {
            // The view gets the plain description, with no bounds text.
            mView.SetDescription(mActualParameter.Description);            
        }

        /// <summary>
        /// Event handler that is invoked when the actual value parameter changes its unit.
        /// It updates the unit of the presenter's view.
        /// </summary>
        private void mActualParameter_UnitChanged(object sender, NumericalUnitChangedEventArgs e)
        {
            // Goes through UnitToDisplay, so an override can show a different unit than the
            // parameter's own.
            mView.Unit = Tools.UnitToString(UnitToDisplay());
        }
        #endregion
        #region IDisposable interface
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
            // Only an explicit Dispose disconnects. The finalizer path passes false and leaves
            // subscriptions on other objects untouched.
            if(cleanManaged)
            {
                // clean managed objects
                Disconnect();
            }
        }
        #endregion
        #region Data
        private NumericalParameter<T> mActualParameter;
        private NumericalParameter<T> mSetPointParameter;
        private ISetPointActualView mView;
        #endregion

    }
}
