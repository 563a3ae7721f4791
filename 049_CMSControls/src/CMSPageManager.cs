/*
 * Acts as the in-page editing manager. It works out the effective view mode from the request
 * context and the user's document permissions. For non-live modes it builds the preview bar,
 * message labels, header, edit menu and editor toolbar placeholders, then loads the page info, its
 * chain of parents and the stored content into every editable control on the page. In Edit mode it
 * subscribes to the page's document manager so that validation, saving and reloading go through
 * the editable controls. A shared flag makes content load exactly once, from either
 * CreateChildControls or the Load event, whichever runs first. ViewState caches most settings,
 * which are resolved lazily on first read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;

using CMS.DocumentEngine;
using CMS.IO;
using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.URLRewritingEngine;
using CMS.PortalEngine;
using CMS.SettingsProvider;
using CMS.CMSHelper;
using CMS.ExtendedControls;
using CMS.EventLog;
using CMS.WorkflowEngine;
using CMS.PortalControls;
using CMS.VirtualPathHelper;

using TreeNode = CMS.DocumentEngine.TreeNode;

namespace CMS.Controls
{
    /// <summary>
    /// Inline manager of controls.
    /// </summary>
    [ToolboxItem(false)]
    public class CMSPageManager : WebControl, INamingContainer, IPageManager
    {
        #region "Variables"

        /// <summary>
        /// Created on first access from the TreeProvider property and then kept, so it is bound to
        /// whatever provider existed at that moment; replacing TreeProvider later does not rebuild
        /// this instance.
        /// </summary>
        protected virtual WorkflowManager WorkflowManager
        {
            get
            {
                return mWorkflowManager ?? (mWorkflowManager = WorkflowManager.GetInstance(TreeProvider));
            }
        }

        /// <summary>
        /// Reads the "saveChanges" request value, which is the hidden field Render writes with
        /// value 0; anything ValidationHelper cannot read as true gives false, and with no Context
        /// (designer) the result is false.
        /// </summary>
        [ToolboxItem(false)]
        public bool SaveChanges
        {
            get
            {
                if (Context == null)
                    return false;
                return ValidationHelper.GetBoolean(HttpContext.Current.Request.Params["saveChanges"], false);
            }
        }


        /// <summary>
        /// Backing fields for the lazily created providers; each property fills its field on first
        /// read with the null-coalescing assignment.
        /// </summary>
        protected TreeProvider mTreeProvider = null;
        protected WorkflowManager mWorkflowManager = null;        
        protected VersionManager mVersionManager = null;

        /// <summary>
        /// Filled on first read of CurrentPageInfo and replaced by LoadContent with a clone, so
        /// later steps work on that clone.
        /// </summary>
        protected PageInfo mCurrentPageInfo = null;
        /// <summary>
        /// Assigned by ProcessContent from DocumentHelper; the CurrentNode property does not read
        /// this field but returns the document manager's node.
        /// </summary>
        protected TreeNode mCurrentNode = null;

        /// <summary>
        /// Filled once by the CMSEditableControls getter; controls added to the page after that
        /// first read are not in the list.
        /// </summary>
        protected List<ICMSEditableControl> mCMSEditableControls = null;

        /// <summary>
        /// Child controls created by CreateChildControls only for some view modes; any of them may
        /// be null, which is why the message setters and the pre-render handler test for null
        /// before use.
        /// </summary>
        protected Panel pnlWorkflowInfo = null;
        protected Label lblWorkflowInfo = null;
        protected Panel pnlPreviewInfo = null;
        protected Label lblPreviewInfo = null;
        protected Label lblPreviewInfo2 = null;
        protected LinkButton btnClosePreview = null;
        protected Label lblInfoMessage = null;
        protected Label lblErrorMessage = null;
        protected Literal ltlScript = null;

        /// <summary>
        /// If true, the file content was loaded to all containers.
        /// </summary>
        protected bool mContentLoaded = false;

        /// <summary>
        /// Current message to be show within the info label.
        /// </summary>
        protected string mWorkflowInfo = "";

        /// <summary>
        /// Current message to be show within the info label.
        /// </summary>
        protected string mPreviewInfo = "";

        /// <summary>
        /// Current message to be show within the info label.
        /// </summary>
        protected string mPreviewInfo2 = "";


        /// <summary>
        /// Current message to be show within the info label.
        /// </summary>
        protected string mInfoMessage = "";


        /// <summary>
        /// Current message to be show within the error label.
        /// </summary>
        protected string mErrorMessage = "";


        /// <summary>
        /// Current information about permissions for the mCurrentPageInfo object.
        /// </summary>
        protected bool? mIsAuthorized = null;


        /// <summary>
        /// Indicates if the Virutal providers are already loaded for the current pagee manager.
        /// </summary>
        private static bool mVirtualProviderLoaded = false;

        #endregion


        #region "Controls"


        /// <summary>
        /// Nesting built for edit modes: pnlMenu sits inside pnlPreviewContainer, which sits inside
        /// pnlHeader.
        /// </summary>
        protected CMSPanel pnlMenu;
        protected Panel pnlHeader;
        protected CMSPanel pnlPreviewContainer;


        /// <summary>
        /// Created in CreateEditMenu and handed to the document manager as its local message
        /// target.
        /// </summary>
        private MessagesPlaceHolder mMessagesPlaceholder;

        #endregion


        /// <summary>
        /// Taken from the page on first use through the DocumentManager property.
        /// </summary>
        protected ICMSDocumentManager mDocumentManager;


        #region "Properties"

        /// <summary>
        /// Gets or sets the current page info object.
        /// </summary>
        protected PageInfo CurrentPageInfo
        {
            // Looked up by site name, alias path, culture and the combine-with-default-culture
            // flag; while the lookup returns null, every read repeats it.
            get
            {
                if (mCurrentPageInfo == null)
                {
                    mCurrentPageInfo = PageInfoProvider.GetPageInfo(SiteName, PageAliasPath, CultureCode, null, CombineWithDefaultCulture);
                }

                return mCurrentPageInfo;
            }
            // LoadContent uses this setter to swap in a clone of the looked-up page info.
            set
            {
                mCurrentPageInfo = value;
            }
        }

        /// <summary>
        /// Gets the current node object.
        /// </summary>
        protected TreeNode CurrentNode
        {
            // Goes through DocumentManager, so it throws when the page does not implement
            // ICMSPage.
            get
            {
                return this.DocumentManager.Node;                
            }
        }


        /// <summary>
        /// If true, the same amount of web parts must be present in a given zone to save the new content.
        /// </summary>
        [Category("Behavior"), Description("Allows you to specify whether the content of non-existing or not visible regions should be preserved when the content is saved."), DefaultValue(false)]
        public virtual bool PreserveContent
        {
            // Read by the save handler: when false, and none of the portal flags for hidden
            // editable controls, MVT variants or personalization variants is on, the stored
            // editable web part content is cleared before the controls write their content.
            get
            {
                return ValidationHelper.GetBoolean(ViewState["PreserveContent"], false);
            }
            set
            {
                ViewState["PreserveContent"] = value;
            }
        }


        /// <summary>
        /// Current site name.
        /// </summary>
        public string SiteName
        {
            // Cached only when the database is available; otherwise nothing is stored and
            // Convert.ToString of the missing entry yields an empty string, so the lookup is
            // retried on each read.
            get
            {
                if (ViewState["SiteName"] == null)
                {
                    if (SqlHelper.IsDatabaseAvailable)
                    {
                        ViewState["SiteName"] = CMSContext.CurrentSiteName;
                    }
                }

                return Convert.ToString(ViewState["SiteName"]);
            }
            set
            {
                ViewState["SiteName"] = value;
            }
        }


        /// <summary>
        /// Gets name of the cache item.
        /// </summary>
        [Category("Behavior"), Description("Name of the cache item the control will use."), DefaultValue("")]
        public virtual string CacheItemName
        {
            // Used as the cache item name for the authorization result cached in IsAuthorized.
            get
            {
                return Convert.ToString(ViewState["CacheItemName"]);
            }
            set
            {
                ViewState["CacheItemName"] = value;
            }
        }


        /// <summary>
        /// Gets the Cache dependencies, each cache dependency on a new line.
        /// </summary>
        [Category("Behavior"), Description("Cache dependencies, each cache dependency on a new line."), DefaultValue("")]
        public virtual string CacheDependencies
        {
            // Converted to cache keys and then to a cache dependency only when IsAuthorized
            // actually caches its result.
            get
            {
                return Convert.ToString(ViewState["CacheDependencies"]);
            }
            set
            {
                ViewState["CacheDependencies"] = value;
            }
        }


        /// <summary>
        /// Number of minutes the retrieved content is cached. Zero indicates that the content will not be cached.
        /// </summary>
        [Category("Behavior"), Description("Number of minutes the retrieved content is cached for. Zero indicates that the content will not be cached."), DefaultValue(0)]
        public virtual int CacheMinutes
        {
            // Outside the live site, or with no HttpContext, this returns 0 without storing it, so
            // caching is off and the value is evaluated again next time; on the live site it reads
            // the site setting, e.g. site "MySite" reads "MySite.CMSCacheMinutes".
            get
            {
                if (ViewState["CacheMinutes"] == null)
                {
                    if ((HttpContext.Current == null) || (CMSContext.ViewMode != ViewModeEnum.LiveSite))
                    {
                        return 0;
                    }

                    ViewState["CacheMinutes"] = SettingsKeyProvider.GetIntValue(SiteName + ".CMSCacheMinutes");
                }

                return Convert.ToInt32(ViewState["CacheMinutes"]);
            }
            set
            {
                ViewState["CacheMinutes"] = value;
            }
        }


        /// <summary>
        /// If true, check permissions.
        /// </summary>
        [Category("Behavior"), Description("Allows you to specify whether to check permissions of the current user. If the value is 'false' (default value) no permissions are checked. Otherwise, only nodes for which the user has read permission are displayed."), DefaultValue(false)]
        public virtual bool CheckPermissions
        {
            // Together with a non-live view mode, decides in IsAuthorized whether the read
            // permission is checked at all.
            get
            {
                return ValidationHelper.GetBoolean(ViewState["CheckPermissions"], false);
            }
            set
            {
                ViewState["CheckPermissions"] = value;
            }
        }


        /// <summary>
        /// True if the current user is authorized to access the mCurrentPageInfo object.
        /// </summary>
        public bool IsAuthorized
        {
            // Starts as true and becomes false only when a page info exists, checking applies
            // (CheckPermissions on, or a non-live view mode) and the read permission on the
            // document is explicitly Denied; the outcome is then kept in mIsAuthorized for this
            // instance.
            get
            {
                if (mIsAuthorized == null)
                {
                    bool result = true;
                    if (this.CurrentPageInfo != null)
                    {
                        if (this.CheckPermissions || (CMSContext.ViewMode != ViewModeEnum.LiveSite))
                        {
                            // result is passed by reference so the section can supply a cached
                            // value; the per-document read check runs only when cs.LoadData is
                            // true, and the cache key includes the node alias path so each page is
                            // cached separately.
                            using (CachedSection<bool> cs = new CachedSection<bool>(ref result, this.CacheMinutes, true, this.CacheItemName, "pagemanagerisauthorized", CacheHelper.GetBaseCacheKey(true, false), CurrentPageInfo.NodeAliasPath))
                            {
                                if (cs.LoadData)
                                {
                                    if (CMSContext.CurrentUser.IsAuthorizedPerDocument(CurrentPageInfo.NodeID, CurrentPageInfo.ClassName, NodePermissionsEnum.Read) == AuthorizationResultEnum.Denied)
                                    {
                                        result = false;
                                    }

                                    // The dependency from CacheDependencies is attached only when
                                    // the section is caching, so with zero cache minutes it is
                                    // never built.
                                    if (cs.Cached)
                                    {
                                        // Get the cache dependency
                                        cs.CacheDependency = CacheHelper.GetCacheDependency(CacheHelper.GetDependencyCacheKeys(this.CacheDependencies));
                                    }

                                    cs.Data = result;
                                }
                            }
                        }
                    }

                    mIsAuthorized = result;
                    return result;
                }
                else
                {
                    // mIsAuthorized is not null in this branch, so the default of true never
                    // applies and the stored value is returned.
                    return ValidationHelper.GetBoolean(mIsAuthorized, true);
                }
            }
        }


        /// <summary>
        /// Gets or sets the culture code of the preferred culture (culture code) of displayed document.
        /// </summary>
        [Category("Behavior"), Description("Code of the preferred culture (en-us, fr-fr, etc.). If it's not specified, it is read from the CMSPreferredCulture session variable and then from the CMSDefaultCultureCode configuration key."), DefaultValue("")]
        public virtual string CultureCode
        {
            // Without an HttpContext returns an empty string and stores nothing; otherwise stores
            // the context's preferred culture on first read.
            get
            {
                if (ViewState["CultureCode"] == null)
                {
                    if (HttpContext.Current == null)
                    {
                        return "";
                    }

                    ViewState["CultureCode"] = CMSContext.PreferredCultureCode;
                }

                return Convert.ToString(ViewState["CultureCode"]);
            }
            set
            {
                ViewState["CultureCode"] = value;
            }
        }


        /// <summary>
        /// Indicates if the results should be combined with default language versions in case the translated version is not available.
        /// </summary>
        [Category("Behavior"), Description("Indicates if the results should be combined with default language versions in case the translated version is not available."), DefaultValue(false)]
        public virtual bool CombineWithDefaultCulture
        {
            // Without an HttpContext returns false without storing it; otherwise reads the site's
            // "CMSCombineWithDefaultCulture" setting once and keeps it in ViewState.
            get
            {
                if (ViewState["CombineWithDefaultCulture"] == null)
                {
                    if (HttpContext.Current == null)
                    {
                        return false;
                    }

                    ViewState["CombineWithDefaultCulture"] = SettingsKeyProvider.GetBoolValue(SiteName + ".CMSCombineWithDefaultCulture");
                }

                return Convert.ToBoolean(ViewState["CombineWithDefaultCulture"]);
            }
            set
            {
                ViewState["CombineWithDefaultCulture"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the Page alias path which page content should contain.
        /// </summary>
        public string PageAliasPath
        {
            // The ViewState key "PageAliaspath" uses this exact casing in both accessors; keys are
            // case sensitive, so any other spelling would be a different entry.
            get
            {
                if (ViewState["PageAliaspath"] == null)
                {
                    // Try to get aliaspath from the context
                    ViewState["PageAliaspath"] = DataHelper.GetNotEmpty(CMSContext.CurrentAliasPath, DefaultPageAliasPath);
                }

                return Convert.ToString(ViewState["PageAliaspath"]);
            }
            set
            {
                ViewState["PageAliaspath"] = value;
            }
        }


        /// <summary>
        /// Default path that is used if no alias path is provided in the query string or through friendly URL.
        /// </summary>
        [Category("Behavior"), Description("Default path that is used if no alias path is provided in the query string or through friendly URL."), DefaultValue("")]
        public string DefaultPageAliasPath
        {
            // Falls back to the root path "/", which PageAliasPath uses when the context gives no
            // alias path.
            get
            {
                if (ViewState["DefaultPageAliasPath"] == null)
                {
                    ViewState["DefaultPageAliasPath"] = "/";
                }

                return Convert.ToString(ViewState["DefaultPageAliasPath"]);
            }
            set
            {
                ViewState["DefaultPageAliasPath"] = value;
            }
        }


        /// <summary>
        /// Current view mode.
        /// </summary>
        public ViewModeEnum ViewMode
        {
            // Edit becomes EditDisabled when Modify on the document is Denied, or when the user
            // lacks the "cms.content" modify resource permission and Modify on the tree node is
            // not explicitly Allowed; EditLive becomes Preview. The result stays in ViewState
            // until the setter is given Unknown.
            get
            {
                if (ViewState["ViewMode"] == null)
                {
                    ViewModeEnum vm = CMSContext.ViewMode;
                    if ((vm == ViewModeEnum.Edit) && (CurrentPageInfo != null))
                    {
                        if (CMSContext.CurrentUser.IsAuthorizedPerDocument(CurrentPageInfo.NodeID, CurrentPageInfo.ClassName, NodePermissionsEnum.Modify) == AuthorizationResultEnum.Denied || (!CMSContext.CurrentUser.IsAuthorizedPerResource("cms.content", "modify") && CMSContext.CurrentUser.IsAuthorizedPerTreeNode(CurrentPageInfo.NodeID, NodePermissionsEnum.Modify) != AuthorizationResultEnum.Allowed))
                        {
                            vm = ViewModeEnum.EditDisabled;
                        }
                    }
                    else if (vm == ViewModeEnum.EditLive)
                    {
                        // "Live" mode
                        vm = ViewModeEnum.Preview;
                    }

                    ViewState["ViewMode"] = vm;
                }

                return (ViewModeEnum)ViewState["ViewMode"];
            }
            // Unknown is not stored; it clears the cached mode so the next read evaluates context
            // and permissions again, which ProcessContent relies on.
            set
            {
                // Reset the view mode so that it is evaluated again
                if (value == ViewModeEnum.Unknown)
                {
                    ViewState["ViewMode"] = null;
                    return;
                }

                ViewState["ViewMode"] = value;
            }
        }


        /// <summary>
        /// Collects all CMS editable controls.
        /// </summary>
        public List<ICMSEditableControl> CMSEditableControls
        {
            // Collected recursively from the whole page on first read, and each control gets this
            // manager as its PageManager so it can call back into it.
            get
            {
                if (mCMSEditableControls == null)
                {
                    mCMSEditableControls = CollectEditableControls(Page);

                    if (mCMSEditableControls != null)
                    {
                        // Set the page manager object reference for all the CMS editable controls that don't have it set automatically via API
                        foreach (ICMSEditableControl editableControl in mCMSEditableControls)
                        {
                            editableControl.PageManager = this;
                        }
                    }
                }

                return mCMSEditableControls;
            }
        }


        /// <summary>
        /// Gets or sets the TreeProvider used for update.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TreeProvider TreeProvider
        {
            // Created for the current user on first read unless one was assigned; WorkflowManager
            // and VersionManager are built from this same provider.
            get
            {
                return mTreeProvider ?? (mTreeProvider = new TreeProvider(CMSContext.CurrentUser));
            }
            set
            {
                mTreeProvider = value;
            }
        }


        /// <summary>
        /// Built on first use from TreeProvider and kept for the life of this control.
        /// </summary>
        protected virtual VersionManager VersionManager
        {
            get
            {
                return mVersionManager ?? (mVersionManager = VersionManager.GetInstance(TreeProvider));
            }
        }


        /// <summary>
        /// Current information message.
        /// </summary>
        public virtual string InfoMessage
        {
            get
            {
                return mInfoMessage;
            }
            // The label is updated only if it already exists; the field is always set, and
            // CreateChildControls copies it into the label when the label is created later, so
            // text set before the controls exist is not lost.
            set
            {
                if (lblInfoMessage != null)
                {
                    lblInfoMessage.Text = value;
                }
                mInfoMessage = value;
            }
        }


        /// <summary>
        /// Current error message.
        /// </summary>
        public virtual string ErrorMessage
        {
            get
            {
                return mErrorMessage;
            }
            set
            {
                if (lblErrorMessage != null)
                {
                    lblErrorMessage.Text = value;
                }
                mErrorMessage = value;
            }
        }


        /// <summary>
        /// Current workflow info.
        /// </summary>
        public virtual string WorkflowInfo
        {
            get
            {
                return mWorkflowInfo;
            }
            set
            {
                if (lblWorkflowInfo != null)
                {
                    lblWorkflowInfo.Text = value;
                }
                mWorkflowInfo = value;
            }
        }


        /// <summary>
        /// Current preview info.
        /// </summary>
        public virtual string PreviewInfo
        {
            get
            {
                return mPreviewInfo;
            }
            // The same deferred pattern as the other message setters: LoadContent can set this
            // before or after the preview label is created.
            set
            {
                if (lblPreviewInfo != null)
                {
                    lblPreviewInfo.Text = value;
                }
                mPreviewInfo = value;
            }
        }


        /// <summary>
        /// Current preview info 2.
        /// </summary>
        public virtual string PreviewInfo2
        {
            get
            {
                return mPreviewInfo2;
            }
            set
            {
                if (lblPreviewInfo2 != null)
                {
                    lblPreviewInfo2.Text = value;
                }
                mPreviewInfo2 = value;
            }
        }

        #endregion


        #region "Constructor"

        /// <summary>
        /// Constructor.
        /// </summary>
        public CMSPageManager()
        {
            // Handlers for Init, Load and PreRender are wired here because the control relies on
            // their order: Init hooks the document manager, Load or CreateChildControls loads
            // content, PreRender hides empty messages. Registering itself as the current page
            // manager makes the last constructed instance the one CMSControlsHelper returns.
            this.PreRender += new EventHandler(CMSPageManager_PreRender);
            this.Load += new EventHandler(CMSPageManager_Load);
            this.Init += new EventHandler(CMSPageManager_Init);

            CMSControlsHelper.CurrentPageManager = this;
        }

        #endregion


        #region "Window control methods"

        /// <summary>
        /// Create child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            // If preview mode show preview info
            switch (ViewMode)
            {
                // Preview bar and edit script for every non-live mode except Design.
                case ViewModeEnum.Preview:
                case ViewModeEnum.Edit:
                case ViewModeEnum.EditDisabled:
                case ViewModeEnum.EditForm:
                case ViewModeEnum.EditLive:
                case ViewModeEnum.DesignDisabled:

                    // Register the cmsedit.js
                    ScriptHelper.RegisterScriptFile(Page, "cmsedit.js");
                    // Registered as a startup script after the cmsedit.js include, so
                    // InitializePage runs once the page has loaded.
                    ScriptHelper.RegisterStartupScript(Page, typeof(string), "InitializePage", ScriptHelper.GetScript("InitializePage();"));

                    // Preview bar
                    pnlPreviewInfo = new Panel();
                    pnlPreviewInfo.CssClass = "PageManagerPreviewInfo";
                    pnlPreviewInfo.ID = "pnlPreviewInfo";
                    Controls.Add(pnlPreviewInfo);

                    lblPreviewInfo = new Label();
                    lblPreviewInfo.CssClass = "PreviewInfo";
                    lblPreviewInfo.EnableViewState = false;
                    lblPreviewInfo.Text = mPreviewInfo;
                    pnlPreviewInfo.Controls.Add(lblPreviewInfo);

                    // HTML-encoded before being used as the culture for resource strings.
                    string currentCulture = HTMLHelper.HTMLEncode(CMSContext.CurrentUser.PreferredUICultureCode);

                    // Generate 'close preview mode' link only if standard live-site is not initialized (otherwise the link has been generated with the normal URL bar)
                    if (!VirtualContext.IsPreviewLinkInitialized)
                    {
                        btnClosePreview = new LinkButton();
                        btnClosePreview.CssClass = "PreviewInfoLink";
                        btnClosePreview.Text = ResHelper.GetString("ContentEdit.ClosePreview", currentCulture);
                        btnClosePreview.Click += new EventHandler(btnClosePreview_Click);
                        pnlPreviewInfo.Controls.Add(btnClosePreview);

                        lblPreviewInfo2 = new Label();
                        lblPreviewInfo2.CssClass = "PreviewInfo";
                        lblPreviewInfo2.EnableViewState = false;
                        lblPreviewInfo2.Text = mPreviewInfo2;
                        pnlPreviewInfo.Controls.Add(lblPreviewInfo2);
                    }
                    else
                    {
                        // When the standard preview link exists already, the bar shows which
                        // user's context is being previewed instead of a close link.
                        Label lblPreviewUser = new Label();
                        lblPreviewUser.CssClass = "PreviewInfo";
                        lblPreviewUser.EnableViewState = false;
                        lblPreviewUser.Text = string.Format(ResHelper.GetString("ContentEdit.UserContext", currentCulture), HTMLHelper.HTMLEncode(CMSContext.CurrentUser.UserName));
                        pnlPreviewInfo.Controls.Add(lblPreviewUser);
                    }

                    // Hide preview info if CMSDesk is opened at same time
                    this.Controls.Add(new LiteralControl(ScriptHelper.GetScript("if ( (parent != null) && (parent.IsCMSDesk) ) { infoElem = document.getElementById('" + pnlPreviewInfo.ClientID + "'); if ( infoElem.style ) { infoElem.style.display = 'none'; } else { infoElem.display = 'none'; } }")));
                    break;
            }

            // If editable regions or editable web parts in edit mode, then show edit menu
            switch (ViewMode)
            {                
                // Only Edit and EditDisabled get the message labels, header, menu and toolbar;
                // CreateHeader must run before CreateEditMenu and CreateCKToolbar, because both
                // add controls into pnlHeader and would fail on a null header.
                case ViewModeEnum.Edit:
                case ViewModeEnum.EditDisabled:
                    
                    // Literal for the script
                    ltlScript = new Literal();
                    this.Controls.Add(ltlScript);

                    lblInfoMessage = new Label();
                    lblInfoMessage.CssClass = "PageManagerInfo";
                    lblInfoMessage.EnableViewState = false;
                    lblInfoMessage.Text = mInfoMessage;
                    this.Controls.Add(lblInfoMessage);

                    lblErrorMessage = new Label();
                    lblErrorMessage.CssClass = "PageManagerError";
                    lblErrorMessage.EnableViewState = false;
                    lblErrorMessage.Text = mErrorMessage;
                    this.Controls.Add(lblErrorMessage);                   

                    CreateHeader();
                    // The page info's NodeID and DocumentCulture are read when the menu control
                    // loads, so a page info is needed here.
                    CreateEditMenu(CurrentPageInfo, false, this.ViewMode);
                    CreateCKToolbar(this.ViewMode);
                    break;


                case ViewModeEnum.LiveSite:
                    break;

                case ViewModeEnum.Design:
                    break;

                case ViewModeEnum.Preview:
                    break;
            }


            // Ensure loading of the content
            if (!mContentLoaded)
            {
                mContentLoaded = true;
                LoadContent(true);
            }
        }


        /// <summary>
        /// Adds the toolbar placeholder to the header and, on an ICMSPage, a footer placeholder to
        /// the page's footer container; any exception while adding the footer is swallowed, so the
        /// footer div is simply missing.
        /// </summary>
        private void CreateCKToolbar(ViewModeEnum viewMode)
        {
            switch (viewMode)
            {
                case ViewModeEnum.Edit:
                case ViewModeEnum.EditDisabled:

                    // Attach toolbar DIV
                    this.pnlHeader.Controls.Add(new LiteralControl("<div id=\"CKToolbar\" ></div>"));

                    // Attach footer DIV
                    if (Page is ICMSPage)
                    {
                        try
                        {
                            (Page as ICMSPage).FooterContainer.Controls.Add(new LiteralControl("<div id=\"CMSFooterDiv\"><div id=\"CKFooter\"></div></div>"));
                        }
                        catch
                        { }
                    }
                    break;
            }
        }

        /// <summary>
        /// Close preview link.
        /// </summary>
        protected void btnClosePreview_Click(object sender, EventArgs e)
        {
            // Redirect back to preview URL
            CMSContext.ViewMode = ViewModeEnum.LiveSite;

            if (HttpContext.Current != null)
            {
                URLHelper.Redirect(URLRewriter.CurrentURL);
            }
        }


        /// <summary>
        /// Progress script is registered for every non-live mode; the document manager events are
        /// hooked only for Edit, so EditDisabled pages get no save, validate or reload handling
        /// from this control.
        /// </summary>
        private void CMSPageManager_Init(object sender, EventArgs e)
        {
            if (ViewMode != ViewModeEnum.LiveSite)
            {
                ScriptHelper.RegisterProgress(Page);
            }

            if (ViewMode == ViewModeEnum.Edit)
            {
                this.DocumentManager.OnSaveData += new EventHandler<DocumentManagerEventArgs>(DocumentManager_OnSaveData);
                this.DocumentManager.OnValidateData += new EventHandler<DocumentManagerEventArgs>(DocumentManager_OnValidateData);
                this.DocumentManager.OnAfterAction += new EventHandler<DocumentManagerEventArgs>(DocumentManager_OnAfterAction);
                this.DocumentManager.OnLoadData += new EventHandler<DocumentManagerEventArgs>(DocumentManager_OnLoadData);
            }

            // The flag is static, so the virtual path helper is initialized once per application
            // domain, not once per page.
            if (!mVirtualProviderLoaded)
            {
                VirtualPathHelper.VirtualPathHelper.Init(Page);
                mVirtualProviderLoaded = true;
            }

            // Adding the context menu placeholder is postponed to InitComplete.
            Page.InitComplete += new EventHandler(Page_InitComplete);
        }


        /// <summary>
        /// Document manager.
        /// </summary>
        public ICMSDocumentManager DocumentManager
        {
            get
            {
                // Takes the document manager from a page implementing ICMSPage and keeps it; any
                // other page gets a NullReferenceException, which also affects CurrentNode, Init
                // in Edit mode and CreateEditMenu.
                if (mDocumentManager == null)
                {
                    ICMSPage icmsPage = Page as ICMSPage;
                    if (icmsPage != null)
                    {
                        this.mDocumentManager = icmsPage.DocumentManager;
                    }
                    else
                    {
                        throw new NullReferenceException("[CMSPortalManager.DocumentManager]: Current page must implement ICMSPage interface.");
                    }
                }

                return mDocumentManager;
            }
        }

        /// <summary>
        /// Creates the edit menu.
        /// </summary>
        /// <param name="pi">Page info</param>
        /// <param name="isPreview">Indicates if acting in the preview mode</param>
        /// <param name="viewMode">View mode</param>
        private void CreateEditMenu(PageInfo pi, bool isPreview, ViewModeEnum viewMode)
        {
            // The cast yields null if the loaded control is not an EditMenu, and then no menu is
            // added; the messages placeholder is still created and assigned below.
            EditMenu editMenu = ControlsExtensions.LoadUserControl(this.Page, "~/CMSModules/Content/Controls/EditMenu.ascx") as EditMenu;

            // Show menu only if not in the preview mode
            if ((editMenu != null) && (!isPreview))
            {
                // Check for edit disabled
                bool editDisabled = (viewMode == ViewModeEnum.Preview);

                editMenu.ID = "menuElem";

                editMenu.ShortID = "m";
                editMenu.ShowProperties = false;
                editMenu.ShowSpellCheck = true;
                editMenu.ShowSave = !editDisabled;
                editMenu.ShowCheckOut = !editDisabled;
                editMenu.ShowCheckIn = !editDisabled;
                editMenu.ShowUndoCheckOut = !editDisabled;
                editMenu.NodeID = pi.NodeID;
                editMenu.CultureCode = pi.DocumentCulture;
                editMenu.UseSmallIcons = true;
                editMenu.IsLiveSite = false;

                this.pnlMenu = new CMSPanel() { ID = "pnlMenu", ShortID = "pMN" };
                // The RTL class lets styles flip the menu for right-to-left UI cultures; otherwise
                // the class is empty.
                this.pnlMenu.CssClass = CultureHelper.IsUICultureRTL() ? "RTL" : "";
                EnsurePreviewContainer();
                this.pnlPreviewContainer.Controls.Add(this.pnlMenu);
                this.pnlMenu.Controls.Add(editMenu);
            }
            // Created whether or not the menu was shown, so the document manager always has a
            // local place to show its messages.
            this.CreateMessagesPlaceholder();
            this.DocumentManager.LocalMessagesPlaceHolder = this.CurrentMessagesPlaceholder;           
        }




        /// <summary>
        /// Messages placeholder of the page manager.
        /// </summary>
        protected MessagesPlaceHolder CurrentMessagesPlaceholder
        {
            get
            {
                return mMessagesPlaceholder;
            }
        }
        /// <summary>
        /// Creates the messages placeholder.
        /// </summary>
        private void CreateMessagesPlaceholder()
        {
            // Shown at a fixed 10-pixel offset rather than relative to a placeholder, and marked
            // as not being on the live site.
            this.mMessagesPlaceholder = new MessagesPlaceHolder() { ID = "plcMess", ShortID = "pM", OffsetX = 10, OffsetY = 10, UseRelativePlaceHolder = false, IsLiveSite = false };
            this.Controls.Add(mMessagesPlaceholder);
        }

        /// <summary>
        /// Ensure preview container panel.
        /// </summary>
        private void EnsurePreviewContainer()
        {
            // Created once; the ID assigned afterwards replaces the one in the initializer, so the
            // panel's server ID is "PageManagerInfoContainer". It is added to pnlHeader, which
            // must already exist.
            if (pnlPreviewContainer == null)
            {
                this.pnlPreviewContainer = new CMSPanel() { ID = "pnlContainer", ShortID = "pC" };
                this.pnlPreviewContainer.CssClass = "PageManagerInfoContainer";
                this.pnlPreviewContainer.ID = "PageManagerInfoContainer";
                this.pnlHeader.Controls.Add(pnlPreviewContainer);
            }
        }

        #endregion


        #region "Event Handlers"

        /// <summary>
        /// Hide panel/s before rendering 
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // Runs before base.OnPreRender raises the PreRender event, so the header is hidden
            // when it has no children, before CMSPageManager_PreRender handles the labels.
            if (pnlHeader != null)
            {
                pnlHeader.Visible = pnlHeader.Controls.Count > 0;
            }

            base.OnPreRender(e);
        }


        private void CreateHeader()
        {
            // No server ID is set; the id attribute gives the header the fixed client id
            // "CMSHeaderDiv", and view state is off because it is rebuilt on each request.
            pnlHeader = new Panel();
            pnlHeader.EnableViewState = false;
            pnlHeader.Attributes.Add("id", "CMSHeaderDiv");

            // Add classname to RTL cultures
            if (ViewMode != ViewModeEnum.LiveSite)
            {
                pnlHeader.Attributes.Add("class", CultureHelper.IsUICultureRTL() ? "RTL" : "LTR");
            }

            this.Controls.Add(pnlHeader);
        }


        /// <summary>
        /// Adds a context menu placeholder next to this control only when the page's Items has none
        /// and the parent is a PlaceHolder; a failure while adding is swallowed and the page simply
        /// has none.
        /// </summary>
        private void Page_InitComplete(object sender, EventArgs e)
        {
            // Add context menu placeholder if not already present on the page
            if (this.Page.Items[typeof(ContextMenuPlaceHolder)] == null)
            {
                PlaceHolder parentControl = this.Parent as PlaceHolder;
                if (parentControl != null)
                {
                    try
                    {
                        ContextMenuPlaceHolder cmph = new ContextMenuPlaceHolder() { ID = "plcCtx" };
                        parentControl.Controls.Add(cmph);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Load event handler.
        /// </summary>
        protected void CMSPageManager_Load(object sender, EventArgs e)
        {
            // Ensure loading of the content
            if (!mContentLoaded)
            {
                mContentLoaded = true;
                LoadContent(true);
            }
        }


        /// <summary>
        /// Pre-render event handler.
        /// </summary>
        protected void CMSPageManager_PreRender(object sender, EventArgs e)
        {
            // Labels with empty text are hidden, so the info and error areas disappear when
            // nothing was set. The workflow and preview panels follow their label's text the same
            // way.
            if (lblInfoMessage != null)
            {
                lblInfoMessage.Visible = (lblInfoMessage.Text != "");
            }
            if (lblErrorMessage != null)
            {
                lblErrorMessage.Visible = (lblErrorMessage.Text != "");
            }

            if (lblWorkflowInfo != null)
            {
                this.pnlWorkflowInfo.Visible = (lblWorkflowInfo.Text != "");
            }

            if (lblPreviewInfo != null)
            {
                this.pnlPreviewInfo.Visible = (lblPreviewInfo.Text != "");
            }

            // If in Edit mode then check the message options
            switch (ViewMode)
            {
                // Registers the save-changes handling only in the two edit modes, matching the
                // hidden field Render writes.
                case ViewModeEnum.Edit:
                case ViewModeEnum.EditDisabled:

                    // Register save changes param
                    ScriptHelper.RegisterSaveChanges(Page);
                    break;
            }
        }


        /// <summary>
        /// Renders the control using the given HTML writer.
        /// </summary>
        /// <param name="writer">HTML writer</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // At design time there is no Context, so a text marker with the client ID is written
            // instead.
            if (Context == null)
            {
                writer.Write("[ CMSPageManager Control : " + ClientID + " ]");
                return;
            }

            if ((ViewMode == ViewModeEnum.Edit) || (ViewMode == ViewModeEnum.EditDisabled))
            {
                // Builds a JavaScript array literal: fields "a" and "b" give "['a','b',]" and
                // TrimEnd turns it into "['a','b']"; an empty list leaves the string empty so no
                // array variables are emitted.
                List<string> lstFields = GetSpellCheckFields();
                string spellCheckFields = "";
                if ((lstFields != null) && (lstFields.Count > 0))
                {
                    spellCheckFields += "[";
                    foreach (string field in lstFields)
                    {
                        spellCheckFields += "'" + field + "',";
                    }
                    spellCheckFields = spellCheckFields.TrimEnd(',') + "]";
                }

                // With the site setting on, the script defines the leave-confirmation text and the
                // fields to watch for changes; with it off, it only sets confirmChanges to false.
                bool confirmChanges = SettingsKeyProvider.GetBoolValue(CMSContext.CurrentSiteName + ".CMSConfirmChanges"); ;

                string script = "";
                if (confirmChanges)
                { 
                    // Confirm changes variable
                    script = "var confirmLeave='" + ResHelper.GetString("Content.ConfirmLeave", CMSContext.CurrentUser.PreferredUICultureCode) + "'; \n";
                    if (spellCheckFields != "")
                    {
                        script += " var checkChangedFields = " + spellCheckFields + "; \n";
                    }
                }
                else
                {
                    script += "confirmChanges = false;";
                }

                // Register hidden field on the page to store if save changes through exit
                writer.WriteLine("<input type=\"hidden\" name=\"saveChanges\" id=\"saveChanges\" value=\"0\" />");

                if (spellCheckFields != string.Empty)
                {
                    script += " var spellCheckFields = " + spellCheckFields + "; \n";
                }

                writer.WriteLine(ScriptHelper.GetIncludeScript("~/CMSAdminControls/SpellChecker/spell.js"));

                // Spell check variables
                script += "var spellURL = '" + ((CMSContext.ViewMode == ViewModeEnum.LiveSite) ? CMSContext.ResolveDialogUrl("~/CMSFormControls/LiveSelectors/SpellCheck.aspx") : CMSContext.ResolveDialogUrl("~/CMSModules/Content/CMSDesk/Edit/SpellCheck.aspx")) + "'; \n";

                writer.WriteLine(ScriptHelper.GetScript(script));
            }

            // In non-live modes only the children are rendered, with no wrapper tag; on the live
            // site the base render writes the tag chosen by TagKey around them.
            if (ViewMode != ViewModeEnum.LiveSite)
            {
                // Render children directly, do not use <div>
                base.RenderChildren(writer);
            }
            else
            {
                base.Render(writer);
            }
        }


        /// <summary>
        /// Loads containers with the content specified by aliasPath
        /// </summary>
        /// <param name="loadRegions">If true, loads regions as well</param>
        private void LoadContent(bool loadRegions)
        {
            // The alias path is copied first because the parent walk below shortens it step by
            // step.
            string pageAliasPath = this.PageAliasPath;

            if (CurrentPageInfo != null)
            {
                // Create the page info clone
                CurrentPageInfo = CurrentPageInfo.Clone();

                if (ViewMode != ViewModeEnum.LiveSite)
                {
                    string currentCulture = CMSContext.CurrentUser.PreferredUICultureCode;

                    // Replace with the template
                    string modeText = "";
                    // Modes not listed, such as Design, leave modeText empty, so PreviewInfo
                    // becomes empty and the pre-render handler hides the preview panel.
                    switch (ViewMode)
                    {
                        case ViewModeEnum.Edit:
                        case ViewModeEnum.EditDisabled:
                        case ViewModeEnum.EditForm:
                            modeText = ResHelper.GetString("ContentEdit.EditMode", currentCulture);
                            this.PreviewInfo2 = ResHelper.GetString("ContentEdit.EditMode2", currentCulture);
                            break;

                        case ViewModeEnum.Preview:
                            modeText = ResHelper.GetString("ContentEdit.PreviewMode", currentCulture);
                            this.PreviewInfo2 = ResHelper.GetString("ContentEdit.PreviewMode2", currentCulture);
                            break;

                        case ViewModeEnum.EditLive:
                        case ViewModeEnum.DesignDisabled:
                            modeText = ResHelper.GetString("ContentEdit.DesignMode", currentCulture);
                            this.PreviewInfo2 = ResHelper.GetString("ContentEdit.DesignMode2", currentCulture);
                            break;
                    }

                    string documentName = CurrentPageInfo.GetDocumentName();
                    this.PreviewInfo = String.Format(modeText, HTMLHelper.HTMLEncode(documentName));

                    // Set content according to view mode
                    ProcessContent(false);
                }

                // Build the path tree (be sure to include the root path '/')
                PageInfo child = CurrentPageInfo;

                // Walks up one level per pass and links each parent to its child; the test is made
                // before each step, so the page at "/" is linked and then the loop ends, and a
                // start path of "/" adds no parents. A missing parent stops the walk with a
                // partial chain.
                while (pageAliasPath != "/")
                {
                    pageAliasPath = TreePathUtils.GetParentPath(pageAliasPath);

                    // Get the parent page
                    PageInfo parent = PageInfoProvider.GetPageInfo(this.SiteName, pageAliasPath, CMSContext.PreferredCultureCode, null, CMSContext.CurrentSite.CombineWithDefaultCulture);
                    if (parent == null)
                    {
                        break;
                    }

                    // Clone the page info and set the version
                    parent = parent.Clone();

                    if (this.ViewMode != ViewModeEnum.LiveSite)
                    {
                        // Outside the live site each parent gets its version loaded, matching the
                        // versioned content used for the current page.
                        parent.LoadVersion();
                    }

                    // Bind parent/child
                    parent.ChildPageInfo = child;
                    child.ParentPageInfo = parent;

                    // Move to the new parent
                    child = parent;
                }


                // Every editable control receives the same prepared page info, with its parent
                // chain, to fill itself from.
                if (loadRegions)
                {
                    foreach (ICMSEditableControl control in this.CMSEditableControls)
                    {
                        control.LoadContent(CurrentPageInfo);
                    }
                }
            }
        }


        /// <summary>
        /// Processes the cutomized page content.
        /// </summary>
        /// <param name="loadRegions">If true, loads regions to, otherwise regions are loaded elsewhere</param>
        private void ProcessContent(bool loadRegions)
        {
            // Reset the view mode
            ViewMode = ViewModeEnum.Unknown;

            this.WorkflowInfo = "";
            // CurrentPageInfo is dereferenced, so a page info must exist when this runs; a null
            // document skips all checks and the content load.
            this.mCurrentNode = DocumentHelper.GetDocument(this.CurrentPageInfo.DocumentID, TreeProvider);

            // If page is fully disabled don't process workflow
            if (mCurrentNode != null)
            {
                // IsAuthorizedToReadDocument
                if (CMSContext.CurrentUser.IsAuthorizedPerDocument(mCurrentNode, NodePermissionsEnum.Read) == AuthorizationResultEnum.Denied)
                {
                    ViewMode = ViewModeEnum.EditDisabled;
                }
                // IsAuthorizedToModifyDocument
                else if (CMSContext.CurrentUser.IsAuthorizedPerDocument(mCurrentNode, NodePermissionsEnum.Modify) == AuthorizationResultEnum.Denied)
                {
                    // If viewing user doesn't have modify rights the page is in 'edit disabled mode'
                    if (ViewMode != ViewModeEnum.Preview)
                    {
                        ViewMode = ViewModeEnum.EditDisabled;
                        this.WorkflowInfo = string.Format(ResHelper.GetString("cmsdesk.notauthorizedtoeditdocument", CMSContext.CurrentUser.PreferredUICultureCode), mCurrentNode.NodeAliasPath);
                    }
                }
                // Process workflow
                else
                {
                    // Workflow messages apply only when the user may modify the document and the
                    // node has both a workflow and a current step.
                    WorkflowInfo workflowInfo = WorkflowManager.GetNodeWorkflow(mCurrentNode);
                    if (workflowInfo != null)
                    {
                        WorkflowStepInfo stepInfo = WorkflowManager.GetStepInfo(mCurrentNode);
                        if (stepInfo != null)
                        {
                            // Check permissions
                            bool isApprover = WorkflowManager.CheckStepPermissions(mCurrentNode, (CMSContext.CurrentUser as UserInfo), WorkflowActionEnum.Approve);

                            // CHECKIN CHECKOUT SECTION
                            bool useCheckInCheckOut = workflowInfo.UseCheckInCheckOut(SiteName);

                            // With check-in/out in use, a checked-in document is never editable in
                            // place: Edit becomes EditDisabled, and only approvers or users on the
                            // default step see the checked-in message.
                            if (!mCurrentNode.IsCheckedOut)
                            {
                                if (useCheckInCheckOut)
                                {
                                    if (isApprover || stepInfo.StepIsDefault)
                                    {
                                        this.WorkflowInfo += ResHelper.GetString("EditContent.DocumentCheckedIn", CMSContext.CurrentUser.PreferredUICultureCode);
                                    }

                                    if (ViewMode == ViewModeEnum.Edit)
                                    {
                                        ViewMode = ViewModeEnum.EditDisabled;
                                    }
                                }
                            }
                            else
                            {
                                // The owner of the checkout keeps Edit and sees the checked-out
                                // message; anyone else sees the other user's name and is dropped
                                // from Edit to EditDisabled.
                                int checkedOutByID = mCurrentNode.DocumentCheckedOutByUserID;
                                if (checkedOutByID == CMSContext.CurrentUser.UserID)
                                {
                                    this.WorkflowInfo += ResHelper.GetString("EditContent.DocumentCheckedOut", CMSContext.CurrentUser.PreferredUICultureCode);
                                }
                                else
                                {
                                    string userName = UserInfoProvider.GetUserNameById(checkedOutByID);
                                    this.WorkflowInfo += String.Format(ResHelper.GetString("EditContent.DocumentCheckedOutByAnother", CMSContext.CurrentUser.PreferredUICultureCode), userName);
                                    if (ViewMode == ViewModeEnum.Edit)
                                    {
                                        ViewMode = ViewModeEnum.EditDisabled;
                                    }
                                }
                            }

                            // Check if user is approver for current step
                            if (!stepInfo.StepIsDefault && !isApprover)
                            {
                                // User is not default and could not approve step
                                WorkflowInfo += " " + ResHelper.GetString("EditContent.NotAuthorizedToApprove", CMSContext.CurrentUser.PreferredUICultureCode);
                            }

                            // INFORMATION ABOUT CURRENT STEP
                            if ((!workflowInfo.WorkflowAutoPublishChanges) || (!stepInfo.StepIsPublished) || useCheckInCheckOut)
                            {
                                WorkflowInfo += " " + String.Format(ResHelper.GetString("EditContent.CurrentStepInfo", CMSContext.CurrentUser.PreferredUICultureCode), HTMLHelper.HTMLEncode(ResHelper.LocalizeString(stepInfo.StepDisplayName)), HTMLHelper.HTMLEncode(ResHelper.LocalizeString(workflowInfo.WorkflowDisplayName)));                                
                            }
                        }
                    }
                }

                // Get latest version
                this.CurrentPageInfo.LoadContentXml(ValidationHelper.GetString(mCurrentNode.GetValue("DocumentContent"), ""));
            }
        }


        /// <summary>
        /// Returns true if at least one nested CMS editable controls uses HTML editor.
        /// </summary>
        public virtual bool UsesHtmlEditor(string toolbarLocation)
        {
            // Stops at the first control that uses the HTML editor for the given toolbar location;
            // with no controls the answer is false.
            if (this.CMSEditableControls != null)
            {
                foreach (ICMSEditableControl control in this.CMSEditableControls)
                {
                    if (control.UsesHtmlEditor(toolbarLocation))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Clears the containers cache.
        /// </summary>
        public void ClearCache()
        {
        }


        /// <summary>
        /// Validates the nested CMS editable controls.
        /// </summary>
        public bool Validate()
        {
            // The &= operator does not short-circuit, so every control's IsValid runs even after
            // one fails: true, false, true gives false with all three called. With no page info
            // the result stays true.
            bool valid = true;

            if ((this.CurrentPageInfo != null) && (this.CMSEditableControls != null))
            {
                // Check validity of all the editable containers
                foreach (ICMSEditableControl control in this.CMSEditableControls)
                {
                    valid &= control.IsValid();
                }
            }

            return valid;
        }


        /// <summary>
        /// The HTML tag key to render.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                // The site setting is trimmed and compared case-insensitively, so " DIV " renders
                // a div; any other value, including empty, renders a span. It matters only on the
                // live site, where the base render writes this tag.
                if (SettingsKeyProvider.GetStringValue(this.SiteName + ".CMSControlElement").ToLowerCSafe().Trim() == "div")
                {
                    return HtmlTextWriterTag.Div;
                }

                return HtmlTextWriterTag.Span;
            }
        }


        /// <summary>
        /// Recursively finds the ICMSEditableControl controls nested under the given control.
        /// </summary>
        /// <param name="parent">Parent control</param>
        public static List<ICMSEditableControl> CollectEditableControls(Control parent)
        {
            // Delegates the recursive search to CMSControlsHelper.
            return CMSControlsHelper.CollectEditableControls(parent);
        }


        /// <summary>
        /// Returns CMS controls which use spell check functionality.
        /// </summary>
        public List<string> GetSpellCheckFields()
        {
            // Concatenates each control's fields in control order, skipping null lists; duplicates
            // are kept and the result is never null, only possibly empty.
            List<string> spellCheckFields = new List<string>();
            if (CMSEditableControls != null)
            {
                foreach (ICMSEditableControl extEditControl in CMSEditableControls)
                {
                    List<string> fields = extEditControl.GetSpellCheckFields();
                    if (fields != null)
                    {
                        spellCheckFields.AddRange(fields);
                    }
                }
            }

            return spellCheckFields;
        }


        private void DocumentManager_OnValidateData(object sender, DocumentManagerEventArgs e)
        {
            // Document manager validation is answered by validating all editable controls on the
            // page.
            e.IsValid = Validate();
        }

        private void DocumentManager_OnSaveData(object sender, DocumentManagerEventArgs e)
        {
            // Loads the version of the node being saved into the page info, optionally clears
            // stored web part content, lets each control from
            // CMSControlsHelper.CurrentEditableControls write its content, then stores the
            // combined content on the document manager's node.
            TreeNode node = e.Node;

            // Load the version info of the node
            CurrentPageInfo.LoadVersion(node);

            // Preserve content of the editable webparts
            if (!PreserveContent && !PortalContext.EditableControlsHidden && !PortalContext.MVTVariantsEnabled && !PortalContext.ContentPersonalizationVariantsEnabled)
            {
                CurrentPageInfo.EditableWebParts.Clear();
            }

            foreach (ICMSEditableControl control in CMSControlsHelper.CurrentEditableControls)
            {
                control.SaveContent(this.CurrentPageInfo);
            }

            this.CurrentNode.SetValue("DocumentContent", CurrentPageInfo.DocumentContent);
        }

        private void DocumentManager_OnAfterAction(object sender, DocumentManagerEventArgs e)
        {
            // Undoing a checkout reloads the page by redirecting to the current URL; every other
            // action reprocesses the view mode, workflow text and content in place.
            if (e.ActionName == "UndoCheckout")
            {
                URLHelper.Redirect(URLHelper.CurrentURL);
                return;
            }

            ProcessContent(true);
        }

        private void DocumentManager_OnLoadData(object sender, DocumentManagerEventArgs e)
        {
            // Reloading data recomputes the view mode and workflow info and reloads the stored
            // content into the page info.
            ProcessContent(true);
        }

        #endregion
    }
}
