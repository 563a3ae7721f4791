/*
 * Notifies a web farm server by requesting its URL with WebClient, logs the call for web farm
 * debugging, and on failure writes the exception to the event log and to the debug row.
 */
using System;
using System.Data;
using System.Net;

using CMS.Core;
using CMS.IO;

namespace CMS.WebFarmSync
{
    public class UrlWebFarmUpdater : IWebFarmUpdater
    {
        public void Notify(string url)
        {
            DataRow dr = null;
            try
            {
                dr = WebFarmDebug.LogWebFarmOperation("NOTIFY", null, null, url);
                WebClient webClient = new WebClient();
                webClient.DownloadData(new Uri(url));
                webClient.Dispose();
            }
            catch (Exception ex)
            {
                CoreServices.EventLog.LogException("WebFarm", "NOTIFY", ex, true);
                if (dr != null)
                {
                    // The debug row is filled only if LogWebFarmOperation returned one, so the
                    // failure shows in that row's text data.
                    dr["TextData"] = ex;
                }
            }
        }
    }
}
