using System.Data;

using CMS.DataEngine;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Web parts (table CMS_WebPart).
    /// </summary>
    public class WebPartInfoProvider : AbstractInfoProvider<WebPartInfo, WebPartInfoProvider>
    {
        /// <summary>
        /// All web parts ordered by display name.
        /// </summary>
        public static DataSet GetAllWebParts()
        {
            return ProviderObject.GetData(null, null, "WebPartDisplayName", 0, null, false);
        }


        /// <summary>
        /// The web part of the code name, or null.
        /// </summary>
        public static WebPartInfo GetWebPartInfo(string webPartName)
        {
            return ProviderObject.GetInfoByCodeName(webPartName);
        }


        /// <summary>
        /// Inserts or updates the web part.
        /// </summary>
        public static void SetWebPartInfo(WebPartInfo webPart)
        {
            ProviderObject.SetInfo(webPart);
        }
    }


    /// <summary>
    /// Web part categories (table CMS_WebPartCategory).
    /// </summary>
    public class WebPartCategoryInfoProvider : AbstractInfoProvider<WebPartCategoryInfo, WebPartCategoryInfoProvider>
    {
        /// <summary>
        /// All categories ordered by display name.
        /// </summary>
        public static DataSet GetAllCategories()
        {
            return ProviderObject.GetData(null, null, "CategoryDisplayName", 0, null, false);
        }


        /// <summary>
        /// Inserts or updates the category.
        /// </summary>
        public static void SetWebPartCategoryInfo(WebPartCategoryInfo category)
        {
            ProviderObject.SetInfo(category);
        }


        /// <summary>
        /// The category with the display name, or null.
        /// </summary>
        public static WebPartCategoryInfo GetWebPartCategoryInfo(string displayName)
        {
            return new ObjectQuery<WebPartCategoryInfo>().WhereEquals("CategoryDisplayName", displayName);
        }


        /// <summary>
        /// True when a category with the display name exists.
        /// </summary>
        public static bool WebPartCategoryExists(string displayName)
        {
            return GetWebPartCategoryInfo(displayName) != null;
        }
    }
}
