namespace CMS.UIControls
{
    /// <summary>
    /// Page with staging servers.
    /// </summary>
    [Security(Resource = "CMS.Staging", UIElements = "Servers")]
    public abstract class CMSStagingServersPage : CMSStagingPage
    {
    }
}
