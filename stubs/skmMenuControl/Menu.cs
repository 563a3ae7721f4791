// Stand-in for skmMenu (CMS.skmMenuControl), a menu control no package registry serves: the members CMSMenu
// calls, rendering the items as nested tables (a horizontal menu in one row, a vertical one a row each) with
// their CSS classes, left/right images, image or text, link or script, and the sub items in a hidden table
// that the menu script (ScriptPath) opens on mouse over.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CMS.skmMenuControl
{
    /// <summary>
    /// Layout of the top level items.
    /// </summary>
    public enum MenuLayout
    {
        /// <summary>One item a row.</summary>
        Vertical = 0,

        /// <summary>All items in one row.</summary>
        Horizontal = 1
    }


    /// <summary>
    /// Mouse cursor over the items.
    /// </summary>
    public enum MouseCursor
    {
        /// <summary>The browser's default.</summary>
        Default = 0,

        /// <summary>The pointer (hand).</summary>
        Pointer = 1
    }


    /// <summary>
    /// Menu of items with sub items.
    /// </summary>
    public class Menu : WebControl
    {
        /// <summary>Top level items.</summary>
        public MenuItemCollection Items { get; } = new MenuItemCollection();

        /// <summary>Short client ID.</summary>
        public string ShortID { get; set; }

        /// <summary>CSS class of the sub menus.</summary>
        public string SubMenuCssClass { get; set; }

        /// <summary>CSS class of an item without its own.</summary>
        public string DefaultCssClass { get; set; }

        /// <summary>CSS class of an item under the mouse.</summary>
        public string DefaultMouseOverCssClass { get; set; }

        /// <summary>CSS class of a pressed item.</summary>
        public string DefaultMouseDownCssClass { get; set; }

        /// <summary>CSS class of a released item.</summary>
        public string DefaultMouseUpCssClass { get; set; }

        /// <summary>True to open the sub menus to the left.</summary>
        public bool LeftOpen { get; set; }

        /// <summary>URL of the menu script.</summary>
        public string ScriptPath { get; set; }

        /// <summary>Layout of the top level.</summary>
        public MenuLayout Layout { get; set; }

        /// <summary>Cursor over the items.</summary>
        public MouseCursor Cursor { get; set; }

        /// <summary>Padding of the item cells.</summary>
        public int ItemPadding { get; set; }

        /// <summary>Spacing of the item cells.</summary>
        public int ItemSpacing { get; set; }


        /// <summary>
        /// Renders the menu script and the table of the items.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(ScriptPath))
            {
                writer.Write("<script type=\"text/javascript\" src=\"" + HttpUtility.HtmlAttributeEncode(ScriptPath) + "\"></script>");
            }
            RenderItems(writer, Items, ClientID, CssClass, Layout == MenuLayout.Horizontal, false);
        }


        private void RenderItems(HtmlTextWriter writer, MenuItemCollection items, string id, string cssClass, bool horizontal, bool hidden)
        {
            writer.Write("<table id=\"" + id + "\"" + Attr("class", cssClass) + " cellpadding=\"" + ItemPadding + "\" cellspacing=\"" + ItemSpacing + "\"" + (hidden ? " style=\"display:none\"" : "") + ">");
            if (horizontal)
            {
                writer.Write("<tr>");
            }
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                writer.Write(horizontal ? "" : "<tr>");
                if (item.IsSpacer)
                {
                    writer.Write("<td" + Attr("class", item.CssClass) + (item.Height > 0 ? " style=\"height:" + item.Height + "px\"" : "") + ">" + item.Text + "</td>");
                }
                else
                {
                    RenderItem(writer, item, id + "-" + i);
                }
                writer.Write(horizontal ? "" : "</tr>");
            }
            writer.Write(horizontal ? "</tr></table>" : "</table>");
        }


        private void RenderItem(HtmlTextWriter writer, MenuItem item, string id)
        {
            string style = ((Cursor == MouseCursor.Pointer) ? "cursor:pointer;" : "") + item.Style.Value;
            string click = !string.IsNullOrEmpty(item.JavascriptCommand) ? item.JavascriptCommand : (!string.IsNullOrEmpty(item.Url) ? "location.href='" + HttpUtility.JavaScriptStringEncode(item.Url) + "';" : null);
            writer.Write("<td id=\"" + id + "\"" + Attr("name", item.Name) + Attr("class", item.CssClass ?? DefaultCssClass) + Attr("style", style) + Attr("onclick", click)
                + Attr("onmouseover", "skm_mousedOverMenu('" + id + "', this, '" + HttpUtility.JavaScriptStringEncode(item.MouseOverCssClass ?? DefaultMouseOverCssClass) + "');")
                + Attr("onmouseout", "skm_mousedOutMenu('" + id + "', this, '" + HttpUtility.JavaScriptStringEncode(item.CssClass ?? DefaultCssClass) + "');") + ">");
            Image(writer, item.LeftImage, item.MenuAltTag, "left");
            if (!string.IsNullOrEmpty(item.Image))
            {
                Image(writer, item.Image, item.MenuAltTag, null);
            }
            else if (!string.IsNullOrEmpty(item.Url) && string.IsNullOrEmpty(item.JavascriptCommand))
            {
                writer.Write("<a href=\"" + HttpUtility.HtmlAttributeEncode(item.Url) + "\">" + item.Text + "</a>");
            }
            else
            {
                writer.Write(item.Text);
            }
            Image(writer, item.RightImage, item.MenuAltTag, "right");
            if (item.SubItems.Count > 0)
            {
                RenderItems(writer, item.SubItems, id + "-subMenu", item.SubItems.MenuCssClass ?? SubMenuCssClass, false, true);
            }
            writer.Write("</td>");
        }


        private static void Image(HtmlTextWriter writer, string url, string alt, string align)
        {
            if (!string.IsNullOrEmpty(url))
            {
                writer.Write("<img src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\"" + Attr("alt", alt) + Attr("align", align) + " />");
            }
        }


        private static string Attr(string name, string value)
        {
            return string.IsNullOrEmpty(value) ? "" : " " + name + "=\"" + HttpUtility.HtmlAttributeEncode(value) + "\"";
        }
    }


    /// <summary>
    /// Item of a menu.
    /// </summary>
    public class MenuItem
    {
        /// <summary>Text (HTML).</summary>
        public string Text { get; set; }

        /// <summary>URL the item leads to.</summary>
        public string Url { get; set; }

        /// <summary>Script run on click instead of the URL.</summary>
        public string JavascriptCommand { get; set; }

        /// <summary>Name attribute.</summary>
        public string Name { get; set; }

        /// <summary>Alternate text of the images.</summary>
        public string MenuAltTag { get; set; }

        /// <summary>Image shown instead of the text.</summary>
        public string Image { get; set; }

        /// <summary>Image on the left.</summary>
        public string LeftImage { get; set; }

        /// <summary>Image on the right.</summary>
        public string RightImage { get; set; }

        /// <summary>Image under the mouse.</summary>
        public string MouseOverImage { get; set; }

        /// <summary>Left image under the mouse.</summary>
        public string LeftOverImage { get; set; }

        /// <summary>Right image under the mouse.</summary>
        public string RightOverImage { get; set; }

        /// <summary>CSS class.</summary>
        public string CssClass { get; set; }

        /// <summary>CSS class under the mouse.</summary>
        public string MouseOverCssClass { get; set; }

        /// <summary>CSS class when pressed.</summary>
        public string MouseDownCssClass { get; set; }

        /// <summary>CSS class when released.</summary>
        public string MouseUpCssClass { get; set; }

        /// <summary>Inline style under the mouse.</summary>
        public string OverStyle { get; set; }

        /// <summary>Inline style.</summary>
        public CssStyleCollection Style { get; } = new AttributeCollection(new StateBag()).CssStyle;

        /// <summary>Browser the item's styles are made for ("IE" or empty).</summary>
        public string Browser { get; set; }

        /// <summary>ID of the item's own style class, empty for none.</summary>
        public string UniqueClassId { get; set; }

        /// <summary>True to keep the item in the view state.</summary>
        public bool EnableViewState { get; set; }

        /// <summary>Sub items.</summary>
        public MenuItemCollection SubItems { get; } = new MenuItemCollection();

        internal bool IsSpacer { get; set; }

        internal int Height { get; set; }
    }


    /// <summary>
    /// Items of a menu level.
    /// </summary>
    public class MenuItemCollection : List<MenuItem>
    {
        /// <summary>CSS class of the level's table.</summary>
        public string MenuCssClass { get; set; }


        /// <summary>
        /// Adds a spacer (separator) item of the height, class and text.
        /// </summary>
        public void AddSpacer(int height, string cssClass, string text)
        {
            Add(new MenuItem { IsSpacer = true, Height = height, CssClass = cssClass, Text = text });
        }
    }
}
