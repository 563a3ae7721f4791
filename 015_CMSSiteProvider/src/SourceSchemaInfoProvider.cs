namespace CMS.SiteProvider
{
    /// <summary>
    /// Provider of source schemas. No member of it is used yet by a built file; the e-commerce customer and
    /// coupon providers name it in a using alias, which this declaration makes known.
    /// </summary>
    public static class SourceSchemaInfoProvider
    {
    }
}
