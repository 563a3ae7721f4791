/*
 * Tests portal engine behaviour by running static scenario methods inside a hosted site. Each
 * scenario is called from a page whose only content is an inline expression, so it runs during a
 * real request with HttpContext available, and the test compares the rendered body with an
 * expected pipe-separated string. The scenarios cover inline controls and their cloning, the web
 * part category tree, the language web part, editable design-mode properties and wireframe control
 * types. The last test drives full requests instead: it switches cultures, saves a template
 * property through the edit dialog and browses a file selector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

using CMS.DataEngine;
using CMS.PortalEngine;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Inline controls, the web part tree, language and wireframe web parts (013, 040).
    /// </summary>
    public class PortalEngineTests
    {
        /// <summary>
        /// Builds a site with a single page name.aspx whose content is just &lt;%= code %&gt;, so
        /// requesting it renders the expression's string value as the whole body.
        /// </summary>
        private static SiteHost Page(string name, string code)
        {
            return SiteHost.Create(new Dictionary<string, string> { { name + ".aspx", "<%@ Page Language=\"C#\" %><%= " + code + " %>" } });
        }


        /// <summary>
        /// Saves two inline controls, assigns the first to the site, and clones it with its file.
        /// </summary>
        public static string InlineControls()
        {
            // The first control gets an explicit GUID so that the lookup by GUID can be checked;
            // its file name is set only after the file has been written.
            var control = new InlineControlInfo { ControlName = "MyControl", ControlDisplayName = "My control", ControlGUID = Guid.NewGuid() };
            control.Insert();
            // The second control gets its file name at once and is never bound to a site, so it
            // must not appear in the site list; GetInlineControlUrl("Other") is expected to return
            // that file name.
            new InlineControlInfo { ControlName = "Other", ControlDisplayName = "Other", ControlFileName = "~/Other.ascx" }.Insert();
            // Binds the first control to site 1 directly in the binding table; ControlID is an
            // integer, so the concatenated statement needs no quoting.
            CMS.SettingsProvider.SqlHelperClass.ExecuteQuery("INSERT INTO CMS_InlineControlSite (ControlID, SiteID) VALUES (" + control.ControlID + ", 1)", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
            // The control file is written under the application root so that the clone has a file
            // to copy; its text is what the test expects to find in Copy.ascx.
            Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~/CMSInlineControls"));
            File.WriteAllText(HttpContext.Current.Server.MapPath("~/CMSInlineControls/MyControl.ascx"), "<%@ Control CodeFile=\"MyControl.ascx.cs\" %>mine");
            control.ControlFileName = "~/CMSInlineControls/MyControl.ascx";
            control.Update();

            // The custom parameters give the clone's target file name and ask for its files to be
            // copied along with the record.
            var settings = new CloneSettings { CodeName = "Copy", CustomParameters = new Hashtable { { "cms.inlinecontrol.filename", "~/CMSInlineControls/Copy.ascx" }, { "cms.inlinecontrol.files", true } } };
            var copy = (InlineControlInfo)control.Generalized.InsertAsClone(settings, new CloneResult());

            // Only MyControl is bound to site 1, so the expected site list is just MyControl.
            var forSite = InlineControlInfoProvider.GetInlineControlsForSite(1);
            // The parts are joined with | in a fixed order: lookup by name, lookup by GUID, site
            // list, URL of Other, empty URL for an unknown name, clone name, clone lookup and
            // copied file text. Booleans print as True or False.
            return string.Join("|", InlineControlInfoProvider.GetInlineControlInfo("MyControl").ControlID == control.ControlID,
                InlineControlInfoProvider.GetInlineControlInfoByGUID(control.ControlGUID).ControlName,
                string.Join(",", forSite.Select(c => c.ControlName)),
                InlineControlInfoProvider.GetInlineControlUrl("Other"), InlineControlInfoProvider.GetInlineControlUrl("Nothing") == "",
                copy.ControlName, InlineControlInfoProvider.GetInlineControlInfo("Copy") != null,
                File.ReadAllText(HttpContext.Current.Server.MapPath("~/CMSInlineControls/Copy.ascx")));
        }


        [Fact]
        public void J35_InlineControlsAreFoundByNameGuidAndSiteAndCloneCopiesTheFile()
        {
            var host = Page("inline", "CMS.Tests.PortalEngineTests.InlineControls()");

            Assert.Equal("True|MyControl|MyControl|~/Other.ascx|True|Copy|True|<%@ Control CodeFile=\"MyControl.ascx.cs\" %>mine", host.Request("GET", "/inline.aspx").Body);
            // A new, unsaved object named MyControl is expected to resolve to the stored file
            // path, so this overload looks the control up by its ControlName.
            Assert.Equal("~/CMSInlineControls/MyControl.ascx", host.Eval(() => InlineControlInfoProvider.GetInlineControlUrl(new InlineControlInfo { ControlName = "MyControl" })));
        }


        /// <summary>
        /// Web part tree of two nested categories, a web part in the inner one and an orphan one (after the shipped web parts, which
        /// have no category), as "key:title[item]" lines.
        /// </summary>
        public static string WebPartTree()
        {
            // Top contains Inner, and Inner contains the menu web part.
            var top = new WebPartCategoryInfo { CategoryName = "top", CategoryDisplayName = "Top" };
            top.Insert();
            var inner = new WebPartCategoryInfo { CategoryName = "inner", CategoryDisplayName = "Inner", CategoryParentID = top.CategoryID };
            inner.Insert();
            var menu = new WebPartInfo { WebPartName = "menu", WebPartDisplayName = "Menu", WebPartCategoryID = inner.CategoryID };
            menu.Insert();
            // Category 99 is never created here; the expected tree shows this orphan web part
            // directly under the root.
            new WebPartInfo { WebPartName = "orphan", WebPartDisplayName = "Orphan", WebPartCategoryID = 99 }.Insert();

            // With BindItemData set, each node carries its info object in ItemData, and Walk
            // prints that object in brackets.
            var provider = new WebPartTreeProvider { BindItemData = true };
            var lines = new List<string>();
            Walk(provider.RootNode, "", lines);
            // The tree lines are followed by the title of the menu node's parent, which is
            // expected to be Inner.
            return string.Join(";", lines) + "|" + provider.GetWebPartById(menu.WebPartID).ParentNode.Title;
        }


        /// <summary>
        /// Writes the tree depth-first as indent key:title[data] lines, with one more dash for each
        /// level. The bracket holds a web part's code name or a category's display name, and it
        /// stays empty when ItemData is neither.
        /// </summary>
        private static void Walk(SiteMapNode node, string indent, List<string> lines)
        {
            var data = ((WebPartTreeNode)node).ItemData;
            lines.Add(indent + node.Key + ":" + node.Title + "[" + ((data as WebPartInfo)?.WebPartName ?? (data as WebPartCategoryInfo)?.CategoryDisplayName) + "]");
            foreach (SiteMapNode child in node.ChildNodes)
            {
                Walk(child, indent + "-", lines);
            }
        }


        [Fact]
        public void J36_CategoriesNestAndAnOrphanWebPartSitsUnderTheRoot()
        {
            var host = Page("tree", "CMS.Tests.PortalEngineTests.WebPartTree()");

            // In the expected tree, categories have numeric keys and web parts have keys starting
            // with p. Menu sits three levels deep under Inner, and the orphan sits at the first
            // level among the shipped web parts.
            Assert.Equal("0:Categories[Categories];-1:Top[Top];--2:Inner[Inner];---p3:Menu[menu];-p1:Language selection[languageselection];-p4:Orphan[orphan];-p2:Static text[statictext]|Inner", host.Request("GET", "/tree.aspx").Body);

            var doc = new System.Xml.XmlDocument();
            // Round-trips a binding through XML: GetXmlNode writes it into a node of a fresh
            // document, and the constructor reads a new binding back from that node, so the
            // assertion checks that all three properties survive.
            var binding = new WebPartBindingInfo(new WebPartBindingInfo { SourceWebPart = "menu", SourceProperty = "Path", TargetProperty = "Path" }.GetXmlNode(doc));
            Assert.Equal("menu.Path>Path", binding.SourceWebPart + "." + binding.SourceProperty + ">" + binding.TargetProperty);
        }



        /// <summary>
        /// Cultures of the root page (en-US, with cs-CZ added to the site) as "url culture" lines, all and without the
        /// current one; the design mode code of an editable property; the default control type of a wireframe.
        /// </summary>
        public static string LanguagesAndWireframes()
        {
            // Adds cs-CZ and binds it to site 1. The binding uses culture ID 2 and relies on the
            // new culture receiving that ID.
            CMS.SettingsProvider.SqlHelperClass.ExecuteQuery("INSERT INTO CMS_Culture (CultureName, CultureCode, CultureShortName) VALUES ('Czech', 'cs-CZ', 'Czech'); INSERT INTO CMS_SiteCulture (SiteID, CultureID) VALUES (1, 2)", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
            // Makes the en-US root page of site Default the current page before the cultures are
            // listed.
            CMS.CMSHelper.CMSContext.CurrentPageInfo = PageInfoProvider.GetPageInfo("Default", "/", "en-US", null, false);
            var language = new CMS.PortalControls.CMSAbstractLanguageWebPart();
            // Each culture entry is an array whose first two items are printed as URL then code,
            // for example ~/lang.aspx?lang=cs-CZ cs-CZ.
            Func<string> cultures = () => string.Join(",", language.GetCultures().Select(c => c[0] + " " + c[1]));
            string all = cultures();
            // The second listing is taken after this flag is set and is expected to drop the
            // current en-US, leaving only cs-CZ.
            language.HideCurrentCulture = true;

            // The expected markup is the design-mode editing wrapper, so the view mode is switched
            // before GetHTMLCode is called.
            PortalContext.SetViewMode(ViewModeEnum.Design);
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            // The form definition gives ControlType a default value of button, which Type is
            // expected to return once the part is on the page.
            var part = new Wireframe { ID = "wp", PartInfo = new WebPartInfo { WebPartProperties = "<form><field column=\"ControlType\" defaultvalue=\"button\" /></form>" } };
            page.Controls.Add(part);
            // The value '[x] done' is expected to render as a checked checkbox span followed by "
            // done", and the ID wp and the property Text appear in the EditTextProperty call.
            string code = CMS.PortalControls.EditableWebPartProperty.GetHTMLCode("el", part, "Text", 0, CMS.PortalControls.EditablePropertyTypeEnum.TextBox, "[x] done", null, null, null, true);
            return all + "|" + cultures() + "|" + code + "|" + part.Type;
        }


        [Fact]
        public void J37_CulturesGiveLanguageUrlsDesignModeEditsPropertiesAndWireframeTypeDefaultsFromItsForm()
        {
            var host = Page("lang", "CMS.Tests.PortalEngineTests.LanguagesAndWireframes()");

            // The body splits on | into four parts: all cultures, the cultures without the current
            // one, the property markup and the wireframe type.
            string[] result = host.Request("GET", "/lang.aspx").Body.Split('|');

            Assert.Equal("~/lang.aspx?lang=cs-CZ cs-CZ,~/lang.aspx?lang=en-US en-US", result[0]);
            Assert.Equal("~/lang.aspx?lang=cs-CZ cs-CZ", result[1]);
            Assert.Equal("<span id=\"el\" ondblclick=\"EditTextProperty(event, this, 'wp', 'Text', 'TextBox', 0, false, '[x] done'); return false;\" title=\"Double-click to edit the value.\">"
                + "<span class=\"WireframeCheckBoxChecked\">&nbsp;</span> done</span>", result[2]);
            Assert.Equal("button", result[3]);
        }


        /// <summary>
        /// /News of the template OneZone in en-US and, with cs-CZ added to the site, in cs-CZ with the region text "Czech text".
        /// </summary>
        public static string CreateCzechNews()
        {
            // Uses the same culture setup as LanguagesAndWireframes; CreateNews then provides the
            // /News page that is copied into cs-CZ.
            CMS.SettingsProvider.SqlHelperClass.ExecuteQuery("INSERT INTO CMS_Culture (CultureName, CultureCode, CultureShortName) VALUES ('Czech', 'cs-CZ', 'Czech'); INSERT INTO CMS_SiteCulture (SiteID, CultureID) VALUES (1, 2)", null, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
            ControlsTests.CreateNews();
            var tree = new CMS.DocumentEngine.TreeProvider();
            var news = tree.SelectSingleNode("Default", "/News", "en-US", false, null, false);
            // The loaded en-US node gets a new culture and region content, and it is then inserted
            // as a new culture version, so the English version keeps its own text.
            news.SetValue("DocumentCulture", "cs-CZ");
            news.SetValue("DocumentContent", "<content><region id=\"text\"><![CDATA[Czech text]]></region></content>");
            CMS.DocumentEngine.DocumentHelper.InsertNewCultureVersion(news, tree);
            // Returns an empty string only because Eval takes a string-returning function.
            return "";
        }


        /// <summary>
        /// The form of the page posted back with the values (name=value, URL-encoded) and the button's name, as the signed-in user.
        /// </summary>
        private static Response PostBack(SiteHost host, string path, string query, string values, string cookie)
        {
            // Sends a GET for the form with the same cookie first, because the POST must carry the
            // form's __VIEWSTATE and __EVENTVALIDATION values, which Web Forms checks on postback.
            var headers = new Dictionary<string, string> { { "Cookie", cookie } };
            string form = host.Request("GET", path, query, null, headers).Body;
            // Finds a hidden input by its id attribute and URL-encodes its value; if no input
            // matches, the group is empty and an empty value is sent.
            Func<string, string> hidden = name => HttpUtility.UrlEncode(System.Text.RegularExpressions.Regex.Match(form, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
            return host.Request("POST", path, query, "__VIEWSTATE=" + hidden("__VIEWSTATE") + "&__EVENTVALIDATION=" + hidden("__EVENTVALIDATION") + "&" + values, headers);
        }


        [Fact]
        public void J37_DocumentPagesSwitchCultureAndTheDialogSavesADesignedPropertyIntoTheTemplate()
        {
            // Empty files give the selector something to list: two images with differently cased
            // extensions, a .txt file that does not match, and an image in a subfolder.
            var host = SiteHost.Create(new Dictionary<string, string> { { "Pictures/a.png", "" }, { "Pictures/b.GIF", "" }, { "Pictures/c.txt", "" }, { "Pictures/Inner/d.png", "" } });
            // Creates the Czech /News version before any request reads the page.
            host.Eval(CreateCzechNews);
            string admin = CMSHelperTests.AuthCookie(host, "administrator");
            string dialog = "/CMSModules/PortalEngine/UI/WebParts/EditProperty.aspx";
            // Selects the Text property of the welcome web part in template 1.
            string property = "templateid=1&webpartid=welcome&propertyname=Text";

            string english = host.Request("GET", "/News.aspx").Body;
            string czech = host.Request("GET", "/News.aspx", "lang=cs-CZ").Body;
            string design = host.Request("GET", "/News.aspx", "viewmode=Design", null, new Dictionary<string, string> { { "Cookie", admin } }).Body;
            // Saved with no cookie; the page is then still expected to show Welcome, so this save
            // has no effect.
            PostBack(host, dialog, property, "txtValue=Public&btnSave=Save", "");
            string publicSaved = host.Request("GET", "/News.aspx").Body;
            // Saved as administrator; the page is then expected to show Designed.
            PostBack(host, dialog, property, "txtValue=Designed&btnSave=Save", admin);
            host.Eval(() =>
            {
                var template = PageTemplateInfoProvider.GetPageTemplateInfo("OneZone");
                // Adds a web part of a type that doesn't exist to the template's zone; the next
                // render is expected to show a not-found message in its place.
                template.WebParts = template.WebParts.Replace("</webpartzone>", "<webpart controlid=\"gone\" type=\"nosuchpart\" /></webpartzone>");
                PageTemplateInfoProvider.SetPageTemplateInfo(template);
                return "";
            });
            string designed = host.Request("GET", "/News.aspx", "lang=en-US").Body;
            string selector = "/CMSFormControls/Selectors/SelectFileOrFolder/Default.aspx";
            // BuildQueryWithHash returns the query with a leading ?, which Substring(1) removes.
            // The altered request below shows that the hash covers the parameters.
            string query = host.Eval(() => CMS.SiteProvider.QueryHelper.BuildQueryWithHash("allowed_extensions", "png;gif", "starting_path", "~/Pictures", "editor_clientid", "img")).Substring(1);
            string files = host.Request("GET", selector, query).Body;
            // Changing starting_path after hashing is expected to make the selector show an error
            // and list no file links.
            string changed = host.Request("GET", selector, query.Replace("Pictures", "Pictures%2fInner")).Body;

            Assert.Contains("<a href=\"/News.aspx?lang=cs-CZ\">cs-CZ</a>", english);
            Assert.DoesNotContain("Czech text", english);
            Assert.Contains("Czech text", czech);
            Assert.Contains("EditTextProperty(event, this, 'welcome', 'Text', 'TextBox', 0, false, 'Welcome')", design);
            Assert.Contains("/cmsscripts/DesignMode/Layouts.js", design);
            Assert.Contains("function ToggleProperty(", host.Request("GET", "/cmsscripts/DesignMode/Layouts.js").Body);
            Assert.Contains(">Welcome</span>", publicSaved);
            Assert.Contains(">Designed</span>", designed);
            Assert.Contains("[Web part 'nosuchpart' not found]", designed);
            // A portal template request for an alias path that has no page returns 404.
            Assert.Equal(404, host.Request("GET", "/CMSPages/PortalTemplate.aspx", "aliaspath=/Missing").Status);
            // Only a.png and b.GIF match png;gif: the .txt file is left out, the extension match
            // ignores case, and the file in Inner is not listed at the starting path.
            Assert.Equal(new[] { "a.png", "b.GIF" }, System.Text.RegularExpressions.Regex.Matches(files, ">([^<]*)</a>").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));
            // A file link calls SelectImageProperty with the editor client ID and the file's
            // virtual path, and its quotes appear HTML-encoded.
            Assert.Contains("SelectImageProperty(&#39;img&#39;, &#39;~/Pictures/a.png&#39;)", files);
            Assert.Contains("The link is not valid.", changed);
            Assert.DoesNotContain("</a>", changed);
        }
    }


    /// <summary>
    /// Wireframe web part showing its control type.
    /// </summary>
    public class Wireframe : CMS.PortalControls.CMSAbstractWireframeWebPart
    {
        /// <summary>
        /// Exposes the protected ControlType so that tests can read the type taken from the form
        /// default.
        /// </summary>
        public string Type => ControlType;
    }
}
