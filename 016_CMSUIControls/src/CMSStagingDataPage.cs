namespace CMS.UIControls
{
    /// <summary>
    /// Page with data tasks.
    /// </summary>
    [Security(Resource = "CMS.Staging", UIElements = "Data")]
    public abstract class CMSStagingDataPage : CMSStagingPage
    {
    }
}
