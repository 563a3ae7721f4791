using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.PortalEngine;

[assembly: RegisterObjectType(typeof(WebPartCategoryInfo), WebPartCategoryInfo.OBJECT_TYPE)]

namespace CMS.PortalEngine
{
    /// <summary>
    /// Web part category; categories nest by their parent category.
    /// </summary>
    public class WebPartCategoryInfo : AbstractInfo<WebPartCategoryInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.webpartcategory";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(WebPartCategoryInfoProvider), OBJECT_TYPE, "cms.webpartcategory", "CategoryID", "CategoryLastModified", "CategoryGUID", "CategoryName", "CategoryDisplayName", null, null, "CategoryParentID", "cms.webpartcategory");


        /// <summary>
        /// Category ID.
        /// </summary>
        public virtual int CategoryID
        {
            get { return GetIntegerValue("CategoryID", 0); }
            set { SetValue("CategoryID", value); }
        }


        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string CategoryName
        {
            get { return GetStringValue("CategoryName", ""); }
            set { SetValue("CategoryName", value); }
        }


        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string CategoryDisplayName
        {
            get { return GetStringValue("CategoryDisplayName", ""); }
            set { SetValue("CategoryDisplayName", value); }
        }


        /// <summary>
        /// ID of the parent category; 0 for a top-level category.
        /// </summary>
        public virtual int CategoryParentID
        {
            get { return GetIntegerValue("CategoryParentID", 0); }
            set { SetValue("CategoryParentID", value, value > 0); }
        }


        /// <summary>
        /// Creates an empty category.
        /// </summary>
        public WebPartCategoryInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the category from the data row.
        /// </summary>
        public WebPartCategoryInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Saves the category.
        /// </summary>
        protected override void SetObject()
        {
            WebPartCategoryInfoProvider.SetWebPartCategoryInfo(this);
        }
    }
}
