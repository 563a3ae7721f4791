/*
 * Maps one row of the option-category table to typed properties. Every column here carries the
 * prefix "Category", not the class name, and the same prefixed names appear in TYPEINFO. Each
 * getter passes a column literal and a default to an AbstractInfo accessor, and each setter passes
 * the same literal to SetValue. Both constructors give the base TYPEINFO, and the DataRow overload
 * also supplies the row to read. Alongside the shared ID, name, GUID, timestamp and site columns,
 * the category adds selection-type, default-options and description text columns. These are stored
 * and returned as raw strings, and this class never parses them.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.GlobalHelper;
using CMS.Ecommerce;

[assembly: RegisterObjectType(typeof(OptionCategoryInfo), OptionCategoryInfo.OBJECT_TYPE)]

namespace CMS.Ecommerce
{
    /// <summary>
    /// Category of product options (table COM_OptionCategory).
    /// </summary>
    [Serializable]
    public class OptionCategoryInfo : AbstractInfo<OptionCategoryInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "ecommerce.optioncategory";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CMS.CMSEcommerce.OptionCategoryInfoProvider), OBJECT_TYPE, "ecommerce.optioncategory", "CategoryID", "CategoryLastModified", "CategoryGUID", "CategoryName", "CategoryDisplayName", null, "CategorySiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public OptionCategoryInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from the row.
        /// </summary>
        public OptionCategoryInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// CategoryID.
        /// </summary>
        public virtual int CategoryID
        {
            // The column is "CategoryID", not "OptionCategoryID", and TYPEINFO names it too, so
            // the two literals must stay identical.
            get { return GetIntegerValue("CategoryID", 0); }
            set { SetValue("CategoryID", value); }
        }


        /// <summary>
        /// CategoryName.
        /// </summary>
        public virtual string CategoryName
        {
            // TYPEINFO lists this column as the name column, and an empty string is the default.
            get { return GetStringValue("CategoryName", ""); }
            set { SetValue("CategoryName", value); }
        }


        /// <summary>
        /// CategoryDisplayName.
        /// </summary>
        public virtual string CategoryDisplayName
        {
            // This column matches the display-name slot of TYPEINFO, and "" is the default.
            get { return GetStringValue("CategoryDisplayName", ""); }
            set { SetValue("CategoryDisplayName", value); }
        }


        /// <summary>
        /// CategoryEnabled.
        /// </summary>
        public virtual bool CategoryEnabled
        {
            // false is the default given to GetBooleanValue.
            get { return GetBooleanValue("CategoryEnabled", false); }
            set { SetValue("CategoryEnabled", value); }
        }


        /// <summary>
        /// CategorySelectionType.
        /// </summary>
        public virtual string CategorySelectionType
        {
            // Stored as free text. The class applies no fixed set of values or validation, so
            // whatever string is set is written unchanged.
            get { return GetStringValue("CategorySelectionType", ""); }
            set { SetValue("CategorySelectionType", value); }
        }


        /// <summary>
        /// CategoryDefaultOptions.
        /// </summary>
        public virtual string CategoryDefaultOptions
        {
            // Held as one unparsed string with "" as the default. Any splitting into separate
            // options happens outside this class.
            get { return GetStringValue("CategoryDefaultOptions", ""); }
            set { SetValue("CategoryDefaultOptions", value); }
        }


        /// <summary>
        /// CategoryDescription.
        /// </summary>
        public virtual string CategoryDescription
        {
            // Unlike the name columns, this column is not listed in TYPEINFO.
            get { return GetStringValue("CategoryDescription", ""); }
            set { SetValue("CategoryDescription", value); }
        }


        /// <summary>
        /// CategoryGUID.
        /// </summary>
        public virtual Guid CategoryGUID
        {
            // Guid.Empty is the default; TYPEINFO names this column in its GUID slot.
            get { return GetGuidValue("CategoryGUID", Guid.Empty); }
            set { SetValue("CategoryGUID", value); }
        }


        /// <summary>
        /// CategoryLastModified.
        /// </summary>
        public virtual DateTime CategoryLastModified
        {
            // The default given is DateTimeHelper.ZERO_TIME, and TYPEINFO also names this column.
            get { return GetDateTimeValue("CategoryLastModified", DateTimeHelper.ZERO_TIME); }
            set { SetValue("CategoryLastModified", value); }
        }


        /// <summary>
        /// CategorySiteID.
        /// </summary>
        public virtual int CategorySiteID
        {
            // TYPEINFO names this as the site column, and 0 is the default.
            get { return GetIntegerValue("CategorySiteID", 0); }
            set { SetValue("CategorySiteID", value); }
        }
    }
}
