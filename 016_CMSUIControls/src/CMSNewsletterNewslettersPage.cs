namespace CMS.UIControls
{
    /// <summary>
    /// Common Newsletters page
    /// </summary>
    [Security(Resource = "CMS.Newsletter", UIElements = "Newsletters")]
    public abstract class CMSNewsletterNewslettersPage : CMSNewsletterPage
    {
    }
}
