using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.Ecommerce
{
    /// <summary>
    /// E-commerce settings of the sites.
    /// </summary>
    public static class ECommerceSettings
    {
        /// <summary>
        /// True when the site may use global discount coupons (setting CMSStoreAllowGlobalDiscountCoupons).
        /// </summary>
        public static bool AllowGlobalDiscountCoupons(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSStoreAllowGlobalDiscountCoupons");
        }


        /// <summary>
        /// True when the site of the ID may use global discount coupons.
        /// </summary>
        public static bool AllowGlobalDiscountCoupons(int siteId)
        {
            SiteInfo site = SiteInfoProvider.GetSiteInfo(siteId);
            return (site != null) && AllowGlobalDiscountCoupons(site.SiteName);
        }


        /// <summary>
        /// True when the site may use global discount levels (setting CMSStoreAllowGlobalDiscountLevels).
        /// </summary>
        public static bool AllowGlobalDiscountLevels(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSStoreAllowGlobalDiscountLevels");
        }


        /// <summary>
        /// True when the site may offer global products (setting CMSStoreAllowGlobalProducts).
        /// </summary>
        public static bool AllowGlobalProducts(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSStoreAllowGlobalProducts");
        }
    }
}
