using System;
using System.Web;
using System.Web.UI;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Scripts of pages: script blocks, script files and their registration.
    /// </summary>
    public static class ScriptHelper
    {
        /// <summary>
        /// The text as a JavaScript string literal body (quotes, backslashes and line ends escaped); with
        /// addQuotes, within single quotes.
        /// </summary>
        public static string GetString(string text, bool addQuotes)
        {
            string result = HttpUtility.JavaScriptStringEncode(text ?? "");
            return addQuotes ? "'" + result + "'" : result;
        }


        /// <summary>
        /// The script within a script block.
        /// </summary>
        public static string GetScript(string script)
        {
            return "<script type=\"text/javascript\">\n//<![CDATA[\n" + script + "\n//]]>\n</script>";
        }


        /// <summary>
        /// Script block including the script file of the URL.
        /// </summary>
        public static string GetIncludeScript(string url)
        {
            return "<script type=\"text/javascript\" src=\"" + HttpUtility.HtmlAttributeEncode(VirtualPathUtility.ToAbsolute(url)) + "\"></script>";
        }


        /// <summary>
        /// Includes the script file once per page; a path not starting with "~/" is under ~/cmsscripts/.
        /// </summary>
        public static void RegisterScriptFile(Page page, string path, bool minify = true)
        {
            string url = path.StartsWith("~/", StringComparison.Ordinal) ? path : "~/cmsscripts/" + path;
            page.ClientScript.RegisterClientScriptBlock(typeof(string), "script_" + url, GetIncludeScript(url));
        }


        /// <summary>
        /// Registers the startup script once per page under the key.
        /// </summary>
        public static void RegisterStartupScript(Page page, Type type, string key, string script)
        {
            page.ClientScript.RegisterStartupScript(type, key, script);
        }


        /// <summary>
        /// Includes jQuery.
        /// </summary>
        public static void RegisterJQuery(Page page)
        {
            RegisterScriptFile(page, "jquery/jquery-core.js");
        }


        /// <summary>
        /// Includes the progress indicator of postbacks.
        /// </summary>
        public static void RegisterProgress(Page page)
        {
            RegisterScriptFile(page, "progress.js");
        }


        /// <summary>
        /// Includes the check of unsaved changes.
        /// </summary>
        public static void RegisterSaveChanges(Page page)
        {
            RegisterScriptFile(page, "savechanges.js");
        }


        /// <summary>
        /// Includes the modal dialog script.
        /// </summary>
        public static void RegisterDialogScript(Page page)
        {
            RegisterScriptFile(page, "Dialogs/modaldialog.js");
        }


        /// <summary>
        /// Includes the Silverlight plug-in support script.
        /// </summary>
        public static void RegisterSilverlight(Page page)
        {
            RegisterScriptFile(page, "silverlight.js");
        }


        /// <summary>
        /// Registers the script block once per control's page under the key.
        /// </summary>
        public static void RegisterClientScriptBlock(Control control, Type type, string key, string script, bool addScriptTags)
        {
            control.Page.ClientScript.RegisterClientScriptBlock(type, key, script, addScriptTags);
        }
    }


    /// <summary>
    /// Helpers of the user interface.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Resolved URL of the image: a relative one is under the theme's images (~/App_Themes/Default/Images/).
        /// </summary>
        /// <param name="page">Page</param>
        /// <param name="imageUrl">Image URL ("~/...", absolute, or relative to the theme's images)</param>
        /// <param name="isLiveSite">True on the live site</param>
        /// <param name="ensureDefaultTheme">True to use the default theme</param>
        public static string GetImageUrl(Page page, string imageUrl, bool isLiveSite, bool ensureDefaultTheme)
        {
            if (string.IsNullOrEmpty(imageUrl) || imageUrl.Contains("://") || imageUrl.StartsWith("/", StringComparison.Ordinal))
            {
                return imageUrl;
            }
            if (!imageUrl.StartsWith("~/", StringComparison.Ordinal))
            {
                imageUrl = "~/App_Themes/Default/Images/" + imageUrl;
            }
            return (page != null) ? page.ResolveUrl(imageUrl) : VirtualPathUtility.ToAbsolute(imageUrl);
        }
    

        /// <summary>
        /// URL of the image (~/ resolved).
        /// </summary>
        public static string ResolveImageUrl(string url)
        {
            return CMS.GlobalHelper.URLHelper.ResolveUrl(url);
        }
}
}
