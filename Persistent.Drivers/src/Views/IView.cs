namespace Persistent.Drivers.Views
{
    /// <summary>
    /// What every view offers its presenter: name, description, state and validity.
    /// </summary>
    public interface IView
    {
        string DisplayName { get; set; }

        void SetDescription(string description);

        void SetEnabled(bool enabled);

        void SetVisibility(bool visibility);

        bool ReadOnlyState { get; set; }

        /// <summary>
        /// True when the view holds no error; otherwise message tells the error.
        /// </summary>
        bool IsValid(out string message);
    }
}
