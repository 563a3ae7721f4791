namespace CMS.PortalEngine
{
    /// <summary>
    /// Kind of the code of a transformation.
    /// </summary>
    public enum TransformationTypeEnum
    {
        Ascx = 0,
        Text = 1,
        Html = 2,
        Xslt = 3
    }
}
