using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.CMSHelper;
using CMS.DocumentEngine;
using CMS.GlobalHelper;
using CMS.DataEngine;

namespace CMS.Controls
{
    /// <summary>
    /// Properties and data of the menu controls: the documents of the site under the path shown in the menu (not hidden
    /// from navigation), grouped by their parent, the CSS prefixes of the levels and the URLs of the items.
    /// </summary>
    public abstract class CMSAbstractMenuProperties : WebControl, INamingContainer
    {
        private DataSet mDataSource;
        private GroupedDataSource mGroupedDS;
        private MacroResolver mContextResolver;


        /// <summary>
        /// Menu control rendered as the tag.
        /// </summary>
        protected CMSAbstractMenuProperties(HtmlTextWriterTag tag)
            : base(tag)
        {
        }


        /// <summary>
        /// Menu control rendered as a span.
        /// </summary>
        protected CMSAbstractMenuProperties()
        {
        }


        #region "Properties"

        private T Get<T>(string name, T defaultValue)
        {
            object value = ViewState[name];
            return (value == null) ? defaultValue : (T)value;
        }


        /// <summary>Alias path of the documents ("/%" for all, "/News/%" under News).</summary>
        public string Path { get { return Get("Path", "/%"); } set { ViewState["Path"] = value; } }

        /// <summary>Class names of the documents (";"-separated); empty for all.</summary>
        public string ClassNames { get { return Get("ClassNames", ""); } set { ViewState["ClassNames"] = value; } }

        /// <summary>Site of the documents; the current site by default.</summary>
        public string SiteName { get { return Get("SiteName", CMSContext.CurrentSiteName); } set { ViewState["SiteName"] = value; } }

        /// <summary>Culture of the documents; the preferred culture by default.</summary>
        public string CultureCode { get { return Get("CultureCode", CMSContext.PreferredCultureCode); } set { ViewState["CultureCode"] = value; } }

        /// <summary>True to show the default culture version of documents not translated.</summary>
        public bool CombineWithDefaultCulture { get { return Get("CombineWithDefaultCulture", true); } set { ViewState["CombineWithDefaultCulture"] = value; } }

        /// <summary>True to show only published documents.</summary>
        public bool SelectOnlyPublished { get { return Get("SelectOnlyPublished", true); } set { ViewState["SelectOnlyPublished"] = value; } }

        /// <summary>Levels below the path shown; -1 for all.</summary>
        public int MaxRelativeLevel { get { return Get("MaxRelativeLevel", -1); } set { ViewState["MaxRelativeLevel"] = value; } }

        /// <summary>Where condition of the documents.</summary>
        public string WhereCondition { get { return Get("WhereCondition", ""); } set { ViewState["WhereCondition"] = value; } }

        /// <summary>Order of the documents.</summary>
        public string OrderBy { get { return Get("OrderBy", "NodeLevel, NodeName"); } set { ViewState["OrderBy"] = value; } }

        /// <summary>CSS prefixes of the levels, ";"-separated; the last one applies to deeper levels.</summary>
        public string CSSPrefix { get { return Get("CSSPrefix", ""); } set { ViewState["CSSPrefix"] = value; } }

        /// <summary>True to stop processing.</summary>
        public bool StopProcessing { get { return Get("StopProcessing", false); } set { ViewState["StopProcessing"] = value; } }

        /// <summary>True to hide the control when there are no documents.</summary>
        public bool HideControlForZeroRows { get { return Get("HideControlForZeroRows", false); } set { ViewState["HideControlForZeroRows"] = value; } }

        /// <summary>Text shown when there are no documents.</summary>
        public string ZeroRowsText { get { return Get("ZeroRowsText", ""); } set { ViewState["ZeroRowsText"] = value; } }

        /// <summary>True to alternate the styles of the items.</summary>
        public bool UseAlternatingStyles { get { return Get("UseAlternatingStyles", false); } set { ViewState["UseAlternatingStyles"] = value; } }

        /// <summary>Image marking an item with sub items.</summary>
        public string SubmenuIndicator { get { return Get("SubmenuIndicator", ""); } set { ViewState["SubmenuIndicator"] = value; } }

        /// <summary>True to highlight all the items on the path of the highlighted one.</summary>
        public bool HighlightAllItemsInPath { get { return Get("HighlightAllItemsInPath", false); } set { ViewState["HighlightAllItemsInPath"] = value; } }

        /// <summary>True to apply the menu design of the documents (classes, styles, images).</summary>
        public bool ApplyMenuDesign { get { return Get("ApplyMenuDesign", true); } set { ViewState["ApplyMenuDesign"] = value; } }

        /// <summary>True to show the item images for the highlighted item too.</summary>
        public bool UseItemImagesForHighlightedItem { get { return Get("UseItemImagesForHighlightedItem", false); } set { ViewState["UseItemImagesForHighlightedItem"] = value; } }

        /// <summary>True to let the captions wrap.</summary>
        public bool WordWrap { get { return Get("WordWrap", true); } set { ViewState["WordWrap"] = value; } }

        /// <summary>Short client ID.</summary>
        public string ShortID { get; set; }

        /// <summary>Documents of the menu.</summary>
        public DataSet DataSource
        {
            get { return mDataSource; }
            set { mDataSource = value; mGroupedDS = null; }
        }

        /// <summary>Documents of the menu grouped by their parent (NodeParentID).</summary>
        public GroupedDataSource GroupedDS => mGroupedDS ?? (mGroupedDS = new GroupedDataSource(DataSource, "NodeParentID"));

        /// <summary>Resolver of the macros in the captions and scripts.</summary>
        public MacroResolver ContextResolver => mContextResolver ?? (mContextResolver = CMS.CMSHelper.ContextResolver.GetInstance());

        #endregion


        #region "Methods"

        /// <summary>
        /// Loads the data when the page loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitControl(true);
        }


        /// <summary>
        /// Loads the data (in the load phase).
        /// </summary>
        protected virtual void InitControl(bool loadPhase)
        {
            if (loadPhase)
            {
                ReloadData(false);
            }
        }


        /// <summary>
        /// Loads the data again (forced) or when not loaded yet.
        /// </summary>
        public abstract void ReloadData(bool forceReload);


        /// <summary>
        /// Sets the request's macro context to the control's site and culture for loading its data.
        /// </summary>
        protected void SetContext()
        {
            ContextResolver.SetNamedSourceData("MenuSiteName", SiteName);
            ContextResolver.SetNamedSourceData("MenuCultureCode", CultureCode);
        }


        /// <summary>
        /// Ends the context set by SetContext.
        /// </summary>
        protected void ReleaseContext()
        {
            ContextResolver.SetNamedSourceData("MenuSiteName", null);
            ContextResolver.SetNamedSourceData("MenuCultureCode", null);
        }


        /// <summary>
        /// The documents of the menu as one table, not hidden from navigation, in the order.
        /// </summary>
        public virtual DataSet GetDataSource()
        {
            string where = "(DocumentMenuItemHideInNavigation IS NULL OR DocumentMenuItemHideInNavigation = 0)";
            if (!string.IsNullOrEmpty(WhereCondition))
            {
                where += " AND (" + WhereCondition + ")";
            }
            var tree = new TreeProvider(CMSContext.CurrentUser);
            DataSet ds = tree.SelectNodes(SiteName, Path, CultureCode, CombineWithDefaultCulture, ClassNames, where, OrderBy, MaxRelativeLevel, SelectOnlyPublished);
            if (ds.Tables.Count == 0)
            {
                return null;
            }
            var table = ds.Tables[0].Clone();
            foreach (DataTable classTable in ds.Tables)
            {
                table.Merge(classTable, false, MissingSchemaAction.Ignore);
            }
            table.DefaultView.Sort = OrderBy;
            var result = new DataSet();
            result.Tables.Add(table.DefaultView.ToTable());
            return result;
        }


        /// <summary>
        /// CSS prefix of the level: the level's item of CSSPrefix, the last one for deeper levels.
        /// </summary>
        public string GetCSSPrefix(int level)
        {
            string[] prefixes = CSSPrefix.Split(';');
            return prefixes[Math.Min(level, prefixes.Length - 1)];
        }


        /// <summary>
        /// URL of a menu item: the document's URL path when it has one, else its alias path (a linked document by its alias path too).
        /// </summary>
        public virtual string GetItemUrl(string aliasPath, string urlPath, bool isLink)
        {
            return URLHelper.ResolveUrl(TreePathUtils.GetUrl(string.IsNullOrEmpty(urlPath) || isLink ? aliasPath : urlPath));
        }

        #endregion
    }
}
