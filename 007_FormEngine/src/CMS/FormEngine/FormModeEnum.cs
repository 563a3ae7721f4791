namespace CMS.FormEngine
{
    /// <summary>
    /// Determines the mode of the form.
    /// </summary>
    public enum FormModeEnum
    {
        /// <summary>
        /// Creation of new object.
        /// </summary>
        Insert,

        /// <summary>
        /// Updating the object.
        /// </summary>
        Update,

        /// <summary>
        /// Creating new culture version of the document.
        /// </summary>
        InsertNewCultureVersion
    }
}
