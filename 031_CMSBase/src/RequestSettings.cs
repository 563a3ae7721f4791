namespace CMS.Base
{
    /// <summary>
    /// Debug settings of one request.
    /// </summary>
    public class RequestSettings
    {
    }
}
