namespace CMS.Helpers
{
    /// <summary>
    /// Object types that parts of several modules name.
    /// </summary>
    public static class PredefinedObjectType
    {
        /// <summary>
        /// E-mail template.
        /// </summary>
        public const string EMAILTEMPLATE = "cms.emailtemplate";
    }


    /// <summary>
    /// Categories of the files attached to objects.
    /// </summary>
    public static class ObjectAttachmentsCategories
    {
        /// <summary>
        /// Files of a template.
        /// </summary>
        public const string TEMPLATE = "Template";
    }
}
