using System;
using System.Globalization;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters {
	/// <summary>
	/// Presents a string representation over a parameter over a view.
	/// </summary>
	public class CellStringPresenter : IDisposable {
		private ColumnParameter mParameter;
		private ITextView mView;
		private int mRowIndex;

		/// <summary>
		/// Empty Constructor
		/// </summary>
		public CellStringPresenter() {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parameter">The parameter whose string representation is used.</param>
		/// <param name="index">Row index of the parameter which should be presented.</param>
		/// <param name="view">The view that should present the parameter.</param>
		public CellStringPresenter(ColumnParameter parameter, int index, ITextView view) {
			Connect(parameter, index, view);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~CellStringPresenter() {
			Dispose(false);
		}

		/// <summary>
		/// Connect a parameter to the presenter over a view.
		/// </summary>
		/// <param name="parameter">The parameter whose string representation is used.</param>
		/// <param name="index">Row index of the parameter which should be presented.</param>
		/// <param name="view">The view that should present the parameter.</param>
		public void Connect(ColumnParameter parameter, int index, ITextView view) {
			// Drops any earlier pairing first, so reconnecting never leaves handlers on the old
			// column.
			Disconnect();
			mParameter = parameter;
			mView = view;
			mRowIndex = index;

			// Make sure the view shows the same informations as the model
			mView.DisplayName = mParameter.Name;
			mView.SetDescription(BuildDescription());
			// The row may not exist yet, for example index 3 in a table of 3 rows. In that case
			// the view shows an empty string instead of reading past the end.
			if (mParameter.RowCount > mRowIndex) {
				mView.Value = mParameter.ValueToString(mRowIndex, CultureInfo.CurrentCulture);
			}
			else {
				mView.Value = "";
			}

			// Register to view events
			mView.ValueChanged += mView_ValueChanged;
			// Restore asks to throw away the user's text and show the stored cell again.
			mView.Restore += mView_Restore;

			// Register to model events
			mParameter.ColumnNameChanged += mParameter_ColumnNameChanged;
			mParameter.ColumnDescriptionChanged += mParameter_ColumnDescriptionChanged;
			mParameter.CellValueAsStringChanged += mParameter_CellValueAsStringChanged;
		}

		/// <summary>
		/// Disconnect the parameter and the view.
		/// </summary>
		/// <remarks>
		/// This function does nothing if there is no parameter or no view connected.
		/// </remarks>
		public void Disconnect() {
			// Return if there is no parameter connected
			if (!Connected) {
				return;
			}

			// Unregister to parameter and view events
			mParameter.ColumnNameChanged -= mParameter_ColumnNameChanged;
			mParameter.ColumnDescriptionChanged -= mParameter_ColumnDescriptionChanged;
			// Handlers are removed before the view is cleared below, so the empty value is not
			// written into the cell.
			mParameter.CellValueAsStringChanged -= mParameter_CellValueAsStringChanged;
			mView.Restore -= mView_Restore;
			mView.ValueChanged -= mView_ValueChanged;

			// Reset the display and the internals parameters
			mView.DisplayName = "";
			mView.SetDescription("");
			mView.Value = "";
			// mRowIndex is not reset. It is always overwritten by the next Connect.
			mParameter = null;
			mView = null;
		}

		/// <summary>
		/// Dispose the object
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose the object
		/// </summary>
		/// <param name="cleanManaged">True if you want to clean managed object, false otherwise.</param>
		protected virtual void Dispose(bool cleanManaged) {
			if (cleanManaged) {
				Disconnect();
			}
		}

		#region IView event handlers
		private void mView_Restore(object sender, EventArgs e) {
			// Same RowCount check as Connect and ValueChanged.
			if (mParameter.RowCount > mRowIndex) {
				mView.Value = mParameter.ValueToString(mRowIndex, CultureInfo.CurrentCulture);
			}
			else {
				mView.Value = "";
			}
		}

		private void mView_ValueChanged(object sender, TextValueChangedEventArgs e) {
			try {
				if (mParameter.RowCount > mRowIndex) {
					// A rejected string throws InvalidStringException, which the catch below turns
					// into an error message in the view.
					mParameter.StringToValue(mRowIndex, e.Value, CultureInfo.CurrentCulture);
				}
				else {
					// The table does not have enough lines, the user could restore the data
					mView.DisplayError(TranslatableStrings.String_TheTableHaveNotEnoughLinePleaseAddLine);
					return;
				}
			}
			catch (InvalidStringException exception) {
				mView.DisplayError(exception.Message);
				return;
			}
			// Reformats the accepted text into its canonical form for the current culture. For
			// example, "1,50" may become "1.5".
			mView.Value = mParameter.ValueToString(mRowIndex, CultureInfo.CurrentCulture);
		}
		#endregion IView event handlers

		#region IParameter event handlers

		private void mParameter_ColumnNameChanged(object sender, ColumnNameChangedEventArgs e) {
			mView.DisplayName = e.Name;
		}

		private void mParameter_ColumnDescriptionChanged(object sender, ColumnDescriptionChangedEventArgs e) {
			mView.SetDescription(BuildDescription());
		}

		private void mParameter_CellValueAsStringChanged(object sender, CellValueAsStringChangedEventArgs e) {
			// If the event wasn't for this row, ignore it.
			if (e.RowIndex != mRowIndex) {
				return;
			}
			mView.Value = e.Value;
		}
		#endregion IParameter event handlers

		private string BuildDescription() {
			return mParameter.Description;
		}

		/// <summary>
		/// Accessor for a 'connected' state
		/// </summary>
		private bool Connected {
			get {
				return !(null == mParameter);
			}
		}
	}
}
