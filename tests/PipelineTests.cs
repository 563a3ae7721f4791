/*
 * Checks that handlers attached to the application module's begin and end request events fire once
 * each, in that order, for one page request. The handlers are registered inside the hosted site
 * through Run, and they record into the shared SiteHost.Seen list, which is locked on every write.
 */
using System;
using System.Linq;

using CMS.CMSHelper;

using Xunit;

namespace CMS.Tests
{
    public class PipelineTests
    {
        [Fact]
        public void RequestEventsReachSubscribers()
        {
            var host = SiteHost.Create(new System.Collections.Generic.Dictionary<string, string> { { "page.aspx", "<%@ Page Language=\"C#\" %><html><body><a href=\"~/x.aspx\">x</a></body></html>" } });
            host.Run(() =>
            {
                CMSApplicationModule.BeginRequest += (s, e) => { lock (SiteHost.Seen) SiteHost.Seen.Add("begin " + System.Web.HttpContext.Current.Request.Path); };
                CMSApplicationModule.EndRequest += (s, e) => { lock (SiteHost.Seen) SiteHost.Seen.Add("end " + System.Web.HttpContext.Current.Request.Path); };
            });

            var response = host.Request("GET", "/page.aspx");

            Assert.Equal(200, response.Status);
            // Other entries in the shared list are filtered out, so only the two event records and
            // their order are compared.
            Assert.Equal(new[] { "begin /page.aspx", "end /page.aspx" }, host.GetSeen().Where(s => s.StartsWith("begin") || s.StartsWith("end")));
        }
    }
}
