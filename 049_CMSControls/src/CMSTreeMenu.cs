/*
 * Builds a tree menu as HTML table rows from a hierarchical document data set and writes that
 * markup when the control renders. ReloadData loads the data, optionally through a filter control,
 * and finds the distinct parents of the leading rows at the first row's level. For each such
 * parent it calls GetItems, which emits one row per child and recursively renders nested rows for
 * items on the highlighted path. The markup collects in mRenderedHTML, which ReloadData clears and
 * Render writes. Most settings live in ViewState, and the rows call client functions such as
 * TreeMenuOnClick and TreeMenuOver.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;

using CMS.GlobalHelper;
using CMS.Base;
using CMS.ExtendedControls;
using CMS.DataEngine;
using CMS.FormControls;
using CMS.Core;
using CMS.Helpers;
using CMS.MacroEngine;
using CMS.PortalEngine;
using System.Collections.Generic;
using CMS.DocumentEngine;

namespace CMS.Controls
{
    /// <summary>
    /// Control for displaying tree menu.
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:CMSTreeMenu runat=server></{0}:CMSTreeMenu>")]
    [ToolboxItem(typeof(System.Web.UI.Design.WebControlToolboxItem))]
    public class CMSTreeMenu : CMSAbstractMenuProperties
    {
        #region "Variables"

        /// <summary>
        /// Holds the whole menu markup produced by ReloadData. It starts empty, so Render writes
        /// nothing here if no reload has built a table.
        /// </summary>
        private string mRenderedHTML = String.Empty;
        /// <summary>
        /// Backing field for FilterName, which the FilterControl getter uses to look up the filter
        /// on first access.
        /// </summary>
        protected string mFilterName;
        /// <summary>
        /// Filter control cache. It is filled lazily by the FilterControl getter or set directly,
        /// and it stays null when no filter name is given.
        /// </summary>
        protected CMSAbstractBaseFilterControl mFilterControl = null;
        /// <summary>
        /// Static and nullable, so one value is shared by every instance in the application domain.
        /// Null means the application setting has not been read yet.
        /// </summary>
        private static bool? mRenderEmptyStyleTag;

        /// <summary>
        /// Flag defining if empty style should be rendered (used to override rendering browser audit styles)
        /// </summary>
        private bool RenderEmptyStyleTag
        {
            get
            {
                // The setting is read only on the first access. Later changes to the application
                // setting are not picked up while this static value is cached.
                if (mRenderEmptyStyleTag == null)
                {
                    // A missing or non-boolean setting yields false, so by default no empty style
                    // attribute is forced onto items.
                    mRenderEmptyStyleTag = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSTreeMenuRenderEmptyStyleTag"], false);
                }

                return mRenderEmptyStyleTag.Value;
            }
        }

        #endregion


        #region "Properties"

        /// <summary>
        /// If true, all sub-items are generated.
        /// </summary>
        [Description("Indicates whether all sub-items should be generated")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool GenerateAllSubItems
        {
            get
            {
                // A missing ViewState entry falls back to false. In GetItems this flag appends
                // child rows even for items outside the highlighted path, so the whole tree is
                // emitted.
                return ValidationHelper.GetBoolean(ViewState["GenerateAllSubItems"], false);
            }
            set
            {
                ViewState["GenerateAllSubItems"] = value;
            }
        }


        /// <summary>
        /// If true (default), sub-items under selected item are rendered.
        /// </summary>
        [Category("Behavior")]
        [Description("Indicates whether under selected item should be rendered sub-items")]
        [DefaultValue(true)]
        public bool RenderSubItems
        {
            get
            {
                // Defaults to true when not stored. In GetItems this value gates the recursive
                // GetItems call that builds child rows.
                return ValidationHelper.GetBoolean(ViewState["RenderSubItems"], true);
            }
            set
            {
                ViewState["RenderSubItems"] = value;
            }
        }


        /// <summary>
        /// Returns rendered HTML - the final menu code.
        /// </summary>
        [Description("Get or set rendered HTML code")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public string RenderedHTML
        {
            get
            {
                // Exposes the markup built by ReloadData. A value set here is discarded whenever
                // ReloadData runs, because it first clears the field.
                return mRenderedHTML;
            }
            set
            {
                mRenderedHTML = value;
            }
        }


        /// <summary>
        /// Indicates if section MenuItem images should be created when the page is loaded.
        /// </summary>
        [Category("Behavior")]
        [Description("Indicates if data will be loaded automatically.")]
        [DefaultValue(true)]
        public bool LoadDataAutomaticaly
        {
            get
            {
                // Defaults to true. When true, Render calls ReloadData(false) and InitControl
                // hooks the filter and runs base initialization. When false, neither happens.
                return ValidationHelper.GetBoolean(ViewState["LoadDataAutomaticaly"], true);
            }
            set
            {
                ViewState["LoadDataAutomaticaly"] = value;
            }
        }


        /// <summary>
        /// Indicates if alt attributes should be rendered.
        /// </summary>
        [Description("Render the alt attribute within the image.")]
        [Category("Behavior")]
        public bool RenderImageAlt
        {
            get
            {
                // Defaults to true. When true, every img tag in an item carries an alt attribute
                // built from the item's caption.
                return ValidationHelper.GetBoolean(ViewState["RenderImageAlt"], true);
            }
            set
            {
                ViewState["RenderImageAlt"] = value;
            }
        }


        /// <summary>
        /// When set to true, the selected section is collapsed on click.
        /// </summary>
        [Category("Behavior")]
        [Description("Indicates if the selected section of menu should be collapsed when it's clicked.")]
        [DefaultValue(false)]
        public bool CollapseSelectedNodeOnClick
        {
            get
            {
                // When true, a selected item's row gets an onclick calling TreeMenuOnClick. Its
                // nested child rows are then wrapped in a table whose id is the first argument of
                // that call.
                return ValidationHelper.GetBoolean(ViewState["CollapseSelectedNodeOnClick"], false);
            }
            set
            {
                ViewState["CollapseSelectedNodeOnClick"] = value;
            }
        }


        /// <summary>
        /// Determine, if space chars should be generated between image and link in menu (true) or before (false)
        /// </summary>
        [Description("Indicates if indentation spaces should be generated inside hyperlink (true) or outside (false). This applies only when you do not use images in the menu.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool GenerateIndentationInsideLink
        {
            get
            {
                // Decides whether the indentation entities go inside the link tag (true) or before
                // it (false). The exact placement depends on whether an item image is used.
                return ValidationHelper.GetBoolean(ViewState["GenerateIndentationInsideLink"], false);
            }
            set
            {
                ViewState["GenerateIndentationInsideLink"] = value;
            }
        }


        /// <summary>
        /// Determine, if only one link (use the outer link instead of the farther generated ones) will be generated for each item (for example if there is an image instead of outer link)
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Indicates if only one outer link should be generated per each menu item.")]
        public bool GenerateOnlyOuterLink
        {
            get
            {
                // When true and an item image is shown, one link is opened before the image and
                // closed only after the caption, instead of separate links for the image and the
                // text.
                return ValidationHelper.GetBoolean(ViewState["GenerateOnlyOuterLink"], false);
            }
            set
            {
                ViewState["GenerateOnlyOuterLink"] = value;
            }
        }


        /// <summary>
        /// Determine, if the highlighted item will be displayed as a link (to allow user to go back to the page using such a link)
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Indicates if the highlighted item should be displayed as a link.")]
        public bool DisplayHighlightedItemAsLink
        {
            get
            {
                // When false, a selected item is rendered as a span without an href instead of an
                // anchor.
                return ValidationHelper.GetBoolean(ViewState["DisplayHighlightedItemAsLink"], false);
            }
            set
            {
                ViewState["DisplayHighlightedItemAsLink"] = value;
            }
        }


        /// <summary>
        /// Item ID prefix
        /// </summary>
        [Category("Behavior")]
        [Description("Item ID preffix.")]
        [DefaultValue("")]
        public string ItemIdPrefix
        {
            get
            {
                // Falls back to the control ID when empty. Every generated element id starts with
                // this prefix, so two menus on one page need different prefixes to keep their ids
                // distinct.
                return DataHelper.GetNotEmpty(ViewState["ItemIdPrefix"], this.ID);
            }
            set
            {
                ViewState["ItemIdPrefix"] = value;
            }
        }


        /// <summary>
        /// OnMouseOutScript script for submenu items
        /// </summary>
        [Category("Behavior")]
        [Description("OnMouseOutScript script for menu items.")]
        [DefaultValue("")]
        public string OnMouseOutScript
        {
            get
            {
                // Appended to each item's mouse-out handler after any design scripts. It is
                // macro-resolved against the item's own row data.
                return ValidationHelper.GetString(ViewState["OnMouseOutScript"], string.Empty);
            }
            set
            {
                ViewState["OnMouseOutScript"] = value;
            }
        }


        /// <summary>
        /// OnMouseOverScript script for submenu items
        /// </summary>
        [Description("OnMouseOver script for menu items.")]
        [Category("Behavior")]
        [DefaultValue("")]
        public string OnMouseOverScript
        {
            get
            {
                // Appended to each item's mouse-over handler after any design scripts. It is
                // macro-resolved against the item's own row data.
                return ValidationHelper.GetString(ViewState["OnMouseOverScript"], string.Empty);
            }
            set
            {
                ViewState["OnMouseOverScript"] = value;
            }
        }


        /// <summary>
        /// Number of tabulators that will be placed before each level of menu
        /// </summary>
        [DefaultValue(1)]
        [Description("Indentation of menu item levels. Number of spaces that will be placed before each level of menu items.")]
        [Category("Appearance")]
        public int Indentation
        {
            get
            {
                // Defaults to 1. An item at indent level L gets L times this many non-breaking
                // space entities, so with a value of 2 an item at level 3 gets six.
                return ValidationHelper.GetInteger(ViewState["Indentation"], 1);
            }
            set
            {
                ViewState["Indentation"] = value;
            }
        }


        /// <summary>
        /// If URL for menu items is specified, this property specifies target frame for all URLs.
        /// </summary>
        [Description("If URL for menu items is set, this property specifies target frame for all URLs.")]
        [Category("Behavior")]
        [DefaultValue("")]
        public string UrlTarget
        {
            get
            {
                // When non-empty, it is written as a target attribute on anchor links only. Span
                // items never get it.
                return ValidationHelper.GetString(ViewState["UrlTarget"], string.Empty);
            }
            set
            {
                ViewState["UrlTarget"] = value;
            }
        }


        /// <summary>
        /// Path of the item that will be highlighted like it was selected. If you ommit this value, the control
        /// automatically uses the current alias path from the aliaspath querystring parameter.
        /// </summary>
        [Category("Behavior")]
        [Description("Path of the item that will be highlighted like it was selected. If you omit this value, the control automatically uses the current alias path from the aliaspath querystring parameter.")]
        public string HighlightedNodePath
        {
            get
            {
                // A null or whitespace-only value triggers the fallback. When an HTTP context
                // exists, the current original alias path is stored in ViewState, so later reads
                // return it without looking it up again.
                if (ViewState["HighlightedNodePath"] == null || ViewState["HighlightedNodePath"].ToString().Trim() == String.Empty)
                {
                    if (Context != null)
                    {
                        // if not specified, then try to take the current path
                        ViewState["HighlightedNodePath"] = DocumentContext.OriginalAliasPath;
                    }
                }

                // Without a context and without a stored value, this returns an empty string, and
                // GetItems then matches no node by path.
                return ValidationHelper.GetString(ViewState["HighlightedNodePath"], String.Empty);
            }
            set
            {
                ViewState["HighlightedNodePath"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the url of the image that is displayed next to the menu items.
        /// </summary>
        [Description("URL address of the image that is displayed next to menu items. It may start with ~/ representing the current virtual directory.")]
        [Category("Appearance")]
        public string MenuItemImageUrl
        {
            get
            {
                // Image shown beside items that are not on the highlighted path. A leading "~/" is
                // resolved against the application before output.
                return ValidationHelper.GetString(ViewState["MenuItemImageUrl"], String.Empty);
            }
            set
            {
                ViewState["MenuItemImageUrl"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the url of the image that is displayed next to open menu items.
        /// </summary>
        [Category("Appearance")]
        [Description("URL address of the image that is displayed next to open menu items. It may start with ~/ representing the current virtual directory.")]
        public string MenuItemOpenImageUrl
        {
            get
            {
                // Image shown beside items on the highlighted path, meaning ancestors of the
                // highlighted node and the node itself.
                return ValidationHelper.GetString(ViewState["MenuItemOpenImageUrl"], String.Empty);
            }
            set
            {
                ViewState["MenuItemOpenImageUrl"] = value;
            }
        }


        /// <summary>
        /// CellSpacing of table presenting menu.
        /// </summary>
        [Description("Cell spacing of the table representing menu.")]
        [Category("Appearance")]
        public int CellSpacing
        {
            get
            {
                // Written into the cellspacing attribute of the outer menu table. Defaults to 0.
                return ValidationHelper.GetInteger(ViewState["CellSpacing"], 0);
            }
            set
            {
                ViewState["CellSpacing"] = value;
            }
        }


        /// <summary>
        /// CellPadding of table presenting menu.
        /// </summary>
        [Category("Appearance")]
        [Description("Cell padding of the table representing menu.")]
        public int CellPadding
        {
            get
            {
                // Written into the cellpadding attribute of the outer menu table. Defaults to 0.
                return ValidationHelper.GetInteger(ViewState["CellPadding"], 0);
            }
            set
            {
                ViewState["CellPadding"] = value;
            }
        }


        /// <summary>
        /// Indicates if the Title attribute should be rendered for the menu links.
        /// </summary>
        [Category("Behavior")]
        [Description("Render the title attribute within the menu links.")]
        public bool RenderLinkTitle
        {
            get
            {
                // Defaults to false. When true, each link or span gets a title attribute holding
                // the HTML-encoded caption.
                return ValidationHelper.GetBoolean(ViewState["RenderLinkTitle"], false);
            }
            set
            {
                ViewState["RenderLinkTitle"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the name of the filter control for this web part.
        /// </summary>
        public CMSAbstractBaseFilterControl FilterControl
        {
            get
            {
                // The lookup by FilterName runs only while no filter is cached. A failed lookup
                // leaves the field null, so it is retried on the next access.
                if ((mFilterControl == null) && !DataHelper.IsEmpty(FilterName))
                {
                    // Try to find the filter
                    mFilterControl = CMSControlsHelper.GetFilter(FilterName) as CMSAbstractBaseFilterControl;
                }

                return mFilterControl;
            }
            set
            {
                mFilterControl = value;
            }
        }



        /// <summary>
        /// Gets or sets the name of the filter control for this web part.
        /// </summary>
        public string FilterName
        {
            get
            {
                return mFilterName;
            }
            set
            {
                mFilterName = value;
            }
        }


        /// <summary>
        /// Determines whether menu caption should be HTML encoded or not.
        /// </summary>
        [Description("Indicates if menu caption should be HTML encoded.")]
        [Category("Behavior")]
        public bool EncodeMenuCaption
        {
            get
            {
                // Defaults to true. The caption is encoded after macro resolution, so values
                // produced by macros are encoded too.
                return ValidationHelper.GetBoolean(ViewState["EncodeMenuCaption"], true);
            }
            set
            {
                ViewState["EncodeMenuCaption"] = value;
            }
        }


        #endregion


        #region "Methods"

        /// <summary>
        /// Reloads the data.
        /// </summary>
        /// <param name="forceReload">Force load of data</param>
        public override void ReloadData(bool forceReload)
        {
            // Sets up the control's context before the build. ReleaseContext at the end of the
            // method closes this bracket after the table has been built.
            SetContext();

            // Clear previously generated menu
            mRenderedHTML = string.Empty;

            // When the control is stopped or there is no HTTP context, the method returns before
            // building anything, leaving the markup empty.
            if (StopProcessing || (Context == null))
            {
                return;
            }

            // Comma-delimited list of parent IDs already rendered, with a leading and trailing
            // comma. A search for ",12," then matches only the whole ID 12, so ",112," does not
            // match it.
            string parentIds = ",";
            // From this point the control's ViewState is not saved with the page, so values stored
            // in it during this request are not carried into the next postback.
            EnableViewState = false;

            // Data is queried only when none is loaded yet or a reload is forced. The
            // filter-changed handler passes true, so every filter change re-runs GetDataSource.
            if ((DataSource == null) || forceReload)
            {
                // If filter not initialized, init it.
                if (FilterControl != null)
                {
                    // Set filter properties.
                    FilterControl.InitDataProperties(this);
                }

                // Load menu        
                DataSource = GetDataSource();
            }

            // With no rows, no table markup is produced. Render then decides between hiding the
            // control and showing ZeroRowsText.
            if (DataHelper.DataSourceIsEmpty(DataSource))
            {
                return;
            }

            // First row is with the LOWEST level (lowest parent)
            mRenderedHTML += "<table class=\"" + GetCSSPrefix(0) + "CMSTreeMenuTable\" cellspacing=\"" + this.CellSpacing + "\" cellpadding=\"" + this.CellPadding + "\">";
            // The first row's NodeLevel is the root level. The loop below relies on the rows being
            // ordered so that the rows at that level come first.
            int level = ValidationHelper.GetInteger(DataSource.Tables[0].Rows[0]["NodeLevel"], 0);

            // Walks only the leading block of rows at the root level and stops at the first row
            // with another level. For example, root rows with parents 4, 4 and 7 lead to
            // GetItems(4, 0) and GetItems(7, 0), and the duplicate 4 is skipped.
            foreach (DataRowView dr in DataSource.Tables[0].DefaultView)
            {
                if (ValidationHelper.GetInteger(dr["NodeLevel"], 0) != level)
                {
                    break;
                }
                else if (parentIds.IndexOfCSafe("," + ValidationHelper.GetString(dr["NodeParentID"], string.Empty) + ",") < 0)
                {
                    // Renders every child of that parent, taken from the grouped data, at indent
                    // level 0. This also renders the row being visited, because it is one of those
                    // children.
                    mRenderedHTML += GetItems(ValidationHelper.GetInteger(dr["NodeParentID"], 0), 0);

                    // Records the parent so that later root-level siblings sharing it do not
                    // render the same group twice.
                    parentIds += Convert.ToInt32(dr["NodeParentID"]) + ",";
                }
            }

            mRenderedHTML += "</table>";

            ReleaseContext();
        }


        /// <summary>
        /// Render the control.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            // With StopProcessing set, nothing at all is written, not even ZeroRowsText.
            if (!StopProcessing)
            {
                // Load data if needed.
                if (LoadDataAutomaticaly)
                {
                    // Reload data before render (needed for drag/drop)
                    this.ReloadData(false);
                }

                // With an empty data source, HideControlForZeroRows wins over ZeroRowsText. If
                // neither applies, the empty mRenderedHTML is written.
                if (DataHelper.DataSourceIsEmpty(DataSource))
                {
                    if (HideControlForZeroRows)
                    {
                        return;
                    }

                    if (!String.IsNullOrEmpty(ZeroRowsText))
                    {
                        output.Write(this.ZeroRowsText);
                        return;
                    }
                }

                // Writes the table built by ReloadData, or an empty string if ReloadData returned
                // early.
                output.Write(mRenderedHTML);
            }
        }


        /// <summary>
        /// Init control.
        /// </summary>
        protected override void InitControl(bool loadPhase)
        {
            // Both the filter subscription and the base initialization are skipped when automatic
            // loading is off or processing is stopped.
            if ((LoadDataAutomaticaly) && !this.StopProcessing)
            {
                if (FilterControl != null)
                {
                    // When the filter raises its changed event, the handler forces a fresh data
                    // query through ReloadData(true).
                    FilterControl.OnFilterChanged += FilterControl_OnFilterChanged;
                }

                base.InitControl(loadPhase);
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            // Runs the base load first, then registers the treemenu.js script file with the page
            // on every load. This happens whatever the StopProcessing state is.
            base.OnLoad(e);

            // Add JS file
            ScriptHelper.RegisterScriptFile(Page, "Controls/treemenu.js", true);
        }


        /// <summary>
        /// Returns HTML code of the menu - generated recursively
        /// </summary>
        protected string GetItems(int nodeParentId, int indentLevel)
        {
            // Get childs of the actual node
            List<DataRowView> childs = GroupedDS.GetGroupView(nodeParentId);
            // A null group means the parent has no child rows. The method then returns an empty
            // string, which callers read as no submenu.
            if (childs != null)
            {
                // Stays null at level 0, and appending null adds nothing. Otherwise the loops
                // produce indentLevel times Indentation entities, for example "&nbsp;&nbsp;" for
                // level 2 with Indentation 1.
                String indent = null;
                for (int i = 0; i <= indentLevel - 1; i++)
                {
                    for (int j = 1; j <= Indentation; j++)
                    {
                        indent += "&nbsp;";
                    }
                }

                // Position of the item among its siblings. It drives the alternating style and
                // forms part of every element id built for the item.
                int counter = 0;

                // The initial capacity assumes roughly 200 characters per item. The builder still
                // grows if more are needed.
                StringBuilder builder = new StringBuilder(childs.Count * 200);
                // One builder holds the opening link or span tag. It is reused for each item and
                // cleared with Length = 0 before each item's tag is built.
                StringBuilder link = new StringBuilder(100);

                // A child of the context resolver that is reused for all siblings. Its source data
                // is swapped per row, so macros in captions, scripts and redirect URLs see the
                // current item's columns.
                MacroResolver childContextResolver = ContextResolver.CreateChild();

                // Process items
                foreach (DataRowView dr in childs)
                {
                    // This must run before any macro on this row is resolved, or the previous
                    // sibling's data would be used.
                    childContextResolver.SetAnonymousSourceData(dr.Row);

                    string alternateStyle = string.Empty;
                    // Odd positions get the "Alt" suffix: counter 0 gives "", 1 gives "Alt", 2
                    // gives "" again.
                    if (UseAlternatingStyles)
                    {
                        int modCnt = (counter % 2);
                        if (modCnt == 1)
                        {
                            alternateStyle = "Alt";
                        }
                        else
                        {
                            alternateStyle = String.Empty;
                        }
                    }

                    string redirectUrl = String.Empty;
                    // Set when the item is the highlighted node, an ancestor in the path, or a
                    // childless node on the path. It selects the selected classes, the highlighted
                    // style and the span rendering.
                    bool selectedNode = false;
                    string image = string.Empty;
                    // These stay null when menu design is off or no image columns are filled, and
                    // null means that image slot is not rendered.
                    string mainImage = null;
                    string leftImage = null;
                    string rightImage = null;

                    // Check if this node is selected or not
                    string nodeAliasPath = ValidationHelper.GetString(dr["NodeAliasPath"], string.Empty);
                    // A lowercased, trimmed copy of the alias path, used for the segment
                    // comparison further down.
                    string nodeAP = nodeAliasPath;
                    nodeAP = nodeAP.ToLowerCSafe().Trim();
                    // Stays null unless HighlightAllItemsInPath is on and a highlighted path
                    // exists. Its null state later takes part in the sub-item rendering condition.
                    string highlightedAP = null;
                    bool isSelected = false;

                    // Highlight if this node is selected
                    if (HighlightAllItemsInPath && !string.IsNullOrEmpty(HighlightedNodePath))
                    {
                        // The highlighted path is resolved for the current path and lowercased
                        // before it is compared with this node's path.
                        string hNP = MacroResolver.ResolveCurrentPath(HighlightedNodePath, false).ToLowerCSafe();

                        highlightedAP = nodeAliasPath.ToLowerCSafe();

                        // An exact match ignores a trailing slash on the highlighted path. The
                        // else branch marks ancestors: with "/a/b/c" highlighted, node "/a"
                        // matches through "/a/". The added slash keeps "/ab" from matching.
                        if (hNP.TrimEnd('/') == highlightedAP)
                        {
                            isSelected = true;
                        }
                        else if (hNP.StartsWithCSafe(highlightedAP + "/"))
                        {
                            isSelected = true;
                        }
                    }

                    // Encoding is turned off only while the caption macros resolve, so macro
                    // values come out raw. It is turned back on so that later resolutions of
                    // scripts and redirect URLs encode their values.
                    childContextResolver.Settings.EncodeResolvedValues = false;
                    string menuCaption = childContextResolver.ResolveMacros(TreePathUtils.GetMenuCaption(ValidationHelper.GetString(dr["DocumentMenuCaption"], String.Empty), ValidationHelper.GetString(dr["DocumentName"], String.Empty)));
                    childContextResolver.Settings.EncodeResolvedValues = true;

                    if (EncodeMenuCaption)
                    {
                        menuCaption = HTMLHelper.HTMLEncode(menuCaption);
                    }

                    string altAttribute = String.Empty;
                    if (RenderImageAlt)
                    {
                        // The alt text is HTML-encoded from the caption as it stands after the
                        // optional encoding above.
                        altAttribute = "alt=\"" + HTMLHelper.HTMLEncode(menuCaption) + "\"";
                    }

                    // Get item images
                    if (ApplyMenuDesign)
                    {
                        // Check if currently processed page is selected
                        bool inPath = false;

                        // Check if the node path is higlighted node path
                        if ((ValidationHelper.GetString(HighlightedNodePath, String.Empty).ToLowerCSafe() == ValidationHelper.GetString(nodeAliasPath, String.Empty).ToLowerCSafe()) || isSelected)
                        {
                            // Set this node as a selected node
                            inPath = true;

                            // Highlighted image variants are used when this node is the
                            // highlighted path itself or lies on the selected path. Each slot is
                            // filled only if its column is non-empty.
                            if (ValidationHelper.GetString(dr["DocumentMenuItemImageHighlighted"], String.Empty) != String.Empty)
                            {
                                mainImage = Convert.ToString(dr["DocumentMenuItemImageHighlighted"]);
                            }

                            if (ValidationHelper.GetString(dr["DocumentMenuItemLeftImageHighlighted"], String.Empty) != String.Empty)
                            {
                                leftImage = Convert.ToString(dr["DocumentMenuItemLeftImageHighlighted"]);
                            }

                            if (ValidationHelper.GetString(dr["DocumentMenuItemRightImageHighlighted"], String.Empty) != String.Empty)
                            {
                                rightImage = Convert.ToString(dr["DocumentMenuItemRightImageHighlighted"]);
                            }
                        }

                        // Set "normal" images
                        if (!inPath || UseItemImagesForHighlightedItem)
                        {
                            // Normal images fill only the slots still empty. A highlighted item
                            // with UseItemImagesForHighlightedItem keeps its highlighted images
                            // and falls back to normal ones for missing slots.
                            if ((ValidationHelper.GetString(mainImage, String.Empty) == String.Empty) && (ValidationHelper.GetString(dr["DocumentMenuItemImage"], String.Empty) != String.Empty))
                            {
                                mainImage = Convert.ToString(dr["DocumentMenuItemImage"]);
                            }

                            if ((ValidationHelper.GetString(leftImage, String.Empty) == String.Empty) && (ValidationHelper.GetString(dr["DocumentMenuItemLeftImage"], String.Empty) != String.Empty))
                            {
                                leftImage = Convert.ToString(dr["DocumentMenuItemLeftImage"]);
                            }

                            if ((ValidationHelper.GetString(rightImage, String.Empty) == String.Empty) && (ValidationHelper.GetString(dr["DocumentMenuItemRightImage"], String.Empty) != String.Empty))
                            {
                                rightImage = Convert.ToString(dr["DocumentMenuItemRightImage"]);
                            }
                        }
                    }

                    // If current node is in the selected path
                    if (isSelected)
                    {
                        // Carries the path-based selection from HighlightAllItemsInPath into the
                        // flag that drives the rendering below.
                        selectedNode = true;
                    }

                    // Splits both paths into segments. "/a/b/c" becomes "", "a", "b", "c", so the
                    // leading empty segment lines up for both paths.
                    string[] curAP = MacroResolver.ResolveCurrentPath(HighlightedNodePath, false).ToLowerCSafe().Trim().Split('/');
                    string[] nodeParts = nodeAP.Split('/');
                    bool inTree = true;

                    // Compares segment by segment over the shorter length, and any mismatch clears
                    // inTree. Node "/a/b" against "/a/b/c" stays true, while node "/a/x" becomes
                    // false.
                    for (int i = 0; i <= curAP.GetUpperBound(0); i++)
                    {
                        if (i > nodeParts.GetUpperBound(0))
                        {
                            break;
                        }
                        else if (curAP[i] != nodeParts[i])
                        {
                            inTree = false;
                        }
                    }

                    // A node deeper than the highlighted path is not on it. Node "/a/b/c/d"
                    // against "/a/b/c" becomes false here.
                    if (inTree && curAP.GetUpperBound(0) < nodeParts.GetUpperBound(0))
                    {
                        inTree = false;
                    }

                    // This node's own children are fetched once. They are used for the leaf
                    // selection rule and for the submenu indicator below.
                    int nodeID = ValidationHelper.GetInteger(dr["NodeID"], 0);
                    List<DataRowView> children = GroupedDS.GetGroupView(nodeID);
                    // An exact path match makes the node both selected and on the path.
                    if (nodeAliasPath.ToLowerCSafe().Trim() == HighlightedNodePath.ToLowerCSafe().Trim())
                    {
                        selectedNode = true;
                        inTree = true;
                    }
                    else if (inTree && DataHelper.DataSourceIsEmpty(children))
                    {
                        // An on-path node with no child rows is also treated as selected. For
                        // example, if "/a/b/c" is highlighted and "/a/b" has no child rows in the
                        // data, "/a/b" is shown as selected.
                        selectedNode = true;
                    }

                    // Set background properties
                    string pasteHTML = "";
                    // Id of the item's cell: prefix "menu", counter 2 and level 1 give
                    // "menu_tid_2_1". The link gets the same id plus "_item".
                    string cssItemId = ItemIdPrefix + "_tid_" + counter + "_" + indentLevel;
                    // Shared id for the item's images and the client calls. Prefix "menu", level
                    // 1, counter 2 and parent 5 give "menu_1_3_5", and the images add _IMGLEFT,
                    // _IMGMAIN or _IMGRIGHT.
                    string topNodeId = ItemIdPrefix + "_" + indentLevel + "_" + (counter + 1) + "_" + nodeParentId;
                    // The click toggle is wired only on selected rows. Its first argument equals
                    // the id of the nested child table built further down.
                    if ((selectedNode) && (CollapseSelectedNodeOnClick))
                    {
                        builder.Append("<tr onclick=\"");
                        builder.Append("TreeMenuOnClick(");
                        builder.Append("'" + ItemIdPrefix + "_sub_" + counter + "_" + indentLevel + "',");
                        builder.Append("'" + topNodeId + "',");

                        // Get the url to the image
                        string imageUrl = MenuItemImageUrl;
                        // Only values starting with "~/" are resolved against the application
                        // path. Any other value is passed through unchanged.
                        if (!String.IsNullOrEmpty(imageUrl) && imageUrl.StartsWithCSafe("~/"))
                        {
                            imageUrl = ResolveUrl(imageUrl);
                        }
                        string openImageUrl = MenuItemOpenImageUrl;
                        if ((!String.IsNullOrEmpty(openImageUrl)) && (openImageUrl.StartsWithCSafe("~/")))
                        {
                            openImageUrl = ResolveUrl(openImageUrl);
                        }

                        builder.Append("'" + imageUrl + "',");
                        builder.Append("'" + openImageUrl + "'");
                        builder.Append(");");
                        builder.Append("\">");
                    }
                    else
                    {
                        builder.Append("<tr>");
                    }

                    // In case CSS for browser audit failes, messes up the layout => override, to change browser audit logic, just use .Trim() instead
                    if (RenderEmptyStyleTag && AddStyle(dr.Row, selectedNode).Trim() == string.Empty)
                    {
                        // With the application setting on and no style produced for the row, an
                        // explicit empty style attribute is placed on both the cell and the link.
                        pasteHTML = "style=\"\"";
                    }

                    // Item that has been highlighted
                    if (selectedNode)
                    {
                        // The cell tag is left open here so that mouse handlers and a style can be
                        // added before it is closed further down.
                        builder.Append("<td class=\"");

                        // A selected item uses the document's highlighted class when design is
                        // applied and the column is non-blank. Otherwise it uses the default
                        // selected class with the level's CSS prefix.
                        if (ApplyMenuDesign && ValidationHelper.GetString(dr["DocumentMenuClassHighlighted"], String.Empty).Trim() != "")
                        {
                            builder.Append(ValidationHelper.GetString(dr["DocumentMenuClassHighlighted"], String.Empty).Trim());
                            builder.Append("\"");
                        }
                        else
                        {
                            builder.Append(GetCSSPrefix(indentLevel));
                            builder.Append("CMSTreeMenuSelectedItem\"");
                        }

                        builder.Append(" id=\"" + cssItemId + "\" " + pasteHTML);
                    }
                    else
                    {
                        builder.Append("<td class=\"");

                        // A normal item uses the document's menu class when available. Otherwise
                        // it uses the default item class with the alternating suffix.
                        if (ApplyMenuDesign && ValidationHelper.GetString(dr["DocumentMenuClass"], String.Empty).Trim() != "")
                        {
                            builder.Append(ValidationHelper.GetString(dr["DocumentMenuClass"], String.Empty).Trim());
                            builder.Append("\"");
                        }
                        else
                        {
                            builder.Append(GetCSSPrefix(indentLevel));
                            builder.Append("CMSTreeMenuItem");
                            builder.Append(alternateStyle);
                            builder.Append("\"");
                        }

                        builder.Append(" id=\"" + cssItemId + "\" " + pasteHTML);
                    }

                    // Determine current browser
                    string browser = "other";
                    // The browser name is passed to each client mouse function as "ie" or "other".
                    if (BrowserHelper.IsIE())
                    {
                        browser = "ie";
                    }

                    string onmouseOut = string.Empty;
                    string onmouseOver = string.Empty;

                    // If the CSS given, take it otherwise apply default
                    if (ApplyMenuDesign)
                    {
                        // The over scripts pass 0 and the out scripts pass 1 as the fourth
                        // argument. The out scripts pass the item's current left, main and right
                        // images so they can be shown again on mouse out.
                        string menuDesignOver = string.Empty;
                        string menuDesignOut = string.Empty;
                        string outClass = string.Empty;
                        string overClass = string.Empty;

                        if (ValidationHelper.GetString(dr["DocumentMenuStyleOver"], string.Empty).Trim() != String.Empty)
                        {
                            // Built only when the document defines an over style. The out call
                            // starts with an empty style and may be replaced below by the
                            // highlighted or normal style.
                            menuDesignOver = "TreeMenuOver('" + cssItemId + "','" + ValidationHelper.GetString(dr["DocumentMenuStyleOver"], String.Empty) + "','" + browser + "',0,'" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemLeftImageOver"], String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemImageOver"], String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemRightImageOver"], String.Empty)) + "');";
                            menuDesignOut = "TreeMenuOver('" + cssItemId + "','','" + browser + "',1,'" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(leftImage, "")) + "','" + base.ResolveUrl(ValidationHelper.GetString(mainImage, "")) + "','" + base.ResolveUrl(ValidationHelper.GetString(rightImage, String.Empty)) + "');";

                            // If style for highlighted item set, then if the current item is selected
                            if (selectedNode)
                            {
                                // A selected item restores its highlighted style on mouse out,
                                // while an unselected one restores its normal style.
                                if (ValidationHelper.GetString(dr["DocumentMenuStyleHighlighted"], String.Empty) != string.Empty)
                                {
                                    menuDesignOut = "TreeMenuOver('" + cssItemId + "','" + ValidationHelper.GetString(dr["DocumentMenuStyleHighlighted"], string.Empty) + "','" + browser + "',1,'" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(leftImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(mainImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(rightImage, String.Empty)) + "');";
                                }
                            }
                            else
                            {
                                // If style for normal items set, then if the current item is unselected
                                if (ValidationHelper.GetString(dr["DocumentMenuStyle"], String.Empty) != String.Empty)
                                {
                                    menuDesignOut = "TreeMenuOver('" + cssItemId + "','" + ValidationHelper.GetString(dr["DocumentMenuStyle"], String.Empty) + "','" + browser + "',1,'" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(leftImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(mainImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(rightImage, String.Empty)) + "');";
                                }
                            }
                        }

                        // A second pair of handlers works on CSS classes instead of inline styles,
                        // following the same rule for highlighted and normal items.
                        if (ValidationHelper.GetString(dr["DocumentMenuClassOver"], String.Empty).Trim() != "")
                        {
                            overClass = "TreeMenuOverClass('" + cssItemId + "','" + ValidationHelper.GetString(dr["DocumentMenuClassOver"], "") + "','" + browser + "',0,'" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemLeftImageOver"], "")) + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemImageOver"], "")) + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemRightImageOver"], "")) + "');";
                            outClass = "TreeMenuOverClass('" + cssItemId + "','','" + browser + "',1,'" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(leftImage, "")) + "','" + base.ResolveUrl(ValidationHelper.GetString(mainImage, "")) + "','" + base.ResolveUrl(ValidationHelper.GetString(rightImage, "")) + "');";

                            // If style for highlighted item set, then if the current item is selected
                            if (selectedNode)
                            {
                                if (ValidationHelper.GetString(dr["DocumentMenuClassHighlighted"], string.Empty) != string.Empty)
                                {
                                    outClass = "TreeMenuOverClass('" + cssItemId + "','" + ValidationHelper.GetString(dr["DocumentMenuClassHighlighted"], String.Empty) + "','" + browser + "',1,'" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(leftImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(mainImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(rightImage, String.Empty)) + "');";
                                }
                            }
                            else
                            {
                                // If style for normal items set, then if the current item is unselected
                                if (ValidationHelper.GetString(dr["DocumentMenuClass"], String.Empty) != string.Empty)
                                {
                                    outClass = "TreeMenuOverClass('" + cssItemId + "','" + ValidationHelper.GetString(dr["DocumentMenuClass"], String.Empty) + "','" + browser + "',1,'" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(leftImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(mainImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(rightImage, String.Empty)) + "');";
                                }
                            }
                        }

                        // Used only when neither an over style nor an over class exists. Images
                        // are swapped if at least one slot has both a current image and an over
                        // image.
                        if (ValidationHelper.GetString(dr["DocumentMenuStyleOver"], String.Empty).Trim() == string.Empty && ValidationHelper.GetString(dr["DocumentMenuClassOver"], String.Empty).Trim() == string.Empty)
                        {
                            // If there are any images then
                            if (((!String.IsNullOrEmpty(leftImage) && !String.IsNullOrEmpty(ValidationHelper.GetString(dr["DocumentMenuItemLeftImageOver"], String.Empty))) || (!String.IsNullOrEmpty(mainImage) && !String.IsNullOrEmpty(ValidationHelper.GetString(dr["DocumentMenuItemImageOver"], String.Empty))) || (!String.IsNullOrEmpty(rightImage) && !String.IsNullOrEmpty(ValidationHelper.GetString(dr["DocumentMenuItemRightImageOver"], String.Empty)))))
                            {
                                menuDesignOver = "TreeMenuOverImages('" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemLeftImageOver"], String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemImageOver"], String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(dr["DocumentMenuItemRightImageOver"], String.Empty)) + "');";
                                menuDesignOut = "TreeMenuOverImages('" + topNodeId + "','" + base.ResolveUrl(ValidationHelper.GetString(leftImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(mainImage, String.Empty)) + "','" + base.ResolveUrl(ValidationHelper.GetString(rightImage, String.Empty)) + "');";
                            }
                        }

                        // Mouse over runs the class handler before the style handler, and mouse
                        // out runs them in the opposite order.
                        onmouseOver = overClass + menuDesignOver;
                        onmouseOut = menuDesignOut + outClass;
                    }

                    // Insert script scripts to OnMouseOver and OnMouseOut
                    if (ValidationHelper.GetString(OnMouseOutScript, String.Empty) != String.Empty)
                    {
                        // Custom scripts are appended after the design handlers and resolved with
                        // this row's data.
                        onmouseOut += childContextResolver.ResolveMacros(OnMouseOutScript);
                    }

                    if (ValidationHelper.GetString(OnMouseOverScript, String.Empty) != String.Empty)
                    {
                        onmouseOver += childContextResolver.ResolveMacros(OnMouseOverScript);
                    }

                    // The attributes are written only when non-blank, so an item without handlers
                    // gets no empty event attributes.
                    if (ValidationHelper.GetString(onmouseOut, String.Empty).Trim() != "")
                    {
                        builder.Append(" OnMouseOut=\"");
                        builder.Append(onmouseOut);
                        builder.Append("\"");
                    }

                    if (ValidationHelper.GetString(onmouseOver, "").Trim() != "")
                    {
                        builder.Append(" OnMouseOver=\"");
                        builder.Append(onmouseOver);
                        builder.Append("\"");
                    }

                    // Applies the document style, or the highlighted style when selected, to the
                    // cell, then closes the opening cell tag.
                    builder.Append(AddStyle(dr.Row, selectedNode));
                    builder.Append(">");

                    // Get link address for this item
                    string menuRedirectUrl = TreePathUtils.GetRedirectionUrl(ValidationHelper.GetGuid(dr["DocumentGUID"], Guid.Empty),
                                                                             ValidationHelper.GetInteger(dr["NodeSiteID"], 0),
                                                                             ValidationHelper.GetString(dr["DocumentMenuRedirectUrl"], string.Empty),
                                                                             ValidationHelper.GetBoolean(dr["DocumentMenuRedirectToFirstChild"], false),
                                                                             childContextResolver);
                    // The link target is chosen in this order: inactive item, explicit redirect
                    // URL, then the item's own URL.
                    string url = null;
                    bool isInactiveLink = false;

                    // An inactive item gets an empty URL and an onclick of "return false;", and it
                    // is later rendered as a span.
                    if (ValidationHelper.GetBoolean(dr["DocumentMenuItemInactive"], false))
                    {
                        // If the menu item is inactive, no URL and JavaScript is inserted
                        redirectUrl = "return false;";

                        url = "";
                        isInactiveLink = true;
                    }
                    else if (!String.IsNullOrEmpty(menuRedirectUrl))
                    {
                        // Redirect URL is set
                        url = base.ResolveUrl(menuRedirectUrl);
                    }
                    else
                    {
                        // Check if JavaScript or normal URL
                        if (ValidationHelper.GetString(dr["DocumentMenuJavascript"], String.Empty).Trim() != "")
                        {
                            // A document JavaScript becomes the onclick handler, resolved with row
                            // macros. The link still points to the item's own URL.
                            redirectUrl = childContextResolver.ResolveMacros(dr["DocumentMenuJavascript"].ToString());

                            // The last argument tells GetItemUrl whether the row is a linked node,
                            // meaning its NodeLinkedNodeID is not null.
                            url = GetItemUrl(ValidationHelper.GetString(dr["NodeAliasPath"], String.Empty), ValidationHelper.GetString(dr["DocumentUrlPath"], String.Empty), dr["NodeLinkedNodeID"] != DBNull.Value);
                        }
                        else
                        {
                            url = GetItemUrl(ValidationHelper.GetString(dr["NodeAliasPath"], String.Empty), ValidationHelper.GetString(dr["DocumentUrlPath"], String.Empty), dr["NodeLinkedNodeID"] != DBNull.Value);
                        }
                    }

                    // Generating the link
                    if ((selectedNode) && (DisplayHighlightedItemAsLink == false) || isInactiveLink)
                    {
                        // Because && binds tighter than ||, a span is used when the item is
                        // selected and not shown as a link, or whenever it is inactive.
                        link.Length = 0;
                        link.Append("<span ");

                        // Set the class
                        if (selectedNode)
                        {
                            link.Append(" " + pasteHTML + " class=\"");
                            link.Append(GetCSSPrefix(indentLevel));
                            link.Append("CMSTreeMenuSelectedLink\"");
                            link.Append(" id=\"" + cssItemId + "_item\"");
                        }
                        else
                        {
                            link.Append(" " + pasteHTML + " class=\"");
                            link.Append(GetCSSPrefix(indentLevel));
                            link.Append("CMSTreeMenuLink");
                            link.Append(alternateStyle);
                            link.Append("\"");
                            link.Append(" id=\"" + cssItemId + "_item\"");
                        }
                    }
                    else
                    {
                        // A clickable item becomes an anchor whose URL is path-encoded by
                        // UrlPathEncode.
                        link.Length = 0;
                        link.Append("<a href=\"");
                        link.Append(HttpUtility.UrlPathEncode(url));
                        link.Append("\" ");

                        // Set the class
                        if (selectedNode)
                        {
                            link.Append(" " + pasteHTML + " class=\"");
                            link.Append(GetCSSPrefix(indentLevel));
                            link.Append("CMSTreeMenuSelectedLink\"");
                            link.Append(" id=\"" + cssItemId + "_item\"");
                        }
                        else
                        {
                            link.Append(" " + pasteHTML + " class=\"");
                            link.Append(GetCSSPrefix(indentLevel));
                            link.Append("CMSTreeMenuLink");
                            link.Append(alternateStyle);
                            link.Append("\"");

                            link.Append(" id=\"" + cssItemId + "_item\"");
                        }

                        // Insert target atribute
                        if (!String.IsNullOrEmpty(UrlTarget))
                        {
                            link.Append("target=\"");
                            link.Append(UrlTarget);
                            link.Append("\"");
                        }
                    }

                    // Insert JavaScript (onclick) event
                    if (!String.IsNullOrEmpty(redirectUrl))
                    {
                        // Set for inactive items and for items with a document JavaScript. Other
                        // items get no onclick.
                        link.Append(" onclick=\"");
                        link.Append(redirectUrl);
                        link.Append("\" ");
                    }

                    // The link carries the same style as its cell.
                    link.Append(AddStyle(dr.Row, selectedNode));

                    if (RenderLinkTitle)
                    {
                        // The caption is HTML-encoded again here, as it stands after the optional
                        // encoding above.
                        link.Append(" title=\"" + HTMLHelper.HTMLEncode(menuCaption) + "\" ");
                    }

                    // The builder now holds only the opening tag. The matching closing tag is
                    // appended to the main builder separately, depending on the case.
                    link.Append(">");

                    // Set the image
                    if (MenuItemImageUrl != string.Empty)
                    {
                        // The closed-item image applies off the path and the open image on it. An
                        // on-path item gets no image when only MenuItemImageUrl is set.
                        if (!inTree)
                        {
                            image = MenuItemImageUrl;
                        }
                    }

                    if (MenuItemOpenImageUrl != string.Empty)
                    {
                        if (inTree)
                        {
                            image = MenuItemOpenImageUrl;
                        }
                    }

                    // Insert indentation spaces if the image is set and since CSS 7.0 always insert it outside of link
                    if (!String.IsNullOrEmpty(image) && !GenerateIndentationInsideLink)
                    {
                        // With an image and indentation outside the link, the indent goes before
                        // the link and the image.
                        builder.Append(indent);
                    }

                    // Apply indentation to the link if required
                    if (GenerateIndentationInsideLink && GenerateOnlyOuterLink)
                    {
                        // The indent is added inside the link here, and the image branch below
                        // adds it once more when an image is present.
                        link.Append(indent);
                    }

                    if (!String.IsNullOrEmpty(image))
                    {
                        // Resolve absolute URL
                        if (image.StartsWithCSafe("~/"))
                        {
                            // Only values starting with "~/" are resolved. Any other value goes
                            // into src unchanged.
                            image = base.ResolveUrl(image);
                        }

                        // Add to the output
                        builder.Append(link);

                        // Apply indentation to the link if required
                        if (GenerateIndentationInsideLink)
                        {
                            builder.Append(indent);
                        }

                        builder.Append("<img border=\"0\" " + altAttribute + " id=\"" + topNodeId + "\" src=\"");
                        builder.Append(image);
                        builder.Append("\" />");

                        // The tag opened by link is closed right after the image unless
                        // GenerateOnlyOuterLink is on. In that case the caption below is written
                        // inside the same open tag.
                        if ((selectedNode) && (!DisplayHighlightedItemAsLink))
                        {
                            // Close non-clickable link
                            if (!GenerateOnlyOuterLink)
                            {
                                builder.Append("</span>");
                            }

                            builder.Append("&nbsp;");
                        }
                        else
                        {
                            // Close clickable link
                            if (!GenerateOnlyOuterLink)
                            {
                                builder.Append("</a>");
                            }

                            builder.Append("&nbsp;");
                        }
                    }
                    else
                    {
                        // Without an item image, the indent goes either at the end of the opening
                        // tag or before the tag. With GenerateOnlyOuterLink on, no indent is added
                        // here.
                        if (!GenerateOnlyOuterLink)
                        {
                            if (GenerateIndentationInsideLink)
                            {
                                link.Append(indent);
                            }
                            else
                            {
                                // No image and has to be inserted outside link, so move it to the start
                                link.Insert(0, indent);
                            }
                        }
                    }

                    // Set image - LEFT TO THE CAPTION
                    if (!String.IsNullOrEmpty(leftImage))
                    {
                        // The left image is written outside any link, just before the caption or
                        // main image.
                        string imgIdLeft = " id=\"" + topNodeId + "_IMGLEFT\"";

                        builder.Append("<img");
                        builder.Append(imgIdLeft);
                        builder.Append(" border=\"0\" " + altAttribute + " src=\"");
                        builder.Append(base.ResolveUrl(leftImage));
                        builder.Append("\" />");
                    }

                    // When a main image exists, it is written inside its own copy of the link
                    // instead of the caption text.
                    if (!String.IsNullOrEmpty(mainImage))
                    {
                        string imgId = " id=\"" + topNodeId + "_IMGMAIN\"";

                        // Add link tag
                        builder.Append(link);

                        builder.Append("<img");
                        builder.Append(imgId);
                        builder.Append(" border=\"0\" " + altAttribute + " src=\"");
                        builder.Append(base.ResolveUrl(mainImage));
                        builder.Append("\" />");

                        // Close link tag
                        if ((selectedNode) && (DisplayHighlightedItemAsLink == false) || isInactiveLink)
                        {
                            builder.Append("</span>");
                        }
                        else
                        {
                            builder.Append("</a>");
                        }
                    }
                    else
                    {
                        // If the image is set and only outer link should be generated, ommit the link text
                        if (!GenerateOnlyOuterLink || String.IsNullOrEmpty(image))
                        {
                            // Text WITHOUT images around
                            builder.Append(link);
                        }

                        // Apply non-breaking spaces for link text
                        if (!WordWrap)
                        {
                            // Runs after encoding so the entity is not encoded again. "About us"
                            // becomes "About&nbsp;us", which keeps the caption on one line.
                            menuCaption = menuCaption.Replace(" ", "&nbsp;");
                        }

                        // The caption is written after the opening link tag, or inside the link
                        // already left open after the item image.
                        builder.Append(menuCaption);

                        if ((selectedNode) && (DisplayHighlightedItemAsLink == false) || isInactiveLink)
                        {
                            builder.Append("</span>");
                        }
                        else
                        {
                            builder.Append("</a>");
                        }
                    }

                    // The right image follows the caption or main image, outside the link.
                    if (!String.IsNullOrEmpty(rightImage))
                    {
                        string imgIdRight = " id=\"" + topNodeId + "_IMGRIGHT\"";

                        builder.Append("<img");
                        builder.Append(imgIdRight);
                        builder.Append(" border=\"0\" " + altAttribute + " src=\"");
                        builder.Append(base.ResolveUrl(rightImage));
                        builder.Append("\" />");
                    }

                    // Add the indicator of other submenu items
                    if ((!String.IsNullOrEmpty(SubmenuIndicator)) && (DataHelper.DataSourceIsEmpty(children) == false))
                    {
                        // The submenu indicator appears only on items that have child rows in the
                        // data.
                        builder.Append("<img border=\"0\" " + altAttribute + " src=\"");
                        builder.Append(base.ResolveUrl(SubmenuIndicator));
                        builder.Append("\" />");
                    }

                    // Closes the item's cell and row. Any child rows are added after it as sibling
                    // rows or inside a nested table.
                    builder.Append("</td></tr>");

                    // Get child items
                    if ((RenderSubItems || ((RenderSubItems == false)) && (highlightedAP != null) && !highlightedAP.ToLowerCSafe().StartsWithCSafe(HighlightedNodePath.ToLowerCSafe())))
                    {
                        // The children's markup is always built at the next indent level, then
                        // kept only if the item is on the path or GenerateAllSubItems is set.
                        // Otherwise it is discarded.
                        string childHTML = this.GetItems(Convert.ToInt32(dr["NodeID"]), (indentLevel + 1));

                        // If the current item is the parent of the highlighted item or we need to render sub nodes -> render the submenu items as well
                        if (inTree && !String.IsNullOrEmpty(childHTML))
                        {
                            // With click collapsing on, the children are wrapped in a nested table
                            // whose id matches the first TreeMenuOnClick argument written for this
                            // row.
                            if (CollapseSelectedNodeOnClick)
                            {
                                builder.Append("<tr><td class=\"");
                                builder.Append(GetCSSPrefix(indentLevel));
                                builder.Append("CMSTreeMenuItem");
                                builder.Append(alternateStyle);
                                builder.Append("\"><table cellpadding=\"0\" cellspacing=\"0\" class=\"");
                                builder.Append(GetCSSPrefix(indentLevel));
                                builder.Append("CMSTreeMenuNestedTable\" id=\"");
                                builder.Append(ItemIdPrefix + "_sub_" + counter + "_" + indentLevel);
                                builder.Append("\"");
                                builder.Append(AddStyle(dr.Row, selectedNode));
                                builder.Append(">");
                            }

                            // Add all generated HTML from nested level
                            builder.Append(Convert.ToString(childHTML));

                            if (CollapseSelectedNodeOnClick)
                            {
                                builder.Append("</table></td></tr>");
                            }
                        }

                        // If all sub-items need to be generated, generate them
                        else if (GenerateAllSubItems)
                        {
                            // Items off the highlighted path still get their children here,
                            // appended as plain rows without a wrapping table.
                            builder.Append(Convert.ToString(childHTML));
                        }
                    }

                    // The counter is incremented only after the item's ids have been used, so the
                    // ids of the next sibling differ.
                    counter++;
                }

                // Returns the rows for all children of this parent. Callers insert them into the
                // outer table or a nested table.
                return builder.ToString();
            }

            return "";
        }


        /// <summary>
        /// Creates style for the TR item.
        /// </summary>
        private string AddStyle(DataRow dataRow, bool highlighted)
        {
            // Returns an attribute string with a leading space, or an empty string. The cell,
            // link, nested table and the empty-style check all call this.
            string result = string.Empty;

            // With menu design off, no document style is applied anywhere.
            if (ApplyMenuDesign)
            {
                string style = string.Empty;

                // A highlighted item does not fall back to the normal style. Without a highlighted
                // style value, it gets no style attribute.
                if (!highlighted && (DataHelper.GetDataRowValue(dataRow, "DocumentMenuStyle") != DBNull.Value))
                {
                    style = DataHelper.GetDataRowValue(dataRow, "DocumentMenuStyle").ToString();
                }

                // Use highlighted style if exists
                if (highlighted && (DataHelper.GetDataRowValue(dataRow, "DocumentMenuStyleHighlighted") != DBNull.Value))
                {
                    style = DataHelper.GetDataRowValue(dataRow, "DocumentMenuStyleHighlighted").ToString();
                }

                // Add style to the menu item
                if (!string.IsNullOrEmpty(style))
                {
                    // The style text is inserted into the attribute without encoding.
                    result += " style=\"";
                    result += style;
                    result += "\"";
                }
            }

            return result;
        }


        #endregion


        #region "Event handling processing"

        /// <summary>
        /// Handler for changed data in filter.
        /// </summary>
        void FilterControl_OnFilterChanged()
        {
            // Forcing the reload makes ReloadData query data again through the updated filter
            // instead of reusing the current DataSource.
            ReloadData(true);
        }

        #endregion
    }
}
