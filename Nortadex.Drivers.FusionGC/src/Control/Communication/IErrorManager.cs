namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// Error Logger for Driver.
    /// </summary>
    public interface IErrorManager
    {
        /// <summary>
        /// Clears the error.
        /// </summary>
        void ClearError();

        /// <summary>
        /// Pushes the error.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        void PushError(string errorMessage);

        /// <summary>
        /// Determines whether [is error log required].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is error log required]; otherwise, <c>false</c>.
        /// </returns>
        bool IsErrorLogRequired();

        /// <summary>
        /// Errors the logged.
        /// </summary>
        void ErrorLogged();
    }
}
