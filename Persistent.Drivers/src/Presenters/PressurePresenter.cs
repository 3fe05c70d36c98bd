/*
 * Extends NumericalPresenter so a numerical pressure parameter is shown in whatever unit a
 * UnitSelectionParameter currently holds, while the parameter keeps its own unit. Values go out
 * through ValueToDisplay, from the parameter unit to the selected unit, and come back through
 * DisplayToValue in the reverse direction. GetConvertedBounds converts the bounds the same way,
 * both for the help text and for the limit check. Connect assigns the selector before the base
 * Connect runs, and a selector change refreshes the description, the value and the unit label.
 */
using System;
using System.Globalization;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;
using Persistent.Drivers.Views;
using EnumValueChangedEventArgs = Persistent.Drivers.Parameters.EnumValueChangedEventArgs;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Connects one pressure parameter (NumericalParameter) to a numerical widget (TextView),
    /// with support for changing units.
    /// </summary>
    public class PressurePresenter<T> : NumericalPresenter<T> where T : IConvertible, IComparable
    {
        #region Protected ValueToDisplay method
        /// <summary>
        /// Reads the value with the current culture and converts it from the parameter's unit to
        /// the selected unit; ValueToDisplay uses this only when the parameter has no bounds.
        /// </summary>
        protected T ValueToDisplayAsNumerical(T value)
        {
            return Tools.ConvertPressure<T>(value.ToDouble(CultureInfo.CurrentCulture), Parameter.Unit, UnitSelector.ValueAsUnit);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Min and max are widened to double with the invariant culture, then converted to the
        /// selected unit using the parameter's precision. Parameter.Bounds is dereferenced here, so
        /// callers must check it for null first.
        /// </summary>
        private Bounds<double> GetConvertedBounds()
        {
            Bounds<double> oldBounds = new Bounds<double>(Parameter.Bounds.Min.ToDouble(CultureInfo.InvariantCulture),
                                                          Parameter.Bounds.Max.ToDouble(CultureInfo.InvariantCulture));
            Bounds<double> newBounds = Tools.ConvertPressureBounds(oldBounds, Parameter.Unit, UnitSelector.ValueAsUnit, Parameter.Precision);

            return newBounds;
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// Event handler for changes in the pressure selection.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void mSelector_ValueChanged(object sender, EnumValueChangedEventArgs e)
        {
            // Description, value and unit label are each derived again from the newly selected
            // unit, so all three stay consistent.
            View.SetDescription(BuildDescription());
            View.Value = ValueToDisplay(Parameter.Value);
            View.SetUnit(Tools.UnitToString(UnitToDisplay()));
        }

        #endregion

        #region Properties
        /// <summary>
        /// Set by Connect and cleared by Disconnect; the overrides below dereference it, so they
        /// only work while the presenter is connected.
        /// </summary>
        protected UnitSelectionParameter UnitSelector
        {
            get;
            private set;
        }
        #endregion

        #region Constructors

        public PressurePresenter()
        { }

        /// <summary>
        /// Initializes the presenter and connects the pressure parameter
        /// and its view. Also connects the pressure selection combo to
        /// switch between numerical different units.
        /// </summary>
        /// <param name="parameter">The parameter that represents the
        /// numerical parameter.</param>
        /// <param name="selector">The parameter that represents the
        /// pressure selection.</param>
        /// <param name="view">The textable's view.</param>
        public void Connect(NumericalParameter<T> parameter, UnitSelectionParameter selector, ITextView view)
        {
            // Disconnecting first removes the handler from any previous selector; without it, the
            // old selector would keep refreshing this view.
            Disconnect();

            UnitSelector = selector;
            UnitSelector.ValueChanged += new EventHandler<EnumValueChangedEventArgs>(mSelector_ValueChanged);
            // The selector is already stored when the base Connect runs, so any override the base
            // calls during connection can read UnitSelector.
            Connect(parameter, view);
        }

        /// <summary>
        /// Disconnects the presenter and the more resources from other objects,
        /// setting the internal data to null.
        /// </summary>
        public override void Disconnect()
        {
            // Connected comes from the base class; when it is false nothing is unsubscribed, so a
            // second call does nothing.
            if(Connected)
            {
                // Removing through a new delegate instance works because delegates compare equal
                // by target and method.
                UnitSelector.ValueChanged -= new EventHandler<EnumValueChangedEventArgs>(mSelector_ValueChanged);
                UnitSelector = null;
                base.Disconnect();
            }
        }

        #endregion

        #region Overriden methods (protected)
        /// <summary>
        /// The bounds numbers are always in the selected unit, but a unit label is added only when
        /// the parameter itself has a unit; a unit-less parameter gets bounds without a label.
        /// </summary>
        protected override String BuildDescription()
        {
            if(null != Parameter.Bounds)
            {
                Bounds<double> newBounds = GetConvertedBounds();
                
                String newMaxString = newBounds.MaxToString(Parameter.Precision);
                String newMinString = newBounds.MinToString(Parameter.Precision);

                // Create the help text.
                if(Unit.None != Parameter.Unit)
                {
                    return Message.NumericalBoundsDescription(Parameter.Description, newMinString, newMaxString,
                        UnitToDisplay());
                }
                else
                {
                    return Message.NumericalBoundsDescriptionWithoutUnit(Parameter.Description, newMinString, newMaxString);
                }
            }
            else
            {
                // Use the description only.
                return Parameter.Description;
            }
        }


        protected override String ValueToDisplay(T value)
        {
            // With bounds, conversion uses the overload that also takes precision and bounds;
            // without bounds, it goes through ValueToDisplayAsNumerical. The double result is then
            // turned back into T and formatted with the parameter's precision.
            double convertedValue = (null == Parameter.Bounds) ? ValueToDisplayAsNumerical(value).ToDouble(CultureInfo.InvariantCulture) : Tools.ConvertPressure(
                                        value.ToDouble(CultureInfo.InvariantCulture),
                                        Parameter.Precision,
                                        new Bounds<double>(Parameter.Bounds.Min.ToDouble(CultureInfo.InvariantCulture),
                                                           Parameter.Bounds.Max.ToDouble(CultureInfo.InvariantCulture)),
                                        Parameter.Unit, UnitSelector.ValueAsUnit);

            // For integral T, ChangeType rounds half to even, so a converted 2.5 becomes 2 before
            // formatting.
            return Formatting.ValueToString((T)Convert.ChangeType(convertedValue,
                                                                  typeof(T), CultureInfo.InvariantCulture),
                                            Parameter.Precision);
        }
        
        protected override T DisplayToValue(T value)
        {
            // The value typed in the selected unit is converted back to the parameter's unit
            // before it is stored.
            return Tools.ConvertPressure<T>(value.ToDouble(CultureInfo.CurrentCulture), 
                UnitSelector.ValueAsUnit, Parameter.Unit);
        }

        protected override Unit UnitToDisplay()
        {
            return UnitSelector.ValueAsUnit;
        }

        /// <summary>
        /// The displayed value is compared with bounds converted to the selected unit, so the check
        /// and the OutOfBoundsException both use display units.
        /// </summary>
        protected override void CheckLimits(T displayedValue)
        {
            if(null != Parameter.Bounds)
            {
                Bounds<double> newBounds = GetConvertedBounds();

                double value = displayedValue.ToDouble(CultureInfo.InvariantCulture);
                if(!newBounds.Check(value))
                {
                    throw new OutOfBoundsException<double>(value, newBounds, Parameter.Name);
                }
            }
        }
        #endregion
    }
}
