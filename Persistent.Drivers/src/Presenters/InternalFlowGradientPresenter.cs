/*
 * Adds to the generic table presenter a way to mark or unmark the first pump's flow-rate cell in
 * one row with the over-100-percent error, then refresh that cell. The stored error carries the
 * negative remainder, formatted at the column's precision (for example -10). Because of that, the
 * view shows this number in the cell until the error is cleared.
 */
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    internal class InternalFlowGradientPresenter : TablePresenter
    {
        public InternalFlowGradientPresenter(FlowGradientTableDataPresenter dataPresenter, ITableView view) :
            base(view, dataPresenter)
        {
        }

        internal void SetOverflowError(int rowIndex, double pumpAValue)
        {
            FlowGradientTableParameter parameter = Parameter as FlowGradientTableParameter;

            string valueString = Utilities.Formatting.ValueToString(pumpAValue, parameter.GetFlowRateColumn(0).Precision);
            int columnIndex = parameter.GetFlowRateColumn(0).ColumnIndex;
            Errors.SetError(columnIndex, rowIndex, TranslatableStrings.String_FlowRateCannotBeMoreThanHundredPercent, valueString);
            View.RefreshCell(columnIndex, rowIndex);
        }

        internal void ClearOverflowError(int rowIndex)
        {
            FlowGradientTableParameter parameter = Parameter as FlowGradientTableParameter;

            int columnIndex = parameter.GetFlowRateColumn(0).ColumnIndex;
            Errors.Clear(columnIndex, rowIndex);
            View.RefreshCell(columnIndex, rowIndex);
        }
    }
}
