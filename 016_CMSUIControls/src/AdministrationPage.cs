using System;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.CMSHelper;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page for all administration pages.
    /// </summary>
    public abstract class AdministrationPage : CMSPage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AdministrationPage()
        {
            this.Load += new EventHandler(BasePage_Load);
            PreInit += AdministrationPage_PreInit;
        }

        /// <summary>
        /// Access is checked before the culture is set.
        /// </summary>
        void AdministrationPage_PreInit(object sender, EventArgs e)
        {
            // Check the UI of the page
            CheckAdministrationInterface();

            // Set the currently selected culture
            SetCulture();
        }

        /// <summary>
        /// Page load.
        /// </summary>
        protected void BasePage_Load(object sender, EventArgs e)
        {
            // Redirect to secured area if needed
            RedirectToSecured();

            // Set right-to-left
            SetRTL();

            // Tag browser classes
            SetBrowserClass();

            // Do not cache administration pages
            AddNoCacheTag();

            CheckAdministration();
        }


        /// <summary>
        /// Gets the site ID depending on the current user and the given query string.
        /// </summary>
        public int GetSiteID(string queryStringSiteId)
        {
            // A missing or non-numeric query value becomes -1, so "no site given" and an explicit
            // -1 are treated alike.
            int querySiteId = ValidationHelper.GetInteger(queryStringSiteId, -1);
            // Global administrators may pick any site from the query string; other users never
            // can.
            if (CMSContext.CurrentUser.IsGlobalAdministrator)
            {
                if (querySiteId != -1)
                {
                    return querySiteId;
                }
                else
                {
                    // 0 is returned when a global administrator gives no site, distinct from -1.
                    return 0;
                }
            }
            else if (CMSContext.CurrentUser.IsEditor && CMSContext.CurrentSite != null)
            {
                // Editors are bound to the current site and the query string is ignored.
                return CMSContext.CurrentSite.SiteID;
            }
            else
            {
                // -1 means no site may be managed: neither global administrator nor editor, or no
                // current site.
                return -1;
            }
        }
    }
}
