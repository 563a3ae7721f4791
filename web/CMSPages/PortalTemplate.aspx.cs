using System;
using System.Web.UI;

using CMS.CMSHelper;
using CMS.Controls;
using CMS.DocumentEngine;
using CMS.GlobalHelper;
using CMS.PortalControls;
using CMS.PortalEngine;
using CMS.SiteProvider;

/// <summary>
/// Page of the documents (~/CMSPages/PortalTemplate.aspx?aliaspath=..., where the URL rewriting sends "alias path.aspx"):
/// the document of the alias path in the current site and culture, shown with its page template: the template's layout
/// (CMS_Layout, through the virtual path provider) whose web part zones hold the template's web parts, under a portal
/// manager, and a page manager for edit mode. The query parameter viewmode (a ViewModeEnum name or number) sets the
/// visitor's view mode. A path with no document answers 404.
/// </summary>
public partial class CMSPages_PortalTemplate : Page, ICMSPage
{
    private DocumentManager mDocumentManager;


    public Control ManagersContainer { get; set; }

    public Control LogsContainer { get; set; }

    public ScriptManager ScriptManagerControl { get; set; }

    public Control FooterContainer => plcFooter;


    /// <summary>
    /// Manager of the shown document, read as the current user.
    /// </summary>
    public ICMSDocumentManager DocumentManager => mDocumentManager ?? (mDocumentManager = new DocumentManager(() =>
        new TreeProvider(CMSContext.CurrentUser).SelectSingleNode(CMSContext.CurrentSiteName, CMSContext.CurrentPageInfo.NodeAliasPath, CMSContext.CurrentPageInfo.DocumentCulture, false, null, false)));


    /// <summary>
    /// The page's script manager, added to the managers when the page has none.
    /// </summary>
    public ScriptManager EnsureScriptManager()
    {
        if (ScriptManagerControl == null)
        {
            ScriptManagerControl = new ScriptManager { ID = "manScript" };
            ManagersContainer.Controls.Add(ScriptManagerControl);
        }
        return ScriptManagerControl;
    }


    /// <summary>
    /// Sets the page of the alias path (and its template) and the view mode.
    /// </summary>
    protected override void OnPreInit(EventArgs e)
    {
        string aliasPath = QueryHelper.GetString("aliaspath", "/");
        PageInfo page = PageInfoProvider.GetPageInfo(CMSContext.CurrentSiteName, aliasPath, CMSContext.PreferredCultureCode, null, CMSContext.CurrentSite.CombineWithDefaultCulture);
        if (page == null)
        {
            RequestHelper.Respond404();
        }
        CMSContext.CurrentPageInfo = page;
        CMSContext.OriginalAliasPath = page.NodeAliasPath;

        ViewModeEnum viewMode;
        if (Enum.TryParse(QueryHelper.GetString("viewmode", ""), true, out viewMode))
        {
            CMSContext.ViewMode = viewMode;
        }
        base.OnPreInit(e);
    }


    /// <summary>
    /// Adds the managers and the template's layout.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        ManagersContainer = plcManagers;
        LogsContainer = plcLogs;
        plcManagers.Controls.Add(new CMSPortalManager { ID = "managerPortal" });
        plcManagers.Controls.Add(new CMS.Controls.CMSPageManager { ID = "managerPage" });

        PageTemplateInfo template = CMSContext.CurrentPageInfo.UsedPageTemplateInfo;
        LayoutInfo layout = (template != null) ? LayoutInfoProvider.GetLayoutInfo(template.LayoutID) : null;
        if (layout != null)
        {
            Control layoutControl = LoadControl(CMS.VirtualPathProvider.DbPathProvider.LAYOUTS_DIRECTORY + "/" + layout.LayoutCodeName + ".ascx");
            layoutControl.ID = "layout";
            plcLayout.Controls.Add(layoutControl);
            if (CMSContext.ViewMode == ViewModeEnum.Design)
            {
                // The template whose web part properties the design mode edits (Layouts.js)
                ClientScript.RegisterClientScriptBlock(typeof(Page), "CMSPageTemplateID", "var CMSPageTemplateID = " + template.PageTemplateId + ";", true);
            }
        }
        base.OnInit(e);
    }
}
