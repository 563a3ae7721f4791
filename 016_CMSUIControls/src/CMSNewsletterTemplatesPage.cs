using CMS.SiteProvider;


namespace CMS.UIControls
{
    /// <summary>
    /// Common Templates page
    /// </summary>
    [Security(Resource = "CMS.Newsletter", UIElements = "Templates")]
    public abstract class CMSNewsletterTemplatesPage : CMSNewsletterPage
    {
    }
}
