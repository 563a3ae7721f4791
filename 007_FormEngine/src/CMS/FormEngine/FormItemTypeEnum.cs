namespace CMS.FormEngine
{
    /// <summary>
    /// Enumeration of item types.
    /// </summary>
    public enum FormItemTypeEnum
    {
        /// <summary>
        /// Item is field.
        /// </summary>
        Field = 1,

        /// <summary>
        /// Item is category.
        /// </summary>
        Category = 2
    }
}
