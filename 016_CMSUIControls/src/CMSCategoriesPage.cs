using CMS.CMSHelper;
using CMS.ExtendedControls;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.UIControls
{
    /// <summary>
    /// Base administration page for categories.
    /// </summary>
    [SecurityAttribute(Resource = "CMS.Categories", Permission = "Read", ResourceSite = true)]
    [SecurityAttribute(Resource = "CMS.Administration", UIElements = "Administration.Configuration;Categories")]
    public abstract class CMSCategoriesPage : CMSAdministrationSharedPage
    {
    }
}
