/*
 * Drives a hosted copy of the site through pages that use the CMSMenu and CMSTreeMenu controls,
 * through the XML round trip of TransformationCollection, and through the edit-mode save of a
 * document's editable region. CreateNews builds the /News document tree that both request tests
 * read, and must run through host.Eval before any page is requested. SaveRegion replays the edit
 * page's save postback: it first reads the view state and the postback target out of a GET of the
 * same page. The test then checks the saved text in the database and on the live page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

using CMS.Controls;
using CMS.DocumentEngine;
using CMS.PortalEngine;
using CMS.SiteProvider;
using Xunit;
using TreeNode = CMS.DocumentEngine.TreeNode;

namespace CMS.Tests
{
    /// <summary>
    /// The menus over the documents (049 CMSMenu, CMSTreeMenu) and the page manager's editable regions in edit mode.
    /// </summary>
    public class ControlsTests
    {
        /// <summary>
        /// /News (shown with the page template OneZone) with First (and First/Deep), Second (captioned) and Secret (hidden from
        /// navigation), all folders in en-US.
        /// </summary>
        public static string CreateNews()
        {
            // Documents are inserted as the administrator, so the tree provider carries that user.
            var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
            var news = new TreeNode("CMS.Folder") { DocumentName = "News" };
            news.SetValue("DocumentPageTemplateID", PageTemplateInfoProvider.GetPageTemplateInfo("OneZone").PageTemplateId);
            // The parent node ID 1 places /News directly under the root.
            DocumentHelper.InsertDocument(news, 1, tree);
            TreeNode first = null;
            foreach (var name in new[] { "First", "Second", "Secret" })
            {
                var node = new TreeNode("CMS.Folder") { DocumentName = name };
                // Only Second gets a menu caption, so the menu shows "Second item" for it and
                // plain document names for the others.
                node.SetValue("DocumentMenuCaption", (name == "Second") ? "Second item" : null);
                // Only Secret is hidden from navigation, so its name must appear in neither menu.
                node.SetValue("DocumentMenuItemHideInNavigation", name == "Secret");
                DocumentHelper.InsertDocument(node, news.NodeID, tree);
                // Keeps the first node inserted, which is First, so Deep is created as
                // /News/First/Deep.
                first = first ?? node;
            }
            DocumentHelper.InsertDocument(new TreeNode("CMS.Folder") { DocumentName = "Deep" }, first.NodeID, tree);
            // The callers don't use the returned value.
            return "";
        }


        private const string MenuPage = "<%@ Page Language=\"C#\" %><%@ Register Assembly=\"CMS\" Namespace=\"CMS.Controls\" TagPrefix=\"cms\" %>"
            + "<form runat=\"server\"><cms:CMSMenu ID=\"menu\" runat=\"server\" Path=\"/News/%\" HighlightedNodePath=\"/News/Second\" ExternalScriptPath=\"\" />"
            + "<cms:CMSTreeMenu ID=\"tree\" runat=\"server\" Path=\"/News/%\" HighlightedNodePath=\"/News/Second\" /></form>";


        [Fact]
        public void J38_MenusRenderTheDocumentsAndTheHighlightedOne()
        {
            // The host is given the extra page menu.aspx, which holds both menus over /News/% with
            // /News/Second highlighted.
            var host = SiteHost.Create(new Dictionary<string, string> { { "menu.aspx", MenuPage } });
            host.Eval(CreateNews);
            // Writes a mouse-over style for First straight into CMS_Document. This only works
            // after CreateNews has inserted the documents.
            host.Run(() => CMS.SettingsProvider.SqlHelperClass.ExecuteQuery("UPDATE CMS_Document SET DocumentMenuStyleOver = 'color: red' WHERE DocumentName = 'First'", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery));

            string body = host.Request("GET", "/menu.aspx").Body;

            Assert.Contains("class=\"CMSMenuItem\"", body);
            // First has no caption, so its link text is the document name, and its URL is the
            // alias path with .aspx added.
            Assert.Contains("<a href=\"/News/First.aspx\">First</a>", body);
            Assert.Contains("class=\"CMSMenuHighlightedMenuItem\"", body);
            Assert.Contains(">Second item</a>", body);
            // Deep sits two levels below /News, so this shows that the menus include nested
            // documents.
            Assert.Contains("Deep</a>", body);
            Assert.DoesNotContain("Secret", body);
            Assert.Contains("CMSTreeMenuTable", body);
            Assert.Contains("CMSTreeMenuSelectedItem", body);
            // The tree menu's first item carries an OnMouseOut handler with these arguments. The
            // trailing digits of the last ID can differ between runs, so the pattern matches any
            // run of digits there.
            Assert.Matches("OnMouseOut=\"TreeMenuOver\\('tree_tid_0_0','','other',1,'tree_0_1_\\d+'", body);
            Assert.Contains("<script type=\"text/javascript\" src=\"/cmsscripts/Controls/treemenu.js\"></script>", body);
            // The site must serve the script the page points to, and the script must define the
            // click handler.
            Assert.Contains("function TreeMenuOnClick(", host.Request("GET", "/cmsscripts/Controls/treemenu.js").Body);
        }


        /// <summary>
        /// GetXML output, whose root holds the levels, loads back with each class of a level under its own ID; an ID is
        /// deleted whatever its case.
        /// </summary>
        [Fact]
        public void RichTransformationsLoadBackFromTheirXml()
        {
            var saved = new TransformationCollection();
            // Both transformations are stored at level 2 and map only the Item template.
            saved.SetTransformation(new RichTransformation { ID = "news", ClassName = "cms.news", Templates = { { UniViewItemType.Item, "news.default" } } }, 2);
            saved.SetTransformation(new RichTransformation { ID = "Article", ClassName = "cms.article", Templates = { { UniViewItemType.Item, "article.default" } } }, 2);
            var reloaded = new TransformationCollection();
            // The reloaded collection is built before the delete, so it still holds both classes.
            reloaded.LoadFromXML(saved.GetXML());
            saved.DeleteTransformation("Article", 2);

            // After the delete, only cms.news is left under level 2. Each class element carries
            // its class name and one attribute per item type, named after that type.
            Assert.Equal("<Transformations><level value=\"2\"><class value=\"cms.news\" Item=\"news.default\" /></level></Transformations>", saved.GetXML());
            // After reloading, the keys are the class names (cms.article, cms.news) rather than
            // the IDs news and Article. This is because the XML stores only the class value. Each
            // key still resolves to its Item template.
            Assert.Equal("cms.article:article.default cms.news:news.default", string.Join(" ", reloaded.GetTransformations(2).Keys.OrderBy(k => k).Select(k => k + ":" + reloaded.GetTransformation(k, 2).GetTransformation(UniViewItemType.Item))));
        }


        /// <summary>
        /// Form post of the save button of the page's edit menu with the text of the region "text", as the signed-in user
        /// (none: the public user); returns the edit-mode page the form came from.
        /// </summary>
        private static string SaveRegion(SiteHost host, string userName, string text)
        {
            // An empty header set means the request carries no cookie, so it runs as the public
            // user.
            var headers = new Dictionary<string, string>();
            if (userName != null)
            {
                headers["Cookie"] = CMSHelperTests.AuthCookie(host, userName);
            }
            // The save can only be posted after this GET, because the postback needs the view
            // state and button name that the edit-mode page renders.
            string form = host.Request("GET", "/News.aspx", "viewmode=Edit", null, headers).Body;
            // Takes the value attribute of the hidden __VIEWSTATE input. If the page has no such
            // input, the value is empty.
            string state = Regex.Match(form, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            // The postback call is HTML-encoded, so its quotes appear as &#39;. The group captures
            // the control name that ends in btnSave.
            string target = Regex.Match(form, @"__doPostBack\(&#39;([^&]*btnSave)&#39;").Groups[1].Value;
            // Raises the save button's event through __EVENTTARGET. The region text is sent under
            // layout$text$box, with %24 encoding each '$'.
            string post = "__EVENTTARGET=" + HttpUtility.UrlEncode(target) + "&__EVENTARGUMENT=&__VIEWSTATE=" + HttpUtility.UrlEncode(state)
                + "&layout%24text%24box=" + HttpUtility.UrlEncode(text);
            // The POST response is ignored; the tests check the result in the stored document.
            host.Request("POST", "/News.aspx", "viewmode=Edit", post, headers);
            // Returns the edit-mode page from the GET, not the response to the POST.
            return form;
        }


        [Fact]
        public void J38_DocumentPageShowsTheMenuAndSavesTheRegionOfAnEditingUserOnly()
        {
            var host = SiteHost.Create();
            host.Eval(CreateNews);
            // Reads the stored DocumentContent of /News in en-US, and is run inside the host
            // through Eval.
            Func<string> content = () => new TreeProvider().SelectSingleNode("Default", "/News", "en-US", false, null, false).GetStringValue("DocumentContent", "");

            // Fetched anonymously and before any save, so it shows the live menu from the
            // template.
            string page = host.Request("GET", "/News.aspx").Body;
            // The public user's save runs first, and its result is read before the administrator
            // saves.
            SaveRegion(host, null, "Public text");
            string publicSaved = host.Eval(content);
            string editMode = SaveRegion(host, "administrator", "Saved text");

            Assert.Contains("<a href=\"/News/First.aspx\">First</a>", page);
            Assert.Contains("<script type=\"text/javascript\" src=\"/cmsscripts/skmmenu.js\"></script>", page);
            Assert.Contains("function skm_mousedOverMenu(", host.Request("GET", "/cmsscripts/skmmenu.js").Body);
            Assert.Contains(">Edit mode of the page News.</span>", editMode);
            // The public user's post left nothing in the stored content.
            Assert.DoesNotContain("Public text", publicSaved);
            Assert.Contains("Saved text", host.Eval(content));
            // The administrator's text reaches the stored document and is also rendered in
            // live-site mode.
            Assert.Contains("Saved text", host.Request("GET", "/News.aspx", "viewmode=LiveSite").Body);
        }
    }
}
