using System.Linq;
using System.Web;

using CMS.WebAnalytics;
using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Implementation of activity context.
    /// </summary>
    public class ActivityContext : IActivityContext
    {
        #region "Variables"

        /// <summary>
        /// -1 marks the contact ID as not yet resolved, so the first read of ContactID asks the
        /// online marketing module for it.
        /// </summary>
        private int contactID = -1;

        #endregion


        #region "Properties"

        /// <summary>
        /// Context contact ID
        /// </summary>
        public int ContactID
        {
            get
            {
                // Try to get contact ID from the stored value
                if (contactID == -1)
                {
                    // Get contact ID online marketing module 
                    contactID = ModuleCommands.OnlineMarketingGetCurrentContactID();
                }

                return contactID;
            }
            set
            {
                contactID = value;
            }
        }

        /// <summary>
        /// Context site ID
        /// </summary>
        public int SiteID
        {
            get
            {
                return CMSContext.CurrentSiteID;
            }
        }


        /// <summary>
        /// Current campaign
        /// </summary>
        public string Campaign
        {
            get
            {
                return CMSContext.Campaign;
            }
        }


        /// <summary>
        /// Indicates whether site is in live site mode
        /// </summary>
        public bool IsLiveSite
        {
            get
            {
                return CMSContext.ViewMode == CMS.PortalEngine.ViewModeEnum.LiveSite;
            }
        }

        private UserInfo currentUser;


        /// <summary>
        /// Current user
        /// </summary>
        public UserInfo CurrentUser
        {
            get
            {
                // Once resolved, the same user is kept for this instance; assigning null makes the
                // next read take the context user again.
                if (currentUser == null)
                {
                    // Uses current user from the context
                    currentUser = CMSContext.CurrentUser;
                }

                return currentUser;
            }
            set
            {
                currentUser = value;
            }
        }


        /// <summary>
        /// Indicates whether activity should be logged
        /// </summary>
        public bool DocumentLogActivity
        {
            get
            {
                // With no current page info, logging is allowed; otherwise the page's own setting
                // decides.
                return (CMSContext.CurrentPageInfo == null) || CMSContext.CurrentPageInfo.DocumentLogActivity;
            }
        }


        /// <summary>
        /// Returns the HTTP context
        /// </summary>
        public HttpContext CurrentHttpContext
        {
            get
            {
                return HttpContext.Current;
            }
        }


        /// <summary>
        /// Relative path to the current page (for URL referrers)
        /// </summary>
        public virtual string CurrentRelativePath
        {
            get
            {
                if (AnalyticsHelper.JavascriptLoggingEnabled(CMSContext.CurrentSiteName))
                {
                    // Record url referrer when javascript logging is on
                    return URLHelper.GetAppRelativePath(HttpContext.Current.Request.UrlReferrer);
                }
                else
                {
                    // Record going to the page url for activity
                    return URLHelper.CurrentRelativePath;
                }
            }
            // Assigned values are ignored; the path is always computed from the current request.
            set { }
        }

        #endregion
    }
}
