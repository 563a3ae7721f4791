using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.PortalEngine;
using CMS.SettingsProvider;

[assembly: RegisterObjectType(typeof(LayoutInfo), LayoutInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(PageTemplateCategoryInfo), PageTemplateCategoryInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(WebPartContainerInfo), WebPartContainerInfo.OBJECT_TYPE)]
[assembly: RegisterObjectType(typeof(CssStylesheetInfo), CssStylesheetInfo.OBJECT_TYPE)]

namespace CMS.PortalEngine
{
    /// <summary>
    /// A page layout (table CMS_Layout).
    /// </summary>
    [Serializable]
    public class LayoutInfo : AbstractInfo<LayoutInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.layout";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(LayoutInfoProvider), OBJECT_TYPE, "cms.layout", "LayoutID", null, null, "LayoutCodeName", "LayoutDisplayName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public LayoutInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public LayoutInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the layout.
        /// </summary>
        public virtual int LayoutId
        {
            get { return GetIntegerValue("LayoutID", 0); }
            set { SetValue("LayoutID", value); }
        }


        /// <summary>
        /// Code name of the layout.
        /// </summary>
        public virtual string LayoutCodeName
        {
            get { return GetStringValue("LayoutCodeName", ""); }
            set { SetValue("LayoutCodeName", value); }
        }


        /// <summary>
        /// ASCX code of the layout (its web part zones and controls).
        /// </summary>
        public virtual string LayoutCode
        {
            get { return GetStringValue("LayoutCode", ""); }
            set { SetValue("LayoutCode", value); }
        }


        /// <summary>
        /// User who checked the layout out, 0 for none.
        /// </summary>
        public virtual int LayoutCheckedOutByUserID
        {
            get { return GetIntegerValue("LayoutCheckedOutByUserID", 0); }
            set { SetValue("LayoutCheckedOutByUserID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// File the checked-out layout is edited in.
        /// </summary>
        public virtual string LayoutCheckedOutFilename
        {
            get { return GetStringValue("LayoutCheckedOutFilename", ""); }
            set { SetValue("LayoutCheckedOutFilename", value); }
        }


        /// <summary>
        /// Machine the layout is checked out on.
        /// </summary>
        public virtual string LayoutCheckedOutMachineName
        {
            get { return GetStringValue("LayoutCheckedOutMachineName", ""); }
            set { SetValue("LayoutCheckedOutMachineName", value); }
        }
    }


    /// <summary>
    /// Reads and saves the page layouts.
    /// </summary>
    public class LayoutInfoProvider : AbstractInfoProvider<LayoutInfo, LayoutInfoProvider>
    {
        /// <summary>
        /// The object with the code name, or null.
        /// </summary>
        public static LayoutInfo GetLayoutInfo(string name)
        {
            return ProviderObject.GetInfoByCodeName(name);
        }


        /// <summary>
        /// The object with the ID, or null.
        /// </summary>
        public static LayoutInfo GetLayoutInfo(int layoutId)
        {
            return ProviderObject.GetInfoById(layoutId);
        }


        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public static void SetLayoutInfo(LayoutInfo info)
        {
            ProviderObject.SetInfo(info);
        }
    }


    /// <summary>
    /// A category of page templates (table CMS_PageTemplateCategory).
    /// </summary>
    [Serializable]
    public class PageTemplateCategoryInfo : AbstractInfo<PageTemplateCategoryInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.pagetemplatecategory";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(PageTemplateCategoryInfoProvider), OBJECT_TYPE, "cms.pagetemplatecategory", "CategoryID", null, null, "CategoryName", "CategoryDisplayName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public PageTemplateCategoryInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public PageTemplateCategoryInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the category.
        /// </summary>
        public virtual int CategoryId
        {
            get { return GetIntegerValue("CategoryID", 0); }
            set { SetValue("CategoryID", value); }
        }


        /// <summary>
        /// ID of the parent category, 0 for the root.
        /// </summary>
        public virtual int ParentId
        {
            get { return GetIntegerValue("CategoryParentID", 0); }
            set { SetValue("CategoryParentID", (value > 0) ? (object)value : null); }
        }
    }


    /// <summary>
    /// Reads and saves the page template categories (found by display name).
    /// </summary>
    public class PageTemplateCategoryInfoProvider : AbstractInfoProvider<PageTemplateCategoryInfo, PageTemplateCategoryInfoProvider>
    {
        /// <summary>
        /// The category with the display name, or null.
        /// </summary>
        public static PageTemplateCategoryInfo GetPageTemplateCategoryInfo(string displayName)
        {
            return new ObjectQuery<PageTemplateCategoryInfo>().WhereEquals("CategoryDisplayName", displayName);
        }


        /// <summary>
        /// True when a category with the display name exists.
        /// </summary>
        public static bool PageTemplateCategoryExists(string displayName)
        {
            return GetPageTemplateCategoryInfo(displayName) != null;
        }


        /// <summary>
        /// Inserts or updates the category.
        /// </summary>
        public static void SetPageTemplateCategoryInfo(PageTemplateCategoryInfo info)
        {
            ProviderObject.SetInfo(info);
        }
    }


    /// <summary>
    /// A container drawn around web parts (table CMS_WebPartContainer).
    /// </summary>
    [Serializable]
    public class WebPartContainerInfo : AbstractInfo<WebPartContainerInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.webpartcontainer";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(WebPartContainerInfoProvider), OBJECT_TYPE, "cms.webpartcontainer", "ContainerID", null, null, "ContainerName", "ContainerDisplayName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public WebPartContainerInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public WebPartContainerInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the container.
        /// </summary>
        public virtual int ContainerID
        {
            get { return GetIntegerValue("ContainerID", 0); }
            set { SetValue("ContainerID", value); }
        }
    }


    /// <summary>
    /// Reads and saves the web part containers.
    /// </summary>
    public class WebPartContainerInfoProvider : AbstractInfoProvider<WebPartContainerInfo, WebPartContainerInfoProvider>
    {
        /// <summary>
        /// The object with the code name, or null.
        /// </summary>
        public static WebPartContainerInfo GetWebPartContainerInfo(string name)
        {
            return ProviderObject.GetInfoByCodeName(name);
        }


        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public static void SetWebPartContainerInfo(WebPartContainerInfo info)
        {
            ProviderObject.SetInfo(info);
        }
    }


    /// <summary>
    /// A CSS stylesheet (table CMS_CssStylesheet, bound to sites by CMS_CssStylesheetSite).
    /// </summary>
    [Serializable]
    public class CssStylesheetInfo : AbstractInfo<CssStylesheetInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.cssstylesheet";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CssStylesheetInfoProvider), OBJECT_TYPE, "cms.cssstylesheet", "StylesheetID", null, null, "StylesheetName", "StylesheetDisplayName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public CssStylesheetInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public CssStylesheetInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the stylesheet.
        /// </summary>
        public virtual int StylesheetID
        {
            get { return GetIntegerValue("StylesheetID", 0); }
            set { SetValue("StylesheetID", value); }
        }


        /// <summary>
        /// User who checked the stylesheet out, 0 for none.
        /// </summary>
        public virtual int StylesheetCheckedOutByUserID
        {
            get { return GetIntegerValue("StylesheetCheckedOutByUserID", 0); }
            set { SetValue("StylesheetCheckedOutByUserID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// File the checked-out stylesheet is edited in.
        /// </summary>
        public virtual string StylesheetCheckedOutFilename
        {
            get { return GetStringValue("StylesheetCheckedOutFilename", ""); }
            set { SetValue("StylesheetCheckedOutFilename", value); }
        }


        /// <summary>
        /// Machine the stylesheet is checked out on.
        /// </summary>
        public virtual string StylesheetCheckedOutMachineName
        {
            get { return GetStringValue("StylesheetCheckedOutMachineName", ""); }
            set { SetValue("StylesheetCheckedOutMachineName", value); }
        }
    }


    /// <summary>
    /// Reads and saves the CSS stylesheets and their sites.
    /// </summary>
    public class CssStylesheetInfoProvider : AbstractInfoProvider<CssStylesheetInfo, CssStylesheetInfoProvider>
    {
        /// <summary>
        /// The object with the code name, or null.
        /// </summary>
        public static CssStylesheetInfo GetCssStylesheetInfo(string name)
        {
            return ProviderObject.GetInfoByCodeName(name);
        }


        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public static void SetCssStylesheetInfo(CssStylesheetInfo info)
        {
            ProviderObject.SetInfo(info);
        }


        /// <summary>
        /// The stylesheets of the site.
        /// </summary>
        public static DataSet GetCssStylesheets(string siteName)
        {
            return ConnectionHelper.ExecuteQuery("cms.cssstylesheet.selectsitestylesheets", new object[,] { { "@SiteName", siteName, null } });
        }


        /// <summary>
        /// Binds the stylesheet to the site.
        /// </summary>
        public static void AddCssStylesheetToSite(int stylesheetId, int siteId)
        {
            ConnectionHelper.ExecuteQuery("cms.cssstylesheet.addtosite", new object[,] { { "@StylesheetID", stylesheetId, null }, { "@SiteID", siteId, null } });
        }
    }


    /// <summary>
    /// Reads and saves the page templates (table CMS_PageTemplate, bound to sites by CMS_PageTemplateSite).
    /// </summary>
    public static class PageTemplateInfoProvider
    {
        /// <summary>
        /// The template with the code name, or null.
        /// </summary>
        public static PageTemplateInfo GetPageTemplateInfo(string codeName)
        {
            DataSet ds = ConnectionHelper.ExecuteQuery("cms.pagetemplate.selectall", new object[,] { { "@Name", codeName, null } }, "PageTemplateCodeName = @Name");
            return (ds.Tables[0].Rows.Count == 0) ? null : new PageTemplateInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// The template with the ID, or null.
        /// </summary>
        public static PageTemplateInfo GetPageTemplateInfo(int templateId)
        {
            DataSet ds = ConnectionHelper.ExecuteQuery("cms.pagetemplate.selectall", new object[,] { { "@ID", templateId, null } }, "PageTemplateID = @ID");
            return (ds.Tables[0].Rows.Count == 0) ? null : new PageTemplateInfo(ds.Tables[0].Rows[0]);
        }


        /// <summary>
        /// Inserts (PageTemplateId 0) or updates the template, its ID and web parts written into its row.
        /// </summary>
        public static void SetPageTemplateInfo(PageTemplateInfo template)
        {
            DataHelper.SetDataRowValue(template.DataRow, "PageTemplateID", template.PageTemplateId);
            DataHelper.SetDataRowValue(template.DataRow, "PageTemplateWebParts", template.WebParts);
            var dc = new DataClass("cms.pagetemplate", template.DataRow);
            if (template.PageTemplateId > 0)
            {
                dc.Update();
            }
            else
            {
                dc.Insert();
                template.PageTemplateId = Convert.ToInt32(dc.GetValue("PageTemplateID"));
            }
        }


        /// <summary>
        /// The templates allowed on the site.
        /// </summary>
        public static DataSet GetAllowedTemplates(int siteId)
        {
            return ConnectionHelper.ExecuteQuery("cms.pagetemplate.selectallowedtemplates", new object[,] { { "@SiteID", siteId, null } });
        }


        /// <summary>
        /// Allows the template on the site.
        /// </summary>
        public static void AddPageTemplateToSite(int templateId, int siteId)
        {
            ConnectionHelper.ExecuteQuery("cms.pagetemplate.addtosite", new object[,] { { "@PageTemplateID", templateId, null }, { "@SiteID", siteId, null } });
        }
    }
}
