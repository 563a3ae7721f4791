namespace CMS.FormEngine
{
    /// <summary>
    /// Available form task types.
    /// </summary>
    public class FormTaskType
    {
        /// <summary>
        /// Task to update form file.
        /// </summary>
        public const string UpdateBizFormFile = "UPDATEBIZFORMFILE";

        /// <summary>
        /// Task to delete form file.
        /// </summary>
        public const string DeleteBizFormFile = "DELETEBIZFORMFILE";

        /// <summary>
        /// Task to clear form type infos.
        /// </summary>
        public const string ClearBizFormTypeInfos = "CLEARBIZFORMTYPEINFOS";

        /// <summary>
        /// Task to invalidate form type info.
        /// </summary>
        public const string InvalidateBizFormTypeInfo = "INVALIDATEBIZFORMTYPEINFO";
    }
}
