/*
 * Tests presenters that bind a parameter to a view stub. A presenter is built from a parameter and
 * a view and copies the display name, value, unit and bounds into the view. It writes values
 * emitted by the view back into the parameter, shows an error for refused entries, and stops
 * following the parameter once disposed. Table tests drive the add, remove and clear-all buttons
 * through the stubs and check the row count. A timetable data presenter is checked for which cells
 * it reports as invalid.
 */
namespace FusionGC.Tests.Framework
{
    using System.Collections.Generic;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Presenters;
    using Persistent.Drivers.Presenters.ExtraTableDataPresenters;
    using Persistent.Drivers.Utilities;
    using Persistent.Drivers.Utilities.Units;
    using Persistent.Drivers.Views;
    using Persistent.Drivers.Views.TestTools;
    using Xunit;

    public class PresenterTests
    {
        [Fact]
        public void NumericalPresenterShowsValueAndUnitWritesValidEntriesAndRejectsOutOfBoundsOnes()
        {
            // Expected strings are built with Formatting.ValueToString and Tools.UnitToString, so
            // the assertions follow whatever format the presenter uses for one decimal.
            var parameter = new NumericalParameter<double>("T", "Temperature", 40.0, new Bounds<double>(0, 100), Unit.DegreeCelsius, 1);
            var view = new TextViewStub();
            var presenter = new NumericalPresenter<double>(parameter, view);

            Assert.Equal("Temperature", view.DisplayName);
            Assert.Equal(Formatting.ValueToString(40.0, 1), view.Value);
            Assert.Equal(Tools.UnitToString(Unit.DegreeCelsius), view.Unit);
            Assert.Contains(parameter.Bounds.MaxToString(1), view.Description);

            // 55.5 lies inside 0 to 100, so it is written and no error is shown.
            view.EmitValueChanged(Formatting.ValueToString(55.5, 1));
            Assert.Equal(55.5, parameter.Value);
            Assert.Null(view.ErrorDisplayed);

            // 150 is above 100, so the parameter keeps 55.5 and the view gets an error. The view's
            // text stays at the typed value, which the check after Dispose relies on.
            view.EmitValueChanged(Formatting.ValueToString(150.0, 1));
            Assert.Equal(55.5, parameter.Value);
            Assert.NotNull(view.ErrorDisplayed);

            // Once disposed, the presenter no longer follows the parameter.
            presenter.Dispose();
            // After Dispose, setting 10 does not refresh the view, so it still shows the last
            // emitted text for 150.0.
            parameter.Value = 10;
            Assert.Equal(Formatting.ValueToString(150.0, 1), view.Value);
        }

        [Fact]
        public void EnumPresenterFillsTheItemsAndFollowsASelection()
        {
            var parameter = new EnumParameter("Mode", "Mode", Unit.None, new[] { "Off", "Slow", "Fast" }, 0);
            var view = new EnumViewStub();
            // Items are keyed by index in array order, and selecting index 2 sets the enum value
            // to 2.
            using (new EnumPresenter(parameter, view))
            {
                Assert.Equal(new Dictionary<int, string> { { 0, "Off" }, { 1, "Slow" }, { 2, "Fast" } }, view.Items);

                view.EmitEnumValueChanged(2);
                Assert.Equal(2, parameter.Value);
            }
        }

        [Fact]
        public void TableButtonsAddAndRemoveRowsOfTheTableParameter()
        {
            var table = new TableParameter("Events", "Events", 2);
            table.AddColumn(new NumericalColumnParameter<double>("Time", "Time", Unit.Minutes));
            var view = new TableWithButtonViewStub();
            // The composite stub exposes its grid and button stubs, which are cast to reach their
            // Emit and selection methods.
            var buttons = (TableButtonViewStub)view.TableButtonView;
            var grid = (TableViewStub)view.TableView;
            using (new TableWithButtonPresenter(table, view))
            {
                // With a limit argument of 2 on the table, two adds give two rows, after which the
                // add button is disabled.
                buttons.EmitAddButtonClicked();
                buttons.EmitAddButtonClicked();
                Assert.Equal(2, table.RowCount);
                Assert.False(buttons.AddButtonEnabled);

                // Selecting row 0 enables Remove, which takes the count from 2 to 1. Clear all
                // then empties the table.
                grid.SetSelectedRows(0);
                Assert.True(buttons.RemoveButtonEnabled);
                buttons.EmitRemoveButtonClicked();
                Assert.Equal(1, table.RowCount);

                buttons.EmitClearAllButtonClicked();
                Assert.Equal(0, table.RowCount);
            }
        }

        [Fact]
        public void TimetableDoesNotReportTheEmptyTimeOfItsInitialsRow()
        {
            // The single row's time cell is never set, and cell (0, 0) must still not appear in
            // InvalidCells.
            var table = new TableParameter("Events", "Events", 2);
            table.AddColumn(new NumericalColumnParameter<double>("Time", "Time", Unit.Minutes));
            table.AddRow();
            using (var presenter = new TimetableDataPresenter(table, true, true))
            {
                Assert.DoesNotContain(new CellLocation(0, 0), presenter.InvalidCells);
            }
        }

        [Fact]
        public void SetPointActualPresenterShowsBothValuesWithTheUnitAndFollowsTheActualValue()
        {
            // The display name comes from the actual-value parameter ("Oven"), not from the set
            // point's own name.
            var actual = new NumericalParameter<double>("Actual", "Oven", 39.5, Unit.DegreeCelsius, 1);
            var setPoint = new NumericalParameter<double>("SetPoint", "Oven set point", 40.0, Unit.DegreeCelsius, 1);
            // This is a real disposable view, not a stub. The presenter is bound through Connect
            // rather than its constructor.
            using (var view = new SetPointActualView())
            {
                var presenter = new SetPointActualPresenter<double>();
                presenter.Connect(actual, setPoint, view);

                Assert.Equal("Oven", view.DisplayName);
                Assert.Equal(Formatting.ValueToString(40.0, 1), view.SetPointValue);
                Assert.Equal(Formatting.ValueToString(39.5, 1), view.ActualValue);
                Assert.Equal(Tools.UnitToString(Unit.DegreeCelsius), view.Unit);

                actual.Value = 40.2;
                Assert.Equal(Formatting.ValueToString(40.2, 1), view.ActualValue);

                // After Dispose, the change to 41 no longer reaches the view, which keeps 40.2.
                presenter.Dispose();
                actual.Value = 41;
                Assert.Equal(Formatting.ValueToString(40.2, 1), view.ActualValue);
            }
        }
    }
}
