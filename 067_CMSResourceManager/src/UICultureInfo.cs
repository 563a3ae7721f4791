using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.ResourceManager
{
    /// <summary>
    /// A culture of the user interface (table CMS_UICulture, class cms.uiculture).
    /// </summary>
    [Serializable]
    public class UICultureInfo : AbstractInfo<UICultureInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(UICultureInfoProvider), "cms.uiculture", "cms.uiculture", "UICultureID", null, null, "UICultureCode", "UICultureName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public UICultureInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public UICultureInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>Culture code (en-US).</summary>
        public virtual string UICultureCode => GetStringValue("UICultureCode", "");


        /// <summary>
        /// ID of the UI culture.
        /// </summary>
        public virtual int UICultureID
        {
            get { return GetIntegerValue("UICultureID", 0); }
            set { SetValue("UICultureID", value); }
        }
    }


    /// <summary>
    /// Reads the cultures of the user interface.
    /// </summary>
    public class UICultureInfoProvider : AbstractInfoProvider<UICultureInfo, UICultureInfoProvider>
    {
        /// <summary>
        /// The culture with the code, or null.
        /// </summary>
        public static UICultureInfo GetUICultureInfo(string cultureCode)
        {
            return ProviderObject.GetInfoByCodeName(cultureCode);
        }


        /// <summary>
        /// Inserts or updates the UI culture.
        /// </summary>
        public static void SetUICultureInfo(UICultureInfo culture)
        {
            ProviderObject.SetInfo(culture);
        }
    }
}
