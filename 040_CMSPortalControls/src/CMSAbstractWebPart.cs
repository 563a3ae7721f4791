using System;
using System.Collections;
using System.Web.UI;

using CMS.ExtendedControls;
using CMS.GlobalHelper;
using CMS.PortalEngine;

namespace CMS.PortalControls
{
    /// <summary>
    /// User control of the portal engine (web parts, layouts).
    /// </summary>
    public abstract class CMSAbstractPortalUserControl : AbstractUserControl
    {
        /// <summary>View mode of the page.</summary>
        public virtual ViewModeEnum ViewMode => PortalContext.ViewMode;

        /// <summary>True in a design view mode.</summary>
        public bool IsDesign => (ViewMode == ViewModeEnum.Design) || (ViewMode == ViewModeEnum.DesignDisabled);
    }


    /// <summary>
    /// Web part: a user control placed in a web part zone, configured by the property values of its instance (or set on
    /// the control itself when it has none).
    /// </summary>
    public abstract class CMSAbstractWebPart : CMSAbstractPortalUserControl
    {
        private readonly Hashtable mValues = new Hashtable(StringComparer.OrdinalIgnoreCase);
        private WebPartInfo mPartInfo;


        /// <summary>Instance of the web part in its zone, null for a control placed on its own.</summary>
        public WebPartInstance PartInstance { get; set; }

        /// <summary>Zone of the web part.</summary>
        public CMSWebPartZone ParentZone { get; set; }

        /// <summary>The web part (of the instance's type).</summary>
        public WebPartInfo PartInfo
        {
            get { return mPartInfo ?? (mPartInfo = (PartInstance != null) ? WebPartInfoProvider.GetWebPartInfo(PartInstance.WebPartType) : null); }
            set { mPartInfo = value; }
        }

        /// <summary>Short client ID of the web part: its control ID in the page template, else its client ID.</summary>
        public string ShortClientID => PartInstance?.ControlID ?? ClientID;

        /// <summary>Site of the request.</summary>
        public CMS.SiteProvider.SiteInfo CurrentSite => CMS.CMSHelper.CMSContext.CurrentSite;

        /// <summary>Name of the site of the request.</summary>
        public string CurrentSiteName => CMS.CMSHelper.CMSContext.CurrentSiteName;

        /// <summary>Page shown.</summary>
        public PageInfo CurrentPageInfo => CMS.CMSHelper.CMSContext.CurrentPageInfo;

        /// <summary>Minutes the web part caches its data for (property CacheMinutes).</summary>
        public int CacheMinutes
        {
            get { return ValidationHelper.GetInteger(GetValue("CacheMinutes"), 0); }
            set { SetValue("CacheMinutes", value); }
        }

        /// <summary>Name of the web part's cache item (property CacheItemName).</summary>
        public string CacheItemName
        {
            get { return ValidationHelper.GetString(GetValue("CacheItemName"), ""); }
            set { SetValue("CacheItemName", value); }
        }


        /// <summary>
        /// Value of the property: the instance's, else the one set on the control; null for none.
        /// </summary>
        public virtual object GetValue(string name)
        {
            return PartInstance?.GetValue(name) ?? mValues[name];
        }


        /// <summary>
        /// Sets the property value (on the instance when there is one).
        /// </summary>
        public virtual void SetValue(string name, object value)
        {
            if (PartInstance != null)
            {
                PartInstance.SetValue(name, value);
            }
            mValues[name] = value;
        }


        /// <summary>
        /// Clears the web part's cached data (its cache item).
        /// </summary>
        public virtual void ClearCache()
        {
            CacheHelper.ClearCache(CacheItemName, false, true);
        }


        /// <summary>
        /// Cache keys the web part's cached data depend on (one a line): the shown document's node; null without a page.
        /// </summary>
        public virtual string GetDefaultCacheDependendencies()
        {
            var page = CurrentPageInfo;
            return (page == null) ? null : ("node|" + CMS.CMSHelper.CMSContext.CurrentSiteName + "|" + page.NodeAliasPath).ToLowerInvariant();
        }


        /// <summary>
        /// Script making the element resizable horizontally in design mode, storing the width into the property.
        /// </summary>
        public string GetHorizontalResizerScript(string elementId, string propertyName, bool inverted, string infoElementId, string afterResizeScript)
        {
            return "InitHorizontalResizer('" + ShortClientID + "', '" + elementId + "', '" + propertyName + "', " + (inverted ? "true" : "false") + ", " + ScriptHelper.GetString(infoElementId, true) + ", " + ScriptHelper.GetString(afterResizeScript, true) + ");";
        }


        /// <summary>
        /// Script making the element resizable vertically in design mode, storing the height into the property.
        /// </summary>
        public string GetVerticalResizerScript(string elementId, string propertyName, string infoElementId, string afterResizeScript)
        {
            return "InitVerticalResizer('" + ShortClientID + "', '" + elementId + "', '" + propertyName + "', " + ScriptHelper.GetString(infoElementId, true) + ", " + ScriptHelper.GetString(afterResizeScript, true) + ");";
        }
    }


    /// <summary>
    /// Zone of web parts: loads the web parts of its zone instance (given by the portal manager from the page template).
    /// </summary>
    public class CMSWebPartZone : Control, INamingContainer
    {
        /// <summary>Zone of the template.</summary>
        public WebPartZoneInstance ZoneInstance { get; set; }


        /// <summary>
        /// Loads the web parts of the zone; a partially cached one (PartialCacheMinutes) within a CMSPartiallyCachedWebPart.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (ZoneInstance == null)
            {
                return;
            }
            foreach (var part in ZoneInstance.WebParts)
            {
                if (ValidationHelper.GetInteger(part.GetValue("PartialCacheMinutes"), 0) > 0)
                {
                    Controls.Add(new CMSPartiallyCachedWebPart(this, part) { ID = part.ControlID + "_cached" });
                }
                else
                {
                    LoadWebPart(this, this, part, false);
                }
            }
        }


        /// <summary>
        /// Loads the web part of the instance (its file under ~/CMSWebParts/) into the parent control.
        /// </summary>
        /// <param name="parent">Control the web part is added to</param>
        /// <param name="zone">Zone of the web part</param>
        /// <param name="part">Web part instance</param>
        /// <param name="cached">True within a partially cached container</param>
        public static Control LoadWebPart(Control parent, CMSWebPartZone zone, WebPartInstance part, bool cached)
        {
            var info = WebPartInfoProvider.GetWebPartInfo(part.WebPartType);
            if (info == null)
            {
                var missing = new LiteralControl("[Web part '" + System.Web.HttpUtility.HtmlEncode(part.WebPartType) + "' not found]");
                parent.Controls.Add(missing);
                return missing;
            }
            var control = parent.Page.LoadControl("~/CMSWebParts/" + info.WebPartFileName);
            control.ID = part.ControlID;
            var webPart = control as CMSAbstractWebPart;
            if (webPart != null)
            {
                webPart.PartInstance = part;
                webPart.PartInfo = info;
                webPart.ParentZone = zone;
            }
            parent.Controls.Add(control);
            return control;
        }
    }


    /// <summary>
    /// Manager of the portal engine page: gives the web part zones of the page their zone of the page template, and
    /// the page's document manager to the controls.
    /// </summary>
    public class CMSPortalManager : Control
    {
        private PageTemplateInfo mPageTemplate;


        /// <summary>Template of the page: set, else the one of the shown page.</summary>
        public PageTemplateInfo PageTemplate
        {
            get { return mPageTemplate ?? CMS.CMSHelper.CMSContext.CurrentPageInfo?.UsedPageTemplateInfo; }
            set { mPageTemplate = value; }
        }


        /// <summary>Document manager of the page (the ICMSPage's).</summary>
        public CMS.Controls.ICMSDocumentManager DocumentManager => (Page as ICMSPage)?.DocumentManager;


        /// <summary>
        /// Gives each zone of the page its zone instance when the page's controls are initialized.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.InitComplete += (sender, args) =>
            {
                var template = PageTemplate?.TemplateInstance;
                if (template != null)
                {
                    AssignZones(Page, template);
                }
            };
        }


        private static void AssignZones(Control control, PageTemplateInstance template)
        {
            foreach (Control child in control.Controls)
            {
                var zone = child as CMSWebPartZone;
                if (zone != null)
                {
                    zone.ZoneInstance = template.GetZone(zone.ID);
                }
                AssignZones(child, template);
            }
        }
    }
}
