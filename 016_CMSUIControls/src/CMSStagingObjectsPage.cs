namespace CMS.UIControls
{
    /// <summary>
    /// Page with objects tasks.
    /// </summary>
    [Security(Resource = "CMS.Staging", UIElements = "Objects")]
    public abstract class CMSStagingObjectsPage : CMSStagingPage
    {
    }
}
