/*
 * Renders a multi-line text value as a list of formatted items inside a single HTML element, and
 * in design mode lets the enclosing web part's property be edited by double-clicking that element.
 * Render splits Text into lines, optionally splits each line into comma-separated subitems, and
 * passes each piece through GetItemCode. GetItemCode marks selected items, replaces {min-max}
 * tokens with random numbers and fills the format placeholders. The parent web part is looked up
 * lazily and only once. OnPreRender registers the layouts script that the double-click handler
 * emitted by Render relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.GlobalHelper;
using CMS.ExtendedControls;
using CMS.Controls;
using CMS.Helpers;
using CMS.PortalEngine;

namespace CMS.PortalControls
{
    /// <summary>
    /// Control displaying a list of the specified web part property.
    /// </summary>
    public class EditableWebPartList : Literal
    {
        #region "Variables"

        private CMSAbstractWebPart mParentWebPart;
        /// <summary>
        /// Records that the parent search already ran, so a missing parent (null) is not searched
        /// for again on every access.
        /// </summary>
        private bool mParentWebPartSearched;
        /// <summary>
        /// Matches random-range tokens such as {3-7} in item formats; both bounds must be plain
        /// digit runs.
        /// </summary>
        private static System.Text.RegularExpressions.Regex randRegEx = RegexHelper.GetRegex("{([0-9]+)-([0-9]+)}");
        /// <summary>
        /// One shared generator for all instances, used only by RandomNumber.
        /// </summary>
        private static System.Random rnd = new System.Random();

        #endregion


        #region "Public properties"

        /// <summary>
        /// Parent web part of which this one is a part.
        /// </summary>
        public CMSAbstractWebPart ParentWebPart
        {
            get
            {
                if ((mParentWebPart == null) && !mParentWebPartSearched)
                {
                    mParentWebPart = ControlsHelper.GetParentControl<CMSAbstractWebPart>(this);
                    mParentWebPartSearched = true;
                }
                return mParentWebPart;
            }
            set
            {
                mParentWebPart = value;
                // Clearing the flag lets a later get search the control tree again if null was
                // assigned.
                mParentWebPartSearched = false;
            }
        }


        /// <summary>
        /// Name of the property to be changed.
        /// </summary>
        public string PropertyName
        {
            get;
            set;
        }


        /// <summary>
        /// List item format.
        /// </summary>
        public string ItemFormat
        {
            get;
            set;
        }


        /// <summary>
        /// Item separator.
        /// </summary>
        public string ItemSeparator
        {
            get;
            set;
        }


        /// <summary>
        /// Subitem format.
        /// </summary>
        public string SubItemFormat
        {
            get;
            set;
        }


        /// <summary>
        /// Separator of selected items.
        /// </summary>
        public string SelectedItems
        {
            get;
            set;
        }
        
        
        /// <summary>
        /// Text to be displayed within selected items.
        /// </summary>
        public string SelectedItemText
        {
            get;
            set;
        }
        
        
        /// <summary>
        /// CSS class.
        /// </summary>
        public string CssClass
        {
            get;
            set;
        }
        
        
        /// <summary>
        /// CSS style.
        /// </summary>
        public string CssStyle
        {
            get;
            set;
        }


        /// <summary>
        /// Additional attributes.
        /// </summary>
        public string Attributes
        {
            get;
            set;
        }


        /// <summary>
        /// Type of EditableItems control.
        /// </summary>
        public CMSEditableRegionTypeEnum Type
        {
            get;
            set;
        }


        /// <summary>
        /// Tag to render around text.
        /// </summary>
        public string RenderAsTag
        {
            get;
            set;
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public EditableWebPartList()
        {
            // The default format shows just the item text, through placeholder {0}.
            ItemFormat = "{0}";
            RenderAsTag = "div";
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// OnPreRender override.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Same precondition as the editing attributes in Render, apart from the design-mode
            // check.
            if ((ParentWebPart != null) && !String.IsNullOrEmpty(PropertyName))
            {
                PortalHelper.RegisterLayoutsScript(Page);
            }
        }


        /// <summary>
        /// Renders the control.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Render list of items
            string tag = RenderAsTag;
            writer.Write("<{0}", tag);

            // Add attributes
            if (!String.IsNullOrEmpty(CssClass))
            {
                writer.Write(" class=\"{0}\"", CssClass);
            }
            if (!String.IsNullOrEmpty(CssStyle))
            {
                writer.Write(" style=\"{0}\"", CssStyle);
            }
            if (!String.IsNullOrEmpty(Attributes))
            {
                writer.Write(" {0}", Attributes);
            }

            // The id is always written, even outside design mode.
            writer.Write(" id=\"{0}\"", ClientID);

            // Initialize item format
            string itemFormat = ItemFormat;
            string subItemFormat = SubItemFormat;
            string itemSeparator = ItemSeparator;

            // Add editing
            CMSAbstractWebPart parentWebPart = ParentWebPart;
            // Editing is offered only when a parent was found, a property is named, the parent is
            // in design mode and the view is not the live site.
            if ((parentWebPart != null) && !String.IsNullOrEmpty(PropertyName) && parentWebPart.IsDesign && (parentWebPart.ViewMode != ViewModeEnum.LiveSite))
            {
                // Encode text
                string text = HttpUtility.HtmlEncode(ScriptHelper.GetString(Text, false));
                // Each value is first escaped as a script string and then HTML-encoded, because it
                // is placed inside a double-quoted HTML attribute.
                string item = HttpUtility.HtmlEncode(ScriptHelper.GetString(itemFormat, false));
                string subItem = HttpUtility.HtmlEncode(ScriptHelper.GetString(subItemFormat, false));
                string separator = HttpUtility.HtmlEncode(ScriptHelper.GetString(itemSeparator, false));
                string selItems = HttpUtility.HtmlEncode(ScriptHelper.GetString(SelectedItems, false));
                string selItemText = HttpUtility.HtmlEncode(ScriptHelper.GetString(SelectedItemText, false));

                // Type is formatted by its enum member name.
                writer.Write(" ondblclick=\"EditProperty(event, this, '{0}', '{1}', '{2}', null, '{3}', '{4}', '{5}', '{6}', null, '{7}', '{8}'); return false;\"",
                    parentWebPart.ShortClientID, PropertyName, Type, item, text, selItems, selItemText, subItem, separator);
                writer.Write(" title=\"{0}\"", ResHelper.GetString("EditableWebPartList.Hint"));
            }

            writer.Write(">");

            // Split parts
            string[] parts = Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Stays null when no selection is given, so GetItemCode skips the lookup entirely.
            List<string> selItemsList = null;
            if (!String.IsNullOrEmpty(SelectedItems))
            {
                // Selected items are one per line; blank lines are dropped, just as for Text. For
                // example, "a\r\n\r\nb" yields two entries.
                string[] selected = SelectedItems.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                selItemsList = new List<string>(selected);
                // A value made only of line breaks gives no entries, which is treated the same as
                // no selection.
                if (selItemsList.Count <= 0)
                {
                    selItemsList = null;
                }
            }

            // Render the items
            int i = 0;
            foreach (string part in parts)
            {
                string item = part;

                // Process sub-items
                if (!String.IsNullOrEmpty(subItemFormat))
                {
                    // Each line becomes comma-separated subitems. Empty pieces are kept, so "x,,y"
                    // gives three subitems.
                    string[] items = part.Split(new char[] { ',' });

                    StringBuilder sb = new StringBuilder();

                    int a = 0;
                    foreach (string itm in items)
                    {
                        // Example: for "x,y" the classes are "SubItem0 SubItemEven" and "SubItem1
                        // SubItemOdd".
                        string itemClass = "SubItem" + a + " " + ((a % 2 == 0) ? "SubItemEven" : "SubItemOdd");
                        string itmHtml = HttpUtility.HtmlEncode(itm);
                        string itmLoc = GetItemCode(subItemFormat, selItemsList, itmHtml, itemClass);

                        sb.Append(itmLoc);

                        a++;
                    }

                    // The joined subitem markup replaces the raw line and is then wrapped by the
                    // item format below.
                    item = sb.ToString();
                }
                else
                {
                    // Without a subitem format, the whole line is only HTML-encoded.
                    item = HttpUtility.HtmlEncode(item);
                }

                // Apply the current format
                string cssClass = "Item" + i + " " + ((i % 2 == 0) ? "ItemEven" : "ItemOdd");
                // Items are numbered from zero, so the first line gets "Item0 ItemEven".
                item = GetItemCode(itemFormat, selItemsList, item, cssClass);

                // Add separator
                if (i > 0)
                {
                    // The separator goes only between items and is written without encoding.
                    writer.Write(itemSeparator);
                }

                writer.Write(item);

                i++;
            }

            writer.Write("</{0}>", tag);
        }


        /// <summary>
        /// Formats the selected item format.
        /// </summary>
        /// <param name="format">Original format</param>
        /// <param name="selItems">List of selected items</param>
        /// <param name="item">Item text</param>
        /// <param name="itemClass">Item class</param>
        private string GetItemCode(string format, List<string> selItems, string item, string itemClass)
        {
            string selText = null;
            // The match ignores case and compares against the text as it was passed in.
            if ((selItems != null) && selItems.Contains(item, StringComparer.InvariantCultureIgnoreCase))
            {
                selText = SelectedItemText;
            }

            // Format item
            string htmlItem = HttpUtility.HtmlEncode(item);

            // Replace random strings
            format = randRegEx.Replace(format, RandomNumber);

            // {4} receives the item after ApplyReplacements with true, and {0} receives it after
            // ApplyReplacements with false.
            string valueItem = EditableWebPartProperty.ApplyReplacements(item, true);

            item = EditableWebPartProperty.ApplyReplacements(item, false);

            // Random ranges were already replaced above, so String.Format never sees a token like
            // {3-7}, which it would reject as an invalid format item. A null selText formats as an
            // empty string.
            string text = String.Format(format, item, selText, itemClass, htmlItem, valueItem);

            return text;
        }


        /// <summary>
        /// Gets the RANDOM number between entered range
        /// </summary>
        /// <param name="m">Regex match</param>
        private string RandomNumber(System.Text.RegularExpressions.Match m)
        {
            int min = ValidationHelper.GetInteger(m.Groups[1].ToString(), 0);
            int max = ValidationHelper.GetInteger(m.Groups[2].ToString(), 0);
            // NextDouble is in [0, 1), so the result runs from min to max-1. For {3-7}, a draw of
            // 0.9 gives 3 + (int)3.6 = 6, and 7 never appears. Equal bounds always give min.
            return (min + (int)(rnd.NextDouble() * (max - min))).ToString();
        }

        #endregion

    }
}
