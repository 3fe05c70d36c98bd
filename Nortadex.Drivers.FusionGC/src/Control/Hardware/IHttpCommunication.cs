using System.Net;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// Wraps one HTTP exchange with the instrument; Request and Response refer to the most recent
    /// CreateRequest call.
    /// </summary>
    public interface IHttpCommunication
    {
        HttpWebResponse Response { get; }
        HttpWebRequest Request { get; }

        /// <summary>
        /// ResponseAsString gives the full response body, SimpleResponse a reduced form of it.
        /// </summary>
        string ResponseAsString { get; }
        string SimpleResponse { get; }

        /// <summary>
        /// Create a HttpWebRequest object based on the command passed in.
        /// </summary>
        /// <param name="command">The request to be send to instrument with the appropriate mime type.</param>
        /// <param name="timeout">The amount of time, in milliseconds, until Timeout is raised should the server not respond.</param>
        /// <param name="readWriteTimeout">
        /// The amount of time, in milliseconds, spent waiting for a read or write opertion before a timeout is raised. 
        /// </param>
        void CreateRequest(string command, int timeout, int readWriteTimeout);
    }
}
