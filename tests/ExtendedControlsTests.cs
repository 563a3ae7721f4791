using System.Collections.Generic;

using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// J40: extended controls (004) on a page: the accordion with its panes, the localized hyperlink, the template container.
    /// </summary>
    public class ExtendedControlsTests
    {
        private const string Page = "<%@ Page Language=\"C#\" %><%@ Register Assembly=\"CMS\" Namespace=\"CMS.ExtendedControls\" TagPrefix=\"cms\" %>"
            + "<script runat=\"server\">protected override void OnInit(EventArgs e) { base.OnInit(e); "
            + "holder.Controls.Add(new CMS.ExtendedControls.PartiallyCachedTemplateContainer(new CompiledTemplateBuilder(c => c.Controls.Add(new LiteralControl(\"templated\"))), 5, null)); "
            + "link.Text = \"{$formstate.nothing$}!\"; }</script>"
            + "<form runat=\"server\"><cms:CMSAccordion ID=\"acc\" runat=\"server\" SelectedIndex=\"1\" HeaderCssClass=\"h\" ContentCssClass=\"c\"><Panes>"
            + "<cms:CMSAccordionPane runat=\"server\"><Header>First</Header><Content>One</Content></cms:CMSAccordionPane>"
            + "<cms:CMSAccordionPane runat=\"server\"><Header>Second</Header><Content>Two</Content></cms:CMSAccordionPane>"
            + "</Panes></cms:CMSAccordion><cms:LozalizedHyperlink ID=\"link\" runat=\"server\" /><asp:PlaceHolder ID=\"holder\" runat=\"server\" /></form>";


        [Fact]
        public void J40_AccordionRendersItsPanesHyperlinkLocalizesAndContainerRendersItsTemplate()
        {
            var host = SiteHost.Create(new Dictionary<string, string> { { "controls.aspx", Page } });

            string body = System.Text.RegularExpressions.Regex.Replace(host.Request("GET", "/controls.aspx").Body, @"\s*(<|>)\s*", "$1");

            Assert.Contains("<div id=\"acc\"><div class=\"h\">First</div><div class=\"c\" style=\"display:none;\">One</div><div class=\"h\">Second</div><div class=\"c\" style=\"display:block;\">Two</div></div>", body);
            Assert.Contains(">If nothing happens, click the button below.!</a>", body);
            Assert.Contains("</a>templated</form>", body);
        }
    }
}
