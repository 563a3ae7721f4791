namespace CMS.UIControls
{
    /// <summary>
    /// Base page of the tools section of CMS Desk.
    /// </summary>
    public abstract class CMSToolsPage : CMSDeskPage
    {
    }
}
