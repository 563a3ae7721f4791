using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.Localization
{
    /// <summary>
    /// A content culture (table CMS_Culture, class cms.culture).
    /// </summary>
    [Serializable]
    public class CultureInfo : AbstractInfo<CultureInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(CultureInfoProvider), "cms.culture", "cms.culture", "CultureID", null, null, "CultureCode", "CultureName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public CultureInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public CultureInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>Culture code (en-US).</summary>
        public virtual string CultureCode => GetStringValue("CultureCode", "");

        /// <summary>Culture name.</summary>
        public virtual string CultureName => GetStringValue("CultureName", "");
    }


    /// <summary>
    /// Reads the content cultures.
    /// </summary>
    public class CultureInfoProvider : AbstractInfoProvider<CultureInfo, CultureInfoProvider>
    {
        /// <summary>
        /// The culture with the code, or null.
        /// </summary>
        public static CultureInfo GetCultureInfo(string cultureCode)
        {
            return ProviderObject.GetInfoByCodeName(cultureCode);
        }


        /// <summary>
        /// Makes the culture available on the site (CMS_SiteCulture, once).
        /// </summary>
        public static void AddCultureToSite(string cultureCode, string siteName)
        {
            ConnectionHelper.ExecuteQuery("cms.culture.addculturetosite", new object[,] { { "@CultureCode", cultureCode, null }, { "@SiteName", siteName, null } });
        }
    }
}
