namespace CMS.ExtendedControls.ActionsConfig
{
    /// <summary>
    /// Header action type:
    /// Hyperlink, LinkButton
    /// </summary>
    public enum HeaderActionTypeEnum
    {
        /// <summary>
        /// Hyperlink navigates directly; LinkButton posts back to the server.
        /// </summary>
        Hyperlink,
        LinkButton
    }
}
