namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>Communication channel over Http.</summary>
    public class HttpCommunication : IHttpCommunication
    {
        /// <summary>
        /// Holds the last request built by CreateRequest; every getter below uses it, so
        /// CreateRequest must be called first.
        /// </summary>
        private HttpWebRequest mHardwareRequest;

        /// <summary>Gets the response.</summary>
        /// <exception cref="WebException">Thrown when a communication Method error condition occurs.</exception>
        /// <value>The response.</value>
        public HttpWebResponse Response
        {
            get
            {
                try
                {
                    // Each access to this property sends the request again, so read it once per
                    // request.
                    return mHardwareRequest.GetResponse() as HttpWebResponse;
                }
                catch (WebException webException)
                {
                    throw webException;
                }
            }
        }

        /// <summary>Gets the request.</summary>
        /// <value>The request.</value>
        public HttpWebRequest Request
        {
            get
            {
                return mHardwareRequest;
            }
        }

        /// <summary>Gets the simple http response.</summary>
        /// <exception cref="WebException">Thrown when a communication Method error condition occurs.</exception>
        /// <value>The simple response.</value>
        public string SimpleResponse
        {
            get
            {
                try
                {
                    // Reads the whole body as code page 1252 text; a null response yields an empty
                    // string.
                    return DecodeResponse(mHardwareRequest.GetResponse() as HttpWebResponse);
                }
                catch (WebException webException)
                {
                    throw webException;
                }
            }
        }

        /// <summary>Gets the receive data.</summary>
        public string ResponseAsString
        {
            get
            {
                try
                {
                    // Strips surrounding newlines and quotes so a bare JSON string value comes
                    // back unquoted.
                    return DecodeResponse(mHardwareRequest.GetResponse() as HttpWebResponse).Trim(new char[] { '\n', '\r', '"' });
                }
                catch (WebException webException)
                {
                    throw webException;
                }
            }
        }

        /// <summary>Creates a http request for the given command and address.</summary>
        /// <param name="command">The command to use.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="readWriteTimeout">The read write timeout.</param>
        public void CreateRequest(string command, int timeout, int readWriteTimeout)
        {
            // The command is the full request URL; a URL that is not http or https makes the cast
            // yield null and the next line throw.
            mHardwareRequest = WebRequest.Create(command) as HttpWebRequest;
            mHardwareRequest.Timeout = timeout;
            mHardwareRequest.ReadWriteTimeout = readWriteTimeout;
        }

        /// <summary>Decodes the response.</summary>
        /// <exception cref="WebException">Thrown when a communication Method error condition occurs.</exception>
        /// <param name="response">The response to decode.</param>
        /// <returns>The decoded response.</returns>
        private string DecodeResponse(HttpWebResponse response)
        {
            try
            {
                if (response != null)
                {
                    // The body is always decoded as Windows-1252, whatever charset the response
                    // declares.
                    Encoding encoding = Encoding.GetEncoding(1252);
                    using (response)
                    {
                        StreamReader responseStream = new StreamReader(response.GetResponseStream(), encoding);
                        return responseStream.ReadToEnd();
                    }
                }

                return string.Empty;
            }
            catch (WebException webException)
            {
                throw webException;
            }
        }
    }
}
