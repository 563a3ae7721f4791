/*
 * Requests a URL in the background: the constructor starts a thread whose Run begins an
 * asynchronous download and ignores the response, logging exceptions raised while starting it.
 */
using System;
using System.Threading;
using System.Net;

using CMS.EventLog;

namespace CMS.WebFarmSync
{
    public class ThreadClassAsync
    {
        private string mServerUrl;

        public ThreadClassAsync(string url)
        {

            mServerUrl = url;

            ThreadStart theFunction = new ThreadStart(Run);
            Thread aThread = new Thread(theFunction);
            aThread.Start();
        }

        public void Run()
        {
            try
            {
                WebClient myClient = new WebClient();
                // Only errors thrown synchronously, such as an invalid URL, reach the catch;
                // download failures would surface through the completion event.
                myClient.DownloadDataAsync(new Uri(mServerUrl));
            }
            catch (Exception ex)
            {
                // Logging failures are swallowed so nothing escapes the thread.
                try
                {
                    EventLogProvider el = new EventLogProvider();
                    el.LogEvent("WebFarm Synchronization", "UPDATERFAIL", ex);
                }
                catch
                {
                }
            }
        }
    }
}
