using System.Data;

using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.SiteProvider
{
    /// <summary>
    /// Reads and saves the resources (modules) and the sites they run on.
    /// </summary>
    public class ResourceInfoProvider : AbstractInfoProvider<ResourceInfo, ResourceInfoProvider>
    {
        /// <summary>
        /// The resource with the code name, or null.
        /// </summary>
        public static ResourceInfo GetResourceInfo(string resourceName)
        {
            return ProviderObject.GetInfoByCodeName(resourceName);
        }


        /// <summary>
        /// Inserts or updates the resource.
        /// </summary>
        public static void SetResourceInfo(ResourceInfo resource)
        {
            ProviderObject.SetInfo(resource);
        }


        /// <summary>
        /// Makes the resource available on the site (once).
        /// </summary>
        public static void AddResourceToSite(int resourceId, int siteId)
        {
            DataSet ds = ConnectionHelper.ExecuteQuery("cms.resourcesite.selectall", new object[,] { { "@ResourceID", resourceId, null }, { "@SiteID", siteId, null } }, "ResourceID = @ResourceID AND SiteID = @SiteID");
            if (DataHelper.DataSourceIsEmpty(ds))
            {
                var binding = new DataClass("cms.resourcesite");
                binding.SetValue("ResourceID", resourceId);
                binding.SetValue("SiteID", siteId);
                binding.Insert();
            }
        }


        /// <summary>
        /// Whether the resource (by name, in any case) is available on the site.
        /// </summary>
        internal static bool IsResourceOnSite(string resourceName, string siteName)
        {
            object count = ConnectionHelper.GetConnection().ExecuteScalar("cms.resource.isonsite", new object[,] { { "@ResourceName", resourceName, null }, { "@SiteName", siteName, null } });
            return ValidationHelper.GetInteger(count, 0) > 0;
        }


        /// <summary>
        /// All resources (rows of CMS_Resource).
        /// </summary>
        public static DataSet GetAllResources()
        {
            return ConnectionHelper.ExecuteQuery("cms.resource.selectall", null);
        }
    }
}
