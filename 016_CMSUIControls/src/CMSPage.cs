using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Security;

using CMS.CMSHelper;
using CMS.ExtendedControls;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Base page of the administration UI: the security gates (SecurityAttribute of the class, checked at init), the redirects to the message pages under ~/CMSMessages/ and the page helpers.
    /// </summary>
    public abstract class CMSPage : AbstractCMSPage
    {
        #region "Properties"

        /// <summary>
        /// ID of the site selected by the query parameter "siteid" (0 when none is selected).
        /// </summary>
        public virtual int SiteID
        {
            get
            {
                return QueryHelper.GetInteger("siteid", 0);
            }
        }

        #endregion


        #region "Page events"

        /// <summary>
        /// Checks the security attributes of the page class.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            CheckSecurityAttributes();
            base.OnInit(e);
        }


        /// <summary>
        /// Checks every SecurityAttribute of the page class: the resource on the current site, the permission, then the UI elements.
        /// </summary>
        protected void CheckSecurityAttributes()
        {
            CurrentUserInfo user = CMSContext.CurrentUser;
            foreach (SecurityAttribute security in GetType().GetCustomAttributes(typeof(SecurityAttribute), true))
            {
                if (security.ResourceSite && !ResourceSiteInfoProvider.IsResourceOnSite(security.Resource, CMSContext.CurrentSiteName))
                {
                    RedirectToResourceNotAvailableOnSite(security.Resource);
                }
                if (!String.IsNullOrEmpty(security.Permission) && ((user == null) || !user.IsAuthorizedPerResource(security.Resource, security.Permission)))
                {
                    RedirectToAccessDenied(security.Resource, security.Permission);
                }
                foreach (string element in (security.UIElements ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if ((user == null) || !user.IsAuthorizedPerUIElement(security.Resource, element))
                    {
                        RedirectToUIElementAccessDenied(security.Resource, element);
                    }
                }
            }
        }

        #endregion


        #region "Redirects"

        /// <summary>
        /// Redirects to the access denied page with the message.
        /// </summary>
        public static void RedirectToAccessDenied(string message)
        {
            URLHelper.Redirect("~/CMSMessages/AccessDenied.aspx?message=" + HttpUtility.UrlEncode(message));
        }


        /// <summary>
        /// Redirects to the access denied page for the missing permission of the resource.
        /// </summary>
        public static void RedirectToAccessDenied(string resourceName, string permissionName)
        {
            URLHelper.Redirect("~/CMSMessages/AccessDenied.aspx?resource=" + HttpUtility.UrlEncode(resourceName) + "&permission=" + HttpUtility.UrlEncode(permissionName));
        }


        /// <summary>
        /// Redirects to the access denied page of CMS Desk for the missing permission of the resource.
        /// </summary>
        public static void RedirectToCMSDeskAccessDenied(string resourceName, string permissionName)
        {
            RedirectToAccessDenied(resourceName, permissionName);
        }


        /// <summary>
        /// Redirects to the access denied page for the missing UI element of the resource.
        /// </summary>
        public static void RedirectToUIElementAccessDenied(string resourceName, string elementName)
        {
            URLHelper.Redirect("~/CMSMessages/AccessDenied.aspx?resource=" + HttpUtility.UrlEncode(resourceName) + "&uielement=" + HttpUtility.UrlEncode(elementName));
        }


        /// <summary>
        /// Redirects to the access denied page of CMS Desk for the missing UI element of the resource.
        /// </summary>
        public static void RedirectToCMSDeskUIElementAccessDenied(string resourceName, string elementName)
        {
            RedirectToUIElementAccessDenied(resourceName, elementName);
        }


        /// <summary>
        /// Redirects to the page telling that the resource is not assigned to the current site.
        /// </summary>
        public static void RedirectToResourceNotAvailableOnSite(string resourceName)
        {
            URLHelper.Redirect("~/CMSMessages/ResourceNotAvailable.aspx?resource=" + HttpUtility.UrlEncode(resourceName));
        }


        /// <summary>
        /// Redirects to the information page with the message given by its resource string name.
        /// </summary>
        public static void RedirectToInformation(string messageStringName)
        {
            URLHelper.Redirect("~/CMSMessages/Information.aspx?message=" + HttpUtility.UrlEncode(ResHelper.GetString(messageStringName)));
        }


        /// <summary>
        /// Redirects to the HTTPS version of the request when the setting CMSUseSSLForAdministrationInterface is on.
        /// </summary>
        public void RedirectToSecured()
        {
            if (SettingsKeyProvider.GetBoolValue("CMSUseSSLForAdministrationInterface") && !Request.IsSecureConnection)
            {
                URLHelper.Redirect("https://" + Request.Url.Authority + Request.RawUrl);
            }
        }

        #endregion


        #region "Checks"

        /// <summary>
        /// Sends a visitor who is not signed in to the logon page: the administration interface is for signed-in users.
        /// </summary>
        public void CheckAdministrationInterface()
        {
            if (!Request.IsAuthenticated && ValidationHelper.GetString(SessionHelper.GetValue("ImpersonateUserName"), "") == "")
            {
                FormsAuthentication.RedirectToLoginPage();
                Response.End();
            }
        }


        /// <summary>
        /// Only editors (global administrators included) may use the administration.
        /// </summary>
        public void CheckAdministration()
        {
            CheckEditor();
        }


        /// <summary>
        /// Redirects to access denied when the current user is no editor.
        /// </summary>
        public void CheckEditor()
        {
            CurrentUserInfo user = CMSContext.CurrentUser;
            if ((user == null) || !user.IsEditor)
            {
                RedirectToAccessDenied(GetString("cmsmessages.accessdenied"));
            }
        }

        #endregion


        #region "Helpers"

        /// <summary>
        /// Resource string of the current UI culture.
        /// </summary>
        public string GetString(string stringName)
        {
            return ResHelper.GetString(stringName);
        }


        /// <summary>
        /// Sets the UI culture of the thread to the preferred UI culture of the user.
        /// </summary>
        public void SetCulture()
        {
            string culture = CultureHelper.GetPreferredUICulture();
            if (!String.IsNullOrEmpty(culture))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            }
        }


        /// <summary>
        /// Writes right to left for a right-to-left UI culture.
        /// </summary>
        public void SetRTL()
        {
            if (CultureHelper.IsUICultureRTL() && (Form != null))
            {
                Form.Attributes["dir"] = "rtl";
            }
        }


        /// <summary>
        /// Tags the form with the class of the browser (name and name with major version).
        /// </summary>
        public void SetBrowserClass()
        {
            if ((Form != null) && (Request.Browser != null))
            {
                Form.Attributes["class"] = (Form.Attributes["class"] + " " + Request.Browser.Browser + " " + Request.Browser.Browser + Request.Browser.MajorVersion).Trim();
            }
        }


        /// <summary>
        /// The page is not cached, neither by the browser nor by proxies.
        /// </summary>
        public void AddNoCacheTag()
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetNoStore();
        }


        /// <summary>
        /// Closes the (dialog) window on the Escape key.
        /// </summary>
        public void RegisterEscScript()
        {
            ScriptHelper.RegisterStartupScript(this, typeof(string), "EscScript", ScriptHelper.GetScript("document.onkeydown = function(e) { e = e || window.event; if (e.keyCode == 27) { window.close(); } };"));
        }


        /// <summary>
        /// Scripts of a modal page: its opener as wopener.
        /// </summary>
        public void RegisterModalPageScripts()
        {
            ScriptHelper.RegisterStartupScript(this, typeof(string), "ModalPageScripts", ScriptHelper.GetScript("var wopener = window.dialogArguments || window.opener || parent.wopener;"));
        }

        #endregion
    }
}
