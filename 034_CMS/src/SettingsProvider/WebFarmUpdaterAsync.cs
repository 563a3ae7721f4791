/*
 * Fires a download request at each web farm server URL on a background thread, optionally while
 * impersonating a Windows identity. RunAsync stores the identity and starts a new thread that runs
 * Run. Run targets the Urls list when it has entries, and otherwise the first string of each entry
 * in WebSyncHelperClass.Servers. A failing request is logged to the event log and the loop moves
 * on.
 */
using System;
using System.Collections;
using System.Net;
using System.Threading;
using System.Security.Principal;

namespace CMS.SettingsProvider
{
	/// <summary>
	/// Used to invoke server refresh asynchronously when the WebFarmService is not available.
	/// </summary>
	public class WebFarmUpdaterAsync
	{
	    private System.Collections.ArrayList mUrls;
	    private System.Security.Principal.WindowsIdentity mWindowsIdentity;

	    /// <summary>
        /// Gets or sets the urls.
        /// </summary>
        /// <value>The urls.</value>
        public System.Collections.ArrayList Urls
        {
            // Lazily creates an empty list, so callers can add URLs without assigning one first.
            get
            {
				if (mUrls == null)
				{
					mUrls = new System.Collections.ArrayList();
				}
                return mUrls;
            }
            set
            {
                mUrls = value;
            }
        }

		/// <summary>
		/// Refreshes the web farm url asynchronously.
		/// </summary>
		/// <param name="wi">Windows identity</param>
		public void RunAsync(WindowsIdentity wi)
		{
			// Kept in a field because ThreadStart passes no arguments, and Run reads it on the new
			// thread.
			mWindowsIdentity = wi;
			ThreadStart thr = new ThreadStart(this.Run);
			Thread td = new Thread(thr);
			td.Start();
		}

		/// <summary>
		/// Refreshes the web farm url.
		/// </summary>
		public void Run()
		{
			// Reads the field, not the property, so a null or empty list falls through to the
			// server table.
			if ((mUrls != null) && mUrls.Count > 0)
			{
				WindowsImpersonationContext wic = null;
				try
				{
					if (mWindowsIdentity != null)
					{
						wic = mWindowsIdentity.Impersonate();
					}
		
					foreach (string url in Urls)
					{
						// A per-URL catch lets one bad URL, such as a malformed one that makes Uri
						// throw, not skip the rest.
						try
						{
                            WebClient wc = new WebClient();
							wc.DownloadDataAsync(new Uri(url));
							wc.Dispose();
						}
						catch (Exception ex)
						{
							ModuleCommands.EventLogLogException("WebFarm", "E", ex);
						}
					}
				}
				finally
				{
					// Reverts impersonation even when the loop throws.
					if (mWindowsIdentity != null)
					{
						wic.Undo();
					}
				}
			}
			else
			{
				WindowsImpersonationContext wic = null;
				try
				{
					if (mWindowsIdentity != null)
					{
						wic = mWindowsIdentity.Impersonate();
					}
			
					// Only the first element of each server entry is used as its URL.
					foreach (string[] server in WebSyncHelperClass.Servers.Values)
					{
						try
						{
                            WebClient wc = new WebClient();
							wc.DownloadDataAsync(new Uri(server[0]));
							wc.Dispose();
						}
						catch (Exception ex)
						{
							ModuleCommands.EventLogLogException("WebFarm", "E", ex);
						}
					}
				}
				finally
				{
					if (mWindowsIdentity != null)
					{
						wic.Undo();
					}
				}
			}
		}
	}
}
