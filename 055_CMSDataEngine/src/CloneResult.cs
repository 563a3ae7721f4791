namespace CMS.DataEngine
{
    /// <summary>
    /// Result of cloning an object.
    /// </summary>
    public class CloneResult
    {
    }
}
