using System;
using System.Web;
using System.Web.Hosting;

using CMS;
using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.URLRewritingEngine;

[assembly: RegisterModule(typeof(URLRewritingModule))]

namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// The URL rewriting module: registers the route data macros and the view engine, and raises the rewriting events of each page request.
    /// </summary>
    internal class URLRewritingModule : Module
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public URLRewritingModule()
            : base(new URLRewritingModuleMetadata(), false)
        {
        }


        /// <summary>
        /// Registers the macros and the view engine and hooks the request start.
        /// </summary>
        protected override void OnInit()
        {
            URLRewritingMacros.Init();
            CMSViewEngine.RegisterViewEngine();
            CMSApplicationModule.BeginRequest += BeginRequest;
        }


        /// <summary>
        /// Raises URLRewritingEvents.RewriteRequest around the page request's check; a missing page raises URLRewritingEvents.PageNotFound and, unless a handler handled it, ends with 404.
        /// </summary>
        private static void BeginRequest(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            string path = context.Request.AppRelativeCurrentExecutionFilePath;
            if (!path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var parameters = new URLRewritingParams { RelativePath = path };
            using (URLRewritingHandler handler = URLRewritingEvents.RewriteRequest.StartEvent(parameters))
            {
                if (!HostingEnvironment.VirtualPathProvider.FileExists(parameters.RelativePath) && !RewriteToDocument(context, parameters))
                {
                    var args = new URLRewriterPageNotFoundEventArgs { RelativePath = parameters.RelativePath, SiteName = new CMS.Base.SiteNameOnDemand(() => parameters.SiteName) };
                    URLRewritingEvents.PageNotFound.StartEvent(args);
                    handler.FinishEvent();
                    if (!args.PageNotFoundHandled)
                    {
                        context.Response.StatusCode = 404;
                    }
                    context.ApplicationInstance.CompleteRequest();
                }
            }
        }


        /// <summary>
        /// Sends a request for "alias path.aspx" of a document of the site to the portal page
        /// (~/CMSPages/PortalTemplate.aspx?aliaspath=...) with the request's query, its culture taken from "lang" when the site
        /// has it; false when the site has no document of the path.
        /// </summary>
        private static bool RewriteToDocument(HttpContext context, URLRewritingParams parameters)
        {
            string aliasPath = parameters.RelativePath.Substring(1, parameters.RelativePath.Length - ".aspx".Length - 1);
            if (new CMS.DocumentEngine.TreeProvider().SelectSingleNode(parameters.SiteName, aliasPath, CMS.DocumentEngine.TreeProvider.ALL_CULTURES) == null)
            {
                return false;
            }
            URLRewriter.ValidateCulture(new CMS.Base.SiteNameOnDemand(() => parameters.SiteName), new CMS.PortalEngine.ViewModeOnDemand(), new CMS.Base.PreferredCultureOnDemand(), parameters);
            string query = context.Request.QueryString.ToString();
            context.RewritePath("~/CMSPages/PortalTemplate.aspx", "", "aliaspath=" + HttpUtility.UrlEncode(aliasPath) + ((query != "") ? "&" + query : ""));
            return true;
        }
    }


    /// <summary>
    /// Events of the URL rewriting.
    /// </summary>
    public static class URLRewritingEvents
    {
        /// <summary>
        /// Raised for every page request: Before with the request's parameters, After when it was checked.
        /// </summary>
        public static readonly URLRewritingHandler RewriteRequest = new URLRewritingHandler();

        /// <summary>
        /// Raised for a page request whose page does not exist; a handler sets PageNotFoundHandled to answer it.
        /// </summary>
        public static readonly URLRewriterPageNotFoundHandler PageNotFound = new URLRewriterPageNotFoundHandler();
    }
}
