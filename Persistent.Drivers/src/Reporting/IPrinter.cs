namespace Persistent.Drivers.Reporting
{
    using System.Collections.ObjectModel;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Parameters.Physics;
    using Persistent.Drivers.Presenters;
    using Persistent.Drivers.Utilities.Units;

    /// <summary>
    /// Fills a report of parameters, in sections and tables.
    /// </summary>
    public interface IPrinter
    {
        void PrintParameter(BaseParameter parameter);

        void PrintParameter(string identifier, string name, string value, string unit);

        void PrintPhysicParameterWithSpecifiedUnit(PhysicParameter parameter, Unit unit);

        void PrintTableParameter(TableParameter parameter, Collection<int> hiddenColumns);

        void PrintTableParameter(ITableDataPresenter tableDataPresenter);

        void PrintSortedTableParameter(TableParameter parameter, Collection<int> hiddenColumns, ITableSortingMachine sortingMachine);

        /// <summary>
        /// Gets the report; reading it ends the document.
        /// </summary>
        string Report { get; }

        void StartSection(string identifier, string name);

        void EndSection();
    }
}
