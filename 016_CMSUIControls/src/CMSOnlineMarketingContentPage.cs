namespace CMS.UIControls
{
    /// <summary>
    /// Base page of the online marketing tabs of a document in CMS Desk.
    /// </summary>
    public abstract class CMSOnlineMarketingContentPage : CMSDeskPage
    {
    }
}
