using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(DepartmentInfo), DepartmentInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Department of products (table COM_Department); its tax classes are given to its new products.
    /// </summary>
    [Serializable]
    public class DepartmentInfo : AbstractInfo<DepartmentInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.department";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.DepartmentInfoProvider), OBJECT_TYPE, "ecommerce.department", "DepartmentID", "DepartmentLastModified", "DepartmentGUID", "DepartmentName", "DepartmentDisplayName", null, "DepartmentSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public DepartmentInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public DepartmentInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// DepartmentID.
        /// </summary>
        public virtual int DepartmentID
        {
            get { return GetIntegerValue("DepartmentID", 0); }
            set { SetValue("DepartmentID", value); }
        }


        /// <summary>
        /// DepartmentName.
        /// </summary>
        public virtual string DepartmentName
        {
            get { return GetStringValue("DepartmentName", ""); }
            set { SetValue("DepartmentName", value); }
        }


        /// <summary>
        /// DepartmentDisplayName.
        /// </summary>
        public virtual string DepartmentDisplayName
        {
            get { return GetStringValue("DepartmentDisplayName", ""); }
            set { SetValue("DepartmentDisplayName", value); }
        }


        /// <summary>
        /// DepartmentGUID.
        /// </summary>
        public virtual Guid DepartmentGUID
        {
            get { return GetGuidValue("DepartmentGUID", Guid.Empty); }
            set { SetValue("DepartmentGUID", value); }
        }


        /// <summary>
        /// DepartmentLastModified.
        /// </summary>
        public virtual DateTime DepartmentLastModified
        {
            get { return GetDateTimeValue("DepartmentLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("DepartmentLastModified", value); }
        }


        /// <summary>
        /// DepartmentSiteID.
        /// </summary>
        public virtual int DepartmentSiteID
        {
            get { return GetIntegerValue("DepartmentSiteID", 0); }
            set { SetValue("DepartmentSiteID", value); }
        }
    }
}
