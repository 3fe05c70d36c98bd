using System.Drawing;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A read-only view showing a set point and the actual value beside it, in one unit.
    /// </summary>
    public interface ISetPointActualView : IView
    {
        string SetPointValue { get; set; }

        string ActualValue { get; set; }

        string Unit { get; set; }

        /// <summary>
        /// Colours the background of the actual value.
        /// </summary>
        void HighlightActualValue(Color color);
    }
}
