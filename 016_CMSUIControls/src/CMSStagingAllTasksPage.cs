namespace CMS.UIControls
{
    /// <summary>
    /// Page with staging all tasks.
    /// </summary>
    [Security(Resource = "CMS.Staging", UIElements = "All")]
    public abstract class CMSStagingAllTasksPage : CMSStagingPage
    {
    }
}
