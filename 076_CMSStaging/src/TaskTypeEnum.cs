namespace CMS.Staging
{
    /// <summary>
    /// Kind of a staging task (Staging_Task.TaskType).
    /// </summary>
    public enum TaskTypeEnum
    {
        /// <summary>
        /// A document was created.
        /// </summary>
        CreateDocument,

        /// <summary>
        /// A document was changed.
        /// </summary>
        UpdateDocument,

        /// <summary>
        /// A document was deleted.
        /// </summary>
        DeleteDocument,

        /// <summary>
        /// The order of documents under a parent changed.
        /// </summary>
        ChangeOrder,

        /// <summary>
        /// An object was created.
        /// </summary>
        CreateObject,

        /// <summary>
        /// An object was changed.
        /// </summary>
        UpdateObject,

        /// <summary>
        /// An object was deleted.
        /// </summary>
        DeleteObject
    }
}
