using System;

namespace CMS.UIControls
{
    /// <summary>
    /// Basic class for Site Manager administration pages.
    /// </summary>
    [Obsolete("This class is obsolete use GlobalAdminPage instead.")]
    public abstract class SiteManagerPage : GlobalAdminPage
    {
    }
}
