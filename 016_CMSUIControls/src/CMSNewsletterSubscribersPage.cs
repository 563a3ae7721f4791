namespace CMS.UIControls
{
    /// <summary>
    /// Common Subscribers page
    /// </summary>    
    [Security(Resource = "CMS.Newsletter", UIElements = "Subscribers")]
    public abstract class CMSNewsletterSubscribersPage : CMSNewsletterPage
    {
    }
}
