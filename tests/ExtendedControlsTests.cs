/*
 * Renders one page that places the extended controls together and checks the visitor's markup,
 * with the database first given a Czech UI culture and a cs-CZ translation of j40.greeting. The
 * request sends a cookie that selects cs-CZ. The body is then stripped of whitespace around tags
 * so the assertions can match exact markup.
 */
using System.Collections.Generic;

using CMS.ResourceManager;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Extended controls (004) on a page: the accordion with its panes, the localized hyperlink and link button (a
    /// database string in the visitor's UI culture), the template container.
    /// </summary>
    public class ExtendedControlsTests
    {
        /// <summary>
        /// OnInit puts the templated container into the placeholder holder and sets the texts of
        /// both hyperlinks before rendering, so the macros in those texts are resolved at render
        /// time. The accordion selects pane index 1, which is the second pane.
        /// </summary>
        private const string Page = "<%@ Page Language=\"C#\" %><%@ Register Assembly=\"CMS\" Namespace=\"CMS.ExtendedControls\" TagPrefix=\"cms\" %>"
            + "<script runat=\"server\">protected override void OnInit(EventArgs e) { base.OnInit(e); "
            + "holder.Controls.Add(new CMS.ExtendedControls.PartiallyCachedTemplateContainer(new CompiledTemplateBuilder(c => c.Controls.Add(new LiteralControl(\"templated\"))), 5, null)); "
            + "link.Text = \"{$formstate.nothing$}!\"; greeting.Text = \"{$j40.greeting$}\"; }</script>"
            + "<form runat=\"server\"><cms:CMSAccordion ID=\"acc\" runat=\"server\" SelectedIndex=\"1\" HeaderCssClass=\"h\" ContentCssClass=\"c\"><Panes>"
            + "<cms:CMSAccordionPane runat=\"server\"><Header>First</Header><Content>One</Content></cms:CMSAccordionPane>"
            + "<cms:CMSAccordionPane runat=\"server\"><Header>Second</Header><Content>Two</Content></cms:CMSAccordionPane>"
            + "</Panes></cms:CMSAccordion><cms:LozalizedHyperlink ID=\"link\" runat=\"server\" /><asp:PlaceHolder ID=\"holder\" runat=\"server\" />"
            + "<cms:LozalizedHyperlink ID=\"greeting\" runat=\"server\" /><cms:LocalizedLinkButton ID=\"button\" runat=\"server\" ResourceString=\"j40.greeting\" /></form>";


        [Fact]
        public void J40_AccordionRendersItsPanesHyperlinkLocalizesAndContainerRendersItsTemplate()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "controls.aspx", Page } });
            host.Run(() =>
            {
                // The culture has to exist before a translation can be stored for cs-CZ.
                var czech = new UICultureInfo();
                czech.SetValue("UICultureCode", "cs-CZ");
                czech.SetValue("UICultureName", "Czech");
                UICultureInfoProvider.SetUICultureInfo(czech);
                // The only translation of j40.greeting is cs-CZ, so "Ahoj" can appear only if the
                // request runs in that culture.
                SqlResourceManager.SetResourceStringInfo(new ResourceStringInfo { StringKey = "j40.greeting", TranslationText = "Ahoj", UICultureCode = "cs-CZ" });
            });

            // This cookie is the only input that picks the visitor's culture for the request.
            var cookie = new Dictionary<string, string> { { "Cookie", "CMSPreferredUICulture=cs-CZ" } };
            // The regex removes whitespace on either side of every angle bracket, so formatting
            // does not matter; for example, "</div>\n  <div" becomes "</div><div".
            string body = System.Text.RegularExpressions.Regex.Replace(host.Request("GET", "/controls.aspx", "", null, cookie).Body, @"\s*(<|>)\s*", "$1");

            // With SelectedIndex 1, the first pane's content is hidden with display:none and the
            // second is shown with display:block.
            Assert.Contains("<div id=\"acc\"><div class=\"h\">First</div><div class=\"c\" style=\"display:none;\">One</div><div class=\"h\">Second</div><div class=\"c\" style=\"display:block;\">Two</div></div>", body);
            // The formstate.nothing macro resolves to the sentence shown, and the literal "!" set
            // in OnInit follows it.
            Assert.Contains(">If nothing happens, click the button below.!</a>", body);
            // Render order follows the markup: link, then the holder's "templated" literal, then
            // greeting, then button. The link button's postback href has its quotes HTML-encoded.
            Assert.Contains("</a>templated<a id=\"greeting\">Ahoj</a><a id=\"button\" href=\"javascript:__doPostBack(&#39;button&#39;,&#39;&#39;)\">Ahoj</a>", body);
        }
    }
}
