namespace CMS.UIControls
{
    /// <summary>
    /// Base page of the administration section of CMS Desk.
    /// </summary>
    public abstract class CMSAdministrationPage : CMSDeskPage
    {
    }
}
