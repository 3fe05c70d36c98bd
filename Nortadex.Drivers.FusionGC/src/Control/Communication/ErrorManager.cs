using System;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// ErrorManager Object needs to create when driver want define it's own error managment system. 
    /// This will manage all the FusionGC errors and log it to the kernel when required.
    /// </summary>
    public class ErrorManager : IErrorManager
    {
        /// <summary>
        /// Holds the last error pushed, so an unchanged message is not reported twice.
        /// </summary>
        private string mDeviceError;
        private bool mIsNewErrorOccurred;

        /// <summary>
        /// To clear the eror
        /// </summary>
        public void ClearError()
        {
            // Clearing resets the stored text, so the next push is treated as new even if it
            // repeats the earlier message.
            mDeviceError = string.Empty;
            mIsNewErrorOccurred = false;
        }
        /// <summary>
        /// To add the error to error log
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        public void PushError(string errorMessage)
        {
            // A repeat of the current error does not set the flag again; a null errorMessage
            // throws here.
            if (!errorMessage.Equals(mDeviceError))
            {
                mDeviceError = errorMessage;
                mIsNewErrorOccurred = true;
            }
        }
        /// <summary>
        /// Set true to log error to the kernel
        /// </summary>
        public bool IsErrorLogRequired()
        {
            // Remains true until ErrorLogged or ClearError is called, so a caller that does not
            // acknowledge it will log the same error again.
            return (mIsNewErrorOccurred);
        }
        /// <summary>
        /// Set false once error has been logged to the kernel
        /// </summary>
        public void ErrorLogged()
        {
            mIsNewErrorOccurred = false;
        }
    }
}
