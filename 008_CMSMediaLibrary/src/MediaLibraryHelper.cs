namespace CMS.MediaLibrary
{
    /// <summary>
    /// Media library helper; its members are not used yet (MediaHelper, its obsolete name, derives
    /// from it).
    /// </summary>
    public class MediaLibraryHelper
    {
    }
}
