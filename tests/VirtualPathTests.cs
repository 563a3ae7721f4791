using System.Collections.Generic;
using System.Web.Hosting;

using CMS.PortalEngine;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// The virtual path provider (046 DbPathProvider) registered at the start serves the
    /// transformations of the database at the paths of 044 VirtualPathHelper.
    /// </summary>
    public class VirtualPathTests
    {
        private const string Page = "<%@ Page Language=\"C#\" %><script runat=\"server\">protected override void OnInit(EventArgs e) { "
            + "Controls.Add(LoadControl(CMS.VirtualPathHelper.VirtualPathHelper.GetVirtualFileRelativePath(\"hello\", \".ascx\", \"~/CMSVirtualFiles/Transformations\", \"cms.root\", null))); base.OnInit(e); }</script>";


        private static string AddTransformation()
        {
            new TransformationInfo { TransformationName = "hello", TransformationClassID = System.Convert.ToInt32(CMS.DataEngine.ConnectionHelper.ExecuteQuery("cms.class.selectall", null, "ClassName = 'cms.root'").Tables[0].Rows[0]["ClassID"]), TransformationCode = "<%= 6*7 %>" }.Insert();
            return "";
        }


        [Fact]
        public void PageLoadsATransformationOfTheDatabaseAsAControl()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "virtual.aspx", Page } });
            host.Eval(AddTransformation);

            var response = host.Request("GET", "/virtual.aspx");

            Assert.Equal("CMS.VirtualPathProvider.DbPathProvider", host.Eval(() => HostingEnvironment.VirtualPathProvider.GetType().FullName));
            Assert.Equal("42", response.Body);
        }


        /// <summary>
        /// A version GUID and prefixes in the path: the object name without them, the prefixes without
        /// leading dots, from Mono's "/" physical paths too.
        /// </summary>
        [Fact]
        public void VirtualObjectNameDropsTheVersionAndCollectsThePrefixes()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "name.aspx", "<%@ Page Language=\"C#\" %><% var prefixes = new System.Collections.Generic.List<string>(); %>"
                + "<%= CMS.VirtualPathHelper.VirtualPathHelper.GetVirtualObjectName(\"~/CMSVirtualFiles/Transformations/=vg=abc/.rss/.news.ascx\", \"~/CMSVirtualFiles/Transformations\", ref prefixes) + \"|\" + string.Join(\",\", prefixes) %>" } });

            Assert.Equal("news|rss", host.Request("GET", "/name.aspx").Body);
        }
    }
}
