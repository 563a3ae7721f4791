using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

using CMS.GlobalHelper;
using CMS.ExtendedControls;
using CMS.Helpers;
using CMS.Base;
using CMS.SiteProvider;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.FormControls;
using CMS.MacroEngine;
using CMS.Membership;
using CMS.Localization;
using CMS.SettingsProvider;

namespace CMS.Controls
{
    /// <summary>
    /// Menu control.
    /// </summary>
    [ToolboxData("<{0}:CMSMenu runat=server></{0}:CMSMenu>")]
    [ToolboxItem(typeof(WebControlToolboxItem))]
    public class CMSMenu : CMSAbstractMenuProperties
    {
        #region "Variables"

        private string mBrowser = string.Empty;

        private bool mDataLoaded;

        private int mId;

        private string mClass = "CMSMenu";
        protected CMS.skmMenuControl.Menu mMenu = null;
        protected CMS.skmMenuControl.MenuItem mHighlightedMenuItem = null;

        protected string mFilterName = null;
        protected CMSAbstractBaseFilterControl mFilterControl = null;

        private MacroResolver mLocalResolver = null;
        
        #endregion


        #region "Properties"

        /// <summary>
        /// Indicates if are assigned classes for mouse down and up.
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates if are assigned classes for mouse down and up")]
        public bool EnableMouseUpDownClass
        {
            get
            {
                return ValidationHelper.GetBoolean(ViewState["EnableMouseUpDownClass"], true);
            }
            set
            {
                ViewState["EnableMouseUpDownClass"] = value;
                
            }
        }


        /// <summary>
        /// Enable RTL behaviour of menu.
        /// </summary>
        [DefaultValue(false)]
        [Description("Enable RTL behaviour.")]
        [Category("Behavior")]
        public virtual bool EnableRTLBehaviour
        {
            get
            {
                return ValidationHelper.GetBoolean(ViewState["EnableRtlBehaviourMenu"], false);
            }
            set
            {
                ViewState["EnableRtlBehaviourMenu"] = value;
            }
        }


        /// <summary>
        /// Indicates if the menu should render the alt attribute within the image.
        /// </summary>
        [Category("Behavior")]
        [Description("Render the alt attribute within the image.")]
        public bool RenderImageAlt
        {
            get
            {
                return ValidationHelper.GetBoolean(ViewState["RenderImageAlt"], true);
            }
            set
            {
                ViewState["RenderImageAlt"] = value;
            }
        }


        /// <summary>
        /// Indicates if the menu should render the ItemName attribute.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Indicates if ItemName attribute should be rendered.")]
        public bool RenderItemName
        {
            get
            {
                return ValidationHelper.GetBoolean(ViewState["RenderItemName"], false);
            }
            set
            {
                ViewState["RenderItemName"] = value;
            }
        }


        /// <summary>
        /// Gets or sets path of the item that will be highlighted like it was selected. If you omit this value, the control automatically uses the current alias path from the aliaspath querystring parameter.
        /// </summary>
        [Description("Path of the item that will be highlighted like it was selected. If you omit this value, the control automatically uses the current alias path from the aliaspath querystring parameter.")]
        [Category("Behavior")]
        public string HighlightedNodePath
        {
            get
            {
                // The default is taken from the current document's alias path, or else from the
                // "redirectto" query value. It is cached in ViewState on first read.
                if (this.ViewState["HighlightedNodePath"] == null)
                {
                    if (!string.IsNullOrEmpty(DocumentContext.OriginalAliasPath))
                    {
                        this.ViewState["HighlightedNodePath"] = DocumentContext.OriginalAliasPath;
                    }
                    else
                    {
                        this.ViewState["HighlightedNodePath"] = QueryHelper.GetString("redirectto", string.Empty);
                    }
                }
                return ValidationHelper.GetString(this.ViewState["HighlightedNodePath"], string.Empty).Trim();
            }
            set
            {
                this.ViewState["HighlightedNodePath"] = value;
            }
        }


        /// <summary>
        /// Gets highlighted menu item. You can use it to set it's style.
        /// </summary>
        [Description("Highlighted menu item. You can use it to set its style.")]
        [Category("Behavior")]
        public CMS.skmMenuControl.MenuItem HighlightedMenuItem
        {
            get
            {
                if (this.mHighlightedMenuItem == null)
                {
                    // This is created on demand and never used to build items here. It only
                    // exposes style settings to callers.
                    this.mHighlightedMenuItem = new CMS.skmMenuControl.MenuItem();
                }
                return this.mHighlightedMenuItem;
            }
        }


        /// <summary>
        /// Gets MenuControl for additional customization of the menu.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public CMS.skmMenuControl.Menu MenuControl
        {
            get
            {
                // Properties that delegate to the menu create the child controls on first access,
                // so setting them early is allowed.
                this.EnsureChildControls();
                return this.mMenu;
            }
        }


        /// <summary>
        /// Gets or sets Layout for menu (skmMenu) control. 
        /// </summary>
        [DefaultValue(0)]
        [Description("Represents Layout for menu (skmMenu) control.")]
        [Category("Behavior")]
        public CMS.skmMenuControl.MenuLayout Layout
        {
            get
            {
                return this.MenuControl.Layout;
            }
            set
            {
                this.MenuControl.Layout = value;
            }
        }


        /// <summary>
        /// Gets or sets Cursor for menu (skmMenu) control.
        /// </summary>
        [Description("Represents Cursor for menu (skmMenu) control.")]
        [DefaultValue(0)]
        [Category("Behavior")]
        public CMS.skmMenuControl.MouseCursor Cursor
        {
            get
            {
                return this.MenuControl.Cursor;
            }
            set
            {
                this.MenuControl.Cursor = value;
            }
        }


        /// <summary>
        /// Padding of the CMSMenu table. 
        /// </summary>
        [DefaultValue(0)]
        [Category("Behavior")]
        [Description("Padding of the CMSMenu table.")]
        public int Padding 
        {
            get
            {
                return this.MenuControl.ItemPadding;
            }
            set
            {
                this.MenuControl.ItemPadding = value;
            }
        }


        /// <summary>
        /// Spacing of the CMSMenu table.
        /// </summary>
        [Category("Behavior")]
        [Description("Spacing of the CMSMenu table.")]
        [DefaultValue(0)]
        public int Spacing 
        {
            get
            {
                return this.MenuControl.ItemSpacing;
            }
            set
            {
                this.MenuControl.ItemSpacing = value;

            }
        }


        /// <summary>
        /// Path of the external .js file with skmMenu scripts. Default path is ~/cmsscripts/skmmenu.js.
        /// </summary>
        [Description("Path of the external .js file with skmMenu scripts. The default path is ~/cmsscripts/skmmenu.js.")]
        [Category("Behavior")]
        [DefaultValue("~/cmsscripts/skmmenu.js")]
        public string ExternalScriptPath
        {
            get
            {
                return ValidationHelper.GetString(this.ViewState["ScriptPath"], "~/cmsscripts/skmmenu.js");
            }
            set
            {
                this.ViewState["ScriptPath"] = value;
            }
        }


        /// <summary>
        /// Menu item separator text for top level of the menu.
        /// </summary>
        [Description("Menu item separator text for top level of the menu.")]
        [Category("Behavior")]
        public string SeparatorText
        {
            get
            {
                return ValidationHelper.GetString(this.ViewState["SeparatorText"], string.Empty);
            }
            set
            {
                this.ViewState["SeparatorText"] = value;
            }
        }


        /// <summary>
        /// Menu item separator CSS class for top level of the menu.
        /// </summary>
        [Description("Menu item separator CSS class for top level of the menu.")]
        [Category("Behavior")]
        public string SeparatorCssClass
        {
            get
            {
                return ValidationHelper.GetString(this.ViewState["SeparatorCssClass"], string.Empty);
            }
            set
            {
                this.ViewState["SeparatorCssClass"] = value;
            }
        }


        /// <summary>
        /// Menu item separator height for top level of the menu.
        /// </summary>
        [Description("Menu item separator height for top level of the menu.")]
        [Category("Behavior")]
        public int SeparatorHeight
        {
            get
            {
                return ValidationHelper.GetInteger(this.ViewState["SeparatorHeight"], 0);
            }
            set
            {
                this.ViewState["SeparatorHeight"] = value;
            }
        }

        #region "Filter properties"

        /// <summary>
        ///  Filter control.
        /// </summary>
        public CMSAbstractBaseFilterControl FilterControl
        {
            get
            {
                if ((mFilterControl == null) && !DataHelper.IsEmpty(FilterName))
                {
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
        /// Filter name assigned to this data control.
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

        #endregion

        /// <summary>
        /// Indicates if menu caption should be HTML encoded.
        /// </summary>
        [Category("Behavior")]
        [Description("Indicates if menu caption should be HTML encoded.")]
        public bool EncodeMenuCaption
        {
            get
            {
                return ValidationHelper.GetBoolean(this.ViewState["EncodeMenuCaption"], true);
            }
            set
            {
                this.ViewState["EncodeMenuCaption"] = value;
            }
        }


        /// <summary>
        /// Gets macro resolver clone bound to this control.
        /// </summary>
        private MacroResolver LocalResolver
        {
            get
            {
                if (mLocalResolver == null)
                {
                    // The resolver is created once per control and shared by every item.
                    // GetNewMenuItem changes its source data for each item.
                    mLocalResolver = ContextResolver.CreateChild();
                }
                return mLocalResolver;
            }
        }

        #endregion


        #region "Constructor"

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CMSMenu()
            : base(HtmlTextWriterTag.Div)
        {
            this.mId = 0;
            // View state is off, so ViewState-backed properties must be set again on every
            // request.
            this.EnableViewState = false;
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// OnLoad override.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!StopProcessing)
            {
                ReloadData(false);
            }
        }


        /// <summary>
        /// Renders the control.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            if (!StopProcessing)
            {
                // The CSS class is set to the level-0 prefix plus the class name just before
                // rendering, matching the class set in ReloadData.
                mMenu.CssClass = GetCSSPrefix(0) + mClass;
                EnableViewState = false;

                // Show error message instead of original table
                if (Context == null)
                {
                    // If context is not defined, no data sources are available - menu can't be displayed
                    output.Write("[ CMSMenu Control : " + ClientID + " ]");
                    return;
                }
                // With no data and neither HideControlForZeroRows nor ZeroRowsText set, the empty
                // control still renders.
                if (DataHelper.DataSourceIsEmpty(DataSource))
                {
                    if (HideControlForZeroRows)
                    {
                        return;
                    }
                    if (!string.IsNullOrEmpty(ZeroRowsText))
                    {
                        output.Write(ZeroRowsText);
                        return;
                    }
                }

                base.Render(output);
            }
        }


        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="loadPhase">Indicates whether control is beeing called by Page_Load or Page_PreRender</param>        
        protected override void InitControl(bool loadPhase)
        {
            if (!StopProcessing)
            {
                if (this.FilterControl != null)
                {
                    // The handler is attached on every InitControl call while processing is
                    // enabled.
                    this.FilterControl.OnFilterChanged += new ActionEventHandler(FilterControl_OnFilterChanged);
                }

                base.InitControl(loadPhase);
            }
        }


        /// <summary>
        /// Creates control hierarchy to simply modify the HTML code without the necessity of overriding it.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // Set the MenuControl
            this.mMenu = new CMS.skmMenuControl.Menu();
            // The inner menu takes the control's original ID, and the outer div is renamed with
            // "_table". The client-side ID therefore stays on the menu element.
            this.mMenu.ID = this.ID;
            this.mMenu.ShortID = base.ShortID;
            // Set the new ID from CMSMenu -> Div
            this.ID = this.ID + "_table";
            base.Controls.Add(this.mMenu);
        }


        /// <summary>
        /// Reloads the control data.
        /// </summary>
        /// <param name="forceReload">Force reload - reload all data</param>
        public override void ReloadData(bool forceReload)
        {
            if (FilterControl != null)
            {
                FilterControl.InitDataProperties(this);
            }

            // Do not build menu if is not required
            if (mDataLoaded && !forceReload)
            {
                return;
            }

            SetContext();

            // This is set before the build, so a build that throws partway is not retried by a
            // later non-forced call.
            this.mDataLoaded = true;
            this.EnsureChildControls();

            if (Context != null)
            {
                // Items are cleared so that a forced reload, such as after a filter change, does
                // not add the tree a second time.
                mMenu.Items.Clear();

                if (MembershipContext.AuthenticatedUser != null)
                {
                    // RTL opening is only set when an authenticated user object exists. Otherwise
                    // LeftOpen keeps its previous value.
                    this.MenuControl.LeftOpen = this.EnableRTLBehaviour && CultureHelper.IsCultureRTL(LocalizationContext.PreferredCultureCode);
                }

                // Level 0 gets the prefix plus the class name. For example, if the prefix for
                // level 0 were "", the item class would be "CMSMenuItem".
                mMenu.CssClass = GetCSSPrefix(0) + mClass;
                mMenu.SubMenuCssClass = GetCSSPrefix(1) + mClass;
                mMenu.DefaultCssClass = GetCSSPrefix(0) + mClass + "Item";
                mMenu.DefaultMouseOverCssClass = GetCSSPrefix(0) + mClass + "ItemMouseOver";
                if(EnableMouseUpDownClass)
                {
                    mMenu.DefaultMouseDownCssClass = GetCSSPrefix(0) + mClass + "ItemMouseDown";
                    mMenu.DefaultMouseUpCssClass = GetCSSPrefix(0) + mClass + "ItemMouseUp";
                }
                string cssPostfix = string.Empty;
                int c = 0;

                DataSet ds = GetDataSource();
                DataSource = ds;
                

                // if result dataset is not empty 
                if (!DataHelper.DataSourceIsEmpty(ds))
                {
                    // get the topmost nodes
                    int minimumNodeLevel = GetMinNodeLevel(ds);
                    // int.MaxValue means no row lowered the minimum, so there are no rows to build
                    // from. The return here skips ReleaseContext below.
                    if (minimumNodeLevel == int.MaxValue)
                    {
                        return;
                    }

                    // Rows are grouped by NodeParentID, so ProcessSubItem can look up the children
                    // of a node by its NodeID.
                    GroupedDataSource gds = new GroupedDataSource(ds, "NodeParentID");
                                        
                    // Every row is visited, but only rows at the minimum NodeLevel start a
                    // top-level item. Deeper rows are reached through their parents.
                    foreach (DataRow rootItemDr in ds.Tables[0].Rows)
                    {
                        if (this.UseAlternatingStyles)
                        {
                            // every odd/even menu item
                            cssPostfix = (((c % 2) == 1) ? "Alt" : String.Empty);
                        }

                        // if this is a rootnode (in menu terms) - process it
                        if ((int)rootItemDr["NodeLevel"] == minimumNodeLevel)
                        {
                            // A separator goes before every root item except one taken from the
                            // first row. If the first row is not a root, a separator can come
                            // before the first root too.
                            if (c != 0)
                            {
                                AddMenuItemSeparator(mMenu);
                            }

                            ISimpleDataContainer dataCont = DataHelper.GetDataContainer(rootItemDr);
                            ProcessMainMenuItemDR(mMenu, dataCont, gds, cssPostfix);
                        }

                        c++;
                    }
                }



                if (!string.IsNullOrEmpty(ExternalScriptPath))
                {
                    MenuControl.ScriptPath = ResolveUrl(this.ExternalScriptPath);
                }
            }

            ReleaseContext();
            
        }
        

        /// <summary>
        /// Creates new MenuSeparator and adds it to specified menu object.
        /// </summary>
        /// <param name="menuObject">Menu object to which the separator will be added</param>
        protected void AddMenuItemSeparator(CMS.skmMenuControl.Menu menuObject)
        {
            // A separator is added only when at least one separator property is set.
            if ((SeparatorCssClass != string.Empty) || (SeparatorHeight != 0) || (SeparatorText != string.Empty))
            {
                if (SeparatorText == string.Empty)
                {
                    // An empty text becomes a single space, so a separator set only by class or
                    // height still has content. This writes to ViewState, so later calls see the
                    // space.
                    SeparatorText = " ";
                }

                menuObject.Items.AddSpacer(SeparatorHeight, SeparatorCssClass, SeparatorText);
            }
        }


        /// <summary>
        /// Returns the minimum node level contained in the specified dataset.
        /// </summary>
        /// <param name="menuItemsDS">DataSet</param>
        protected int GetMinNodeLevel(DataSet menuItemsDS)
        {
            // This stays int.MaxValue when the table has no rows.
            int minNodeLevel = int.MaxValue;

            foreach (DataRow dr in menuItemsDS.Tables[0].Rows)
            {
                if (Convert.ToInt32(dr["NodeLevel"]) < minNodeLevel)
                {
                    minNodeLevel = Convert.ToInt32(dr["NodeLevel"]);
                }
            }
            return minNodeLevel;
        }


        /// <summary>
        /// Add the main-level menu item and its submenu items to the specified containers.
        /// </summary>
        /// <param name="menuObject">MenuWebControl object to which the item (and its sub-items) will be added</param>
        /// <param name="newItemDR">DataRow with the item that will be added to the menu</param>
        /// <param name="menuItemsDS">DataSet with all menu items (level, text, image, cssclass)</param>
        /// <param name="cssPostfix">The CSS postfix</param>        
        protected void ProcessMainMenuItemDR(CMS.skmMenuControl.Menu menuObject, ISimpleDataContainer newItemDR, IGroupedData menuItemsDS, string cssPostfix)
        {
            
            CMS.skmMenuControl.MenuItem childMenuItem = GetNewMenuItem(newItemDR, 0, cssPostfix);
            menuObject.Items.Add(childMenuItem);
            // Process the sub-items
            ProcessSubItem(childMenuItem, newItemDR, menuItemsDS, 1, menuObject);
            
        }
        

        /// <summary>
        /// Adds the new submenu item to the specified items and all of its childs too.
        /// </summary>
        /// <param name="parentMenuItem">Parent menu item to which the submenuitem will be added</param>
        /// <param name="parentMenuItemDR">Parent item for the processed submenu item</param>
        /// <param name="menuItemsDS">DataSet of all items</param>
        /// <param name="level">The materialized path level of the added menu item</param>
        /// <param name="menuObject">MenuWebControl object to which the item (and its sub-items) will be added</param>
        protected void ProcessSubItem(CMS.skmMenuControl.MenuItem parentMenuItem, ISimpleDataContainer parentMenuItemDR, IGroupedData menuItemsDS, int level, CMS.skmMenuControl.Menu menuObject)
        {
            // Get node ID
            int nodeId = (int)parentMenuItemDR["NodeID"];

            IList submenuItems = menuItemsDS.GetItems(nodeId);

            // if there are any submenu items
            if (submenuItems != null)
            {

                // submenuindicator
                string subMenuIndicator = string.Empty;

                subMenuIndicator = DataHelper.GetNotEmpty(this.SubmenuIndicator, string.Empty);

                if (subMenuIndicator != string.Empty)
                {
                    subMenuIndicator = this.ResolveUrl(subMenuIndicator);
                }

                // Loop through all found rows
                foreach (object submenuItemDR in submenuItems)
                {
                    // Get the sub menu items
                    if (subMenuIndicator != string.Empty)
                    {
                        if (menuObject != null)
                        {
                            if (menuObject.Items.Count > 0)
                            {
                                // With a menu object (top level only), the indicator goes on the
                                // last item added. ProcessMainMenuItemDR adds the parent just
                                // before this call, so that is the parent.
                                menuObject.Items[menuObject.Items.Count - 1].RightImage = subMenuIndicator;
                            }
                        }
                        else
                        {
                            parentMenuItem.RightImage = subMenuIndicator;
                        }
                    }

                    ISimpleDataContainer submenuItemContainer = DataHelper.GetDataContainer(submenuItemDR);

                    // Create new submenu
                    CMS.skmMenuControl.MenuItem submenu = this.GetNewMenuItem(submenuItemContainer, level, string.Empty);
                    parentMenuItem.SubItems.Add(submenu);
                    // Recursively add submenus
                    if (level < 100)
                    {
                        // Child items get a null menu object, so from here on the submenu
                        // indicator is set on the parent item instead of on the last top-level
                        // item.
                        ProcessSubItem(submenu, submenuItemContainer, menuItemsDS, level + 1, null);
                    }
                }
            }
        }


        /// <summary>
        /// Creates a new menu item that is then added to a specific place within the menu hierarchy
        /// </summary>
        /// <param name="data">Data container that contains the new menu item</param>        
        /// <param name="level">Menu structure level</param>
        /// <param name="cssPostfix">The CSS postfix</param>
        protected skmMenuControl.MenuItem GetNewMenuItem(ISimpleDataContainer data, int level, string cssPostfix)
        {
            string aliasPath = ValidationHelper.GetString(data["NodeAliasPath"], string.Empty);

            bool highlightedIsChild = false;

            // The browser check runs again for every item. An IE-specific class is only added when
            // the item has inline styles.
            mBrowser = string.Empty;

            if (BrowserHelper.IsIE())
            {
                mBrowser = "IE";
            }


            // Prepares the resolver
            LocalResolver.SetAnonymousSourceData(data);


            // Recognize childs of highlighted item
            if (HighlightAllItemsInPath && !String.IsNullOrEmpty(HighlightedNodePath))
            {
                // Matching is case-insensitive. A trailing slash on the highlighted path is
                // ignored for an exact match.
                string highlightedPath = MacroResolver.ResolveCurrentPath(HighlightedNodePath);
                highlightedPath = highlightedPath.ToLowerCSafe();
                string currentPath = aliasPath.ToLowerCSafe();

                // Is highlighted item
                if (highlightedPath.TrimEnd('/') == currentPath)
                {
                    highlightedIsChild = true;
                }
                    // Is highlighted item child
                else if (highlightedPath.StartsWithCSafe(currentPath + "/"))
                {
                    highlightedIsChild = true;
                }
            }

            string javaScriptAddOnClass = string.Empty;
            CMS.skmMenuControl.MenuItem currentMenuItem = new CMS.skmMenuControl.MenuItem();
            currentMenuItem.EnableViewState = false;

            // Is item highlighted?
            if ((this.HighlightedNodePath.ToLowerCSafe() == aliasPath.ToLowerCSafe()) || highlightedIsChild)
            {
                // It the item is highlighted, it will have different CSS classes
                string className = string.Empty;


                if (ApplyMenuDesign)
                {
                    className = ValidationHelper.GetString(data["DocumentMenuClassHighlighted"], string.Empty);
                    currentMenuItem.OverStyle = ValidationHelper.GetString(data["DocumentMenuStyleOver"], string.Empty);
                    currentMenuItem.Style.Value = DataHelper.GetNotEmpty(data["DocumentMenuStyleHighlighted"], string.Empty);
                }

                currentMenuItem.Browser = mBrowser;
                currentMenuItem.UniqueClassId = string.Empty;
                
                if (mBrowser == "IE")
                {
                    if ((currentMenuItem.OverStyle != string.Empty) || (currentMenuItem.Style.Value != string.Empty))
                    {
                        // mId goes up once per item, so each IE style class ID is unique within
                        // this control.
                        currentMenuItem.UniqueClassId = this.ClientID + mId.ToString();
                        javaScriptAddOnClass += " OverClass_skm_Menu_CMS" + currentMenuItem.UniqueClassId;
                    }
                }

                // Unlike non-highlighted items, the submenu class of a highlighted item does not
                // get the alternating postfix.
                currentMenuItem.SubItems.MenuCssClass = GetCSSPrefix(level + 1) + mClass;

                if (className != string.Empty)
                {
                    currentMenuItem.CssClass = className;
                }
                else
                {
                    currentMenuItem.CssClass = GetCSSPrefix(level) + mClass + "HighlightedMenuItem";
                }
                if (EnableMouseUpDownClass)
                {
                    currentMenuItem.MouseDownCssClass = GetCSSPrefix(level) + mClass + "HighlightedMenuItemMouseDown";
                }
                if ((ApplyMenuDesign) && (ValidationHelper.GetString(data["DocumentMenuClassOver"], string.Empty) != string.Empty))
                {
                    currentMenuItem.MouseOverCssClass = data["DocumentMenuClassOver"].ToString();
                }
                else if (javaScriptAddOnClass != string.Empty)
                {
                    currentMenuItem.MouseOverCssClass = GetCSSPrefix(level) + mClass + "HighlightedMenuItemMouseOver" + javaScriptAddOnClass;
                }
                else
                {
                    currentMenuItem.MouseOverCssClass = GetCSSPrefix(level) + mClass + "HighlightedMenuItemMouseOver";
                }
                if (EnableMouseUpDownClass)
                {
                    currentMenuItem.MouseUpCssClass = GetCSSPrefix(level) + mClass + "HighlightedMenuItemMouseUp";
                }
            }
                // Not a highlighted item
            else
            {
                if (ApplyMenuDesign)
                {
                    currentMenuItem.OverStyle = ValidationHelper.GetString(data["DocumentMenuStyleOver"], string.Empty);
                    currentMenuItem.Style.Value = DataHelper.GetNotEmpty(data["DocumentMenuStyle"], string.Empty);
                }

                currentMenuItem.UniqueClassId = string.Empty;

                if (mBrowser == "IE")
                {
                    if ((currentMenuItem.OverStyle != string.Empty) || (currentMenuItem.Style.Value != string.Empty))
                    {
                        currentMenuItem.UniqueClassId = this.ClientID + mId.ToString();
                        javaScriptAddOnClass += " OverClass_skm_Menu_CMS" + currentMenuItem.UniqueClassId;
                    }
                }

                currentMenuItem.Browser = mBrowser;
                currentMenuItem.SubItems.MenuCssClass = GetCSSPrefix(level + 1) + mClass + cssPostfix;

                if ((ApplyMenuDesign) && (ValidationHelper.GetString(data["DocumentMenuClass"],string.Empty) != string.Empty))
                {
                    currentMenuItem.CssClass = data["DocumentMenuClass"].ToString();
                }
                else
                {
                    currentMenuItem.CssClass = GetCSSPrefix(level) + mClass + "Item" + cssPostfix;
                }
                if (EnableMouseUpDownClass)
                {
                    currentMenuItem.MouseDownCssClass = GetCSSPrefix(level) + mClass + "ItemMouseDown";
                }
                if ((ApplyMenuDesign) && (ValidationHelper.GetString(data["DocumentMenuClassOver"], string.Empty) != string.Empty))
                {
                    currentMenuItem.MouseOverCssClass = data["DocumentMenuClassOver"].ToString();
                }
                else if (javaScriptAddOnClass != string.Empty)
                {
                    currentMenuItem.MouseOverCssClass = GetCSSPrefix(level) + mClass + "ItemMouseOver" + javaScriptAddOnClass;
                }
                else
                {
                    currentMenuItem.MouseOverCssClass = GetCSSPrefix(level) + mClass + "ItemMouseOver";
                }
                if (EnableMouseUpDownClass)
                {
                    currentMenuItem.MouseUpCssClass = GetCSSPrefix(level) + mClass + "ItemMouseUp";
                }
            }

            if (RenderItemName)
            {
                currentMenuItem.Name = aliasPath;
            }

            string leftImageOver = null;
            string rightImageOver = null;
            string imageOver = null;
            string leftImageHighlighted = null;
            string rightImageHighlighted = null;
            string imageHighlighted = null;


            currentMenuItem.LeftOverImage = String.Empty;
            currentMenuItem.RightOverImage = string.Empty;
            currentMenuItem.MouseOverImage = string.Empty;

            

            
            // local resolver processing            
            LocalResolver.Settings.EncodeResolvedValues = false;
            string replacedCaption = LocalResolver.ResolveMacros((TreePathUtils.GetMenuCaption(ValidationHelper.GetString(data["DocumentMenuCaption"], string.Empty), ValidationHelper.GetString(data["DocumentName"], string.Empty))));
            // Encoding is switched back on so the JavaScript resolved later with this resolver is
            // encoded.
            LocalResolver.Settings.EncodeResolvedValues = true;

            if (RenderImageAlt)
            {
                currentMenuItem.MenuAltTag = HTMLHelper.HTMLEncode(replacedCaption);
            }

            if (ApplyMenuDesign)
            {
                imageOver = ValidationHelper.GetString(data["DocumentMenuItemImageOver"], imageOver);
                leftImageOver = ValidationHelper.GetString(data["DocumentMenuItemLeftImageOver"], leftImageOver);
                rightImageOver = ValidationHelper.GetString(data["DocumentMenuItemRightImageOver"], rightImageOver);
            }

            // Fill additional rollover images for color rollover combination
            if (!DataHelper.IsEmpty(leftImageOver))
            {
                currentMenuItem.LeftOverImage = this.ResolveUrl(leftImageOver);
            }
            if (!DataHelper.IsEmpty(imageOver))
            {
                currentMenuItem.MouseOverImage = this.ResolveUrl(imageOver);
            }
            if (!DataHelper.IsEmpty(rightImageOver))
            {
                currentMenuItem.RightOverImage = this.ResolveUrl(rightImageOver);
            }

            if (ApplyMenuDesign)
            {
                bool highlightedMenu = false;
                // get highlighted menuitem images only if we are processing the highlighted item
                if ((ValidationHelper.GetString(this.HighlightedNodePath, string.Empty).ToLowerCSafe() == ValidationHelper.GetString(aliasPath, string.Empty).ToLowerCSafe()) || highlightedIsChild)
                {
                    highlightedMenu = true;

                    // highlighted item can/can't have special images
                    imageHighlighted = ValidationHelper.GetString(data["DocumentMenuItemImageHighlighted"], imageHighlighted);
                    leftImageHighlighted = ValidationHelper.GetString(data["DocumentMenuItemLeftImageHighlighted"], leftImageHighlighted);
                    rightImageHighlighted = ValidationHelper.GetString(data["DocumentMenuItemRightImageHighlighted"], rightImageHighlighted);
                }

                // Use item image also for highliged item?
                if (!highlightedMenu || UseItemImagesForHighlightedItem)
                {
                    imageHighlighted = ValidationHelper.GetString(data["DocumentMenuItemImage"], imageHighlighted);
                    leftImageHighlighted = ValidationHelper.GetString(data["DocumentMenuItemLeftImage"], leftImageHighlighted);
                    rightImageHighlighted = ValidationHelper.GetString(data["DocumentMenuItemRightImage"], rightImageHighlighted);
                }

            }


            // Fill additional images for color rollover combination
            if (!DataHelper.IsEmpty(leftImageHighlighted))
            {
                currentMenuItem.LeftImage = this.ResolveUrl(leftImageHighlighted);
            }
            // An image replaces the caption. Text is set only when no center image is found.
            if (!DataHelper.IsEmpty(imageHighlighted))
            {
                currentMenuItem.Image = this.ResolveUrl(imageHighlighted);
            }
            else
            {
                currentMenuItem.Text = replacedCaption;
                if (EncodeMenuCaption)
                {
                    currentMenuItem.Text = HTMLHelper.HTMLEncode(currentMenuItem.Text);
                }
                if (WordWrap == false)
                {
                    // The replacement runs after encoding, so the inserted "&nbsp;" entities are
                    // not encoded again.
                    currentMenuItem.Text = currentMenuItem.Text.Replace(" ", "&nbsp;");
                }
            }
            if (!DataHelper.IsEmpty(rightImageHighlighted))
            {
                currentMenuItem.RightImage = this.ResolveUrl(rightImageHighlighted);
            }


            // Hrefs
            string itemUrl = TreePathUtils.GetRedirectionUrl(ValidationHelper.GetGuid(data["DocumentGUID"], Guid.Empty), 
                                                       ValidationHelper.GetInteger(data["NodeSiteID"], 0), 
                                                       ValidationHelper.GetString(data["DocumentMenuRedirectUrl"], string.Empty), 
                                                       ValidationHelper.GetBoolean(data["DocumentMenuRedirectToFirstChild"], false), 
                                                       LocalResolver);


            // inactive item
            if (ValidationHelper.GetBoolean(data["DocumentMenuItemInactive"], false))
            {
                currentMenuItem.JavascriptCommand = "return false;";
            }
            // redirect url
            else if (!String.IsNullOrEmpty(itemUrl))
            {
                currentMenuItem.Url = this.ResolveUrl(itemUrl);
            }
            // javascript code
            else if (ValidationHelper.GetString(data["DocumentMenuJavascript"], string.Empty).Trim() != string.Empty)
            {
                currentMenuItem.JavascriptCommand = LocalResolver.ResolveMacros(data["DocumentMenuJavascript"].ToString());
            }
            else
            {
                // A non-null NodeLinkedNodeID marks the node as a link to another node.
                currentMenuItem.Url = this.GetItemUrl(ValidationHelper.GetString(data["NodeAliasPath"], string.Empty), ValidationHelper.GetString(data["DocumentUrlPath"], string.Empty), (data["NodeLinkedNodeID"] != System.DBNull.Value));                
            }

            mId++;

            // Return the new menu item
            return currentMenuItem;
        }


        /// <summary>
        /// When the filter changes, the menu is rebuilt even if it was already loaded in this
        /// request.
        /// </summary>
        private void FilterControl_OnFilterChanged()
        {
            ReloadData(true);
        }

        #endregion
    }
}
