using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.FormEngine;
using CMS.PortalEngine;

[assembly: RegisterObjectType(typeof(WebPartInfo), WebPartInfo.OBJECT_TYPE)]

namespace CMS.PortalEngine
{
    /// <summary>
    /// Web part: a control with the form definition of its properties, in a web part category.
    /// </summary>
    public class WebPartInfo : AbstractInfo<WebPartInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.webpart";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(WebPartInfoProvider), OBJECT_TYPE, "cms.webpart", "WebPartID", "WebPartLastModified", "WebPartGUID", "WebPartName", "WebPartDisplayName", null, null, "WebPartCategoryID", "cms.webpartcategory");


        /// <summary>
        /// Web part ID.
        /// </summary>
        public virtual int WebPartID
        {
            get { return GetIntegerValue("WebPartID", 0); }
            set { SetValue("WebPartID", value); }
        }


        /// <summary>
        /// Code name.
        /// </summary>
        public virtual string WebPartName
        {
            get { return GetStringValue("WebPartName", ""); }
            set { SetValue("WebPartName", value); }
        }


        /// <summary>
        /// Display name.
        /// </summary>
        public virtual string WebPartDisplayName
        {
            get { return GetStringValue("WebPartDisplayName", ""); }
            set { SetValue("WebPartDisplayName", value); }
        }


        /// <summary>
        /// ID of the category; 0 for none.
        /// </summary>
        public virtual int WebPartCategoryID
        {
            get { return GetIntegerValue("WebPartCategoryID", 0); }
            set { SetValue("WebPartCategoryID", value, value > 0); }
        }


        /// <summary>
        /// File of the web part's control within ~/CMSWebParts/.
        /// </summary>
        public virtual string WebPartFileName
        {
            get { return GetStringValue("WebPartFileName", ""); }
            set { SetValue("WebPartFileName", value); }
        }


        /// <summary>
        /// Form definition of the web part's properties.
        /// </summary>
        public virtual string WebPartProperties
        {
            get { return GetStringValue("WebPartProperties", ""); }
            set { SetValue("WebPartProperties", value); }
        }


        /// <summary>
        /// Creates an empty web part.
        /// </summary>
        public WebPartInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the web part from the data row.
        /// </summary>
        public WebPartInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Form of the web part's properties.
        /// </summary>
        public FormInfo GetWebPartFormInfo()
        {
            return new FormInfo(WebPartProperties);
        }


        /// <summary>
        /// Saves the web part.
        /// </summary>
        protected override void SetObject()
        {
            WebPartInfoProvider.SetWebPartInfo(this);
        }
    }
}
