using System.Collections.Generic;
using System.Linq;

using CMS.URLRewritingEngine;

using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The URL rewriting module raises its events for page requests.
    /// </summary>
    public class URLRewritingTests
    {
        [Fact]
        public void J44_PageRequestReachesSubscribersAndHandledMissingPageIsNot404()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "page.aspx", "<%@ Page Language=\"C#\" %>page" } });
            host.Run(() =>
            {
                URLRewritingEvents.RewriteRequest.Before += (s, e) => { lock (SiteHost.Seen) SiteHost.Seen.Add("before " + e.Parameters.RelativePath); };
                URLRewritingEvents.RewriteRequest.After += (s, e) => { lock (SiteHost.Seen) SiteHost.Seen.Add("after " + e.Parameters.RelativePath); };
                URLRewritingEvents.PageNotFound.Execute += (s, e) => e.PageNotFoundHandled = e.RelativePath.Contains("handled");
            });

            Assert.Equal(200, host.Request("GET", "/page.aspx").Status);
            Assert.Equal(new[] { "before ~/page.aspx", "after ~/page.aspx" }, host.GetSeen().Where(s => s.StartsWith("before") || s.StartsWith("after")));

            Assert.Equal(404, host.Request("GET", "/missing.aspx").Status);
            Assert.NotEqual(404, host.Request("GET", "/handled.aspx").Status);
        }
    

        private const string RoutePage = "<%@ Page Language=\"C#\" %><%= CMS.CMSHelper.CMSContext.CurrentResolver.ResolveMacros(\"{% RouteData.controller %}\") %>";

        // Finds the view Index of the controller given by the query parameter "c" and lists it, or where it searched
        private const string ViewsPage = "<%@ Page Language=\"C#\" %><% var rd = new System.Web.Routing.RouteData(); rd.Values[\"controller\"] = Request.QueryString[\"c\"]; "
            + "var result = System.Web.Mvc.ViewEngines.Engines.FindView(new System.Web.Mvc.ControllerContext { HttpContext = new HttpContextWrapper(Context), RouteData = rd }, \"Index\", null); "
            + "Response.Write((result.View != null) ? ((System.Web.Mvc.WebFormView)result.View).ViewPath : string.Join(\";\", result.SearchedLocations)); %>";


        [Fact]
        public void J44_RouteDataMacroAndViewsOfTheGlobalFolder()
        {
            var host = SiteHost.Create(new Dictionary<string, string>
            {
                { "route.aspx", RoutePage },
                { "views.aspx", ViewsPage },
                { "Views/Global/Test/Index.aspx", "<%@ Page Language=\"C#\" %>index" },
            });
            host.Request("GET", "/views.aspx", "c=Test");
            host.Run(() => System.Web.Routing.RouteTable.Routes.Add(new System.Web.Routing.Route("r/{controller}", new System.Web.Routing.PageRouteHandler("~/route.aspx"))));

            Assert.Equal("Shop", host.Request("GET", "/r/Shop").Body);
            Assert.Equal("~/Views/Global/Test/Index.aspx", host.Request("GET", "/views.aspx", "c=Test").Body);
            Assert.Contains("~/Views/Default/Other/Index.aspx;~/Views/Default/Other/Index.ascx;~/Views/Global/Other/Index.aspx", host.Request("GET", "/views.aspx", "c=Other").Body);
        }
    }
}
