using System;
using System.Threading;
using System.Net;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// Executes the class methods in a separate thread
    /// </summary>
    public class ThreadClassAsync
    {
        private string mServerUrl;

        /// <summary>
        /// Constructor - creates new instance of this class.
        /// </summary>
        /// <param name="url">web service URL</param>
        public ThreadClassAsync(string url)
        {
            // The field is assigned before the thread starts, because Run reads it on the new
            // thread.
            mServerUrl = url;
            ThreadStart myThreadDelegate = new ThreadStart(this.Run);
            Thread myThread = new Thread(myThreadDelegate);
            myThread.Start();
        }

        /// <summary>
        /// Run asynchronous web request in a thread - call service
        /// </summary>
        public void Run()
        {
            try
            {
                WebClient client = new WebClient();
                // This call returns without waiting for the response. Errors raised later reach
                // only the completion event, never this catch, so only a null or malformed URL
                // lands there.
                client.DownloadDataAsync(new Uri(mServerUrl));
            }
            catch { }
        }

    }
}
