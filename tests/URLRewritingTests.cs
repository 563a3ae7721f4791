using System.Collections.Generic;
using System.Linq;

using CMS.URLRewritingEngine;

using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// J44: the URL rewriting module raises its events for page requests.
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
    }
}
