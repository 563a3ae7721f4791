using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.CMSHelper;
using CMS.Controls;
using CMS.DocumentEngine;
using CMS.PortalControls;
using CMS.PortalEngine;
using CMS.SiteProvider;
using Xunit;
using TreeNode = CMS.DocumentEngine.TreeNode;

namespace CMS.Tests
{
    /// <summary>
    /// J38: the menus over the documents (049 CMSMenu, CMSTreeMenu) and the page manager's editable regions in edit mode.
    /// </summary>
    public class ControlsTests
    {
        /// <summary>
        /// /News with First (and First/Deep), Second (captioned) and Secret (hidden from navigation), all folders in en-US.
        /// </summary>
        public static string CreateNews()
        {
            var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
            var news = new TreeNode("CMS.Folder") { DocumentName = "News" };
            DocumentHelper.InsertDocument(news, 1, tree);
            TreeNode first = null;
            foreach (var name in new[] { "First", "Second", "Secret" })
            {
                var node = new TreeNode("CMS.Folder") { DocumentName = name };
                node.SetValue("DocumentMenuCaption", (name == "Second") ? "Second item" : null);
                node.SetValue("DocumentMenuItemHideInNavigation", name == "Secret");
                DocumentHelper.InsertDocument(node, news.NodeID, tree);
                first = first ?? node;
            }
            DocumentHelper.InsertDocument(new TreeNode("CMS.Folder") { DocumentName = "Deep" }, first.NodeID, tree);
            return "";
        }


        private const string MenuPage = "<%@ Page Language=\"C#\" %><%@ Register Assembly=\"CMS\" Namespace=\"CMS.Controls\" TagPrefix=\"cms\" %>"
            + "<form runat=\"server\"><cms:CMSMenu ID=\"menu\" runat=\"server\" Path=\"/News/%\" HighlightedNodePath=\"/News/Second\" ExternalScriptPath=\"\" />"
            + "<cms:CMSTreeMenu ID=\"tree\" runat=\"server\" Path=\"/News/%\" HighlightedNodePath=\"/News/Second\" /></form>";


        [Fact]
        public void J38_MenusRenderTheDocumentsAndTheHighlightedOne()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "menu.aspx", MenuPage } });
            host.Eval(CreateNews);

            string body = host.Request("GET", "/menu.aspx").Body;

            Assert.Contains("class=\"CMSMenuItem\"", body);
            Assert.Contains("<a href=\"/News/First.aspx\">First</a>", body);
            Assert.Contains("class=\"CMSMenuHighlightedMenuItem\"", body);
            Assert.Contains(">Second item</a>", body);
            Assert.Contains("Deep</a>", body);
            Assert.DoesNotContain("Secret", body);
            Assert.Contains("CMSTreeMenuTable", body);
            Assert.Contains("CMSTreeMenuSelectedItem", body);
        }


        /// <summary>
        /// LoadFromXML takes the root element as the level (its value attribute read as 0), so GetXML output, whose root
        /// holds the levels, loads no transformations.
        /// </summary>
        [Fact]
        public void RichTransformationsLoadTheRootAsLevelZero()
        {
            var saved = new TransformationCollection();
            saved.SetTransformation(new RichTransformation { ID = "news", ClassName = "cms.news", Templates = { { UniViewItemType.Item, "news.default" } } }, 2);
            var loaded = new TransformationCollection();
            loaded.LoadFromXML("<level value=\"1\"><class value=\"cms.news\" Item=\"news.default\" /></level>");
            var reloaded = new TransformationCollection();
            reloaded.LoadFromXML(saved.GetXML());

            Assert.Equal("<Transformations><level value=\"2\"><class value=\"cms.news\" Item=\"news.default\" /></level></Transformations>", saved.GetXML());
            Assert.Equal("cms.news news.default", loaded.GetTransformations(0)[""].ClassName + " " + loaded.GetTransformations(0)[""].GetTransformation(UniViewItemType.Item));
            Assert.Throws<KeyNotFoundException>(() => reloaded.GetTransformations(0));
        }


        private const string EditPage = "<%@ Page Language=\"C#\" Inherits=\"CMS.Tests.EditablePage\" EnableEventValidation=\"false\" %>"
            + "<%@ Register Assembly=\"CMS\" Namespace=\"CMS.Controls\" TagPrefix=\"cms\" %><%@ Register Assembly=\"CMS.Tests\" Namespace=\"CMS.Tests\" TagPrefix=\"t\" %>"
            + "<form runat=\"server\"><cms:CMSPageManager ID=\"manager\" runat=\"server\" PageAliasPath=\"/News\" /><t:EditableRegion ID=\"text\" runat=\"server\" /></form>";


        [Fact]
        public void J38_PageManagerInEditModeLoadsAndSavesTheRegions()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "edit.aspx", EditPage } });
            host.Eval(CreateNews);

            string form = host.Request("GET", "/edit.aspx").Body;
            string target = Regex.Match(form, @"__doPostBack\(&#39;([^&]*btnSave)&#39;").Groups[1].Value;
            string state = Regex.Match(form, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            string post = "__EVENTTARGET=" + HttpUtility.UrlEncode(target) + "&__EVENTARGUMENT=&__VIEWSTATE=" + HttpUtility.UrlEncode(state) + "&text%24box=" + HttpUtility.UrlEncode("Saved text");
            host.Request("POST", "/edit.aspx", "", post);

            Assert.Contains("Saved text", host.Eval(() => new TreeProvider().SelectSingleNode("Default", "/News", "en-US", false, null, false).GetStringValue("DocumentContent", "")));
            Assert.Contains("value=\"Saved text\"", host.Request("GET", "/edit.aspx").Body);
        }
    }


    /// <summary>
    /// Page of the edit test: in edit mode as the administrator, with the document manager of /News.
    /// </summary>
    public class EditablePage : Page, ICMSPage
    {
        private DocumentManager mManager;

        public Control ManagersContainer { get; set; }

        public Control LogsContainer { get; set; }

        public ScriptManager ScriptManagerControl { get; set; }

        public ScriptManager EnsureScriptManager() => ScriptManagerControl;

        public ICMSDocumentManager DocumentManager => mManager ?? (mManager = new DocumentManager(() => new TreeProvider(CMSContext.CurrentUser).SelectSingleNode("Default", "/News", "en-US", false, null, false)));

        public Control FooterContainer => Form;

        protected override void OnPreInit(System.EventArgs e)
        {
            Session["ImpersonateUserName"] = "administrator";
            CMSContext.ViewMode = ViewModeEnum.Edit;
            base.OnPreInit(e);
        }
    }


    /// <summary>
    /// Editable region of the edit test: a text box holding the page's region of its ID (a posted text is kept).
    /// </summary>
    public class EditableRegion : Control, ICMSEditableControl, INamingContainer
    {
        private readonly TextBox mBox = new TextBox { ID = "box" };

        public IPageManager PageManager { get; set; }

        protected override void CreateChildControls() => Controls.Add(mBox);

        public void LoadContent(PageInfo pageInfo)
        {
            EnsureChildControls();
            if (!Page.IsPostBack)
            {
                mBox.Text = (string)pageInfo.EditableItems[ID] ?? "";
            }
        }

        public void SaveContent(PageInfo pageInfo) => pageInfo.EditableItems[ID] = mBox.Text;

        public bool UsesHtmlEditor(string toolbarLocation) => false;

        public bool IsValid() => true;

        public List<string> GetSpellCheckFields() => null;
    }
}
